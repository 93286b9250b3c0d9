/*
 * Defines a row model for a group detail list and a scrollable control that paints a group notice.
 * GroupDetailItem only holds per-row data: text, colours, heights, member id, nickname and head
 * image, plus layout rectangles that code in the same assembly fills in. When ShowNotice is set,
 * each paint of GroupNotice wraps first the title and then the notice text to the control's width
 * through GetSubString. GetSubString leaves the wrapped rows in SubstringTitle or
 * SubstringContent, and OnPaint draws them at a fixed row height, shifted up by the scroll value.
 * OnPaint then sets the scroll bar's virtual height from the total row count, and the mouse
 * handlers move or hover the ChatListVScroll and request repaints.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Timers;
using System.Net.Sockets;
using System.ComponentModel;

using _ChatPanel.ChatSet;
using _ChatPanel.Properties;

using _CustomChatPanel;



namespace _ChatPanel.ChatSet
{
    /// <summary>
    /// Plain data holder for one row. It has no drawing or event logic, and its fields are read and
    /// written directly by the owning list.
    /// </summary>
    public class GroupDetailItem
    {
        /// <summary>
        /// Back reference to the list that holds this row; neither constructor sets it, so it stays
        /// null until assigned.
        /// </summary>
        public GroupDeatail OwnerChatListBox = null;
        public int ListItemHight
        {
            get
            {
                return this.m_ListItemHight;
            }
            set
            {
                this.m_ListItemHight = value;
            }
        }
        public int topmargin
        {
            get
            {
                return this.m_topmargin;
            }
            set
            {
                this.m_topmargin = value;
            }
        }
        public Font ContentFont
        {
            get
            {
                return this.m_ContentFont;
            }
            set
            {
                this.m_ContentFont = value;
            }
        }
        /// <summary>
        /// Only code in this assembly can assign the row's layout rectangle, so outside callers can
        /// read where the row was placed but not move it.
        /// </summary>
        public Rectangle Bounds
        {
            get
            {
                return this.bounds;
            }
            internal set
            {
                this.bounds = value;
            }
        }
        public string text;
        public Image ImageClick = null;
        public Rectangle ImageClickRect = new Rectangle(0, 0, 0, 0);
        Rectangle bounds;
        int m_ListItemHight = 30;
        int m_topmargin = 0;
        /// <summary>
        /// Default font for rows built with the member constructor; that constructor replaces it
        /// with a 12-pixel font, and the text constructor replaces it with the caller's font.
        /// </summary>
        Font m_ContentFont = new Font("微软雅黑", 9.5f);

        public Color col = Color.Black;

        public int Selectedstate = 1;
        public GroupDeatail.GroupDetailItemState ItemState = GroupDeatail.GroupDetailItemState.Check;

        string memid = "";
        string nickname = "";
        Image m_HeadImage = null;

        Rectangle headRect;
        string m_ShowNickContent = "";

        /// <summary>
        /// Builds a text-style row: caption, row height, top margin, font, colour, selected state
        /// and the image drawn as a click target. Memid, Nickname and HeadImage keep their empty or
        /// null defaults.
        /// </summary>
        public GroupDetailItem(string text1, int m_ListItemHight1, int m_topmargin1, Font ContentFont1, Color col1, int state, Image clickimage, GroupDeatail.GroupDetailItemState litstitemstate)
        {
            text = text1;
            m_ListItemHight = m_ListItemHight1;
            m_topmargin = m_topmargin1;
            ContentFont = ContentFont1;
            col = col1;
            Selectedstate = state;
            ImageClick = clickimage;
            ItemState = litstitemstate;
        }

        public string Memid
        {
            get
            {
                return this.memid;
            }
            set
            {
                this.memid = value;
            }
        }
        public string Nickname
        {
            get
            {
                return this.nickname;
            }
            set
            {
                this.nickname = value;
            }
        }

        /// <summary>
        /// Like Bounds, the head-image rectangle is assigned only inside this assembly, presumably
        /// by the layout pass that positions the row.
        /// </summary>
        public Rectangle HeadRect
        {
            get
            {
                return this.headRect;
            }
            internal set
            {
                this.headRect = value;
            }
        }
        public Image HeadImage
        {
            get
            {
                return this.m_HeadImage;
            }
            set
            {
                this.m_HeadImage = value;
            }
        }
        public string ShowNickContent
        {
            get
            {
                return this.m_ShowNickContent;
            }
            set
            {
                this.m_ShowNickContent = value;
            }
        }
        /// <summary>
        /// Builds a member row from id, nickname, head image, state and height. It always creates a
        /// new pixel-unit font, so the content font cannot be passed in here.
        /// </summary>
        public GroupDetailItem(string memid1,string nickname1,Image Headimg,GroupDeatail.GroupDetailItemState litstitemstate,int height)
        {
            memid = memid1;
            nickname = nickname1;
            m_HeadImage = Headimg;
            ItemState = litstitemstate;
            m_ListItemHight = height;
            m_ContentFont = new Font("微软雅黑", 12F, FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
        }

    }

    /// <summary>
    /// 群公告
    /// </summary>
    public class GroupNotice : Control
    {
        /// <summary>
        /// 自定义 滚动条 支持滑动
        /// </summary>
        ChatListVScroll chatVScroll;
        /// <summary>
        /// 鼠标位置
        /// </summary>
        Point m_ptMousePos;
        /// <summary>
        /// 鼠标按下时的位置
        /// </summary>
        Point m_ptMouseDown;

        /// <summary>
        /// 公告标题
        /// </summary>
        string m_Title = "";
        /// <summary>
        /// 公告内容
        /// </summary>
        string m_NoticeText = "";
        /// <summary>
        /// 每行高度
        /// </summary>
        int ListHeight = 24;
        /// <summary>
        /// 标题字体
        /// </summary>
        Font FontTitle = new Font("微软雅黑", 9f);
        /// <summary>
        /// 内容字体
        /// </summary>
        Font FontContent = new Font("微软雅黑", 10f);
        /// <summary>
        /// 标题颜色
        /// </summary>
        Color ColorTitle = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
        /// <summary>
        /// 公告内容颜色
        /// </summary>
        Color ColorContent = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
        /// <summary>
        /// 存储标题分割后字符
        /// </summary>
        string[] SubstringTitle = null;
        /// <summary>
        /// 存储公告内容切割后字符
        /// </summary>
        string[] SubstringContent = null;
        /// <summary>
        /// 左边预留间距
        /// </summary>
        int LeftMargin = 13;

        /// <summary>
        /// 是否展示公告
        /// </summary>
        public bool ShowNotice = false;

        /// <summary>
        /// 必须要的容器
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 滚动条的背景颜色
        /// </summary>
        [DefaultValue(typeof(Color), "LightYellow")]
        [Category("ControlColor"), Description("滚动条的背景颜色")]
        public Color ScrollBackColor
        {
            // Every scroll colour property reads and writes chatVScroll directly, which the
            // constructor creates, so nothing is stored on the control itself.
            get
            {
                return this.chatVScroll.BackColor;
            }
            set
            {
                this.chatVScroll.BackColor = value;
            }
        }

        /// <summary>
        /// 滚动条滑块默认情况下的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "Gray")]
        [Category("ControlColor"), Description("滚动条滑块默认情况下的颜色")]
        public Color ScrollSliderDefaultColor
        {
            get
            {
                return this.chatVScroll.SliderDefaultColor;
            }
            set
            {
                this.chatVScroll.SliderDefaultColor = value;
            }
        }


        /// <summary>
        /// 滚动条滑块被按下时候的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "DarkGray")]
        [Category("ControlColor"), Description("滚动条滑块被时候的颜色")]
        public Color ScrollSliderDownColor
        {
            get
            {
                return this.chatVScroll.SliderDownColor;
            }
            set
            {
                this.chatVScroll.SliderDownColor = value;
            }
        }
        /// <summary>
        /// 滚动条滑块进入时候的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "DarkGray")]
        [Category("ControlColor"), Description("滚动条滑块进入时候的颜色")]
        public Color ScrollSliderInColor
        {
            get
            {
                return this.chatVScroll.SlideInColor;
            }
            set
            {
                this.chatVScroll.SlideInColor = value;
            }
        }

        /// <summary>
        /// 公告标题
        /// </summary>
        public string Title 
        { 
            get
            {
                return this.m_Title;
            }
            // Unlike NoticeText, setting the title requests no repaint; the new title appears at
            // the next paint.
            set
            {
                this.m_Title = value;
            }
                
        }

        /// <summary>
        /// 公告内容
        /// </summary>
        public string NoticeText
        {
            get
            {
                return this.m_NoticeText;
            }
            set
            {
                this.m_NoticeText = value;
                // Repainting makes OnPaint re-wrap the new text and recompute the scroll height.
                this.Invalidate();
            }
        }

        /// <summary>
        /// 截取字符
        /// </summary>
        /// <param name="g"></param>
        /// <param name="_maxcontrolwidth"></param>
        /// <param name="content"></param>
        /// <param name="font"></param>
        /// <param name="istitle"></param>
        /// <returns></returns>
        public int GetSubString(System.Drawing.Graphics g, int _maxcontrolwidth,string content,System.Drawing.Font font,bool istitle)
        {
            // Splits content on '\n' and wraps each piece to _maxcontrolwidth by measuring text
            // with g and font. It stores the rows in SubstringTitle when istitle is true,
            // otherwise in SubstringContent, and returns the row count. Because Split always
            // yields at least one element, an empty string gives one blank row and a return of 1.
            int count = 0;
            // Only '\n' separates lines, so a '\r' before it stays at the end of the previous line
            // and is measured with it.
            String[] lines = content.Split(new char[] { '\n' });
            string line = ""; //分割后的文本
            List<string> listcollect = new List<string>();
            int realwidth = 0;

            if (lines == null)
                return 0;

            for (int i = 0; i < lines.Length; i++)
            {
                line = lines[i];
                System.Drawing.SizeF sf1 = new System.Drawing.SizeF(0, 0);
                // Blank lines are kept as empty rows so they still take up one row height when
                // drawn.
                if (string.IsNullOrEmpty(line))
                {
                    listcollect.Add("");

                }
                else
                {
                    sf1 = g.MeasureString(line, font);

                    // A line narrower than the available width is kept whole, without
                    // character-by-character measuring.
                    if (sf1.Width < _maxcontrolwidth)
                    {
                        int lineWidth = System.Convert.ToInt32(sf1.Width);
                        if (lineWidth > realwidth)
                            realwidth = lineWidth;
                        listcollect.Add(line);
                    }
                    else
                    {

                        // The width of one wide character is used to guess how many characters fit
                        // before fine measuring starts.
                        sf1 = g.MeasureString("好", font);
                        //计算出一行显示多少字符
                        int rowLen = Convert.ToInt32(_maxcontrolwidth / sf1.Width) - 10;
                        // Keeps the starting guess at one or more, so Substring always takes a
                        // character and the loop advances.
                        if (rowLen <= 0)
                            rowLen = 1;


                        //计算一共拆分几行  每一行都不超过当前控件的宽度
                        int controlLen = content.Length / rowLen + 2;

                        string[] infos = new string[controlLen];
                        string row = string.Empty;
                        count = 0;

                        // rest shrinks by each emitted row until the whole line has been consumed.
                        string rest = line;
                            while (rest.Length > 0)
                            {
                                int len = rest.Length > rowLen ? rowLen : rest.Length;

                                while (true)
                                {
                                    //一开始 先静态获取 截取的文本文字
                                    row = rest.Substring(0, len);

                                    //再计算这些文字有多宽
                                    sf1 = g.MeasureString(row, font);

                                    //如果这个长度正好就是字符串总长度，这意味着这些字符显示时，刚刚只有一行，直接赋值结束
                                    if (len == rest.Length && (sf1.Width <= _maxcontrolwidth || len == 1))
                                    {
                                        infos[count] = row;
                                        count++;
                                        rest = rest.Remove(0, len);
                                        break;
                                    }

                                    //如果这些文本宽度小于控件的宽度 那么继续+1，试探+1后的文本多宽
                                    if (sf1.Width < _maxcontrolwidth)
                                    {
                                        len++;
                                    }
                                    //直到文本的宽度 等于 或者 大于控件的宽度，说明+1后文本造成了显示 刚刚能折行
                                    else
                                    {
                                        //也许+1后的文本 刚好可以放到当前行，因为宽度正好一样
                                        if (sf1.Width == _maxcontrolwidth)
                                        {
                                            infos[count] = row;
                                            count++;
                                            rest = rest.Remove(0, len);
                                            break;
                                        }
                                        //没办法，+1后的文本 宽度比控件的宽度大，那么我们-1，就是刚开始的静态文本 是刚好可以放到当前行的
                                        else
                                        {
                                            //从总长度的文本里 剔除当前行，这时 总文本的内容 就成了 应该放到下一行的内容了
                                            rest = rest.Remove(0, len - 1);

                                            //去掉测试成功后， +1的文本 的最后那个测试字符  然后赋值给数组 
                                            infos[count] = row.Substring(0, row.Length - 1);
                                            count++;
                                            break;
                                        }
                                    }
                                }
                            }

                        // Unused slots in infos stay null and are skipped, so only real rows are
                        // added to the result.
                        for (int j = 0; j < infos.Length; j++)
                        {
                            if (!string.IsNullOrEmpty(infos[j]))
                            {
                                listcollect.Add(infos[j]);
                            }
                        }

                    }
                }
            }

            // The count covers the rows from every line, which is the number that OnPaint
            // multiplies by the row height.
            count = listcollect.Count;
            string[] rows = listcollect.ToArray();

            // The caller reads the matching array right after this call, so the title and content
            // results must not overwrite each other.
            if (istitle)
            {
                SubstringTitle = null;
                SubstringTitle = new string[count];
                Array.Copy(rows, 0, SubstringTitle, 0, count);
            }
            else
            {
                SubstringContent = null;
                SubstringContent = new string[count];
                Array.Copy(rows, 0, SubstringContent, 0, count);
            }

            return count;

        }
        /// <summary>
        /// 必要的构造函数,滚动条自定义
        /// </summary>
        public GroupNotice()
        {
            // The component container is created first; the custom scroll bar is then built with
            // this control as its owner.
            InitializeComponent();

            //自定义滚动条
            this.chatVScroll = new ChatListVScroll(this);
        }

        /// <summary>
        /// 绘图
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                if (ShowNotice == true)
                {
                    System.Drawing.Graphics gs = e.Graphics;
                    // Shifting the drawing up by the scroll value lets the text be laid out from y
                    // = 0 while only the scrolled part shows.
                    gs.TranslateTransform(0f, -chatVScroll.Value);

                    SolidBrush sb = new SolidBrush(ColorTitle);
                    Rectangle backImg = new Rectangle(0, 0, this.Width, this.ListHeight);

                    // Leaves LeftMargin on the left and 10 pixels on the right. Example: a control
                    // 250 wide wraps text to 227.
                    int controlWidth = this.Width - 10 - LeftMargin;
                    
                    //先绘制标题  拿到标题占了多少行
                    int SubstringTitleCount = GetSubString(gs, controlWidth, m_Title, FontTitle,true);

                    PointF pf = new PointF(0,0);
                    PointF pf1 = new PointF(0, 0);

                    if (SubstringTitleCount > 0)
                    {
                        for (int i = 0; i < SubstringTitle.Length; i++)
                        {
                            System.Drawing.SizeF sf = gs.MeasureString(this.SubstringTitle[i], this.FontTitle);
                            // Centres each row vertically in its slot. Example: ListHeight 24,
                            // text height 17 gives y = i*24 + 3.5.
                            pf1 = new PointF(LeftMargin, pf.Y + i * this.ListHeight + (this.ListHeight - sf.Height) / 2);
                            gs.DrawString(this.SubstringTitle[i], this.FontTitle, sb, pf1);
                        }
                    }

                    // Content starts one row below the text top of the last title row, so it
                    // follows the title without overlapping it.
                    pf.Y = pf1.Y + ListHeight;

                    int SubstringContentCount = GetSubString(gs, controlWidth, m_NoticeText, FontContent, false);
                    
                    //绘制公告内容
                    if (SubstringContentCount > 0)
                    {
                        sb.Color = ColorContent;
                        for (int i = 0; i < SubstringContent.Length; i++)
                        {
                            System.Drawing.SizeF sf = gs.MeasureString(this.SubstringContent[i], this.FontContent);
                            pf1 = new PointF(LeftMargin, pf.Y + i * this.ListHeight + (this.ListHeight - sf.Height) / 2);
                            gs.DrawString(this.SubstringContent[i], this.FontContent, sb, pf1);
                        }
                    }

                    // The transform is reset so the scroll bar is drawn in fixed control
                    // coordinates rather than scrolling with the text.
                    gs.ResetTransform();
                    //至滚动条最大高度=总高度（截取后的行数+标题的行数）*行距
                    chatVScroll.VirtualHeight = (SubstringTitleCount+SubstringContentCount)* this.ListHeight;

                    //如果需要绘制滚动条，那么绘制
                    if (chatVScroll.ShouldBeDraw)
                        chatVScroll.ReDrawScroll(gs);
                    sb.Dispose();
                }
                

            }
            catch (Exception)
            {
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// 鼠标滚动
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Each wheel notch scrolls one eighth of the content height. Example: 168 / 8 = 21
            // pixels; with under 8 pixels of content the step is 0.
            int step = chatVScroll.VirtualHeight / 8;

            if (e.Delta > 0)
            {
                chatVScroll.Value -= step;
            }

            if (e.Delta < 0)
            {
                chatVScroll.Value += step;
            }

            // A repaint is needed because OnPaint reads the scroll value for the text offset.
            this.Invalidate();
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// 定义控件的鼠标按下
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_ptMouseDown = e.Location;
            // Adding the scroll value turns the press point into content coordinates, matching the
            // translated drawing.
            m_ptMouseDown.Y += chatVScroll.Value;
            if (e.Button == MouseButtons.Left)
            {
                //如果点在滚动条滑块上，开始拖动
                if (chatVScroll.SliderBounds.Contains(e.Location))
                {
                    chatVScroll.IsMouseDown = true;
                    chatVScroll.MouseDownY = e.Y;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// 按钮抬起
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing the left button ends any slider drag started in OnMouseDown.
            if (e.Button == MouseButtons.Left)
                chatVScroll.IsMouseDown = false;
        }

        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            m_ptMousePos = e.Location;
            if (chatVScroll.IsMouseDown)
            {
                // While dragging, the slider follows the pointer's y position.
                chatVScroll.MoveSliderFromLocation(e.Y);
            }
            if (chatVScroll.ShouldBeDraw)
            {
                if (chatVScroll.Bounds.Contains(m_ptMousePos))
                {
                    // Inside the scroll bar, the slider hover flag tracks whether the pointer is
                    // over the slider itself.
                    chatVScroll.IsMouseOnSlider = chatVScroll.SliderBounds.Contains(m_ptMousePos);
                }
                else chatVScroll.ClearAllMouseOn();
            }
        }


        /// <summary>
        /// 处理释放非托管资源
        /// </summary>
        /// <param name="disposing">true 则同时释放托管资源</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the component container only when called from Dispose rather than from the
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
   
        /// <summary>
        /// 必须的方法-不要修改
        /// </summary>
        void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

    }

}
