/*
 * Draws a scrollable grid of member cards, each a head image over a centered nickname, and turns
 * mouse actions into highlights and click events. OnPaint lays out the items row by row in content
 * coordinates and stores each item's Bounds and remove-icon area. It also sets the scroll bar's
 * virtual height, so hit tests only mean something after a paint. OnMouseMove records the pointer
 * in m_ptMousePos, and OnClick reuses that position instead of its own event data. In
 * administrator mode, clicking a remove icon deletes the item and reports ClickQingChu through
 * ClickVScroll.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace _CustomChatPanel.GroupImage
{
    /// <summary>
    /// 群成员头像面板
    /// </summary>
    public class GroupImage : Control
    {
        /// <summary>
        /// The scroll bar drawn inside this control; its Value is the vertical offset between
        /// content coordinates and client coordinates.
        /// </summary>
        ChatListVScroll chatVScroll;
        /// <summary>
        /// 是否管理员
        /// </summary>
        bool m_IsGuanLiYuan = true;
        private GroupImage.GroupImageItemCollection items;

        /// <summary>
        /// The last pointer position. After a move over the cards, it holds content coordinates
        /// (client Y plus the scroll offset). After a move over the scroll bar, it stays in client
        /// coordinates. OnClick relies on both meanings.
        /// </summary>
        System.Drawing.Point m_ptMousePos = new System.Drawing.Point();//鼠标位置

        //主键文字高度
        int ListHeight = 38;
        Color itemColor = Color.Red;
        //头像高度
        int HeadImageHeight = 38;
        //左边距
        int LeftMargin = 6;
        //子项之间水平间距
        int MiddleHorizontalMargin = 8;
        //子项之间垂直间距
        int MiddleVerticalMargin = 7;

        /// <summary>
        /// Card cell: 50 wide and 62 tall, so the 38-pixel head leaves a 24-pixel strip below it
        /// for the nickname.
        /// </summary>
        Size SizeItem = new Size(50, 62);

        Font FontNick = new Font("微软雅黑", 9);

        /// <summary>
        /// The hovered card, the card whose remove icon is hovered, and the selected card;
        /// DrawListItem shows a card's ImageClick only while it is one of these.
        /// </summary>
        GroupImageItem m_mouseOnItem = null;
        GroupImageItem m_MouseOnClickItem = null;
        GroupImageItem selectItem = null;
        /// <summary>
        /// The member id whose card gets no remove-icon area assigned in administrator mode.
        /// </summary>
        string m_ManagerMemid = "";

        Image m_QingChuStatus1 = null;
        Image m_QingChuStatus2 = null;
        Image m_QingChuStatus3 = null;
         
        
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The collection and the scroll bar are created here, before any item can be added or
        /// painted.
        /// </summary>
        public GroupImage()
        {
            InitializeComponent();
            this.Size = new Size(150 ,250);
            items = new GroupImage.GroupImageItemCollection(this);
            chatVScroll = new ChatListVScroll(this);

            // Other initializations we need
            BackColor = Color.White;
            ForeColor = Color.DarkOrange;
            // Each channel parses hex f7, which gives RGB (247, 247, 247).
            itemColor =Color.FromArgb(Convert.ToInt32("f7",16),Convert.ToInt32("f7",16),Convert.ToInt32("f7",16));

            // ResizeRedraw repaints on every resize, so the row wrapping in OnPaint follows the
            // new width. Double buffering with all painting done in WM_PAINT keeps redraws from
            // flickering.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        public bool IsGuanLiYuan
        {
            get
            {
                return this.m_IsGuanLiYuan;
            }
            set
            {
                this.m_IsGuanLiYuan = value;
            }
        }
        /// <summary>
        /// 子项集合
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GroupImage.GroupImageItemCollection Items
        {
            get
            {
                if (items == null)
                    items = new GroupImage.GroupImageItemCollection(this);
                return items;
            }
        }

        public string ManagerMemid
        {
            get
            {
                return this.m_ManagerMemid;
            }
            set
            {
                this.m_ManagerMemid = value;
            }
        }
        /// <summary>
        /// Draws one card at rectItem, which is in content coordinates because OnPaint has already
        /// shifted the graphics by the scroll offset. It stores HeadRect, ImageClickRect and
        /// ShowNickContent on the item, and the mouse handlers test against them later.
        /// </summary>
        protected virtual void DrawListItem(Graphics g, GroupImageItem Item, Rectangle rectItem, SolidBrush sb)
        {
            // The head image sits 6 pixels in from the card's left edge, so a card at X 58 gets
            // HeadRect (64, Y, 38, 38).
            Item.HeadRect = new Rectangle(LeftMargin + rectItem.X, rectItem.Top, HeadImageHeight, HeadImageHeight);

            g.DrawImage(Item.HeadImage,Item.HeadRect);


            if (m_IsGuanLiYuan)
            {
                if (this.m_ManagerMemid != Item.Memid)
                {
                    // A 12-pixel remove icon at the card's right edge, straddling the bottom of
                    // the head; a card at (58, 0) gets (96, 32, 12, 12). Outside administrator
                    // mode, and for the manager's own card, this rectangle is left as it was.
                    Item.ImageClickRect = new Rectangle(rectItem.Location.X + rectItem.Width - 12, rectItem.Location.Y + HeadImageHeight - 6, 12, 12);
                }
            }

            if (Item.Equals(this.m_mouseOnItem) || Item.Equals(this.m_MouseOnClickItem) || Item.Equals(this.selectItem))
            {
                if (Item.ImageClick != null)
                {
                    g.DrawImage(Item.ImageClick, Item.ImageClickRect);
                }

            }

            sb.Color = Color.Black;
            // The nickname strip is 50 by 24 and sits directly below the head.
            Rectangle rectName = new Rectangle(new Point(rectItem.X, rectItem.Y + HeadImageHeight), new Size(SizeItem.Width, SizeItem.Height - HeadImageHeight));
            SizeF sizeName = g.MeasureString(Item.NickName, FontNick);

            float nlocationX = 0;
            float nlocationY = 0;

            // A name narrower than the strip is shown unchanged and centered both ways.
            if (sizeName.Width < rectName.Width)
            {
                Item.ShowNickContent = Item.NickName;

                nlocationX = rectName.Location.X + (rectName.Width - sizeName.Width) / 2;
                nlocationY = rectName.Location.Y + (rectName.Height - sizeName.Height) / 2;
            }
            else
            {
                // Otherwise, characters are added one at a time until the prefix plus the ellipsis
                // would be wider than the strip, and txt keeps the last prefix that fit. If not
                // even the first character fits, txt is still "..." and the shown text becomes six
                // dots.
                string txt = "...";
                SizeF ellipsisSize = g.MeasureString(txt, FontNick);
                string prefix = "";

                for (int i = 0; i < Item.NickName.Length; i++)
                {
                    prefix += Item.NickName[i].ToString();

                    sizeName = g.MeasureString(prefix, FontNick);

                    if (sizeName.Width > rectName.Width - ellipsisSize.Width)
                    {
                        break;
                    }
                    txt = prefix;
                }

                Item.ShowNickContent = txt + "...";
                // The final string is measured again, so the shortened version is centered by its
                // own width.
                sizeName = g.MeasureString(Item.ShowNickContent, FontNick);

                nlocationX = rectName.Location.X + (rectName.Width - sizeName.Width) / 2;
                nlocationY = rectName.Location.Y + (rectName.Height - sizeName.Height) / 2;

            }
            sb.Color = Color.Black;

            g.DrawString(Item.ShowNickContent, FontNick, sb,
               new PointF(nlocationX, nlocationY));
        }
        /// <summary>
        /// 鼠标滚轮
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Each wheel notch moves the view by one eighth of the content height, for example 100
            // pixels for a virtual height of 800. Only the sign of Delta counts, so a larger delta
            // still moves one step.
            int wheelDist = chatVScroll.VirtualHeight / 8;
            if (e.Delta > 0) chatVScroll.Value -= wheelDist;
            if (e.Delta < 0) chatVScroll.Value += wheelDist;
            this.Invalidate();
            base.OnMouseWheel(e);
        }


        #region 接口
   
        //点击任何一条类目时触发
        public delegate void ClickVScrollHandler(object sender, GroupImageClickEventArgs e);

        /// <summary>
        /// Raised from OnClick for a press on a card's head area, carrying the item's Memid and
        /// NickName. For a removal, the item is already gone from Items when handlers run.
        /// </summary>
        public event ClickVScrollHandler ClickVScroll;
        /// <summary>
        /// 清除状态图标1
        /// </summary>
        public Image QingChuStatus1
        {
            get
            {
                return m_QingChuStatus1;
            }
            set
            {
                m_QingChuStatus1 = value;
            }
        }
        /// <summary>
        /// 清除状态图标2
        /// </summary>
        public Image QingChuStatus2
        {
            get
            {
                return m_QingChuStatus2;
            }
            set
            {
                m_QingChuStatus2 = value;
            }
        }
        /// <summary>
        /// 清除状态图标3
        /// </summary>
        public Image QingChuStatus3
        {
            get
            {
                return m_QingChuStatus3;
            }
            set
            {
                m_QingChuStatus3 = value;
            }
        }
        #endregion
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
        /// <summary>
        /// Bounds are in content coordinates, so the scroll offset is subtracted to repaint the
        /// card's on-screen area before the hover reference is dropped.
        /// </summary>
        void ClearItemMouseOn()
        {
            if (m_mouseOnItem != null)
            {
                Invalidate(
                     new Rectangle(
                      m_mouseOnItem.Bounds.X,
                      m_mouseOnItem.Bounds.Y - chatVScroll.Value,
                      m_mouseOnItem.Bounds.Width,
                      m_mouseOnItem.Bounds.Height));
                m_mouseOnItem = null;
            }
        }
        /// <summary>
        /// Works like ClearItemMouseOn, but for the selected card.
        /// </summary>
        void ClearItemSelected()
        {
            if (selectItem != null)
            {
                Invalidate(
                new Rectangle(
                  selectItem.Bounds.X,
                  selectItem.Bounds.Y - chatVScroll.Value,
                  selectItem.Bounds.Width,
                  selectItem.Bounds.Height));
                selectItem = null;
            }
        }
        /// <summary>
        /// Works like ClearItemMouseOn, but for the card whose remove icon was hovered.
        /// </summary>
        void ClearItemMouseOnQingChu()
        {
            if (m_MouseOnClickItem != null)
            {
                Invalidate(
                     new Rectangle(
                      m_MouseOnClickItem.Bounds.X,
                      m_MouseOnClickItem.Bounds.Y - chatVScroll.Value,
                      m_MouseOnClickItem.Bounds.Width,
                      m_MouseOnClickItem.Bounds.Height));
                m_MouseOnClickItem = null;
            }
        }
        /// <summary>
        /// 左键弹起时
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Ending the drag here lets OnMouseMove go back to tracking hover.
                chatVScroll.IsMouseDown = false;

            }
            base.OnMouseUp(e);

        }
        /// <summary>
        /// 鼠标单击
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // While the slider is flagged as pressed, a click does nothing at all.
            if (chatVScroll.IsMouseDown) return;
            //--------------------------------------------
            if (chatVScroll.ShouldBeDraw)
            {
                // A click on the scroll bar jumps the slider to the pointer. This test works
                // because OnMouseMove leaves m_ptMousePos in client coordinates while the pointer
                // is over the bar.
                Rectangle rectScroll = chatVScroll.Bounds;
                if (rectScroll.Contains(m_ptMousePos))
                {
                    chatVScroll.MoveSliderToLocation(m_ptMousePos.Y);
                    return;
                }
            }
            //-------------------------------
            for (int i = 0; i < items.Count; i++)
            {
                GroupImageItem item = items[i];
                if (item == null) continue;
                System.Drawing.Rectangle rectitem = item.Bounds;
                if (rectitem.Contains(m_ptMousePos))
                {
                    // Only the top ListHeight (38) pixels of the 62-pixel card react, which is the
                    // head image; clicks on the nickname strip raise nothing.
                    Rectangle itemListbody = new Rectangle(items[i].Bounds.Left, items[i].Bounds.Top, items[i].Bounds.Width, ListHeight);
                    if (itemListbody.Contains(m_ptMousePos))
                    {
                        // The event data is built before any removal, so it still carries the
                        // removed member's id and name.
                        GroupImageClickEventArgs citemclick = new GroupImageClickEventArgs(GroupImageClickType.ClickCard, items[i].Memid, items[i].NickName);

                        if (m_IsGuanLiYuan)
                        {
                            // ImageClickRect was set during painting in content coordinates, the
                            // same space as m_ptMousePos.
                            if (items[i].ImageClickRect.Contains(m_ptMousePos))
                            {
                                Items.RemoveAt(i);//执行清除
                                citemclick.clicktype = GroupImageClickType.ClickQingChu;
                            }
                            else
                            {
                                citemclick.clicktype = GroupImageClickType.ClickCard;
                            }
                            // Selection and remove-icon hover are dropped and the whole control is
                            // repainted, because a removal moves every later card to a new cell.
                            this.selectItem = null;
                            this.m_MouseOnClickItem = null;
                            Invalidate();

                            if (ClickVScroll != null)
                            {
                                ClickVScroll(this, citemclick);
                            }
                        }
                        else
                        {
                            // Without administrator mode every click counts as a card click, even
                            // one on the icon area.
                            citemclick.clicktype = GroupImageClickType.ClickCard;

                            this.selectItem = null;

                            Invalidate();
                            if (ClickVScroll != null)
                            {
                                ClickVScroll(this, citemclick);
                            }
                        }
                    }
                }
            }

            base.OnClick(e);

        }
        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Saved unconverted first; it is shifted to content coordinates further down only when
            // the pointer is not over the scroll bar.
            m_ptMousePos = e.Location;
            if (chatVScroll.IsMouseDown)
            {
                // During a slider drag, the pointer's Y drives the slider and no card hover is
                // tracked.
                chatVScroll.MoveSliderFromLocation(e.Y);
            }
            else
            {

                //---------------------------------
                if (chatVScroll.ShouldBeDraw)
                {
                    Rectangle rectScroll = chatVScroll.Bounds;

                    // Over the scroll bar, all card highlights are cleared and only the slider
                    // hover is tracked.
                    if (rectScroll.Contains(m_ptMousePos))
                    {
                        ClearItemMouseOn();
                        ClearItemSelected();//清除选定
                        ClearItemMouseOnQingChu();

                        Rectangle rectScrollThum = chatVScroll.SliderBounds;
                        if (rectScrollThum.Contains(m_ptMousePos)) chatVScroll.IsMouseOnSlider = true;
                        return;
                    }
                    else
                        chatVScroll.ClearAllMouseOn();//清除滚动条选中效果
                }
                //------------------------------------
                m_ptMousePos.Y += chatVScroll.Value;
                // With the offset added, a pointer at client Y 30 with scroll Value 120 sits at
                // content Y 150. With 62-pixel cards and 7-pixel gaps, that falls in the third row
                // (Y 138 to 200).
                for (int i = 0, j = items.Count; i < j; i++)
                {
                    Rectangle rectitem = items[i].Bounds;
                    if (rectitem.Contains(m_ptMousePos))
                    {
                        // Repeats the hit test in client coordinates against the unshifted
                        // pointer.
                        Rectangle itemListbody = new Rectangle(items[i].Bounds.Left, items[i].Bounds.Top - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height);
                        if (itemListbody.Contains(e.Location))
                        {
                            if (m_IsGuanLiYuan)
                            {
                                // Over the remove icon, the card shows QingChuStatus2, becomes
                                // m_MouseOnClickItem and gets a hand cursor. Earlier highlights
                                // are cleared first so their old cards repaint.
                                if (items[i].ImageClickRect.Contains(m_ptMousePos))
                                {
                                    items[i].ImageClick = QingChuStatus2;
                                    ClearItemSelected();
                                    ClearItemMouseOn(); //清除鼠标移动效果
                                    ClearItemMouseOnQingChu();
                                    m_MouseOnClickItem = items[i];
                                    this.Cursor = Cursors.Hand;
                                }
                                else
                                {
                                    // Elsewhere on the card, it shows QingChuStatus1 and becomes
                                    // the plain hover card.
                                    ClearItemSelected();
                                    ClearItemMouseOn();
                                    ClearItemMouseOnQingChu();

                                    items[i].ImageClick = QingChuStatus1;

                                    m_mouseOnItem = items[i];
                                    this.Cursor = Cursors.Arrow;

                                }

                            }
                            else
                            {

                                ClearItemSelected();
                                ClearItemMouseOn();
                                ClearItemMouseOnQingChu();
                                items[i].ImageClick = QingChuStatus1;
                                m_mouseOnItem = items[i];
                                this.Cursor = Cursors.Arrow;

                            }

                            // Only this card's on-screen area is repainted, and the search stops
                            // at the first card hit.
                            Invalidate(
                             new Rectangle(
                              items[i].Bounds.X,
                              items[i].Bounds.Y - chatVScroll.Value,
                              items[i].Bounds.Width,
                              items[i].Bounds.Height));
                            return;
                        }
                    }
                }
                // The pointer is over no card, so every highlight is cleared and the arrow cursor
                // is restored.
                this.Cursor = Cursors.Arrow;
                ClearItemSelected();
                ClearItemMouseOn();//去掉鼠标移动的显示
                ClearItemMouseOnQingChu();
                base.OnMouseMove(e);
            }
        }
 
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Items are drawn in content coordinates; shifting by -Value scrolls them up into
            // view.
            g.TranslateTransform(0, -chatVScroll.Value);

            // With no items nothing is drawn, not even the scroll bar, and VirtualHeight keeps its
            // previous value.
            if (items != null && items.Count > 0)
            {
                // The layout cursor: the cell for the next card, in content coordinates.
                Rectangle rectItem = new Rectangle(0, 0, SizeItem.Width, SizeItem.Height);
                //-----------------------------------------------------

                SolidBrush sb = new SolidBrush(itemColor);
                try
                {
                    for (int i = 0, iLen = items.Count; i < iLen; i++)
                    {
                        DrawListItem(g, items[i], rectItem, sb);
                        // Bounds are recorded only here, during painting, so until the first paint
                        // the mouse handlers see whatever Bounds the items already had.
                        items[i].Bounds = new Rectangle(rectItem.Location, rectItem.Size);
                        // Moves right while the next card's right edge stays under Width - 9;
                        // otherwise a new row starts. Example: at Width 150 cards go at X 0 and
                        // 58, then wrap.
                        if (rectItem.Location.X + SizeItem.Width + MiddleHorizontalMargin + SizeItem.Width < Width - 9)
                        {
                            rectItem.X += (SizeItem.Width + MiddleHorizontalMargin);
                        }
                        else
                        {
                            rectItem.X = 0;
                            rectItem.Y += (SizeItem.Height + MiddleVerticalMargin);
                        }

                    }

                    // The scroll bar is drawn in client coordinates, so the shift is undone first.
                    g.ResetTransform();

                    // After the loop, rectItem is the next free cell. With 5 cards at Width 150,
                    // the last card is at (0, 138), the cursor moves to (58, 138) with Bottom 200,
                    // and the virtual height is 200 - 38 = 162.
                    if (items != null && items.Count > 0)
                    {
                        //虚拟高度
                        chatVScroll.VirtualHeight = rectItem.Bottom - HeadImageHeight;

                    }
                    if (chatVScroll.ShouldBeDraw)
                        chatVScroll.ReDrawScroll(g);

                }
                catch (Exception)
                {

                }
                finally
                {
                    // The brush is disposed even when drawing throws; the empty catch above ends
                    // painting quietly instead.
                    sb.Dispose();
                }
            }

        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }



        /// <summary>
        /// Uses the same array scheme as the phone sub-item collection: live items sit in the first
        /// count slots, and capacity starts at 4 and then at least doubles. Every change repaints
        /// the whole owner control, which is always set here.
        /// </summary>
        public class GroupImageItemCollection : IList
        {
            int count;
            GroupImageItem[] m_arrItem;
            GroupImage owner;
            public int Count
            {
                get { return count; }
            }
            public GroupImageItemCollection(GroupImage owner)
            {
                this.owner = owner;
            }
            #region Interface to the collection
            /// <summary>
            /// Example: with 4 slots full, an AddRange of 3 gives max(7, 8) = 8 slots.
            /// </summary>
            void EnsureSpace(int elements)
            {
                if (m_arrItem == null)
                    m_arrItem = new GroupImageItem[Math.Max(elements, 4)];
                else if ((count + elements) > m_arrItem.Length)
                {
                    GroupImageItem[] newItems = new GroupImageItem[Math.Max(count + elements, m_arrItem.Length * 2)];
                    m_arrItem.CopyTo(newItems, 0);
                    m_arrItem = newItems;
                }
            }
            public int IndexOf(GroupImageItem item)
            {
                if (m_arrItem == null)
                    return -1;
                return Array.IndexOf(m_arrItem, item, 0, count);
            }
            /// <summary>
            /// Duplicates are ignored; a new item is tied to this control through OwnerChatListBox
            /// and the control repaints.
            /// </summary>
            public void Add(GroupImageItem item)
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
            /// A null element throws after the earlier elements were added, and the finally block
            /// still repaints.
            /// </summary>
            public void AddRange(GroupImageItem[] items)
            {
                if (items == null)
                    throw new ArgumentNullException("Items cannot be null");
                EnsureSpace(items.Length);
                try
                {
                    foreach (GroupImageItem Item in items)
                    {
                        if (Item == null)
                            throw new ArgumentNullException("Item cannot be null");
                        if (-1 == IndexOf(Item))
                        {
                            Item.OwnerChatListBox = owner;
                            m_arrItem[count++] = Item;
                        }
                    }
                }
                finally
                {
                    owner.Invalidate();
                }
            }
            public void Remove(GroupImageItem item)
            {
                int index = IndexOf(item);
                if (-1 != index)
                    RemoveAt(index);
            }
            /// <summary>
            /// Later items shift left, so the next paint moves each of them into the previous grid
            /// cell.
            /// </summary>
            public void RemoveAt(int index)
            {
                if (index < 0 || index >= count)
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                count--;
                for (int i = index; i < count; i++)
                    m_arrItem[i] = m_arrItem[i + 1];
                owner.Invalidate();
            }
            public void Clear()
            {
                count = 0;
                m_arrItem = null;
                owner.Invalidate();
            }
            /// <summary>
            /// index must be an existing position (0 to count - 1), so appending goes through Add;
            /// there is no duplicate check here.
            /// </summary>
            public void Insert(int index, GroupImageItem item)
            {
                if (index < 0 || index >= count)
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
            public bool Contains(GroupImageItem item)
            {
                return !(IndexOf(item) == -1);
            }
            public void CopyTo(System.Array array, int index)
            {
                if (array == null)
                    throw new ArgumentNullException("array cannot be null");
                if (m_arrItem != null) Array.Copy(m_arrItem, 0, array, index, count);
            }
            /// <summary>
            /// Unlike the phone sub-item collection, reads out of range throw here. The setter
            /// stores the item without setting its owner or repainting.
            /// </summary>
            public GroupImageItem this[int index]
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
            #endregion

            #region IList Members
            /// <summary>
            /// Returns the item's position after Add, which is its old position for a duplicate.
            /// </summary>
            int IList.Add(object value)
            {
                if (!(value is GroupImageItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                Add((GroupImageItem)value);
                return IndexOf((GroupImageItem)value);
            }

            void IList.Clear()
            {
                Clear();
            }

            bool IList.Contains(object value)
            {
                if (!(value is GroupImageItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                return Contains((GroupImageItem)value);
            }

            int IList.IndexOf(object value)
            {
                if (!(value is GroupImageItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                return IndexOf((GroupImageItem)value);
            }

            void IList.Insert(int index, object value)
            {
                if (!(value is GroupImageItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                Insert(index, (GroupImageItem)value);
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
                if (!(value is GroupImageItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                Remove((GroupImageItem)value);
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
                    if (!(value is GroupImageItem))
                        throw new ArgumentException("Value cannot convert to ListItem");
                    this[index] = (GroupImageItem)value;
                }
            }

            #endregion


            #region ICollection Members
            void System.Collections.ICollection.CopyTo(System.Array array, int index)
            {
                this.CopyTo(array, index);
            }

            int System.Collections.ICollection.Count
            {
                get { return count; }
            }

            bool System.Collections.ICollection.IsSynchronized
            {
                get { return true; }
            }

            object System.Collections.ICollection.SyncRoot
            {
                get { return this; }
            }

            #endregion

            #region IEnumerable Members

            /// <summary>
            /// Yields the live items in order and rereads count on each step.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                for (int Ctr = 0, Len = count; Ctr < count; Ctr++)
                    yield return m_arrItem[Ctr];
            }

            #endregion
        }

        /// <summary>
        /// 选项类型
        /// </summary>
        public enum GroupImageClickType
        {
            //清除
            ClickQingChu,
            //名片
            ClickCard
        }
  

    /// <summary>
    /// Event data for ClickVScroll: the click kind, plus the member id and nickname of the clicked
    /// card. OnClick sets clicktype after construction.
    /// </summary>
    public class GroupImageClickEventArgs : EventArgs
    {
        public GroupImageClickType clicktype=GroupImageClickType.ClickCard;

        public string memid = "";

        public string name = "";

        public GroupImageClickEventArgs(GroupImageClickType clicktype1, string memid1, string name1)
        {
            clicktype = clicktype1;
            memid = memid1;
            name = name1;
        }  
       
    }
    }
}
