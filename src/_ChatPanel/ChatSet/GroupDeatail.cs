/*
 * Draws a group's details as a scrolling column of owner-drawn rows (title, QunZhu, nickname,
 * member label, check options, search box, a grid of member avatars and an exit button) and
 * reports user actions on them through the single ClickVScroll event. OnPaint walks Items in
 * order, places each row below the previous one and flows consecutive HeadImage items into a
 * wrapping grid; DrawListItem stores every row's Bounds and most rows' clickable ImageClickRect in
 * content coordinates. The mouse handlers hit-test those stored rectangles after adding the scroll
 * offset, so they only find rows once a paint has run. Hover, press and icon-hover state live in
 * three item references plus each item's Selectedstate, and the Clear* helpers reset them and
 * invalidate only the affected rectangle with the scroll offset subtracted. Edits that a click
 * hands to the subscriber stay open until the host calls ClearSelected or the slider is dragged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections;

namespace _ChatPanel.ChatSet
{
    /// <summary>
    /// Holds the item list, the scrollbar and the hover, press and selection references that
    /// connect OnPaint to the mouse handlers. The image and string properties only store values for
    /// the next paint; none of their setters invalidates the control, so a caller that changes one
    /// must call Invalidate itself to see it.
    /// </summary>
    public class GroupDeatail : Control
    {
        /// <summary>
        /// 14-pixel font used for the group name, for the member-count line and "添加新成员" link, and
        /// for measuring the nickname; ordinary row text uses each item's own ContentFont instead.
        /// </summary>
        Font ContentFont = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));

        /// <summary>
        /// Backing list for Items; both constructors create it, so OnPaint and the mouse handlers
        /// can read it without a null check.
        /// </summary>
        private GroupDetailItemCollection items;
        /// <summary>
        /// Widest the group name may be drawn, in pixels of ContentFont, before GetShowGroupName
        /// cuts it and appends "...".
        /// </summary>
        int maxLength = 170;
        /// <summary>
        /// 12-pixel font for the nickname under each avatar, the company line of a department group
        /// and the "部门" badge text.
        /// </summary>
        Font CompanyNameFont = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));

        private string m_GroupName = "";
        private string m_Companyname = "";
        /// <summary>
        /// When true, the QunTitle row gets an edit icon, the QunZhu row gets its "转让群主" link,
        /// avatars other than ManagerMemid's get the 12x12 corner icon, and a release on that icon
        /// raises ClickQingChu instead of ClickCard.
        /// </summary>
        private bool m_IsGuanLiYuan = false;
        /// <summary>
        /// Switches the QunTitle row to its two-line layout with the "部门" badge and the company
        /// name underneath.
        /// </summary>
        private bool m_IsDepartment = false;
        private Image m_GroupImage = null;
        /// <summary>
        /// Edit icon drawn beside the group name and beside the nickname; the MyNickName branch
        /// reads its Width and Height, so it has to be set before such a row is painted with a
        /// non-zero Selectedstate.
        /// </summary>
        private Image m_Edit1 = null;
        /// <summary>
        /// Fixed 15x14 box the edit icon is stretched into on the QunTitle row, whatever the size
        /// of Edit1 itself.
        /// </summary>
        private Size EditSize = new Size(15, 14);

        private Image m_DepartMentImage = null;
        /// <summary>
        /// The DepartMentImage badge is always stretched to 30x16 and "部门" is centred inside it.
        /// </summary>
        private Size DepartMentEditSize = new Size(30, 16);

        private string m_QunZhuName = "";
        private string m_MyNickName = "";
        /// <summary>
        /// Number printed in the Label row; it is set from outside and is not counted from Items.
        /// </summary>
        private int m_MemberCout = 0;

        /// <summary>
        /// Side of the square avatar and group image; in a 62-pixel avatar cell this leaves 62 - 38
        /// = 24 pixels for the nickname band below.
        /// </summary>
        int HeadImageHeight = 38;
        /// <summary>
        /// Avatar corner-icon images: 1 while the avatar is hovered, 2 while the pointer is on the
        /// icon itself, 3 while the avatar is pressed.
        /// </summary>
        private Image m_QingChuStatus1 = null;
        private Image m_QingChuStatus2 = null;
        private Image m_QingChuStatus3 = null;

        /// <summary>
        /// Exit button backgrounds for the normal, hovered and pressed states, always switched
        /// together with ExitFont1, ExitFont2 and ExitFont3.
        /// </summary>
        private Image m_DuanKai1 = null;
        private Image m_DuanKai2 = null;
        private Image m_DuanKai3 = null;
        /// <summary>
        /// Member id whose avatar never shows the corner icon; its ImageClickRect is made
        /// zero-sized so no hit test can land on it.
        /// </summary>
        private string m_ManagerMemid = "";

        /// <summary>
        /// Cell each avatar occupies in the grid: 50 pixels wide and 62 tall.
        /// </summary>
        Size SizeItem = new Size(50, 62);
        /// <summary>
        /// Size of the exit button, which DrawListItem centres in its row.
        /// </summary>
        Size ExitSize = new Size(118, 30);

        /// <summary>
        /// Exit text colours for normal, hovered and pressed, each built from hex pairs parsed with
        /// Convert.ToInt32 base 16.
        /// </summary>
        private Color ExitFont1 = Color.FromArgb(Convert.ToInt32("fc", 16), Convert.ToInt32("30", 16), Convert.ToInt32("30", 16));
        private Color ExitFont2 = Color.FromArgb(Convert.ToInt32("fc", 16), Convert.ToInt32("30", 16), Convert.ToInt32("30", 16));
        private Color ExitFont3 = Color.FromArgb(Convert.ToInt32("fd", 16), Convert.ToInt32("97", 16), Convert.ToInt32("97", 16));

        /// <summary>
        /// XiuGaiQun and XiuGaiMyNickName are set when OnClick hands the QunTitle or MyNickName
        /// edit to the subscriber, and cleared by ClearSelected or by the first move of a slider
        /// drag.
        /// </summary>
        private bool XiuGaiQun = false;
        private bool XiuGaiMyNickName = false;
        private System.ComponentModel.IContainer components = null;
        #region 属性

        private Image m_CloseStatus1 = null;
        private Image m_CloseStatus2 = null;
        private Image m_CloseStatus3 = null;

        /// <summary>
        /// Check row icons, used with the same number as the row's Selectedstate: 1 unchecked, 2
        /// unchecked and hovered, 4 checked, 5 checked and hovered.
        /// </summary>
        public Image m_SlectedStatus1 = null;
        public Image m_SlectedStatus2 = null;
        public Image m_SlectedStatus3 = null;
        public Image m_SlectedStatus4 = null;
        public Image m_SlectedStatus5 = null;
        public Image m_SlectedStatus6 = null;

        public Image CloseStatus1
        {
            get { return this.m_CloseStatus1; }
            set { this.m_CloseStatus1 = value; }
        }

        public Image CloseStatus2
        {
            get { return this.m_CloseStatus2; }
            set { this.m_CloseStatus2 = value; }
        }

        public Image CloseStatus3
        {
            get { return this.m_CloseStatus3; }
            set { this.m_CloseStatus3 = value; }
        }

        public Image SlectedStatus1
        {
            get { return this.m_SlectedStatus1; }
            set { this.m_SlectedStatus1 = value; }
        }

        public Image SlectedStatus2
        {
            get { return this.m_SlectedStatus2; }
            set { this.m_SlectedStatus2 = value; }
        }

        public Image SlectedStatus3
        {
            get { return this.m_SlectedStatus3; }
            set { this.m_SlectedStatus3 = value; }
        }

        public Image SlectedStatus4
        {
            get { return this.m_SlectedStatus4; }
            set { this.m_SlectedStatus4 = value; }
        }

        public Image SlectedStatus5
        {
            get { return this.m_SlectedStatus5; }
            set { this.m_SlectedStatus5 = value; }
        }

        public Image SlectedStatus6
        {
            get { return this.m_SlectedStatus6; }
            set { this.m_SlectedStatus6 = value; }
        }
        #endregion
        /// <summary>
        /// Creates the item list and the scrollbar, then turns on user painting with double
        /// buffering and repaint on resize so OnPaint draws every row in one buffered pass.
        /// </summary>
        public GroupDeatail()
        {
            InitializeComponent();
            items = new GroupDetailItemCollection(this);
            chatVScroll = new _CustomChatPanel.ChatListVScroll(this);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// Same setup as the parameterless constructor with the title data filled in first;
        /// GroupImage1 must not be null if a QunTitle row will be painted, because that branch
        /// clones it.
        /// </summary>
        public GroupDeatail(string GroupName1, string Companyname1, bool IsGuanLiYuan1, bool IsDepartment1, Image GroupImage1)
        {
            InitializeComponent();
            m_GroupName = GroupName1;
            m_Companyname = Companyname1;
            m_IsGuanLiYuan = IsGuanLiYuan1;
            m_IsDepartment = IsDepartment1;
            m_GroupImage = GroupImage1;
            items = new GroupDetailItemCollection(this);
            chatVScroll = new _CustomChatPanel.ChatListVScroll(this);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// Copied into the event arguments of most clicks so the subscriber can tell which group
        /// the action belongs to.
        /// </summary>
        public string GroupID = "";

        ///<summary>群名称 </summary>
        public string GroupName
        {
            get { return this.m_GroupName; }
            set { this.m_GroupName = value; }
        }

        /// <summary>
        /// Text shown on the lower line of the QunTitle row, and only when IsDepartment is true.
        /// </summary>
        public string Companyname1
        {
            get { return this.m_Companyname; }
            set { this.m_Companyname = value; }
        }

        public bool IsGuanLiYuan
        {
            get { return this.m_IsGuanLiYuan; }
            set { this.m_IsGuanLiYuan = value; }
        }

        public bool IsDepartment
        {
            get { return this.m_IsDepartment; }
            set { this.m_IsDepartment = value; }
        }

        public Image GroupImage
        {
            get { return this.m_GroupImage; }
            set { this.m_GroupImage = value; }
        }

        public Image Edit1
        {
            get { return this.m_Edit1; }
            set { this.m_Edit1 = value; }
        }

        public Image DepartMentImage
        {
            get { return this.m_DepartMentImage; }
            set { this.m_DepartMentImage = value; }
        }

        /// <summary>
        /// Shown after the "群主:" prefix in the QunZhu row.
        /// </summary>
        public string QunZhuName
        {
            get { return this.m_QunZhuName; }
            set { this.m_QunZhuName = value; }
        }
        /// <summary>
        /// Drawn right-aligned in the MyNickName row and overwritten by ClearSelected when a
        /// nickname edit ends.
        /// </summary>
        public string MyNickName
        {
            get { return this.m_MyNickName; }
            set { this.m_MyNickName = value; }
        }

        public int MemberCout
        {
            get { return this.m_MemberCout; }
            set { this.m_MemberCout = value; }
        }

        public Image QingChuStatus1
        {
            get { return this.m_QingChuStatus1; }
            set { this.m_QingChuStatus1 = value; }
        }

        public Image QingChuStatus2
        {
            get { return this.m_QingChuStatus2; }
            set { this.m_QingChuStatus2 = value; }
        }

        public Image QingChuStatus3
        {
            get { return this.m_QingChuStatus3; }
            set { this.m_QingChuStatus3 = value; }
        }

        public Image DuanKai1
        {
            get { return this.m_DuanKai1; }
            set { this.m_DuanKai1 = value; }
        }

        public Image DuanKai2
        {
            get { return this.m_DuanKai2; }
            set { this.m_DuanKai2 = value; }
        }

        public Image DuanKai3
        {
            get { return this.m_DuanKai3; }
            set { this.m_DuanKai3 = value; }
        }

        /// <summary>
        /// Avatar with this Memid is exempt from the corner icon and its press and release
        /// handling.
        /// </summary>
        public string ManagerMemid
        {
            get { return this.m_ManagerMemid; }
            set { this.m_ManagerMemid = value; }
        }
        /// <summary>
        /// 群信息项目列表
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
        public GroupDetailItemCollection Items
        {
            // The constructors create it, so the mouse handlers find it before any access.
            get
            {
                if (items == null)
                    items = new GroupDetailItemCollection(this);
                return items;
            }
        }

        /// <summary>
        /// 滚动条的背景颜色
        /// </summary>
        [DefaultValue(typeof(Color), "LightYellow"), Category("ControlColor"), Description("滚动条的背景颜色")]
        public Color ScrollBackColor
        {
            // Forwards to the scrollbar object created in the constructors; the colour shows on
            // the next paint only.
            get { return chatVScroll.BackColor; }
            set { chatVScroll.BackColor = value; }
        }

        /// <summary>
        /// 滚动条滑块默认情况下的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "Gray"), Category("ControlColor"), Description("滚动条滑块默认情况下的颜色")]
        public Color ScrollSliderDefaultColor
        {
            get { return chatVScroll.SliderDefaultColor; }
            set { chatVScroll.SliderDefaultColor = value; }
        }

        /// <summary>
        /// 滚动条滑块被时候的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "DarkGray"), Category("ControlColor"), Description("滚动条滑块被时候的颜色")]
        public Color ScrollSliderDownColor
        {
            get { return chatVScroll.SliderDownColor; }
            set { chatVScroll.SliderDownColor = value; }
        }

        /// <summary>
        /// 滚动条滑块进入时候的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "DarkGray"), Category("ControlColor"), Description("滚动条滑块进入时候的颜色")]
        public Color ScrollSliderInColor
        {
            get { return chatVScroll.SlideInColor; }
            set { chatVScroll.SlideInColor = value; }
        }
        /// <summary>
        /// Returns content unchanged when it is null, empty or no wider than maxlength pixels;
        /// otherwise returns the longest prefix that still fits once "..." is appended. For
        /// example, with maxlength 170, if prefixes of 1 to 8 characters plus "..." measure at most
        /// 170 and the 9-character one measures 172, the loop stops at j = 9 and returns the first
        /// 8 characters plus "...". If even one character plus "..." is too wide, the result is
        /// "..." alone.
        /// </summary>
        public string GetShowGroupName(Graphics g, Font fontcontent, int maxlength, string content)
        {
            string ShowContent = "";
            if (!string.IsNullOrEmpty(content))
            {
                // Measuring with the same Graphics and font that DrawListItem draws with keeps the
                // computed width equal to the painted width.
                SizeF sf = g.MeasureString(content, fontcontent);
                float widthC = sf.Width;
                if (widthC > maxlength)
                {
                    string end = "...";
                    // This loop always returns, because the full text plus "..." is wider still
                    // than the text alone. It shows the prefix one character shorter than the first
                    // one that is too wide.
                    for (int j = 1; j <= content.Length; j++)
                    {
                        string shortcontent = content.Substring(0, j) + end;
                        sf = g.MeasureString(shortcontent, fontcontent);
                        widthC = sf.Width;
                        if (widthC > maxlength)
                        {

                            ShowContent = content.Substring(0, j - 1) + end;
                            return ShowContent;

                        }

                    }
                }
                else
                {
                    ShowContent = content;
                }
            }
            else
            {
                ShowContent = content;
            }

            return ShowContent;
        }
        /// <summary>
        /// Search box colours: Status1 is the normal background, Status2 the background when the
        /// row is the hovered item, FontColor1 the colour of the "搜索" placeholder.
        /// </summary>
        private static class ColorStatus
        {
            public static Color Status1 = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            public static Color Status2 = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
            public static Color Status3 = Color.FromArgb(Convert.ToInt32("e3", 16), Convert.ToInt32("e3", 16), Convert.ToInt32("e3", 16));
            public static Color FontColor1 = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
        }
        /// <summary>
        /// HeadLeftMargin offsets the avatar inside its cell, LeftMargin is the text x of every row
        /// after the first, and the two Middle margins are the horizontal and vertical gaps between
        /// avatar cells.
        /// </summary>
        int HeadLeftMargin = 6;
        int LeftMargin = 50;
        int MiddleHorizontalMargin = 8;
        int MiddleVerticalMargin = 7;
        public bool ShowComplete = false;
        /// <summary>
        /// Draws one avatar cell (image on top, optional corner icon, nickname centred below) and
        /// records HeadRect and ImageClickRect, which the mouse handlers test. For a cell at (9,
        /// 100): HeadRect is (15, 100, 38, 38) and the corner icon rect is (47, 132, 12, 12), from
        /// 9 + 50 - 12 and 100 + 38 - 6.
        /// </summary>
        protected virtual void DrawImageItem(Graphics g, GroupDetailItem Item, Rectangle rectItem)
        {
            Item.HeadRect = new Rectangle(HeadLeftMargin + rectItem.X, rectItem.Top, HeadImageHeight, HeadImageHeight);
            // HeadImage must not be null here, since it is cloned. The four CreateRoundedCorner
            // calls each treat one corner with radius 1 and white as the corner colour, each
            // feeding its result to the next, and only a non-null final result is drawn.
            Image roundedImage = (Image)Item.HeadImage.Clone();

            Color radiuscolor = Color.White;
            roundedImage = ImageOperation.CreateRoundedCorner(roundedImage, ImageOperation.RoundRectanglePosition.TopLeft, 1, radiuscolor);
            roundedImage = ImageOperation.CreateRoundedCorner(roundedImage, ImageOperation.RoundRectanglePosition.TopRight, 1, radiuscolor);
            roundedImage = ImageOperation.CreateRoundedCorner(roundedImage, ImageOperation.RoundRectanglePosition.BottomLeft, 1, radiuscolor);
            roundedImage = ImageOperation.CreateRoundedCorner(roundedImage, ImageOperation.RoundRectanglePosition.BottomRight, 1, radiuscolor);
            if (roundedImage != null)
            {
                g.DrawImage(roundedImage, Item.HeadRect);
            }
            // Only when IsGuanLiYuan is true and the item is not ManagerMemid's does the icon get
            // a real 12x12 area; the zero-sized rectangle otherwise never contains a point, so
            // hover and press code treats the pointer as off the icon.
            if (m_IsGuanLiYuan && Item.Memid != this.ManagerMemid)
            {
                Item.ImageClickRect = new Rectangle(rectItem.Location.X + rectItem.Width-12, rectItem.Location.Y + HeadImageHeight-6, 12, 12);
            }
            else
            {
                Item.ImageClickRect = new Rectangle(rectItem.Location.X + rectItem.Width-12, rectItem.Location.Y + HeadImageHeight-6, 0, 0);
            }
            // The corner icon is painted only for the hovered avatar, the one whose icon is
            // hovered, or the pressed one, so a plain repaint of its cell hides it again.
            if (Item.Equals(m_mouseOnItem) || Item.Equals(m_MouseOnClickItem) || Item.Equals(selectItem))
            {
                if (m_IsGuanLiYuan && Item.Memid != this.ManagerMemid)
                {
                    g.DrawImage(Item.ImageClick, Item.ImageClickRect);
                }
                
            }

            SolidBrush mybrush = new SolidBrush(Color.Black);
            // Nickname band directly under the avatar: the full 50-pixel cell width and 62 - 38 =
            // 24 pixels tall.
            Rectangle rectName = new Rectangle(new Point(rectItem.X, rectItem.Y + HeadImageHeight), new Size(SizeItem.Width, SizeItem.Height - HeadImageHeight));
            SizeF sc = g.MeasureString(Item.Nickname, CompanyNameFont);
            float fx = 0, fy = 0;
            // A nickname narrower than the band is centred as is. Otherwise characters are
            // appended one at a time while the prefix stays within the band width minus the width
            // of "..."; end keeps the last prefix that fitted. With a 50-pixel band and "..."
            // measuring 12, the prefix may be at most 38 pixels wide.
            if (sc.Width < rectName.Width)
            {
                // ShowNickContent keeps the text actually drawn on the item, whole or shortened.
                Item.ShowNickContent = Item.Nickname;
                fx = (rectName.Location.X) + (rectName.Width - sc.Width) / 2;//开始写字符的x坐标值
                fy = (rectName.Location.Y) + (rectName.Height - sc.Height) / 2;//开始写字符的y坐标值
            }
            else
            {


                string end = "...";
                SizeF ellipsisSize = g.MeasureString(end, CompanyNameFont);

                string shortname = "";
                for (int i = 0; i < Item.Nickname.Length; i++)
                {
                    shortname += Item.Nickname[i].ToString();
                    sc = g.MeasureString(shortname, CompanyNameFont);
                    if (sc.Width > (rectName.Width - ellipsisSize.Width))
                    {

                        break;
                    }
                    end = shortname;

                }
                // The shortened text is measured again with its "..." so that the centring below
                // uses the width that will really be painted.
                Item.ShowNickContent = end + "...";
                sc = g.MeasureString(Item.ShowNickContent, CompanyNameFont);
                fx = (rectName.Location.X) + (rectName.Width - sc.Width) / 2;//开始写字符的x坐标值
                fy = (rectName.Location.Y) + (rectName.Height - sc.Height) / 2;//开始写字符的y坐标值
            }



            mybrush.Color = Color.Black;
            g.DrawString(Item.ShowNickContent, CompanyNameFont, mybrush, new PointF(fx, fy));//开始写字符
        }

        /// <summary>
        /// Ends an edit that OnClick handed out: with isqun true it stores text as GroupName and
        /// returns the QunTitle row to Selectedstate 1, otherwise it stores text as MyNickName and
        /// restores the MyNickName row. Only the first matching row is handled and only its area is
        /// repainted. With isqun true and no QunTitle row in the list, GroupName keeps its old
        /// value, while MyNickName is always stored.
        /// </summary>
        public void ClearSelected(bool isqun, string text)
        {
            if (isqun)
            {
                XiuGaiQun = false;
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].ItemState == GroupDetailItemState.QunTitle)
                    {
                        items[i].Selectedstate = 1;
                        GroupName = text;
                       
                        // May be called from a worker thread; Invoke runs the invalidation on the
                        // control's thread and waits for it, and the loop returns right after, so
                        // the captured i still names the matched row.
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            {
                               
                                // Bounds is in content coordinates; subtracting the scroll value
                                // turns it into the client area that Invalidate expects.
                                Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                           
                            }));  
                        }
                        else
                        {
                            Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                           
                        }

                        return;
                    }
                }
            }
            else
            {
                MyNickName = text;
                XiuGaiMyNickName = false;
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].ItemState == GroupDetailItemState.MyNickName)
                    {
                        items[i].Selectedstate = 1;
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            {
                                Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                            }));
                        }
                        else
                        {
                            Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                        }
                        return;
                    }
                }
            }
        }


        //鼠标所在区域
        private GroupDetailItem m_mouseOnItem = null;
        //选中的列表项
        private GroupDetailItem selectItem = null;

        /// <summary>
        /// Avatar whose corner icon is under the pointer, tracked apart from m_mouseOnItem so the
        /// icon highlight and the avatar hover can be cleared independently.
        /// </summary>
        private GroupDetailItem m_MouseOnClickItem = null;
        //清除光标所在列表项
        private void ClearItemMouseOn()
        {
            // Undoes the hover look of m_mouseOnItem by row kind and forgets it: a Check icon goes
            // from 2 to 1 or from 5 to 4, the exit button returns to DuanKai1 and ExitFont1,
            // avatar and search rows are repainted, and link rows only get the arrow cursor back.
            // Any exception is swallowed before the reference is cleared.
            try
            {
                if (m_mouseOnItem != null)
                {
                    // The position is looked up so the item can be changed through the list, which
                    // finds it by Array.IndexOf.
                    int index = items.IndexOf(m_mouseOnItem);
                    // Both state checks run in turn, but a row moved from 2 to 1 cannot match 5,
                    // so at most one applies; only the icon rectangle is repainted, not the whole
                    // row.
                    if (m_mouseOnItem.ItemState == GroupDetailItemState.Check)
                    {
                        bool changed = false;
                        if (items[index].Selectedstate == 2)
                        {
                            items[index].ImageClick = m_SlectedStatus1;
                            items[index].Selectedstate = 1;
                            changed = true;
                        }

                        if (items[index].Selectedstate == 5)
                        {
                            items[index].Selectedstate = 4;
                            items[index].ImageClick = m_SlectedStatus4;
                            changed = true;
                        }
                        if (changed)
                        {
                            Invalidate(new Rectangle(items[index].ImageClickRect.X, items[index].ImageClickRect.Y - chatVScroll.Value, items[index].ImageClickRect.Width, items[index].ImageClickRect.Height));
                        }
                    }
                    else if (items[index].ItemState == GroupDetailItemState.Exit)
                    {
                        // The exit button's colour and image are reset together and the whole row
                        // is repainted because the text is drawn over the image.
                        items[index].ImageClick = DuanKai1;
                        items[index].col = ExitFont1;
                        Invalidate(new Rectangle(items[index].Bounds.X, items[index].Bounds.Y - chatVScroll.Value, items[index].Bounds.Width, items[index].Bounds.Height));
                    }
                    else if (m_mouseOnItem.ItemState == GroupDetailItemState.SearchBox)
                    {
                        Invalidate(new Rectangle(m_mouseOnItem.Bounds.X, m_mouseOnItem.Bounds.Y - chatVScroll.Value, m_mouseOnItem.Bounds.Width, m_mouseOnItem.Bounds.Height));
                    }
                    else if (m_mouseOnItem.ItemState == GroupDetailItemState.HeadImage)
                    {
                        Cursor = System.Windows.Forms.Cursors.Arrow;
                        Invalidate(new Rectangle(m_mouseOnItem.Bounds.X, m_mouseOnItem.Bounds.Y - chatVScroll.Value, m_mouseOnItem.Bounds.Width, m_mouseOnItem.Bounds.Height));
                    }
                    else if(m_mouseOnItem.ItemState == GroupDetailItemState.QunZhu|| m_mouseOnItem.ItemState == GroupDetailItemState.MyNickName || m_mouseOnItem.ItemState == GroupDetailItemState.Label || m_mouseOnItem.ItemState == GroupDetailItemState.QunTitle)
                    {
                        Cursor = System.Windows.Forms.Cursors.Arrow;
                    }
                    m_mouseOnItem = null;
                }
            }

            catch (Exception)
            {
            }
        }

        //清除光标所在列表项
        private void ClearItemMouseOnClick()
        {
            // Repaints the whole avatar cell so its icon highlight disappears and forgets
            // m_MouseOnClickItem; it leaves the item's ImageClick as it is.
            try
            {
                if (m_MouseOnClickItem != null)
                {
                    Invalidate(new Rectangle(m_MouseOnClickItem.Bounds.X, m_MouseOnClickItem.Bounds.Y - chatVScroll.Value, m_MouseOnClickItem.Bounds.Width, m_MouseOnClickItem.Bounds.Height));
                    m_MouseOnClickItem = null;
                }
            }

            catch (Exception)
            {
            }
        }

        //清除选择的列表项
        private void ClearItemSelected(bool clear)
        {
            // With clear true the pressed item is always repainted and dropped. With clear false,
            // QunTitle, MyNickName and Exit items stay selected and any other kind is dropped;
            // OnMouseUp ends with the false form.
            if (selectItem != null)
            {
                if (clear)
                {
                    Invalidate(new Rectangle(selectItem.Bounds.X, selectItem.Bounds.Y - chatVScroll.Value, selectItem.Bounds.Width, selectItem.Bounds.Height));

                    selectItem = null;

                }

                else
                {
                    if (selectItem.ItemState == GroupDetailItemState.QunTitle || selectItem.ItemState == GroupDetailItemState.MyNickName || selectItem.ItemState == GroupDetailItemState.Exit)
                    {

                    }
                    else
                    {
                        Invalidate(new Rectangle(selectItem.Bounds.X, selectItem.Bounds.Y - chatVScroll.Value, selectItem.Bounds.Width, selectItem.Bounds.Height));

                        //清除之前选中的项目

                        selectItem = null;
                    }
                }

            }
        }
        /// <summary>
        /// 绘制列表项
        /// </summary>
        /// <param name="g">GDI绘图面</param>
        /// <param name="rectItem">项目区域</param>
        /// <param name="item">项目对象</param>
        protected virtual void DrawListItem(Graphics g, GroupDetailItem item, Rectangle rectItem, int leftmargin, int imagesize, int rightmargin)
        {
            // Draws one row by its ItemState and records the clickable ImageClickRect that the
            // mouse handlers test; Bounds is written last. OnPaint passes leftmargin, imagesize
            // and rightmargin as 13, 30 and 6 for the first row and 50, 18 and 50 for all later
            // ones. By default text starts at leftmargin, vertically centred, in the item's col
            // colour.
            SolidBrush mybrush = new SolidBrush(Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16)));
            SizeF sf = g.MeasureString(item.text, item.ContentFont);
            PointF pf1 = new PointF(leftmargin, rectItem.Location.Y + (rectItem.Height - sf.Height) / 2);
            mybrush = new SolidBrush(item.col);
            // OnClick sets Selectedstate to 0 when it hands the search row to the subscriber, and
            // a row in that state is left blank. Otherwise the background is inset 13 pixels on
            // each side, the icon sits at x + 26, centred on ListItemHight, and "搜索" starts at x +
            // 41.
            if (item.ItemState == GroupDetailItemState.SearchBox)
            {
                if (item.Selectedstate != 0)
                {
                    if (item.Equals(m_mouseOnItem))
                    {

                        mybrush.Color = ColorStatus.Status2;

                    }
                    else
                    {
                        mybrush.Color = ColorStatus.Status1;

                    }
                    Rectangle temprec = new Rectangle(rectItem.Location.X + 13, rectItem.Location.Y, rectItem.Width - 13 - 13, rectItem.Height);
                    g.FillRectangle(mybrush, temprec);
                    temprec = new Rectangle(rectItem.Location.X + 13+13, rectItem.Location.Y+(item.ListItemHight- item.ImageClick.Height)/2, item.ImageClick.Width, item.ImageClick.Height);
                    g.DrawImage(item.ImageClick, temprec);

                    mybrush.Color = ColorStatus.FontColor1;
                    sf = g.MeasureString("搜索", item.ContentFont);
                    pf1= new PointF(rectItem.Location.X + 13 + 28, rectItem.Location.Y + (rectItem.Height - sf.Height) / 2);
                    g.DrawString("搜索", item.ContentFont, mybrush, pf1);
               }
            }
            // The exit button is centred in the row; in a 300-wide, 50-high row it lands at x =
            // (300 - 118) / 2 = 91 and y = (50 - 30) / 2 = 10. That rectangle is both the hit area
            // and the box the text is centred in, and item.col is the colour the hover and press
            // handlers swap.
            if (item.ItemState == GroupDetailItemState.Exit)
            {
                item.ImageClickRect = new Rectangle(rectItem.Location.X + (rectItem.Width - this.ExitSize.Width) / 2, rectItem.Location.Y + (item.ListItemHight - this.ExitSize.Height) / 2, this.ExitSize.Width, this.ExitSize.Height);

                g.DrawImage(item.ImageClick, item.ImageClickRect);
                sf = g.MeasureString(item.text, item.ContentFont);
                Rectangle temprec = item.ImageClickRect;
                pf1 = new PointF(temprec.Location.X + (temprec.Width - sf.Width) / 2, temprec.Location.Y + (temprec.Height - sf.Height) / 2);
                mybrush.Color = item.col;
                g.DrawString(item.text, item.ContentFont, mybrush, pf1);
            }
            // The icon is right-aligned against the control's Width rather than the row's: with
            // rightmargin 50, Width 300 and a 16-pixel icon its x is 300 - 50 - 16 = 234. It is
            // drawn square with the icon's width as the side, and for a Check row this rectangle
            // is what hover and click test.
            if (item.ItemState == GroupDetailItemState.Title || item.ItemState == GroupDetailItemState.Check)
            {
                g.DrawString(item.text, item.ContentFont, mybrush, pf1);
                if (item.ImageClick != null)
                {
                    imagesize = item.ImageClick.Width;
                    item.ImageClickRect = new Rectangle(Width - rightmargin - imagesize, rectItem.Location.Y + (rectItem.Height - imagesize) / 2, imagesize, imagesize);
                    g.DrawImage(item.ImageClick, item.ImageClickRect);//第二行右边图标
                }
            }
            // Shifts the right-aligned link texts two pixels toward the right edge.
            int offsetX = 2;

            // The name text is drawn for every viewer; the "转让群主" link appears only when
            // IsGuanLiYuan is true and its measured text box becomes the clickable area, placed
            // against the right margin.
            if (item.ItemState == GroupDetailItemState.QunZhu)
            {
                //群主
                string nicknName = "群主:" + m_QunZhuName;
                pf1 = new PointF(leftmargin, rectItem.Location.Y + (rectItem.Height - sf.Height) / 2);

                g.DrawString(nicknName, item.ContentFont, mybrush, pf1);
                if (IsGuanLiYuan)
                {
                    sf = g.MeasureString("转让群主", item.ContentFont);
                    pf1 = new PointF(rectItem.Location.X + rectItem.Width - sf.Width - rightmargin + offsetX, rectItem.Location.Y + (rectItem.Height - sf.Height) / 2);
                    mybrush.Color = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                    item.ImageClickRect = new Rectangle((int)pf1.X, (int)pf1.Y, (int)sf.Width, (int)sf.Height);
                    g.DrawString("转让群主", item.ContentFont, mybrush, pf1);//转让群主
                }
            }
            // The label is always drawn; while Selectedstate is non-zero the current nickname is
            // added right-aligned in grey, and the edit icon sits 42 pixels in from the row's
            // right edge (50 back, 8 forward) as the clickable area.
            if (item.ItemState == GroupDetailItemState.MyNickName)
            {
                pf1 = new PointF(leftmargin, rectItem.Location.Y + (rectItem.Height - sf.Height) / 2);
                g.DrawString(item.text, item.ContentFont, mybrush, pf1);

                if (item.Selectedstate != 0)
                {
                    sf = g.MeasureString(m_MyNickName, ContentFont);
                    pf1 = new PointF(rectItem.Location.X + rectItem.Width - sf.Width - rightmargin + offsetX, rectItem.Location.Y + (rectItem.Height - sf.Height) / 2);
                    mybrush.Color = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
                    g.DrawString(m_MyNickName, item.ContentFont, mybrush, pf1);

                    item.ImageClickRect = new Rectangle(rectItem.Location.X + rectItem.Width - (50) + 8, rectItem.Location.Y + (item.ListItemHight - Edit1.Height) / 2, Edit1.Width, Edit1.Height);
                    g.DrawImage(Edit1, item.ImageClickRect);
                }
            }
            // Unlike other rows this text is pinned 2 pixels below the row top instead of centred.
            // The right margin is forced to 13 here, and the measured "添加新成员" text box is the
            // clickable area.
            if (item.ItemState == GroupDetailItemState.Label)
            {
                //群成员 - 标签
                string membercount = "群成员:" + m_MemberCout.ToString() + "人";
                mybrush.Color = item.col;
                sf = g.MeasureString(membercount, ContentFont);
                pf1 = new PointF(rectItem.Location.X + 13, rectItem.Location.Y + 2);
                g.DrawString(membercount, ContentFont, mybrush, pf1);
                rightmargin = 13;
                sf = g.MeasureString("添加新成员", ContentFont);
                pf1 = new PointF(rectItem.Location.X + rectItem.Width - sf.Width - rightmargin + offsetX, rectItem.Location.Y + 2);
                mybrush.Color = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                item.ImageClickRect = new Rectangle((int)pf1.X, (int)pf1.Y, (int)sf.Width, (int)sf.Height);
                g.DrawString("添加新成员", ContentFont, mybrush, pf1);
            }

            if (item.ItemState == GroupDetailItemState.HeadImage)
            {
                //绘制头像和昵称
                DrawImageItem(g, item, rectItem);
            }
            // Group image is a 38x38 square at x + 13, and the text column starts at x + 63 (13 +
            // 38 + 12). The name is first cut to maxLength pixels by GetShowGroupName.
            if (item.ItemState == GroupDetailItemState.QunTitle)
            {
                RectangleF rectangle = new RectangleF(rectItem.Location.X + 13, rectItem.Location.Y, 38, 38);
                // m_GroupImage must not be null, since it is cloned; if the rounding chain returns
                // null the unrounded image is drawn instead.
                Image roundedImage = (Image)m_GroupImage.Clone();

                Color radiuscolor = Color.White;
                roundedImage = ImageOperation.CreateRoundedCorner(roundedImage, ImageOperation.RoundRectanglePosition.TopLeft, 1, radiuscolor);
                roundedImage = ImageOperation.CreateRoundedCorner(roundedImage, ImageOperation.RoundRectanglePosition.TopRight, 1, radiuscolor);
                roundedImage = ImageOperation.CreateRoundedCorner(roundedImage, ImageOperation.RoundRectanglePosition.BottomLeft, 1, radiuscolor);
                roundedImage = ImageOperation.CreateRoundedCorner(roundedImage, ImageOperation.RoundRectanglePosition.BottomRight, 1, radiuscolor);
                if (roundedImage != null)
                {
                    g.DrawImage(roundedImage, rectangle);
                }
                else
                {
                    g.DrawImage(m_GroupImage, rectangle);
                }

                string ShowGroupName = GetShowGroupName(g, this.ContentFont, this.maxLength, this.m_GroupName);
                SizeF sfc = g.MeasureString(ShowGroupName, ContentFont);
                // Department layout uses a 20-pixel top line for name, edit icon and badge, and
                // puts the company name at the bottom of the row. With the row at x 0 and a
                // 100-pixel name: name at 63, edit icon at 63 + 100 + 8 + 6 = 177, badge at 177 +
                // 15 + 8 = 200. While Selectedstate is 0 the whole top line is skipped.
                if (m_IsDepartment)
                {
                    PointF ptitle;
                    if (item.Selectedstate != 0)
                    {
                        offsetX = 6;
                        PointF pt2 = new PointF(13 + rectItem.Location.X + 38 + 12, rectItem.Location.Y + (20 - sfc.Height) / 2);
                        mybrush.Color = Color.Black;

                        g.DrawString(ShowGroupName, this.ContentFont, mybrush, pt2);
                        rectangle.Location = new PointF(13 + rectItem.Location.X + 38 + 12 + sfc.Width + 8, rectItem.Location.Y);
                        if (m_IsGuanLiYuan)
                        {
                            item.ImageClickRect = new Rectangle((int)(rectangle.Location.X + offsetX), rectItem.Location.Y + (20 - EditSize.Height) / 2, EditSize.Width, EditSize.Height);
                            g.DrawImage(Edit1, item.ImageClickRect);
                            rectangle.Location = new PointF(rectangle.Location.X + offsetX + EditSize.Width + 8, rectangle.Location.Y);
                        }
                        else
                        {
                            // Without IsGuanLiYuan the edit area is emptied so a click in this row
                            // matches nothing.
                            item.ImageClickRect = new Rectangle(0, 0, 0, 0);

                        }



                        // The badge keeps the x reached so far, whether or not an edit icon was
                        // placed, and is centred on the 20-pixel top line.
                        rectangle = new RectangleF(rectangle.Location.X, rectangle.Location.Y + (20 - DepartMentEditSize.Height) / 2, DepartMentEditSize.Width, DepartMentEditSize.Height);
                        g.DrawImage(m_DepartMentImage, rectangle);
                        mybrush.Color = Color.White;
                        sfc = g.MeasureString("部门", this.CompanyNameFont);
                        pt2 = new PointF(rectangle.Location.X + (rectangle.Width - sfc.Width) / 2, rectangle.Location.Y + (rectangle.Height - sfc.Height) / 2);
                        g.DrawString("部门", this.CompanyNameFont, mybrush, pt2);
                    }


                    mybrush.Color = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
                    sfc = g.MeasureString(m_Companyname, CompanyNameFont);
                    // Company name is placed so its text ends 2 pixels below the bottom of the
                    // row's ListItemHight.
                    ptitle = new PointF(13 + rectItem.Location.X + 38 + 12, rectItem.Location.Y + item.ListItemHight - (sfc.Height) + 2);

                    g.DrawString(m_Companyname, CompanyNameFont, mybrush, ptitle);
                }
                else
                {
                    // Non-department layout: the name is always drawn, centred vertically in the
                    // whole row, and with IsGuanLiYuan true the edit icon follows 8 pixels after
                    // it, at x + 171 for a 100-pixel name; otherwise ImageClickRect is left as it
                    // was.
                    PointF pt2 = new PointF(13 + rectItem.Location.X + 38 + 12, rectItem.Location.Y + (item.ListItemHight - sfc.Height) / 2);
                    mybrush.Color = Color.Black;

                    g.DrawString(ShowGroupName, this.ContentFont, mybrush, pt2);
                    rectangle.Location = new PointF(rectangle.Location.X + sfc.Width + 8, rectangle.Location.Y);
                    if (m_IsGuanLiYuan)
                    {
                        item.ImageClickRect = new Rectangle((int)(13 + rectItem.Location.X + 38 + 12 + sfc.Width + 8), rectItem.Location.Y + (item.ListItemHight - EditSize.Height) / 2, EditSize.Width, EditSize.Height);
                        g.DrawImage(Edit1, item.ImageClickRect);
                    }

                }
            }
            // Row bounds in content coordinates; OnPaint writes the same rectangle again right
            // after this call.
            item.Bounds = new Rectangle(rectItem.Location, rectItem.Size);
        }

        /// <summary>
        /// Lays out and draws all rows top to bottom. rect always holds the next row's area: it
        /// starts full width at the first item's height and is advanced after each draw according
        /// to what the next item is.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics myGraphics = e.Graphics;

            // Shifting the drawing up by the scroll value lets every row be placed in content
            // coordinates while only the scrolled window shows.
            myGraphics.TranslateTransform(0, -chatVScroll.Value);

            if (items != null && items.Count > 0)
            {
                Rectangle rect = new Rectangle(0, 0, this.Width, items[0].ListItemHight);
                try
                {
                    for (int i = 0, len = items.Count; i < len; i++)
                    {
                        if (i == 0)
                        {
                            // The first row gets the 13/30/6 margins and every later row the
                            // 50/18/50 ones.
                            DrawListItem(myGraphics, items[i], rect, 13, 30, 6);
                        }
                        else
                        {
                            DrawListItem(myGraphics, items[i], rect, LeftMargin, 18, 50);
                        }
                        items[i].Bounds = new Rectangle(rect.Location, rect.Size);
                        if (i + 1 < items.Count)
                        {
                            if (!(items[i + 1].ItemState == GroupDetailItemState.HeadImage))
                            {
                                // A normal row after any row starts its own topmargin below the
                                // previous rectangle's bottom with x back at 0; an Exit row also
                                // gets the full control width.
                                rect.Y = rect.Bottom + items[i + 1].topmargin;
                                rect.Height = items[i + 1].ListItemHight;
                                rect.X = 0;
                                if (items[i + 1].ItemState == GroupDetailItemState.Exit)
                                {
                                    rect.Width = this.Width;
                                }
                            }
                            else
                            {
                                // First avatar after a normal row starts a new grid at x 9, 12
                                // pixels below the previous row.
                                if (!(items[i].ItemState == GroupDetailItemState.HeadImage))
                                {
                                    rect.X = 9;
                                    rect.Y = rect.Bottom + 12;
                                    rect.Height = SizeItem.Height;
                                    rect.Width = SizeItem.Width;
                                }
                                else
                                {
                                    // Next avatar goes one column right if the current cell's x
                                    // plus 58 is still left of Width - 9, otherwise it wraps to x
                                    // 9 one cell plus 7 pixels lower. With Width 300 the columns
                                    // are 9, 67, 125, 183 and 241; from 241, 299 is not below 291,
                                    // so the next avatar wraps and its y grows by 69.
                                    if (rect.Location.X + SizeItem.Width + MiddleHorizontalMargin < this.Width - 9)
                                    {
                                        rect.X = rect.X + SizeItem.Width + MiddleHorizontalMargin;
                                    }
                                    else
                                    {
                                        rect.X = 9;
                                        rect.Y = rect.Y + SizeItem.Height + MiddleVerticalMargin;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // After the last row rect is its bounds, which the scroll height below
                            // is taken from.
                            rect = items[i].Bounds;
                        }
                    }


                    // The scrollbar is drawn after the transform is reset so it stays fixed in
                    // client coordinates.
                    myGraphics.ResetTransform();
                    if (items != null && items.Count > 0)
                    {
                        // Content height is the last row's bottom plus 24 pixels of padding;
                        // OnMouseWheel derives its step from this value too.
                        this.chatVScroll.VirtualHeight = rect.Bottom + 24;
                    }

                    if (chatVScroll.ShouldBeDraw)
                        chatVScroll.ReDrawScroll(myGraphics);
                }
                catch (Exception)
                {

                }
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Every action the control reports goes through this one event, told apart by the
        /// clicktype of the arguments.
        /// </summary>
        public event ClickVScrollHandler ClickVScroll;

        //鼠标滚轮滚动事件
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Each wheel notch scrolls one eighth of the content height, whatever the size of
            // Delta: with VirtualHeight 800 that is 100 pixels. The whole control is then
            // repainted.
            int step = this.chatVScroll.VirtualHeight / 8;
            if (e.Delta > 0)
            {
                chatVScroll.Value = chatVScroll.Value - step;
            }
            if (e.Delta < 0)
            {
                chatVScroll.Value = chatVScroll.Value + step;
            }
            this.Invalidate();
            base.OnMouseWheel(e);
        }

        //鼠标当前坐标位置信息
        private Point m_ptMousePos;
        protected override void OnMouseMove(MouseEventArgs e)
        {
            m_ptMousePos = e.Location;
            // During a slider drag any open QunTitle, MyNickName or search edit is closed on the
            // first move: those rows go back to Selectedstate 1, every SearchBox row triggers a
            // Move notification, and the three flags are cleared. The slider then follows the
            // pointer.
            if (chatVScroll.IsMouseDown)
            {
                if (XiuGaiQun || XiuGaiMyNickName||ClearSearchBox)
                {

                    GroupDetailItemClickEventArgs eh = new GroupDetailItemClickEventArgs(GroupImageClickType.Move, "", "");
                    for (int i = 0, len = items.Count; i < len; i++)
                    {
                        if (items[i].ItemState == GroupDetailItemState.QunTitle)
                        {
                            items[i].Selectedstate = 1;
                        }
                        if (items[i].ItemState == GroupDetailItemState.MyNickName)
                        {
                            items[i].Selectedstate = 1;
                        }
                        if (items[i].ItemState == GroupDetailItemState.SearchBox)
                        {
                            items[i].Selectedstate = 1;
                            ClickVScroll(this, eh);
                        }
                        ClearSearchBox = false;
                        XiuGaiMyNickName = false;
                        XiuGaiQun = false;
                    }
                }
                chatVScroll.MoveSliderFromLocation(e.Y);
            }


            // With the scrollbar visible, a pointer on it clears hover, press and icon-hover state
            // and marks slider hover, and the method returns before the scroll offset is added.
            if (chatVScroll.ShouldBeDraw)
            {
                if (chatVScroll.Bounds.Contains(m_ptMousePos))
                {
                    ClearItemMouseOn();
                    ClearItemSelected(true);
                    ClearItemMouseOnClick();
                    if (chatVScroll.SliderBounds.Contains(m_ptMousePos))
                        chatVScroll.IsMouseOnSlider = true;
                    return;
                }
                else
                {
                    chatVScroll.ClearAllMouseOn();
                }
            }

            // Converts to content coordinates so the point can be compared with the stored Bounds
            // and ImageClickRect.
            m_ptMousePos.Y = m_ptMousePos.Y + chatVScroll.Value;


            // The first row whose Bounds contains the point decides the response; most branches
            // return, so later rows are not examined.
            for (int i = 0, len = items.Count; i < len; i++)
            {
                if (items[i].Bounds.Contains(m_ptMousePos))
                {

                    // Check and Exit rows react only while the pointer is on their icon or button:
                    // entering it sets the hover look once, staying on it just keeps the hand
                    // cursor, and leaving it while still in the row clears the hover.
                    if (items[i].ItemState == GroupDetailItemState.Check || items[i].ItemState == GroupDetailItemState.Exit)
                    {
                        if (items[i].ImageClickRect.Contains(m_ptMousePos))
                        {
                            if (items[i].Equals(m_mouseOnItem))
                            {
                                Cursor = System.Windows.Forms.Cursors.Hand;
                                return;
                            }
                            ClearItemMouseOn();
                            if (items[i].ItemState == GroupDetailItemState.Check)
                            {
                                Cursor = System.Windows.Forms.Cursors.Hand;
                                // An unchecked row goes from 1 to 2 and a checked row from 4 to 5,
                                // so ClearItemMouseOn can undo either by subtracting one step.
                                if (items[i].Selectedstate < 4)
                                {
                                    items[i].ImageClick = m_SlectedStatus2;
                                    items[i].Selectedstate = 2;
                                }
                                if (items[i].Selectedstate >= 4)
                                {
                                    items[i].Selectedstate = 5;
                                    items[i].ImageClick = m_SlectedStatus5;
                                }
                                m_mouseOnItem = items[i];
                                Invalidate(new Rectangle(items[i].ImageClickRect.X, items[i].ImageClickRect.Y - chatVScroll.Value, items[i].ImageClickRect.Width, items[i].ImageClickRect.Height));

                            }
                            if (items[i].ItemState == GroupDetailItemState.Exit)
                            {
                                Cursor = System.Windows.Forms.Cursors.Hand;
                                items[i].ImageClick = DuanKai2;
                                items[i].col = ExitFont2;
                                m_mouseOnItem = items[i];
                                Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));

                            }



                            return;
                        }
                        else if (items[i].Equals(m_mouseOnItem))
                        {
                            Cursor = System.Windows.Forms.Cursors.Arrow;
                            ClearItemMouseOn();
                            return;
                        }

                    }
                    else if (items[i].ItemState == GroupDetailItemState.QunZhu || items[i].ItemState == GroupDetailItemState.MyNickName || items[i].ItemState == GroupDetailItemState.Label|| items[i].ItemState == GroupDetailItemState.QunTitle)
                    {
                        if (items[i].ImageClickRect.Contains(m_ptMousePos))
                        {
                            Cursor = System.Windows.Forms.Cursors.Hand;
                            m_mouseOnItem = items[i];

                            return;
                        }
                        else
                        {
                            ClearItemMouseOn();
                            return;
                        }
                    }
                    else if (items[i].ItemState == GroupDetailItemState.SearchBox)
                    {
                        Cursor = System.Windows.Forms.Cursors.IBeam;
                    }
                    else if (items[i].ItemState == GroupDetailItemState.HeadImage)
                    {
                        // Hover on avatars is ignored while an item is pressed so the pressed look
                        // set in OnMouseDown is kept.
                        if (this.selectItem == null)
                        {
                            if (IsGuanLiYuan)
                            {
                                Cursor = System.Windows.Forms.Cursors.Hand;
                                // On the corner icon the avatar gets QingChuStatus2 once and
                                // becomes m_MouseOnClickItem; elsewhere in the cell it gets
                                // QingChuStatus1, unless it is ManagerMemid's, and becomes the
                                // hovered item.
                                if (items[i].ImageClickRect.Contains(m_ptMousePos))
                                {

                                    if (!items[i].Equals(m_MouseOnClickItem))
                                    {
                                        ClearItemMouseOn();
                                        ClearItemMouseOnClick();
                                        items[i].ImageClick = m_QingChuStatus2;
                                        m_MouseOnClickItem = items[i];
                                        Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                                    }

                                }
                                else
                                {
                                    ClearItemMouseOnClick();
                                    if (!items[i].Equals(m_mouseOnItem))
                                    {
                                        ClearItemMouseOn();
                                        if (items[i].Memid != this.ManagerMemid)
                                        {
                                            items[i].ImageClick = m_QingChuStatus1;
                                        }
                                        m_mouseOnItem = items[i];
                                        Invalidate();
                                        Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                                    }
                                }
                                return;
                            }
                            else
                            {
                                // Without IsGuanLiYuan an avatar hover only records the item and
                                // sets the hand cursor; nothing is repainted.
                                Cursor = System.Windows.Forms.Cursors.Hand;
                                m_mouseOnItem = items[i];
                                return;
                            }
                        }

                    }

                }
            }

            // Only moves that reach this point call base.OnMouseMove, so MouseMove subscribers do
            // not see moves that stop over the scrollbar or on a row that returned early.
            ClearItemMouseOn();
            ClearItemMouseOnClick();
            base.OnMouseMove(e);
        }

        /// <summary>
        /// A left press on the slider, tested with the raw location because the slider bounds are
        /// in client coordinates, starts a drag. Otherwise the press is matched against avatars and
        /// the exit button using m_ptMousePos from the last move.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (chatVScroll.SliderBounds.Contains(e.Location))
                {
                    chatVScroll.IsMouseDown = true;
                    chatVScroll.MouseDownY = e.Y;
                    chatVScroll.IsMouseOnSlider = true;
                    Invalidate();
                    return;
                }
                // The loop does not stop at the first match; each avatar or exit row under the
                // point updates the pressed state in turn.
                foreach (GroupDetailItem item in this.items)
                {
                    if (item == null)
                        continue;
                    if (item.ItemState == GroupDetailItemState.HeadImage)
                    {
                        if (IsGuanLiYuan)
                        {
                            // With IsGuanLiYuan true, a press on the corner icon shows
                            // QingChuStatus3, clears the other states and repaints the cell; a
                            // press elsewhere in the cell also sets QingChuStatus3 and selects the
                            // item but repaints nothing.
                            if (item.Bounds.Contains(m_ptMousePos))
                            {
                                if (item.ImageClickRect.Contains(m_ptMousePos))
                                {

                                    if (item.ItemState == GroupDetailItemState.HeadImage)
                                    {
                                        item.ImageClick = m_QingChuStatus3;
                                        if (item.Equals(m_mouseOnItem))
                                        {
                                            m_mouseOnItem = null;
                                        }
                                        else
                                        {
                                            ClearItemMouseOn();
                                        }

                                        ClearItemSelected(true);

                                        ClearItemMouseOnClick();

                                        selectItem = item;

                                        Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
                                    }

                                }
                                else
                                {
                                    if (item.ItemState == GroupDetailItemState.HeadImage)
                                    {
                                        item.ImageClick = m_QingChuStatus3;
                                        if (item.Equals(m_mouseOnItem))
                                        {
                                            m_mouseOnItem = null;
                                        }
                                        else
                                        {
                                            ClearItemMouseOn();
                                        }

                                        selectItem = item;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without IsGuanLiYuan any press inside an avatar cell selects it, so
                            // the release can raise ClickCard.
                            if (item.Bounds.Contains(m_ptMousePos))
                            {
                                if (item.ItemState == GroupDetailItemState.HeadImage)
                                {
                                    item.ImageClick = m_QingChuStatus3;
                                    if (item.Equals(m_mouseOnItem))
                                    {
                                        m_mouseOnItem = null;
                                    }
                                    else
                                    {
                                        ClearItemMouseOn();
                                    }

                                    selectItem = item;
                                }
                            }
                        }


                    }
                    // The exit button is pressed only when the press lands on the button itself,
                    // not merely in its row; it then switches to DuanKai3 and ExitFont3.
                    if (item.ItemState == GroupDetailItemState.Exit)
                    {
                        if (item.ImageClickRect.Contains(m_ptMousePos))
                        {
                            item.ImageClick = DuanKai3;
                            item.col = ExitFont3;
                            if (item.Equals(m_mouseOnItem))
                            {
                                m_mouseOnItem = null;
                            }
                            else
                            {
                                ClearItemMouseOn();
                            }
                            ClearItemSelected(true);

                            ClearItemMouseOnClick();

                            selectItem = item;
                            Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
                        }
                    }
                }
            }
            base.OnMouseDown(e);
        }
        /// <summary>
        /// Ends a press: a click is raised only when the released item is the one pressed and the
        /// pointer is still inside its Bounds, so releasing elsewhere cancels it. The
        /// do/while(false) lets break skip a null row the way continue would.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                chatVScroll.IsMouseDown = false;
            int index = 0;
            while (index < items.Count)
            {
                do
                {
                    if (items[index] == null)
                        break;
                    if (items[index].ItemState == GroupDetailItemState.HeadImage || items[index].ItemState == GroupDetailItemState.Exit)
                    {


                        if (items[index].Equals(selectItem))
                        {
                            // The pressed state is cleared and repainted before the event is
                            // raised, so the subscriber runs with no item selected.
                            ClearItemSelected(true);
                            GroupDetailItemClickEventArgs eh = new GroupDetailItemClickEventArgs(GroupImageClickType.ClickCard, items[index].Memid, items[index].Nickname);
                            if (items[index].Bounds.Contains(m_ptMousePos))
                            {
                                if (items[index].ItemState == GroupDetailItemState.HeadImage)
                                {
                                    if (IsGuanLiYuan)
                                    {
                                        // With IsGuanLiYuan true, a release on the corner icon
                                        // raises ClickQingChu and puts the icon back to its hover
                                        // image; a release elsewhere in the cell raises ClickCard.
                                        // Both carry Memid and GroupID.
                                        if (items[index].ImageClickRect.Contains(m_ptMousePos))
                                        {
                                            eh.clicktype = GroupImageClickType.ClickQingChu;
                                            eh.memid = items[index].Memid;
                                            eh.GroupID = this.GroupID;
                                            items[index].ImageClick = m_QingChuStatus1;
                                        }
                                        else
                                        {
                                            eh.clicktype = GroupImageClickType.ClickCard;
                                            eh.memid = items[index].Memid;
                                            eh.GroupID = this.GroupID;
                                        }

                                    }
                                    else
                                    {
                                        eh.clicktype = GroupImageClickType.ClickCard;
                                        eh.memid = items[index].Memid;
                                        eh.GroupID = this.GroupID;
                                    }
                                    if (null != ClickVScroll)
                                    {
                                        ClickVScroll(this, eh);//名片触发事件
                                    }


                                }

                                if (items[index].ItemState == GroupDetailItemState.Exit)
                                {
                                    // The exit button raises Exit only if the release is on the
                                    // button; it returns to DuanKai1 and ExitFont1 first.
                                    if (items[index].ImageClickRect.Contains(m_ptMousePos))
                                    {
                                        items[index].ImageClick = DuanKai1;
                                        items[index].col = ExitFont1;
                                        eh.GroupID = this.GroupID;
                                        Invalidate(new Rectangle(items[index].Bounds.X, items[index].Bounds.Y - chatVScroll.Value, items[index].Bounds.Width, items[index].Bounds.Height));

                                        eh.clicktype = GroupImageClickType.Exit;
                                        if (null != ClickVScroll)
                                        {
                                            ClickVScroll(this, eh);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                while (false);
                index++;
            }
         

            // Drops any selection left over except QunTitle, MyNickName and Exit items.
            ClearItemSelected(false);//删除预选中的

            base.OnMouseUp(e);
        }
        public delegate void ClickVScrollHandler(object sender, GroupDetailItemClickEventArgs e);
        /// <summary>
        /// WinForms raises Click before MouseUp, so a press that began on the slider is still
        /// flagged as down here and the click is ignored.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (chatVScroll.IsMouseDown)
                return;

            if (chatVScroll.ShouldBeDraw)
            {
                // A click on the scrollbar uses m_ptMousePos in raw client coordinates, because
                // OnMouseMove returned before adding the offset, and moves the slider there.
                if (chatVScroll.Bounds.Contains(m_ptMousePos))
                {
                    chatVScroll.MoveSliderToLocation(m_ptMousePos.Y);
                    return;
                }
            }
            for (int i = 0, len = items.Count; i < len; i++)
            {
                if (items[i] == null)
                    continue;
                if (items[i].Bounds.Contains(m_ptMousePos))
                {
                    // Starts as ClickCard with the row's Memid and Nickname; the branches below
                    // change the type or rebuild the arguments.
                    GroupDetailItemClickEventArgs eh = new GroupDetailItemClickEventArgs(GroupImageClickType.ClickCard, items[i].Memid, items[i].Nickname);
                    if (items[i].ItemState == GroupDetailItemState.HeadImage)
                    {
                        //不弹右侧菜单
                        return;
                    }
                    // Avatar and exit rows report through OnMouseUp instead, so Click ends here
                    // for them.
                    if (items[i].ItemState == GroupDetailItemState.Exit)
                    {

                        return;
                    }
                    if (items[i].ItemState == GroupDetailItemState.QunZhu || items[i].ItemState == GroupDetailItemState.MyNickName || items[i].ItemState == GroupDetailItemState.Label || items[i].ItemState == GroupDetailItemState.QunTitle || items[i].ItemState ==  GroupDetailItemState.Check)
                    {
                        if (items[i].ImageClickRect.Contains(m_ptMousePos))
                        {
                            // Starting a name or nickname edit sets Selectedstate to 0, which
                            // hides the current text on the next paint, and sends the row's
                            // rectangle in client coordinates as Qunrect. The matching flag stays
                            // set until ClearSelected or a slider drag.
                            if (items[i].ItemState == GroupDetailItemState.QunTitle|| items[i].ItemState == GroupDetailItemState.MyNickName)
                            {
                                if(items[i].ItemState == GroupDetailItemState.QunTitle)
                                {
                                    eh.clicktype = GroupImageClickType.XiuGaiQunBeiZhu;
                                    XiuGaiQun = true;
                                    eh.isdepartment = this.m_IsDepartment;
                                }
                                else
                                {
                                    eh.clicktype = GroupImageClickType.XiuGaiMyNickName;
                                    XiuGaiMyNickName = true;
                                }
                                eh.GroupID = this.GroupID;
                                items[i].Selectedstate = 0;
                                eh.Qunrect = new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height);

                                Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));

                            }
                            if (items[i].ItemState == GroupDetailItemState.QunZhu)
                            {
                                eh.clicktype = GroupImageClickType.ZhuanRangQunZhu;
                            }

                            if (items[i].ItemState == GroupDetailItemState.Label)
                            {
                                eh.GroupID = this.GroupID;
                                eh.clicktype = GroupImageClickType.AddMember;
                            }
                            if (items[i].ItemState == GroupDetailItemState.Check)
                            {
                               
                                   
                                // A state of 3 or less becomes checked (4) and anything higher
                                // becomes unchecked (1): hovered unchecked 2 turns into 4, hovered
                                // checked 5 turns into 1. Subscribers receive ClickCheck, because
                                // the arguments are rebuilt below with GroupID, the row text as
                                // name and "1" or "0" in memid.
                                eh.clicktype = GroupImageClickType.InfoSet;//消息免打扰
                                if (items[i].Selectedstate <= 3)
                                {
                                    items[i].ImageClick = m_SlectedStatus4;
                                    items[i].Selectedstate = 4;

                                    Invalidate(new Rectangle(items[i].ImageClickRect.X, items[i].ImageClickRect.Y - chatVScroll.Value, items[i].ImageClickRect.Width, items[i].ImageClickRect.Height));
                                }
                                else
                                {
                                    if (items[i].Selectedstate >= 4)
                                    {
                                        items[i].ImageClick = m_SlectedStatus1;
                                        items[i].Selectedstate = 1;

                                        Invalidate(new Rectangle(items[i].ImageClickRect.X, items[i].ImageClickRect.Y - chatVScroll.Value, items[i].ImageClickRect.Width, items[i].ImageClickRect.Height));
                                    }
                                }
                                string checkState = "0";
                                if (items[i].Selectedstate >= 4)
                                {
                                    checkState = "1";
                                }

                                eh = new GroupDetailItemClickEventArgs(GroupImageClickType.ClickCheck, this.GroupID, items[i].text, checkState);
                            }
                            if (ClickVScroll != null)
                            {
                                ClickVScroll(this, eh);
                            }
                        }
                        
                    }
                    if (items[i].ItemState == GroupDetailItemState.Exit)
                    {

                        if (items[i].ImageClickRect.Contains(m_ptMousePos))
                        {
                            if (null != ClickVScroll)
                            {
                                eh.clicktype = GroupImageClickType.Exit;

                                ClickVScroll(this, eh);
                            }
                        }
                    }
                    // The search row is handled only when a subscriber exists: Selectedstate 0
                    // blanks the drawn box, ClearSearchBox lets a slider drag close it again, and
                    // the row's client rectangle is sent in Qunrect.
                    if (items[i].ItemState == GroupDetailItemState.SearchBox)
                    {
                        if (null != ClickVScroll)
                        {
                            items[i].Selectedstate = 0;
                            ClearSearchBox = true;
                            eh.clicktype = GroupImageClickType.ClickSearchBox;
                            eh.Qunrect = new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height);
                            Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));

                            ClickVScroll(this, eh);
                        }
                    }
                }
            }

            base.OnClick(e);
        }

        /// <summary>
        /// Arguments of every ClickVScroll notification; the fields are public and set by the
        /// handlers directly after construction, and Qunrect carries the row rectangle for edit and
        /// search clicks.
        /// </summary>
        public class GroupDetailItemClickEventArgs : EventArgs
        {
            public string memid = "";
            public string name = "";
            public Rectangle Qunrect = new Rectangle(0, 0, 0, 0);
            public Rectangle MyNickNamerect = new Rectangle(0, 0, 0, 0);
            public Rectangle SearchBox = new Rectangle(0, 0, 0, 0);
            public string GroupID = "";
            public bool isdepartment = false;
            public GroupImageClickType clicktype = GroupImageClickType.ClickCard;
            /// <summary>
            /// Fills clicktype, memid and name; GroupID keeps its empty default unless the caller
            /// sets it.
            /// </summary>
            public GroupDetailItemClickEventArgs(GroupImageClickType clicktype1, string memid1, string name1)
            {
                this.clicktype = clicktype1;
                memid = memid1;
                name = name1;
            }
            /// <summary>
            /// Takes the group id before the name and memid; the check toggle uses this form and
            /// passes the check state as memid.
            /// </summary>
            public GroupDetailItemClickEventArgs(GroupImageClickType clicktype1, string groupid1, string name1, string memid1)
            {
                this.clicktype = clicktype1;
                GroupID = groupid1;
                name = name1;
                memid = memid1;
            }
        }
        /// <summary>
        /// Kinds reported through ClickVScroll: OnMouseUp raises ClickQingChu, ClickCard and Exit;
        /// OnClick raises ClickSearchBox, XiuGaiQunBeiZhu, XiuGaiMyNickName, ZhuanRangQunZhu,
        /// AddMember and ClickCheck; a slider drag raises Move.
        /// </summary>
        public enum GroupImageClickType
        {
            ClickQingChu,
            ClickCard,
            ClickSearchBox,
            XiuGaiQunBeiZhu,
            ZhuanRangQunZhu,
            AddMember,
            XiuGaiMyNickName,
            Close,
            Exit,
            Move,
            ClickCheck,
            InfoSet

        }
        /// <summary>
        /// Array-backed list of rows. Only the first count slots are live; Add, AddRange and Insert
        /// set the owner on the item, and every mutator except the indexer setter invalidates the
        /// owning control.
        /// </summary>
        public class GroupDetailItemCollection : IList, ICollection, IEnumerable
        {
            private int count;
            private GroupDetailItem[] m_arrItem;
            private GroupDeatail owner;
            public int Count
            {
                get { return count; }
            }
            public GroupDetailItemCollection(GroupDeatail owner)
            {
                this.owner = owner;
            }
            /// <summary>
            /// First use allocates at least 4 slots; when full, the array grows to the larger of
            /// the needed size and double the old length. With 4 stored items, adding one grows it
            /// to 8, and AddRange of 10 into an empty list allocates 10.
            /// </summary>
            private void EnsureSpace(int elements)
            {
                if (m_arrItem == null)
                    m_arrItem = new GroupDetailItem[Math.Max(elements, 4)];
                else if (count + elements > m_arrItem.Length)
                {
                    GroupDetailItem[] newItems = new GroupDetailItem[Math.Max(count + elements, m_arrItem.Length * 2)];
                    m_arrItem.CopyTo(newItems, 0);
                    m_arrItem = newItems;
                }
            }
            /// <summary>
            /// Searches only the live slots with Array.IndexOf, so matching follows the item's
            /// Equals; returns -1 before the first allocation.
            /// </summary>
            public int IndexOf(GroupDetailItem item)
            {
                if (m_arrItem == null)
                    return -1;
                return Array.IndexOf(m_arrItem, item, 0, count);
            }
            /// <summary>
            /// A null item throws; an item already in the list is skipped silently, and only a real
            /// addition repaints the owner.
            /// </summary>
            public void Add(GroupDetailItem item)
            {
                if (item == null)
                    throw new ArgumentNullException("Item cannot be null");
                EnsureSpace(1);
                if (-1 == IndexOf(item))
                {
                    item.OwnerChatListBox = owner;
                    m_arrItem[count++] = item;
                    owner.Invalidate();
                }
            }
            /// <summary>
            /// Duplicates are skipped, including repeats inside the array itself. A null element
            /// throws after the elements before it were added, and the finally block still repaints
            /// the owner.
            /// </summary>
            public void AddRange(GroupDetailItem[] items)
            {
                if (items == null)
                    throw new ArgumentNullException("Items cannot be null");
                EnsureSpace(items.Length);
                try
                {
                    foreach (GroupDetailItem item in items)
                    {
                        if (item == null)
                            throw new ArgumentNullException("Item cannot be null");
                        if (-1 == IndexOf(item))
                        {
                            item.OwnerChatListBox = owner;
                            m_arrItem[count++] = item;
                        }
                    }
                }
                finally
                {
                    owner.Invalidate();
                }
            }
            public void Remove(GroupDetailItem item)
            {
                int index = IndexOf(item);
                if (-1 != index)
                    RemoveAt(index);
            }
            /// <summary>
            /// Later items move down one slot; the slot past the new count is ignored by every
            /// accessor because all of them stop at count.
            /// </summary>
            public void RemoveAt(int index)
            {
                if ((index < 0) || (index >= count))
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                count--;
                for (int i = index; i < count; i++)
                    m_arrItem[i] = m_arrItem[i + 1];
                owner.Invalidate();
            }
            /// <summary>
            /// Drops the array as well, so the next Add allocates a fresh one of at least 4 slots.
            /// </summary>
            public void Clear()
            {
                count = 0;
                m_arrItem = null;
                owner.Invalidate();
            }
            /// <summary>
            /// index must name an existing slot, 0 to count - 1, so Insert cannot append or fill an
            /// empty list; Add does that. Items from index on move up one slot, and no duplicate
            /// check is made.
            /// </summary>
            public void Insert(int index, GroupDetailItem item)
            {
                if ((index < 0) || (index >= count))
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                if (item == null)
                    throw new ArgumentNullException("Item cannot be null");
                EnsureSpace(1);
                for (int i = count; i > index; i--)
                    m_arrItem[i] = m_arrItem[i - 1];
                item.OwnerChatListBox = owner;
                m_arrItem[index] = item;
                count++;
                owner.Invalidate();
            }
            public bool Contains(GroupDetailItem item)
            {
                return (IndexOf(item) == -1) ? false : true;
            }
            /// <summary>
            /// Copies the live items into array starting at index; after Clear there is nothing to
            /// copy and the call does nothing.
            /// </summary>
            public void CopyTo(Array array, int index)
            {
                if (array == null)
                    throw new ArgumentNullException("array cannot be null");
                if (m_arrItem != null) Array.Copy(m_arrItem, 0, array, index, count);
            }
            /// <summary>
            /// Both accessors are bounds-checked against count; the setter neither sets the owner
            /// nor repaints.
            /// </summary>
            public GroupDetailItem this[int index]
            {
                get
                {
                    if ((index < 0) || (index >= count))
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    return m_arrItem[index];
                }
                set
                {
                    if ((index < 0) || (index >= count))
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    m_arrItem[index] = value;
                }
            }
            #region ILIst
            /// <summary>
            /// Returns the item's position after adding it, which for a duplicate is the position
            /// it already had.
            /// </summary>
            int IList.Add(object value)
            {
                if (!(value is GroupDetailItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                Add((GroupDetailItem)value);
                return IndexOf((GroupDetailItem)value);
            }
            void IList.Clear()
            {
                Clear();
            }
            bool IList.Contains(object value)
            {
                if (!(value is GroupDetailItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                return Contains((GroupDetailItem)value);
            }
            int IList.IndexOf(object value)
            {
                if (!(value is GroupDetailItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                return IndexOf((GroupDetailItem)value);
            }
            void IList.Insert(int index, object value)
            {
                if (!(value is GroupDetailItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                Insert(index, (GroupDetailItem)value);
            }
            bool IList.IsFixedSize
            {
                get { return false; }
            }
            bool IList.IsReadOnly
            {
                get { return false; }
            }
            void IList.Remove(object value)
            {
                if (!(value is GroupDetailItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                Remove((GroupDetailItem)value);
            }
            void IList.RemoveAt(int index)
            {
                RemoveAt(index);
            }
            object IList.this[int index]
            {
                get
                {
                    return this[index];
                }
                set
                {
                    if (!(value is GroupDetailItem))
                        throw new ArgumentException("Value cannot convert to ListItem");
                    this[index] = (GroupDetailItem)value;
                }
            }
            #endregion


            #region ICollection
            void ICollection.CopyTo(Array array, int index)
            {
                CopyTo(array, index);
            }
            int ICollection.Count
            {
                get { return count; }
            }
            bool ICollection.IsSynchronized
            {
                get { return true; }
            }
            object ICollection.SyncRoot
            {
                get { return this; }
            }
            #endregion

            #region IEnumerable
            /// <summary>
            /// The loop condition rereads count each step, so items removed during enumeration
            /// shorten the walk.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {

                for (int i = 0, Len = count; i < count; i++)
                    yield return m_arrItem[i];
            }
            #endregion
        }
        /// <summary>
        /// Row kinds DrawListItem knows how to draw; OnPaint puts consecutive HeadImage items into
        /// a grid and every other kind on its own line.
        /// </summary>
        public enum GroupDetailItemState
        {
            Title,
            QunZhu,
            MyNickName,
            QunTitle,
            Label,
            Check,
            SearchBox,
            HeadImage,
            Exit
        }

        /// <summary>
        /// Only creates the components container, which Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Owns the scroll offset Value that every coordinate conversion in this class adds or
        /// subtracts, and draws itself at the end of OnPaint; both constructors create it.
        /// </summary>
        _CustomChatPanel.ChatListVScroll chatVScroll;
        /// <summary>
        /// Set when a search box click is handed to the subscriber; a slider drag clears it again.
        /// </summary>
        private bool ClearSearchBox = false;
    }
}
