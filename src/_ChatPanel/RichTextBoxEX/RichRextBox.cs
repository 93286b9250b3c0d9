/*
 * Draws one block of message text wrapped into fixed-height rows, with a ChatListVScroll bar that
 * its mouse handlers drive. OnPaint wraps the text again on every paint through GetSubString,
 * draws the rows shifted up by the scroll value, then gives the scroll bar a virtual height of
 * rows times ItemHeight and draws the bar unshifted. GetActureHeight runs the same wrapping with
 * its own Graphics and sizes the control to at most three rows. The wheel, a left-button drag on
 * the slider and a click on the bar track all change the scroll value, while the hover state lives
 * on the scroll bar. InterceptString and DrawListItem draw ChatListPhoneItem rows, truncating text
 * with an ellipsis, right-aligning an area code, centring a title or drawing a divider.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _CustomChatPanel;

#endregion

namespace _ChatPanel.RichTextBoxEX
{
    /// <summary>
    /// 自定义控件
    /// </summary>
    public class RichRextBox : Control
    {
        /// <summary>
        /// 点击的类型
        /// </summary>
        public enum ClickType
        {
            /// <summary>
            /// 刷新，创建控件之后执行响应的刷新操作
            /// </summary>
            Refresh = 0,
            /// <summary>
            /// 选择
            /// </summary>
            Select = 1,
            /// <summary>
            /// 再次选择时能将选项置顶
            /// </summary>
            FirstUp = 2
        }

        //竖直滚动条
        private _CustomChatPanel.ChatListVScroll chatVScroll;

        //鼠标的位置
        private Point m_ptMousePos;

        //每一项的内容
        private string m_MessageContent = "";
        //每一项左侧的留白
        private int leftMargin = 0;

        #region 记录说明文字的属性
        ////记录说明文字行数
        private int Rows = 1;
        //记录说明文字字体
        private Font MessageFont = new Font("微软雅黑", 10);
        //记录单行成立
        private int OneLineHeight = 0;
        //记录字符串分段
        private string[] m_SubContent = null;
        #endregion
        
       
        //
        private string name = "";

        #region 自定义属性

        private Color FontColor = Color.Black; //字体颜色

        /// <summary>
        /// Pixel height of each wrapped row, used by OnPaint and GetActureHeight no matter how tall
        /// the font is.
        /// </summary>
        int ItemHeight = 22;///每一个项的高度
        Font ContentFont = new Font("微软雅黑", 10);///每一项的文字内容
        Color ContentColor = Color.Black;///每一项的文字内容
        int LeftMargin = 13;///每一项的左边留空 国家名称左边留空
        int RightMargin = 0;///每一项的右边留空
        Color itemColor = Color.White;   ///每一项的颜色
        Color itemMouseOnColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));///鼠标滑动到每一项上面的颜色
        Color itemSelectColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));///选择的项的颜色
        Color FenGeXian = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));

        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 对竖直滚动条的相关属性的初始化操作
        /// </summary>
        public RichRextBox()
        {
            // InitializeComponent runs first so components exists for Dispose, and the scroll bar
            // is given this control when it is created.
            InitializeComponent();
            chatVScroll = new ChatListVScroll(this);
            BackColor = Color.White;
            ForeColor = Color.DarkOrange;
            // ResizeRedraw repaints on every resize, and because OnPaint wraps the text again, the
            // rows follow the new width.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            chatVScroll.SliderDefaultColor = Color.FromArgb(Convert.ToInt32("e5", 16), Convert.ToInt32("e5", 16), Convert.ToInt32("e5", 16));
            chatVScroll.SlideInColor = Color.FromArgb(Convert.ToInt32("eb", 16), Convert.ToInt32("eb", 16), Convert.ToInt32("eb", 16));
            chatVScroll.SliderDownColor = Color.FromArgb(Convert.ToInt32("db", 16), Convert.ToInt32("db", 16), Convert.ToInt32("db", 16));
            // Replaces the field's initial font; GetSubString measures with this font and OnPaint
            // draws with it.
            MessageFont = new System.Drawing.Font("微软雅黑", 14, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
        }

        #region 竖直滚动条的颜色设置

        /// <summary>
        /// 滚动条的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "LightYellow")]
        [Category("ControlColor")]
        [Description("滚动条的背景颜色")]
        public Color ScrollBackColor
        {
            // The colour properties in this region store nothing themselves and pass straight
            // through to the scroll bar.
            get { return chatVScroll.BackColor; }
            set { chatVScroll.BackColor = value; }
        }

        /// <summary>
        /// 滚动条滑块默认情况下的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "Gray")]
        [Category("ControlColor")]
        [Description("滚动条滑块默认情况下的颜色")]
        public Color ScrollSliderDefaultColor
        {
            get { return chatVScroll.SliderDefaultColor; }
            set { chatVScroll.SliderDefaultColor = value; }
        }

        /// <summary>
        /// 滚动条滑块被时候的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "DarkGray")]
        [Category("ControlColor")]
        [Description("滚动条滑块被时候的颜色")]
        public Color ScrollSliderDownColor
        {
            get { return chatVScroll.SliderDownColor; }
            set { chatVScroll.SliderDownColor = value; }
        }

        /// <summary>
        /// 滚动条滑块进入时候的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "DarkGray")]
        [Category("ControlColor")]
        [Description("滚动条滑块进入时候的颜色")]
        public Color ScrollSliderInColor
        {
            get { return chatVScroll.SlideInColor; }
            set { chatVScroll.SlideInColor = value; }
        }
        #endregion

        #region 鼠标的上下滚动对控件内部内容的影响
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Each wheel event moves the scroll value 50 pixels in the wheel's direction, whatever
            // the size of Delta.
            if (e.Delta > 0) chatVScroll.Value -= 50;
            if (e.Delta < 0) chatVScroll.Value += 50;
            Invalidate();
            base.OnMouseWheel(e);
        }
        #endregion
        #region 鼠标左键按下
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A drag starts only when the left button goes down on the slider itself, and the
                // press Y is recorded on the scroll bar.
                if (chatVScroll.SliderBounds.Contains(e.Location))
                {
                    chatVScroll.IsMouseDown = true;
                    chatVScroll.MouseDownY = e.Y;
                    Invalidate();
                }
            }

            // Focus is taken on every press so the control receives the mouse wheel events handled
            // above.
            Focus();
            base.OnMouseDown(e);
        }
        #endregion
        #region 鼠标左键按键抬起
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing the left button ends a drag; OnMouseMove and OnClick both check this flag.
            if (e.Button == MouseButtons.Left) chatVScroll.IsMouseDown = false;
            base.OnMouseUp(e);
        }
        #endregion


        #region 对字符串进行分割
        /// <summary>
        /// 对字符串进行分割
        /// </summary>
        /// <param name="g"></param>
        /// <param name="_maxcontrolwidth">控制宽度</param>
        public void GetSubString(System.Drawing.Graphics g, int _maxcontrolwidth)
        {
            string[] arraysubstr = null;
            try
            {
                // MessageContent's getter strips line feeds, so the text measured and cut here
                // contains no \n.
                var size = g.MeasureString(MessageContent, MessageFont);
                //单行高度
                OneLineHeight = Convert.ToInt32(size.Height);
                if (size.Height == 0)
                {
                    size = g.MeasureString("我", MessageFont);
                }

                // Text narrower than the limit becomes one row. Empty text ends up here as a
                // single empty row, which the clean-up below removes.
                if (size.Width < _maxcontrolwidth)
                {
                    Rows = 1;
                    arraysubstr = new string[1];
                    arraysubstr[0] = MessageContent;
                }
                else
                {
                    //algorithm:  cycle to choice the suitable substring
                    size = g.MeasureString("好", MessageFont);
                    //每一行能显示的最大的字数
                    int maxrowstrnum = Convert.ToInt32(_maxcontrolwidth / size.Width) - 2;
                    // A zero or negative estimate would make the row-count division fail and would
                    // cut empty rows, so it is raised to 1.
                    if (maxrowstrnum <= 0)
                    {
                        maxrowstrnum = 1;
                    }
                    //总的行数=总字符数/每一行能显示的最大的字数+2
                    int totalrow = MessageContent.Length / maxrowstrnum + 2;
                    arraysubstr = new string[totalrow];
                    //截取的字符串
                    string substr = string.Empty;
                    //行数
                    Rows = 0;

                    string rest = MessageContent;

                    // Each pass cuts one row from the front of rest until nothing is left.
                    while (rest.Length > 0)
                    {
                        //每次能从给定的字符串中截取的最大的字符数
                        int length = rest.Length > maxrowstrnum ? maxrowstrnum : rest.Length;

                        while (true)
                        {
                            substr = rest.Substring(0, length);
                            //测量一行的宽度
                            size = g.MeasureString(substr, MessageFont);
                            //如果一次性就能截取到所有的字符的话，下面的总的宽度就一定比上面的长度要大
                            if (length == rest.Length)
                            {
                                // The last piece is stored before any width test, and the array
                                // grows by one slot when every slot is used.
                                try
                                {
                                    if (!(Rows < arraysubstr.Length))  //判断一维数组的长度 
                                    {
                                        Array.Resize(ref arraysubstr, Rows + 1);
                                    }
                                    arraysubstr[Rows] = substr;
                                    Rows++;
                                    rest = rest.Remove(0, length);
                                }
                                catch
                                {
                                }
                                break;
                            }

                            // Still narrower than the limit, so one more character is tried and
                            // measured.
                            if (size.Width < _maxcontrolwidth)
                            {
                                length++;
                            }
                            else if (size.Width == _maxcontrolwidth)
                            {
                                arraysubstr[Rows] = substr;
                                Rows++;
                                rest = rest.Remove(0, length);
                                break;
                            }
                            else
                            {
                                // The overshoot case can also run past the estimated slots, so it
                                // grows the array the same way.
                                if (!(Rows < arraysubstr.Length))  //判断一维数组的长度 
                                {
                                    Array.Resize(ref arraysubstr, Rows + 1);
                                }

                                // An overshoot under 6 pixels is tolerated and the row keeps every
                                // character, as does a single character wider than the limit. A
                                // larger overshoot drops the last character back into the
                                // remainder. For example, with a limit of 290, a row measuring 294
                                // stays whole, but one measuring 300 loses its last character.
                                if (size.Width - _maxcontrolwidth < 6 || length == 1)
                                {
                                    rest = rest.Remove(0, length);
                                    arraysubstr[Rows] = substr;
                                    Rows++;
                                }
                                else
                                {
                                    rest = rest.Remove(0, length - 1);
                                    arraysubstr[Rows] = substr.Substring(0, substr.Length - 1);
                                    Rows++;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {

            }

            // The array was sized with spare slots, so trailing nulls and empty rows are removed,
            // leaving m_SubContent with only rows that hold text. Empty text therefore gives an
            // empty array.
            List<string> rows = arraysubstr.ToList();

            for (int i = 0; i < rows.Count; i++)
            {
                if (string.IsNullOrEmpty(rows[i]))
                {
                    rows.RemoveAt(i);
                    // Stepping back keeps the index on the element that shifted into the removed
                    // slot.
                    i--;
                }
            }

            m_SubContent = rows.ToArray();         
        }
        #endregion

        #region 获取这个实例化的这个控件的高度
        /// <summary>
        /// 获取这个控件的高度
        /// </summary>
        /// <param name="rows">行数</param>
        /// <returns></returns>
        public int GetActureHeight(ref int rows)
        {
            // Wraps with a temporary Graphics at the same width OnPaint uses, so the height
            // matches what will be drawn.
            System.Drawing.Graphics g = this.CreateGraphics();
            int maxcontrolwidth = Width - 10;
            GetSubString(g, maxcontrolwidth);
            g.Dispose();

            // The height is capped at three rows, and the rest of the text is reached by
            // scrolling. In this branch rows is not written, so the caller's value is left as it
            // was. For example, 5 rows with an ItemHeight of 22 give 66.
            if (m_SubContent.Length > 3)
            {
                this.Height = ItemHeight * 3;
                return ItemHeight * 3;
            }
            else
            {
                // Empty text gives zero rows and so a height of zero.
                this.Height = ItemHeight * m_SubContent.Length;
                rows = m_SubContent.Length;
                return ItemHeight * m_SubContent.Length;
            }
        }
        #endregion

        #region  获取或者设置每一项的内容
        /// <summary>
        /// 获取或者设置每一项的内容
        /// </summary>
        public string MessageContent
        {
            get
            {
                // Each read strips line feeds and saves the stripped text back into the field;
                // carriage returns are kept.
                m_MessageContent = m_MessageContent.Replace("\n", "");
                return m_MessageContent;
            }
            set
            {
                m_MessageContent = value;
            }
        }
        #endregion

        #region 鼠标在控件范围内的移动的响应函数
        /// <summary>
        /// 鼠标在控件范围内的移动的响应函数
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
			//获取鼠标的坐标
            m_ptMousePos = e.Location;
            // While the slider is held down, every move drags it, and the mouse event is not
            // passed on to the base class.
            if (chatVScroll.IsMouseDown)
            {
				//拖动滚动条
                chatVScroll.MoveSliderFromLocation(e.Y);
                Invalidate();
                return;
            }
            else
            {
                // Hover tracking is done only while the scroll bar is shown, and a pointer over
                // the bar is not passed on.
                if (chatVScroll.ShouldBeDraw)
                {
		    //得到整个滚动条的区域
                    if (chatVScroll.Bounds.Contains(m_ptMousePos))
                    {
		            //如果鼠标在滚动的滑块范围内
                        if (chatVScroll.SliderBounds.Contains(m_ptMousePos)) 
			      {
			     //给IsMouseOnSlider赋值
				 chatVScroll.IsMouseOnSlider = true; 
			      }
                        else 
			      {
				 chatVScroll.IsMouseOnSlider = false; 
			       }
                        Invalidate();
                        return;
                    }
                    // The pointer is outside the bar, so the slider's hover state is cleared
                    // before the event is passed on.
                    chatVScroll.ClearAllMouseOn();
                }

                // Only positions outside the bar are shifted into content coordinates. Positions
                // over the bar returned above without the shift, and OnClick compares the stored
                // point with the bar bounds.
                m_ptMousePos.Y += chatVScroll.Value;
                base.OnMouseMove(e);
            }
        }
        #endregion

        #region 鼠标离开控件的响应函数
        protected override void OnMouseLeave(EventArgs e)
        {
            chatVScroll.ClearAllMouseOn();
            base.OnMouseLeave(e);
        }
        #endregion

        #region 自定义事件
        /// <summary>
        /// 定义一个委托类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ClickEventHandler(object sender, SelectItemEventArgs e);

        /// <summary>
        /// 定义一个类
        /// </summary>
        public class SelectItemEventArgs
        {
            /// <summary>
            ///初始化
            /// </summary>
            /// <param name="CountryName1"></param>
            /// <param name="AreaCode1"></param>
            public SelectItemEventArgs(string CountryName1, string AreaCode1, ClickType ClickType1, string name1)
            {
                // All four values are kept as public fields for the ClickItem handlers.
                this.CountryName = CountryName1;
                this.AreaCode = AreaCode1;
                this.ClickType = ClickType1;
                this.panelname = name1;
            }
            public string CountryName = "";
            public string AreaCode = "";
            public ClickType ClickType = ClickType.Select;
            public string panelname = "";

        }

        /// <summary>
        /// 点击项的事件
        /// </summary>
        public event ClickEventHandler ClickItem;

        public string PanelName
        {
            set
            {
                this.name = value;
            }

            get
            {
                return this.name;
            }
        }
        #endregion

        #region 鼠标事件 click
        protected override void OnClick(EventArgs e)
        {
            // No jump is made while a drag is marked active.
            if (chatVScroll.IsMouseDown) return;
            if (chatVScroll.ShouldBeDraw)
            {
                // A click on the bar track moves the slider to the clicked Y and does not raise
                // Click.
                if (chatVScroll.Bounds.Contains(m_ptMousePos))
                {
                    chatVScroll.MoveSliderToLocation(m_ptMousePos.Y);
                    return;
                }
            }
            base.OnClick(e); 
        }
        #endregion

        #region OnPaint函数
        /// <summary>
        /// 绘制分割后的每一行文字和滚动条
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;
                // Rows are drawn shifted up by the scroll value; the transform is reset before the
                // bar is drawn so the bar stays in place.
                g.TranslateTransform(0, -chatVScroll.Value);

                int maxcontrolwidth = Width - 10;
                // Reserves 10 pixels, the same width GetActureHeight uses, so both produce the
                // same rows.
                GetSubString(g, maxcontrolwidth);

                SolidBrush MessageContentBrush = new SolidBrush(FontColor);
                if (m_SubContent != null && m_SubContent.Length > 0)
                {
                    int rowheight = ItemHeight;
                    // Rows start at the lowercase leftMargin field, which stays 0; LeftMargin is
                    // used only by InterceptString and DrawListItem.
                    Point startpoint = new Point(leftMargin, 0);
                    //计算整个控件的总高度
                    int totalheight = 0;
     
                    for (int i = 0, length = m_SubContent.Length; i < length; i++)
                    {
                        if (m_SubContent[i].Contains('\n'))
                        {
                            m_SubContent[i] = m_SubContent[i].Replace("\n", "");
                        }
                        g.DrawString(m_SubContent[i], MessageFont, MessageContentBrush, startpoint);
                        startpoint.Y = startpoint.Y + rowheight;

                        // totalheight ends as rows times ItemHeight, for example 5 rows of 22 give
                        // 110, and becomes the scroll bar's virtual height.
                        totalheight += rowheight;
                    }

                    g.ResetTransform();
                  
                    if (m_SubContent != null && m_SubContent.Length > 0)
                    {
                        chatVScroll.VirtualHeight = totalheight;
                    }
              
                  
                    // The bar is drawn only when the scroll bar reports it should be, and after
                    // the reset so it uses control coordinates.
                    if (chatVScroll.ShouldBeDraw)
                        chatVScroll.ReDrawScroll(g);
                }
                MessageContentBrush.Dispose();
            }
            catch (Exception)
            {
                
            }

            base.OnPaint(e);
        }
        #endregion


        #region 截取字符串


        ////截取字符串
        private string InterceptString(string content, Font font, Rectangle rect)
        {
            // Returns the text unchanged if it fits, or else the longest prefix that fits before
            // "..." with the ellipsis added. If no prefix from the first guess up to the full text
            // reaches the limit, the loop ends and the empty string is returned.
            string strInterception = "";

            Size size = TextRenderer.MeasureText(content, font);

            // Width left after both margins and 10 more pixels. For example, a rectangle 300 wide
            // with LeftMargin 13 and RightMargin 0 gives 277.
            int maxcontrolwidth = rect.Width - LeftMargin - RightMargin - 10;

            if (size.Width < maxcontrolwidth)
            {
                return content;
            }

            Size glyphSize = TextRenderer.MeasureText("好", font);

            int ellipsisWidth = TextRenderer.MeasureText("...", font).Width;

            maxcontrolwidth -= ellipsisWidth;

            // The first prefix length tried is the space left after the ellipsis divided by one
            // wide glyph, rounded down. For example, if the ellipsis measures 12 pixels and the
            // glyph 14, then 265 / 14 gives 18.
            int maxrowstrnum = Convert.ToInt32(Math.Floor(maxcontrolwidth * 1.0 / glyphSize.Width));

            int substrWidth = 0;

            for (int i = maxrowstrnum; i <= content.Length; i++)
            {
                string substr = content.Substring(0, i);
                substrWidth = TextRenderer.MeasureText(substr, font).Width;
                // An exact fit keeps the whole prefix.
                if (substrWidth == maxcontrolwidth)
                {
                    strInterception = substr + "...";
                    return strInterception;
                }
                else if (substrWidth > maxcontrolwidth)
                {

                    // The first prefix wider than the limit loses its last character, so the
                    // result fits.
                    substr = content.Substring(0, i - 1);
                    strInterception = substr + "...";

                    return strInterception;
                }

            }
            return strInterception;

        }
        #endregion
   
        #region 绘制列表项
        /// <summary>
        /// Fills the row with itemColor, then draws according to ComType. One draws the name
        /// truncated with an ellipsis, Two draws the name on the left and the area code on the
        /// right, MainTitle centres the name, and FenGexian draws a one-pixel divider along the top
        /// of the row.
        /// </summary>
        protected virtual void DrawListItem(Graphics g, ChatListPhoneItem item, Rectangle rectItem)
        {
            //画矩形框
            SolidBrush sbrect = new SolidBrush(itemColor);
            g.FillRectangle(sbrect, rectItem);

            if (item.ComType == ChatListPhoneItem.ComboxType.One)
            {
                int nameHeight = Convert.ToInt32(g.MeasureString(item.CountryName, ContentFont).Height);
                // top is the Y that centres the text vertically in the row.
                int top = rectItem.Y + (rectItem.Height - nameHeight) / 2;

                // Only the One layout truncates the name; the other layouts draw it at full
                // length.
                string strintercption = InterceptString(item.CountryName, ContentFont, rectItem);

                g.DrawString(strintercption, ContentFont, new SolidBrush(ContentColor), new Point(LeftMargin, top));

            }
            else if (item.ComType == ChatListPhoneItem.ComboxType.Two)
            {
                int nameHeight = Convert.ToInt32(g.MeasureString(item.CountryName, ContentFont).Height);
                int top = rectItem.Y + (rectItem.Height - nameHeight) / 2;
                g.DrawString(item.CountryName, ContentFont, new SolidBrush(ContentColor),
                    new Point(LeftMargin, top));
 

 
                // The code's width plus 1 pixel is taken from the right edge. For example, in a
                // row 300 wide with a code measuring 30, x = 300 - 10 - 0 - 31 = 259.
                int halfsize_AreaCode = Convert.ToInt32(g.MeasureString(item.AreaCode, ContentFont).Width) + 1;
                halfsize_AreaCode = rectItem.Width - 10 - RightMargin - halfsize_AreaCode;

                g.DrawString(item.AreaCode, ContentFont, new SolidBrush(ContentColor),
                    new Point(halfsize_AreaCode, top));

	        
            }
            else if (item.ComType == ChatListPhoneItem.ComboxType.MainTitle)
            {
                int nameHeight = Convert.ToInt32(g.MeasureString(item.CountryName, ContentFont).Height);
                // nameHeight is reused here as the Y that centres the title vertically.
                nameHeight = rectItem.Y + (rectItem.Height - nameHeight) / 2;

                int width = Convert.ToInt32(g.MeasureString(item.CountryName, ContentFont).Width);
                // X that centres the title horizontally. For example, a title 80 wide in a row 300
                // wide starts at 110.
                width = (rectItem.Width - width) / 2;
                g.DrawString(item.CountryName, ContentFont, new SolidBrush(ContentColor),
                    new Point(width, nameHeight));
            }
            else if (item.ComType == ChatListPhoneItem.ComboxType.FenGexian)
            {
                System.Drawing.Pen p = new Pen(new SolidBrush(FenGeXian), 1);
                // The divider runs from x = 13 to 13 pixels short of the row's right edge, at the
                // row's top Y.
                g.DrawLine(p, new Point(13, rectItem.Y), new Point((rectItem.Width - 10 - 3), rectItem.Y));
            }
        }
     
        #endregion

        #region 释放资源、销毁缓存
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the fonts and scroll bar are not
            // released in this method.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 组件设计器生成的代码
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
