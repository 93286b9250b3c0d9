/*
 * Scroll bar model and painter driven by its owning control. It keeps a pixel offset and the
 * content height, maps between offset and slider position, and invalidates the owner whenever the
 * offset or the mouse state changes. The owner calls ReDrawScroll to paint it along its own right
 * edge and routes mouse input to it. Setting MouseDownY on press records the slider's position;
 * MoveSliderFromLocation then drags relative to that record, while MoveSliderToLocation centres
 * the slider on a click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace _CustomChatPanel
{
    /// <summary>
    /// 列表控件的垂直滚动条，由所属控件绘制并处理鼠标
    /// </summary>
    public class ChatListVScroll
    {
        private Control ctrl;
        private int value;
        private int virtualHeight;
        private bool isMouseDown;
        private bool isMouseOnSlider;
        private int mouseDownY;
        private int mouseDownSliderY;
        /// <summary>
        /// Bar width in pixels. The slider is inset one pixel on each side and is never shorter
        /// than minSliderHeight unless the control itself is.
        /// </summary>
        private int width = 10;
        private int minSliderHeight = 20;

        public Color BackColor = Color.LightYellow;
        public Color ChannelColor = Color.LightYellow;
        public Color SliderDefaultColor = Color.Gray;
        public Color SlideInColor = Color.DarkGray;
        public Color SliderDownColor = Color.DarkGray;

        public ChatListVScroll(Control ctrl)
        {
            this.ctrl = ctrl;
        }

        /// <summary>
        /// 滚动条所属的控件
        /// </summary>
        public Control Ctrl
        {
            get { return ctrl; }
        }

        /// <summary>
        /// 滚动的像素数，限制在0到VirtualHeight - Ctrl.Height之间
        /// </summary>
        public int Value
        {
            get { return value; }
            set
            {
                // The value is clamped, and an unchanged value returns early, so repeated scrolls
                // to the same offset cause no repaint. With Height 200 and VirtualHeight 800,
                // setting 900 stores 600 and setting −5 stores 0.
                int newValue = Math.Max(0, Math.Min(value, MaxValue));
                if (newValue == this.value)
                    return;
                this.value = newValue;
                ctrl.Invalidate();
            }
        }

        /// <summary>
        /// 内容的虚拟高度
        /// </summary>
        public int VirtualHeight
        {
            get { return virtualHeight; }
            set
            {
                virtualHeight = value;
                // Re-assigning the current value re-clamps it, so shrinking the content pulls the
                // offset back inside the new range.
                Value = this.value;
            }
        }

        private int MaxValue
        {
            get { return Math.Max(0, virtualHeight - ctrl.Height); }
        }

        /// <summary>
        /// 内容高于控件时才绘制滚动条
        /// </summary>
        public bool ShouldBeDraw
        {
            get { return virtualHeight > ctrl.Height; }
        }

        /// <summary>
        /// 整个滚动条的区域
        /// </summary>
        public Rectangle Bounds
        {
            get { return new Rectangle(ctrl.Width - width, 0, width, ctrl.Height); }
        }

        private int SliderHeight
        {
            get
            {
                // Slider length is proportional to the visible share: Height 200 with
                // VirtualHeight 800 gives 50, and with 4000 gives 10, which is then raised to the
                // 20-pixel minimum. The long cast keeps Height squared from overflowing. A
                // positive virtualHeight is needed here, which ShouldBeDraw ensures in
                // SliderBounds and MoveSliderTo.
                int h = (int)((long)ctrl.Height * ctrl.Height / virtualHeight);
                return Math.Min(ctrl.Height, Math.Max(h, minSliderHeight));
            }
        }

        /// <summary>
        /// 滑块的区域，滚动条不显示时为空
        /// </summary>
        public Rectangle SliderBounds
        {
            get
            {
                if (!ShouldBeDraw)
                    return Rectangle.Empty;
                int h = SliderHeight;
                // Maps the offset onto the free track: Height 200, a 50-pixel slider and offset
                // 300 of 600 give y = 150 × 300 / 600 = 75. MaxValue is positive once ShouldBeDraw
                // holds.
                int y = (int)((long)(ctrl.Height - h) * value / MaxValue);
                return new Rectangle(ctrl.Width - width + 1, y, width - 2, h);
            }
        }

        public bool IsMouseDown
        {
            get { return isMouseDown; }
            set
            {
                if (isMouseDown == value)
                    return;
                isMouseDown = value;
                ctrl.Invalidate();
            }
        }

        public bool IsMouseOnSlider
        {
            get { return isMouseOnSlider; }
            set
            {
                if (isMouseOnSlider == value)
                    return;
                isMouseOnSlider = value;
                ctrl.Invalidate();
            }
        }

        /// <summary>
        /// 按下滑块时的Y坐标，同时记住滑块当时的位置
        /// </summary>
        public int MouseDownY
        {
            get { return mouseDownY; }
            set
            {
                mouseDownY = value;
                // This must be set on mouse down before any drag, since MoveSliderFromLocation
                // measures from the slider position recorded here.
                mouseDownSliderY = SliderBounds.Y;
            }
        }

        private void MoveSliderTo(int sliderY)
        {
            if (!ShouldBeDraw)
                return;
            int track = ctrl.Height - SliderHeight;
            // This is the inverse of the SliderBounds mapping: slider y 75 on a 150-pixel track
            // with MaxValue 600 gives 300. Positions beyond the track are clamped by Value. A
            // track of zero or less, when the slider fills the bar, pins the offset to 0.
            Value = track <= 0 ? 0 : (int)((long)sliderY * MaxValue / track);
        }

        /// <summary>
        /// 拖动滑块：从按下时的位置移动 y - MouseDownY
        /// </summary>
        public void MoveSliderFromLocation(int y)
        {
            MoveSliderTo(mouseDownSliderY + y - mouseDownY);
        }

        /// <summary>
        /// 点击滚动条：滑块跳到 y 处
        /// </summary>
        public void MoveSliderToLocation(int y)
        {
            // Subtracting half the slider height puts the slider's centre under the click.
            MoveSliderTo(y - SliderHeight / 2);
        }

        /// <summary>
        /// 清除鼠标进入的状态
        /// </summary>
        public void ClearAllMouseOn()
        {
            IsMouseOnSlider = false;
        }

        /// <summary>
        /// 在控件坐标中绘制滚动条
        /// </summary>
        public void ReDrawScroll(Graphics g)
        {
            Rectangle rect = Bounds;
            using (SolidBrush sb = new SolidBrush(BackColor))
                g.FillRectangle(sb, rect);
            using (SolidBrush sb = new SolidBrush(ChannelColor))
                g.FillRectangle(sb, rect.X + width / 2 - 1, rect.Y, 2, rect.Height);
            // A pressed mouse wins over hover, which wins over the default colour. SliderBounds is
            // empty when the content fits, so in that case only the background and the channel are
            // painted.
            Color color = isMouseDown ? SliderDownColor : (isMouseOnSlider ? SlideInColor : SliderDefaultColor);
            using (SolidBrush sb = new SolidBrush(color))
                g.FillRectangle(sb, SliderBounds);
        }
    }
}
