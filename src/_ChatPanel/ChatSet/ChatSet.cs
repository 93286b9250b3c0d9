/*
 * Draws a vertically scrolling list of settings rows on a WinForms control and turns mouse input
 * into hover images, check toggles and ClickImage events. Rows live in the nested
 * ChatListItemCollection. OnPaint lays them out top to bottom in content coordinates shifted by
 * the scroll value, stores each row's Bounds and ImageClickRect, and sets the scroll bar's virtual
 * height. OnMouseMove and OnClick then hit-test against those stored rectangles, so they depend on
 * a paint having run since the rows changed. The collection invalidates the owner when it changes
 * the list, so the layout is redone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using _CustomChatPanel;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace _ChatPanel.ChatSet
{
    /// <summary>
    /// The constructor creates the row collection and the ChatListVScroll over this control, and
    /// the scroll colour properties, paint and mouse handlers all read these. Row state
    /// (Selectedstate, ImageClick, text) is changed in place by the mouse handlers and by
    /// SetSelectedItem.
    /// </summary>
    public class ChatSet : Control
    {
        #region 设置相关
        /// <summary>
        /// All three Status colours have equal red, green and blue parts, so they are greys.
        /// DrawListItem uses them only for XiaLaKuang row backgrounds: Status1 is the default,
        /// Status2 is shown while hovered and Status3 while selected.
        /// </summary>
        public static Color Status1 = Color.FromArgb(Convert.ToInt32("EE", 16), Convert.ToInt32("EE", 16), Convert.ToInt32("EE", 16));        //背景色
        public static Color Status2 = Color.FromArgb(Convert.ToInt32("F7", 16), Convert.ToInt32("F7", 16), Convert.ToInt32("F7", 16));        //鼠标移动到条目上背景色
        public static Color Status3 = Color.FromArgb(Convert.ToInt32("E3", 16), Convert.ToInt32("E3", 16), Convert.ToInt32("E3", 16));        //条目被选中时颜色
        public static Color FontColor1 = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));    //第一项中文字体颜色
        #endregion


        #region 事件相关
        /// <summary>
        /// Payload for ClickImage. rect carries the row bounds for close and XiaLa clicks and stays
        /// empty for Check clicks. clicktye defaults to ClickChatSetClose when a constructor is not
        /// given a different type.
        /// </summary>
        public class ClickItemEventArgs
        {
            public Rectangle rect = new Rectangle(0, 0, 0, 0);
            public ChatSetClickType clicktye = ChatSetClickType.ClickChatSetClose;
            /// <summary>
            /// Setpara is "1" or "0" for Check clicks, where OnClick fills it through GetSetInfo.
            /// It stays null when the two-argument constructor is used.
            /// </summary>
            public string Setpara;
            public ClickItemEventArgs(Rectangle rect1, ChatSetClickType clicktye1)
            {
                rect = rect1;
                clicktye = clicktye1;
            }
            public ClickItemEventArgs(Rectangle rect1, ChatSetClickType clicktye1,string Setpara1)
            {
                rect = rect1;
                clicktye = clicktye1;
                Setpara = Setpara1;
            }
        }

        public delegate void ClickEventHandler(object sender, ClickItemEventArgs e);

        /// <summary>
        /// OnClick picks one of these values: ClickChatSetClose for a Title row's close image,
        /// ClickChatSetXiaLa for a XiaLaKuang row, and the other three for Check rows by their
        /// text.
        /// </summary>
        public enum ChatSetClickType
        {
            ClickChatSetClose,
            ClickChatSetXiaLa,
            NotDisturb,
            ShowPhone,
            ChatTopper,
        }

        /// <summary>
        /// Raised only from OnClick. When no handler is attached, Check rows still toggle their
        /// image, but clicks on the close image or on XiaLaKuang rows change nothing.
        /// </summary>
        public event ClickEventHandler ClickImage;
        #endregion
        public int RightMarhin = 50;                         //列表项右边距
        /// <summary>
        /// OnPaint passes this as the text x position for every row except the first, which uses
        /// 13.
        /// </summary>
        private int LeftMargin = 50;                        //左边距
        public string Memid = "";                           //聊天对方的ID
        public string Title = "聊天设置";
        #region 关闭图片资源
        private Image m_CloseStatus1 = null;
        private Image m_CloseStatus2 = null;
        private Image m_CloseStatus3 = null;
        #endregion

        #region 下啦图片
        private Image m_XialaStatus1 = null;
        private Image m_XialaStatus2 = null;
        private Image m_XialaStatus3 = null;
        #endregion

        /// <summary>
        /// Check rows use these images by Selectedstate. Images 1 and 2 belong to the 1–3 group,
        /// with 2 shown while the pointer is over the check image. Images 4 and 5 belong to the 4–6
        /// group, with 5 shown while hovered.
        /// </summary>
        public Image m_SlectedStatus1 = null;   //选中后状态1
        public Image m_SlectedStatus2 = null;   //选中后移动到状态2
        public Image m_SlectedStatus3 = null;   //选中后备用状态3

        public Image m_SlectedStatus4 = null;   //没选中状态4
        public Image m_SlectedStatus5 = null;   //没选中移动状态5
        public Image m_SlectedStatus6 = null;   //没选中备用状态6

        /// <summary>
        /// Row under the pointer, set at the end of a row hit in OnMouseMove. It drives the Status2
        /// fill and tells the next move which row's hover image to restore.
        /// </summary>
        ChatSetItem m_mouseOnItem = null;       //保存鼠标移动的项
        /// <summary>
        /// XiaLaKuang row last clicked while a ClickImage handler was attached. It is painted with
        /// Status3 and cleared by SetSelectedItem.
        /// </summary>
        ChatSetItem selectItem = null;
        public bool ChatTopper = false;//聊天置顶
        public bool NotDidturb = false;//消息免打扰
        public bool ShowPhone = false;//向对方显示手机号

        /// <summary>
        /// Container created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private IContainer components = null;

        public Image CloseStatus1 { get => m_CloseStatus1; set => m_CloseStatus1 = value; }//图片
        public Image CloseStatus2 { get => m_CloseStatus2; set => m_CloseStatus2 = value; }
        public Image CloseStatus3 { get => m_CloseStatus3; set => m_CloseStatus3 = value; }

        public Image XialaStatus1 { get => m_XialaStatus1; set => m_XialaStatus1 = value; }
        public Image XialaStatus2 { get => m_XialaStatus2; set => m_XialaStatus2 = value; }
        public Image XialaStatus3 { get => m_XialaStatus3; set => m_XialaStatus3 = value; }

        public Image SlectedStatus1 { get => m_SlectedStatus1; set => m_SlectedStatus1 = value; }
        public Image SlectedStatus2 { get => m_SlectedStatus2; set => m_SlectedStatus2 = value; }
        public Image SlectedStatus3 { get => m_SlectedStatus3; set => m_SlectedStatus3 = value; }
        public Image SlectedStatus4 { get => m_SlectedStatus4; set => m_SlectedStatus4 = value; }
        public Image SlectedStatus5 { get => m_SlectedStatus5; set => m_SlectedStatus5 = value; }
        public Image SlectedStatus6 { get => m_SlectedStatus6; set => m_SlectedStatus6 = value; }

        /// <summary>
        /// The Content setting makes the designer serialize the items inside the collection rather
        /// than a reference to it. The getter rebuilds the collection if the field is null,
        /// although the constructor already creates it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChatListItemCollection Items           // 列表每项
        {
            get
            {
                if (items == null)
                    items = new ChatListItemCollection(this);
                return items;
            }
        }

        /// <summary>
        /// 设定滚动阿条颜色
        /// </summary>
        [DefaultValue(typeof(Color), "LightYellow")]
        [Category("ControlColor")]
        [Description("滚动条的背景颜色")]
        public Color ScrollBackColor
        {
            // The scroll colour properties read and write the ChatListVScroll directly, so they
            // need the constructor to have run.
            get => chatVScroll.BackColor;
            set => chatVScroll.BackColor = value;
        }

        /// <summary>
        /// 设定滚动条滑块颜色
        /// </summary>
        [DefaultValue(typeof(Color), "Gray")]
        [Category("ControlColor")]
        [Description("滚动条滑块默认情况下的颜色")]
        public Color ScrollSliderDefaultColor
        {
            get => chatVScroll.SliderDefaultColor;
            set => chatVScroll.SliderDefaultColor = value;
        }

        /// <summary>
        /// 设定滚动条滑块被点击
        /// </summary>
        [DefaultValue(typeof(Color), "DarkGray")]
        [Category("ControlColor")]
        [Description("滚动条滑块被时候的颜色")]
        public Color ScrollSliderDownColor
        {
            get => chatVScroll.SliderDownColor;
            set => chatVScroll.SliderDownColor = value;
        }

        /// <summary>
        /// 设定滚动条滑块进入时候的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "DarkGray")]
        [Category("ControlColor")]
        [Description("滚动条滑块进入时候的颜色")]
        public Color ScrollSliderInColor
        {
            get => chatVScroll.SlideInColor;
            set => chatVScroll.SlideInColor = value;
        }

        /// <summary>
        /// Replaces the text of the first XiaLaKuang row, clears selection and hover, and repaints
        /// that row. Later XiaLaKuang rows are left alone, and with none present nothing happens.
        /// </summary>
        public void SetSelectedItem(string text)                                                        //选中项
        {
            foreach(ChatSetItem item in items)
            {
                if(item.ItemState == ChatSetItem.ChatSetListItemState.XiaLaKuang)
                {
                    item.text = text;
                    selectItem = null;          //设置选中
                    m_mouseOnItem = null;       //对应移动离开状态
                    // The text and fields are written on the calling thread. Only the invalidate
                    // is sent through Invoke when the call comes from a thread other than the one
                    // that owns the control.
                    if (InvokeRequired)
                    {
                        Invoke(new EventHandler((s, a) =>//匿名回调操作界面更新
                        {
                            //重绘界面  判断是否是下拉框  才需要
                            Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
                        }));
                    }
                    else
                    {
                        //重绘界面
                        Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
                    }
                    // Stopping here means only the first XiaLaKuang row is ever updated.
                    return;
                }
            }
        }


        /// <summary>
        /// Reports a Check row's state as "1" when its Selectedstate is 4 or more, and "0"
        /// otherwise. Example: a row with text "消息免打扰" and Selectedstate 4 gives "1". The first
        /// Check row whose text equals content decides the result.
        /// </summary>
        public void GetSetInfo(string content,ref string para)                                                //获取设置信息
        {
            // "0" is the result when the list is empty or no Check row has matching text.
            para = "0";
            if (items.Count > 0)//判断存在的设置条数
            {
                foreach (ChatSetItem item in items)
                {
                    if (item.ItemState == ChatSetItem.ChatSetListItemState.Check)//判断类型
                   {
                        if (content == item.text)//设置菜单项
                        {
                            if (item.Selectedstate >= 4)
                            {
                                para = "1";
                            }
                            return;
                        }
                   }              
                }
            }
        }

        /// <summary>
        /// 绘制控件一个列表项
        /// </summary>
        /// <param name="g">画板</param>
        /// <param name="item">预绘制列表项</param>
        /// <param name="rectItem">列表项矩形范围</param>
        protected virtual void DrawListItem(Graphics g, ChatSetItem item, Rectangle rectItem,int leftmargin,int imagesize,int rightmargin)
        {
            SolidBrush sb = new SolidBrush(Color.FromArgb(Convert.ToInt32("AA", 16), Convert.ToInt32("AA", 16), Convert.ToInt32("AA", 16)));         //申请绘制矩形

            // Only XiaLaKuang rows get a background. It is inset 50 pixels on each side, and
            // selection (Status3) takes priority over hover (Status2), which takes priority over
            // Status1.
            if (item.ItemState == ChatSetItem.ChatSetListItemState.XiaLaKuang)//判断状态 实现背景色
            {
                if (item.Equals(selectItem))
                {
                    sb.Color = Status3;
                    g.FillRectangle(sb, new Rectangle(rectItem.X + 50, rectItem.Y, rectItem.Width - 100, rectItem.Height));
                }
                else
                {
                    if (item.Equals(m_mouseOnItem))//鼠标移动到的条目色
                    {
                        sb.Color = Status2;
                    }
                    else
                    {
                        sb.Color = Status1;
                    }
                    g.FillRectangle(sb, new Rectangle(rectItem.X + 50, rectItem.Y, rectItem.Width - 100, rectItem.Height));
                }
            }

            SizeF contentSize = g.MeasureString(item.text, item.ContentFont);            //绘制字符串
            // The text is centred vertically in the row. Example: a 40-pixel row with 16-pixel
            // text starts 12 pixels below the row top.
            PointF contentPoint = new PointF(leftmargin, rectItem.Location.Y + (rectItem.Height - contentSize.Height) / 2);
            sb = new SolidBrush(item.col);         //申请绘制矩形
            if (item.ItemState == ChatSetItem.ChatSetListItemState.XiaLaKuang)
            {
                // XiaLaKuang text starts 13 pixels further right than the margin passed in, which
                // keeps it inside the inset background.
                contentPoint.X += 13;//设置字体显示位置
            }
            g.DrawString(item.text, item.ContentFont, sb, contentPoint);

            if (item.ImageClick != null)                                                //最右方标志
            {
                if (item.ItemState == ChatSetItem.ChatSetListItemState.XiaLaKuang)
                {
                    // The XiaLaKuang image is anchored to the control's right edge using the
                    // image's own width. It is always drawn at 38 by 40, whatever its pixel size.
                    item.ImageClickRect = new Rectangle(Width - rightmargin - item.ImageClick.Width, rectItem.Location.Y + (rectItem.Height - item.ImageClick.Height) / 2, 38, 40);
                    g.DrawImage(item.ImageClick, item.ImageClickRect);
                }
                else
                {
                    // Check and Title images are drawn as a square as wide as the image, centred
                    // vertically. Example: Width 300, right margin 50 and an 18-pixel image give x
                    // = 232.
                    imagesize = item.ImageClick.Width;// 设置选择框图片的大小
                    item.ImageClickRect = new Rectangle(Width - rightmargin - imagesize, rectItem.Location.Y + (rectItem.Height - imagesize) / 2,imagesize, imagesize);
                    g.DrawImage(item.ImageClick, item.ImageClickRect);
                }
            }

            // Bounds and ImageClickRect are stored in content coordinates, unshifted by scrolling.
            // The mouse handlers add the scroll value to the pointer before testing against them.
            item.Bounds = new Rectangle(rectItem.Location, rectItem.Size);              //绘制整个条目的位置
        }

        private ChatListItemCollection items;
        private ChatListVScroll chatVScroll;

        /// <summary>
        /// The collection and scroll bar must exist before the first paint or mouse event, since
        /// every handler reads them without null checks.
        /// </summary>
        public ChatSet()
        {
            InitializeComponent();
            items = new ChatListItemCollection(this);
            chatVScroll = new ChatListVScroll(this);
        }
 
        /// <summary>
        /// 重载绘制事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Drawing in shifted coordinates lets rows be laid out from y = 0 while the visible
            // part follows the scroll value.
            g.TranslateTransform(0, (-chatVScroll.Value));              //虚拟坐标 
            if (items != null && items.Count > 0)
            {
                // Layout starts at the top with the first row's height. Each later row takes its
                // own height and top margin in the loop.
                Rectangle rectItem = new Rectangle(0, 0, Width, items[0].ListItemHight);
                try
                {
                    for (int i = 0, Len = items.Count; i < Len; i++)
                    {
                        // The first row gets a 13-pixel left margin and a 6-pixel right margin.
                        // All other rows use LeftMargin and a 50-pixel right margin.
                        if (i == 0)
                        {
                            DrawListItem(g, items[i], rectItem,13,30,6);
                        }
                        else
                        {
                            DrawListItem(g, items[i], rectItem,LeftMargin,18,50);
                        }
                        if (i < items.Count - 1)
                        {
                            // Example: a first row of height 40, followed by a row with topmargin
                            // 10 and height 30, places the second row at y = 50 with height 30.
                            rectItem.Y = rectItem.Bottom + items[i + 1].topmargin;                 //下移一行          
                            rectItem.Height = items[i + 1].ListItemHight;
                        }
                        else
                        {
                            //最后一个处理
                            rectItem.Height = items[i].ListItemHight;
                            rectItem.Y = rectItem.Bottom;
                        }
                    }
                    // The transform is reset so the scroll bar is drawn in client coordinates and
                    // stays fixed while rows scroll.
                    g.ResetTransform();                                 //恢复坐标

                    if (items != null && items.Count > 0)
                    {
                        // With those rows the loop ends with rectItem at Y 120 and height 30, so
                        // the virtual height is 150 - 30 = 120, the last row's bottom.
                        chatVScroll.VirtualHeight = rectItem.Bottom - items[items.Count - 1].ListItemHight;                      //计算虚拟高度
                    }

                    // An exception from any row stops drawing of the later rows and the scroll
                    // bar, but base.OnPaint below still runs.
                    if (chatVScroll.ShouldBeDraw)//画滚动条
                        chatVScroll.ReDrawScroll(g);
                }
                catch { }
            }
            // This also runs when the list is empty, in which case no rows are drawn and the
            // virtual height is not updated.
            base.OnPaint(e);//处理注册的事件，就可以在使用控件的地方，相应处理函数了
        }

        /// <summary>
        /// Holds client coordinates when the last move ended over the scroll bar or during a drag.
        /// Otherwise it holds content coordinates, since the scroll value is added below. OnClick
        /// reads it in that same state.
        /// </summary>
        Point m_ptMousePos;

        protected override void OnMouseMove(MouseEventArgs e)
        {
            m_ptMousePos = e.Location;                                  //记录鼠标位置
            // During a slider drag, all movement goes to the scroll bar and no row is hit-tested.
            if (chatVScroll.IsMouseDown)                                //判断是否是鼠标拉动滚动条
            {
                chatVScroll.MoveSliderFromLocation(e.Y);
                return;
            }

            if (chatVScroll.ShouldBeDraw)
            {
                // Over the scroll bar the method returns before converting to content coordinates.
                // This keeps m_ptMousePos comparable with chatVScroll.Bounds in OnClick.
                if (chatVScroll.Bounds.Contains(m_ptMousePos))
                {
                    if (chatVScroll.SliderBounds.Contains(m_ptMousePos))
                        chatVScroll.IsMouseOnSlider = true;              //判断是否在滑动滚动条内部
                    return;
                }
                else
                {
                    // Leaving the scroll bar clears its hover flags so it stops drawing a hovered
                    // slider.
                    chatVScroll.ClearAllMouseOn();                       //滚动条移动到外部
                }
            }

            // Converts to content coordinates to match the Bounds stored during paint. Example:
            // pointer y 20 with scroll value 100 tests against content y 120.
            m_ptMousePos.Y += chatVScroll.Value;                        //只需考虑滚动条上面的遗落部分

            // The first row whose bounds contain the pointer is handled, and the method returns.
            // Rows are laid out without overlap, so at most one row matches.
            for (int i = 0, Len = items.Count; i < Len; i++)            //判断是否在同户区域
            {
                bool isEnterItem = false;                               //是否在条目范围内
                if (items[i].Bounds.Contains(m_ptMousePos))
                {
                    #region 针对下拉类型
                    // For XiaLaKuang rows, anywhere inside the bounds counts as entering. For
                    // Check and Title rows, only the image rectangle does.
                    if (items[i].ItemState == ChatSetItem.ChatSetListItemState.XiaLaKuang)
                    {
                        isEnterItem = true;//判断移动到范围内
                    }
                    if (items[i].ImageClickRect.Contains(m_ptMousePos))
                    {
                        if (items[i].ItemState == ChatSetItem.ChatSetListItemState.Check)
                        {
                            #region check 处理
                            isEnterItem = true;
                            // Hovering a check image moves state 1 or 3 to 2, and 4 or 6 to 5, so
                            // the group (below 4 or 4 and above) is kept while a hover image is
                            // shown.
                            if (items[i].Selectedstate == 1 || items[i].Selectedstate == 3)
                            {
                                //换照片
                                items[i].ImageClick = m_SlectedStatus2;
                                items[i].Selectedstate = 2;
                                Invalidate(new Rectangle(items[i].ImageClickRect.X, items[i].ImageClickRect.Y - chatVScroll.Value, items[i].ImageClickRect.Width,
                                items[i].ImageClickRect.Height));
                            }
                            if (items[i].Selectedstate == 4 || items[i].Selectedstate == 6)
                            {
                                //换照片
                                items[i].Selectedstate = 5;
                                items[i].ImageClick = m_SlectedStatus5;
                                Invalidate(new Rectangle(items[i].ImageClickRect.X, items[i].ImageClickRect.Y - chatVScroll.Value, items[i].ImageClickRect.Width,
                                items[i].ImageClickRect.Height));
                            }
                            #endregion
                        }
                        // Hovering the close image swaps in CloseStatus2. Only the image rectangle
                        // is repainted.
                        if (items[i].ItemState == ChatSetItem.ChatSetListItemState.Title)
                        {
                            //关闭照片动态变换处理
                            isEnterItem = true;
                            items[i].ImageClick = CloseStatus2;
                            Invalidate(new Rectangle(items[i].ImageClickRect.X, items[i].ImageClickRect.Y - chatVScroll.Value, items[i].ImageClickRect.Width,
                                items[i].ImageClickRect.Height));
                        }
                        // The hovered XiaLaKuang row is repainted only when it changes, so Status2
                        // is not redrawn on every small move.
                        if (items[i].ItemState == ChatSetItem.ChatSetListItemState.XiaLaKuang && (!items[i].Equals(m_mouseOnItem)))//下拉框类型
                        {
                            //保存被鼠标划过的区域
                            m_mouseOnItem = items[i];
                            //重绘
                            Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value,
                                items[i].Bounds.Width, items[i].Bounds.Height));
                        }
                    }
                    else
                    {
                      //非CheckBox
                      if ((m_mouseOnItem != null) && !isEnterItem)
                        {
                            // Hover images are restored only while the pointer is still inside
                            // this same row but off its image, and m_mouseOnItem still points at
                            // it.
                            if (items[i].Equals(m_mouseOnItem))
                            {
                                //重绘
                                bool needInvalidate = false;
                                // Leaving the image reverses the hover step: 2 goes back to 1 and
                                // 5 back to 4. Only a change triggers a repaint.
                                if (items[i].ItemState == ChatSetItem.ChatSetListItemState.Check)
                                {
                                    #region check 处理
                                    if (items[i].Selectedstate == 2)
                                    {
                                        items[i].ImageClick = m_SlectedStatus1;
                                        items[i].Selectedstate = 1;
                                        needInvalidate = true;
                                    }
                                    if (items[i].Selectedstate == 5)
                                    {
                                        items[i].Selectedstate = 4;
                                        items[i].ImageClick = m_SlectedStatus4;
                                        needInvalidate = true;
                                    }
                                    if (needInvalidate)
                                    {
                                        Invalidate(new Rectangle(items[i].ImageClickRect.X, items[i].ImageClickRect.Y - chatVScroll.Value, items[i].ImageClickRect.Width,
                                        items[i].ImageClickRect.Height));
                                    }
                                    #endregion
                                }
                                if (items[i].ItemState == ChatSetItem.ChatSetListItemState.Title)
                                {
                                    //处理关闭符号
                                    items[i].ImageClick = CloseStatus1;
                                    Invalidate(new Rectangle(items[i].ImageClickRect.X, items[i].ImageClickRect.Y - chatVScroll.Value, items[i].ImageClickRect.Width,
                                    items[i].ImageClickRect.Height));
                                  
                                }
                                if(items[i].ItemState == ChatSetItem.ChatSetListItemState.XiaLaKuang)
                                { 
                                    //判断离开区域
                                    m_mouseOnItem = null;
                                    Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value,
                                    items[i].Bounds.Width, items[i].Bounds.Height));
                                }
                            }
                        }    
                    }

                    //跟新鼠标光标
                    if (isEnterItem)
                    {
                        // Hover is tracked only for rows the pointer has entered, so m_mouseOnItem
                        // is null when a Check or Title row is hit away from its image.
                        Cursor = Cursors.Hand;
                        m_mouseOnItem = items[i];
                    }
                    else
                    {
                        Cursor = Cursors.Arrow;
                        m_mouseOnItem = null;
                    }
                    #endregion
                    return;
                }
            }

            //离开区域后
            Cursor = Cursors.Arrow;
            // base.OnMouseMove, and with it the MouseMove event, is reached only when the pointer
            // is outside the scroll bar and outside every row.
            m_mouseOnItem = null;
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A left press on the slider starts a drag, which OnMouseMove follows and OnMouseUp ends.
            if (e.Button == MouseButtons.Left && chatVScroll.SliderBounds.Contains(e.Location))
            {
                chatVScroll.IsMouseDown = true;
                chatVScroll.MouseDownY = e.Y;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing the left button ends any slider drag started in OnMouseDown.
            if (e.Button == MouseButtons.Left)
                chatVScroll.IsMouseDown = false;
            base.OnMouseUp(e);
        }
       
        protected override void OnClick(EventArgs e)//鼠标点击处理
        {
            // A press that began on the slider leaves IsMouseDown set, so that click is not
            // treated as a scroll-track click or a row click.
            if (chatVScroll.IsMouseDown) return;                        //判断是否是拖动滚动条点击
            if (chatVScroll.ShouldBeDraw)//滚动条判断
            {
                // A click in the scroll bar area moves the slider to the click position instead of
                // reaching the rows.
                if (chatVScroll.Bounds.Contains(m_ptMousePos))
                {
                    chatVScroll.MoveSliderToLocation(m_ptMousePos.Y);   //鼠标点击区域
                    return;
                }
            }

            // Every row is checked without stopping at the first hit. Label rows never react to
            // clicks.
            foreach (ChatSetItem item in items)
            {
                if(item.ItemState != ChatSetItem.ChatSetListItemState.Label)
                {
                    if (item.Bounds.Contains(m_ptMousePos))//点击区域处理
                    {
                        if (item.ItemState == ChatSetItem.ChatSetListItemState.Check)                //check选项点击
                        {
                              if (item.ImageClickRect.Contains(m_ptMousePos))
                              {
                                  // A click toggles between the groups: any state up to 3 becomes
                                  // 4, and any state of 4 or more becomes 1. Example: a hovered
                                  // row in state 2 becomes 4, and GetSetInfo then reports "1" for
                                  // it, because the toggle happens first.
                                  if (item.Selectedstate <= 3)
                                  {
                                      //换照片
                                      item.ImageClick = m_SlectedStatus4;
                                      item.Selectedstate = 4;
                                      Invalidate(new Rectangle(item.ImageClickRect.X, item.ImageClickRect.Y - chatVScroll.Value, item.ImageClickRect.Width,
                                      item.ImageClickRect.Height));
                                  }
                                  else if (item.Selectedstate >= 4)
                                  {
                                      //换照片
                                      item.ImageClick = m_SlectedStatus1;
                                      item.Selectedstate = 1;
                                      Invalidate(new Rectangle(item.ImageClickRect.X, item.ImageClickRect.Y - chatVScroll.Value, item.ImageClickRect.Width,
                                      item.ImageClickRect.Height));
                                  }
                              }
                              //点击区域
                              if (ClickImage != null)
                              {
                                //保存条目的变量
                                ClickItemEventArgs args = new ClickItemEventArgs(new Rectangle(0, 0, 0, 0), ChatSetClickType.NotDisturb);
                                string settingName = "";
                                  // The event type is chosen by exact row text. For any other
                                  // text, settingName stays empty and the type stays NotDisturb.
                                  // GetSetInfo then leaves Setpara at "0" unless some Check row
                                  // has empty text.
                                  if (item.text == "聊天置顶")
                                  {
                                       args.clicktye = ChatSetClickType.ChatTopper;
                                       settingName = "聊天置顶";
                                  }
                                  else if (item.text == "消息免打扰")
                                  {
                                      args.clicktye = ChatSetClickType.NotDisturb;
                                      settingName = "消息免打扰";
                                  }
                                  else if (item.text == "向对方显示手机号")
                                  {
                                      args.clicktye = ChatSetClickType.ShowPhone;
                                      settingName = "向对方显示手机号";
                                  }
                                  //给隐藏参数赋值
                                  GetSetInfo(settingName, ref args.Setpara);
                                //触发事件回调
                                ClickImage(this,args);
                           }
                        }
                        else if (item.ItemState == ChatSetItem.ChatSetListItemState.Title)                 //关闭按钮点击
                        {
                            // The close action fires only when the click lands on the close image,
                            // not anywhere else in the Title row.
                            if (item.ImageClickRect.Contains(m_ptMousePos))
                            {
                                //点击区域
                                if (ClickImage != null)
                                {
                                    // After the handler runs, the close image is reset to
                                    // CloseStatus1 and repainted, so the hover image does not stay
                                    // visible.
                                    ClickImage(this, new ClickItemEventArgs(item.Bounds, ChatSetClickType.ClickChatSetClose));
                                    item.ImageClick = CloseStatus1;
                                    Invalidate(new Rectangle(item.ImageClickRect.X, item.ImageClickRect.Y - chatVScroll.Value, item.ImageClickRect.Width, item.ImageClickRect.Height));
                                }

                            }
                        }
                        if (item.ItemState == ChatSetItem.ChatSetListItemState.XiaLaKuang)
                        {
                            //下拉类型点击处理
                            if (ClickImage != null)
                            {
                                // The row becomes selected only when a handler is attached. The
                                // whole control is repainted, so the selection moves across rows.
                                ClickImage(this, new ClickItemEventArgs(item.Bounds, ChatSetClickType.ClickChatSetXiaLa));
                                //切换状态选中条目
                                selectItem = item;
                                //刷新状态
                                Invalidate();
                            }
                        }
                    }
                }             
            }
        }

        /// <summary>
        /// Disposes the component container only when called from Dispose(true). The base class
        /// handles the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only creates the container that Dispose releases. No child controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }

        #region 组合的类
        /// <summary>
        /// Array-backed list of rows bound to one ChatSet. It sets each added item's owner and
        /// invalidates the owner when the list changes.
        /// </summary>
        public class ChatListItemCollection : IList
        {
            /// <summary>
            /// count is the number of live rows. The array may be longer, and only the first count
            /// slots are read.
            /// </summary>
            private int count;
            private ChatSetItem[] m_arrItem;
            private ChatSet owner;             // 记录关联的控件，方便通知其重绘

            public int Count => count;

            public ChatListItemCollection(ChatSet owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Makes room for the given number of extra items. The first allocation holds at least
            /// 4, and growth takes the larger of the needed size or double the current length.
            /// Example: 4 slots full plus 1 more gives 8, and an empty list given 10 gets 10.
            /// </summary>
            private void EnsureSpace(int elements)
            {
                if (m_arrItem == null)
                    m_arrItem = new ChatSetItem[Math.Max(elements, 4)];
                else if (count + elements > m_arrItem.Length)
                {
                    ChatSetItem[] newArr = new ChatSetItem[Math.Max(count + elements, m_arrItem.Length * 2)];
                    m_arrItem.CopyTo(newArr, 0);
                    m_arrItem = newArr;
                }
            }

            public int IndexOf(ChatSetItem item)
            {
                if (m_arrItem == null)
                    return -1;
                // Only the live slots are searched, and matching uses Equals.
                return Array.IndexOf(m_arrItem, item, 0, count);
            }

            /// <summary>
            /// A null item throws. An item already in the list is skipped without a repaint.
            /// </summary>
            public void Add(ChatSetItem item)
            {
                if (item == null)
                    throw new ArgumentNullException("Item cannot be null");
                EnsureSpace(1);
                if (-1 == IndexOf(item))
                {
                    item.OwnerChatListBox = this.owner;
                    m_arrItem[count++] = item;
                    owner.Invalidate();
                }
            }

            /// <summary>
            /// Items are added one by one, so a null partway through throws after the earlier ones
            /// were added. The finally block still repaints.
            /// </summary>
            public void AddRange(ChatSetItem[] items)
            {
                if (items == null)
                    throw new ArgumentNullException("Items cannot be null");

                EnsureSpace(items.Length);
                try
                {
                    foreach (ChatSetItem item in items)
                    {
                        if (item == null)
                            throw new ArgumentNullException("Item cannot be null");
                        if (-1 == IndexOf(item))
                        {
                            item.OwnerChatListBox = this.owner;
                            m_arrItem[count++] = item;
                        }
                    }
                }
                finally
                {
                    owner.Invalidate();
                }
            }

            public void Remove(ChatSetItem item)
            {
                int index = IndexOf(item);
                if (-1 != index)
                    RemoveAt(index);
            }

            /// <summary>
            /// Later rows shift one slot left. Example: removing index 1 from A, B, C leaves A, C
            /// with count 2.
            /// </summary>
            public void RemoveAt(int index)
            {
                if (index < 0 || index >= count)
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");

                --count;
                for (int i = index, Len = count; i < Len; i++)
                    m_arrItem[i] = m_arrItem[i + 1];
                owner.Invalidate();
            }

            /// <summary>
            /// Drops the array entirely, so the next add allocates a fresh one of at least 4 slots.
            /// </summary>
            public void Clear()
            {
                count = 0;
                m_arrItem = null;
                owner.Invalidate();
            }

            /// <summary>
            /// The index must name an existing row (0 up to count − 1). Rows from there on shift
            /// one slot right.
            /// </summary>
            public void Insert(int index, ChatSetItem item)
            {
                if (index < 0 || index >= count)
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                if (item == null)
                    throw new ArgumentNullException("Item cannot be null");
                EnsureSpace(1);

                for (int i = count; i > index; i--)
                    m_arrItem[i] = m_arrItem[i - 1];

                item.OwnerChatListBox = this.owner;
                m_arrItem[index] = item;

                ++count;
                owner.Invalidate();
            }

            public bool Contains(ChatSetItem item)
            {
                return (IndexOf(item) == -1 ? false : true);
            }

            /// <summary>
            /// Copies only the live rows, and copies nothing when the array has never been
            /// allocated.
            /// </summary>
            public void CopyTo(Array array, int index)
            {
                if (array == null)
                    throw new ArgumentNullException("array cannot be null");
                if (m_arrItem != null) Array.Copy(m_arrItem, 0, array, index, count);
            }

            /// <summary>
            /// Both getter and setter check against count, not the array length, so spare capacity
            /// cannot be reached.
            /// </summary>
            public ChatSetItem this[int index]
            {
                get
                {
                    if (index < 0 || index >= count)
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    return m_arrItem[index];
                }
                set
                {
                    if (index < 0 || index >= count)
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    m_arrItem[index] = value;
                }
            }

            #region 继承实现
            /// <summary>
            /// Returns the item's position, which for a duplicate is the index it already had.
            /// </summary>
            int IList.Add(object value)
            {
                if (!(value is ChatSetItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                this.Add((ChatSetItem)value);
                return IndexOf((ChatSetItem)value);
            }

            void IList.Clear()
            {
                this.Clear();
            }

            bool IList.Contains(object value)
            {
                if (!(value is ChatSetItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                return Contains((ChatSetItem)value);
            }

            int IList.IndexOf(object value)
            {
                if (!(value is ChatSetItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                return this.IndexOf((ChatSetItem)value);
            }

            void IList.Insert(int index, object value)
            {
                if (!(value is ChatSetItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                this.Insert(index, (ChatSetItem)value);
            }

            bool IList.IsFixedSize => false;

            bool IList.IsReadOnly => false;

            void IList.Remove(object value)
            {
                if (!(value is ChatSetItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                this.Remove((ChatSetItem)value);
            }

            void IList.RemoveAt(int index)
            {
                this.RemoveAt(index);
            }

            object IList.this[int index]
            {
                get
                {
                    return this[index];
                }
                set
                {
                    if (!(value is ChatSetItem))
                        throw new ArgumentException("Value cannot convert to ListItem");
                    this[index] = (ChatSetItem)value;
                }
            }

            void System.Collections.ICollection.CopyTo(System.Array array, int index)
            {
                this.CopyTo(array, index);
            }

            int System.Collections.ICollection.Count => this.count;

            bool System.Collections.ICollection.IsSynchronized => true;

            object System.Collections.ICollection.SyncRoot => this;

            /// <summary>
            /// Yields the live rows in order, rereading count on each step.
            /// </summary>
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                for (int i = 0, Len = count; i < count; i++)
                    yield return m_arrItem[i];
            }
            #endregion
        }
        #endregion
    }
}
