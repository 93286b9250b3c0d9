/*
 * Lays out search result items in a grid of equal-height slots, each showing a head image centred
 * above a line of text, and draws its own vertical scroll bar over the content. Items are kept in
 * a nested array-backed collection, and every add, remove or clear repaints the control. OnPaint
 * works out the column widths from the current width and places the items row by row, shifted up
 * by the scroll value. It saves each item's image rectangle and sets the scroll bar's virtual
 * height from the slot after the last item. The mouse handlers hit-test those saved rectangles,
 * and hand presses inside the bar to the slider. ClickVScroll carries an item's ID and title when
 * its image is clicked, and null sender and args when painting finds the slider at the bottom.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using _ChatPanel;
using CloudSearchItem = global::_ChatPanel.CompanyCloudSearch.CloudSearchItem;

namespace _CustomChatPanel
{
    public class CompanyCloudSearch : Control
    {
        /// <summary>
        /// Created in the constructor; the Items getter makes a new one if it is ever null.
        /// </summary>
        private CompanyCloudSearchItemCollection items;
        private CompanyCloudSearch ownerChatListBox;
        /// <summary>
        /// The drawn scroll bar, which receives this control in its constructor; its Value shifts
        /// both the painting and the hit-testing of item rectangles.
        /// </summary>
        private ChatListVScroll chatVScroll;

        /// <summary>
        /// Set by OnMouseMove and read by OnClick. The scroll value is added to it except while the
        /// pointer is over the scroll bar, so it then stays in control coordinates.
        /// </summary>
        private Point m_ptMousePos = new Point();

        private  QuickEntryItem m_MouseOnItem = null;		//鼠标进入快速信息条
        private  QuickEntryItem m_MouseDownItem = null;		//鼠标点击后item
        /// <summary>
        /// Smallest column width; CalculateColumnWidths fits as many columns of this width as it
        /// can and shares the leftover pixels among them.
        /// </summary>
        private int MinWidth = 129;
        private Font ContentFont = new Font("微软雅黑", 14, GraphicsUnit.Pixel);
        /// <summary>
        /// Height of the band below the image in which the title is vertically centred; ListHeight
        /// is the height of a whole slot.
        /// </summary>
        private int ContentHeight = 30;
        private int ListHeight = 70;

        /// <summary>
        /// OneLineCount and ColumnWidth are worked out again on every paint, so a resize changes
        /// the number of columns.
        /// </summary>
        private int OneLineCount = 0;
        private Size HeadImageSize = new Size(40, 40);
        private int[] ColumnWidth = null;

        private int FirstMargin = 36;                   //第一行距上框的距离
        /// <summary>
        /// With FirstMargin 36, ListHeight 70 and TopMargin 42, rows start at y 36, 148, 260 and so
        /// on, one every 112 pixels.
        /// </summary>
        private int TopMargin = 42;                 //每一行到底一行的距离
        /// <summary>
        /// 滚动条背景颜色
        /// </summary>
        [DefaultValue(typeof(Color), "LightYellow")]
        [Category("ControlColor")]
        [Description("滚动条的背景颜色")]
        public Color ScrollBackColor
        {
            // These colour properties keep no value of their own; each reads and writes the
            // matching property of the scroll bar.
            set { this.chatVScroll.BackColor = value; }
            get { return this.chatVScroll.BackColor; }
        }
        /// <summary>
        /// 滚动条滑块默认情况下的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "Gray")]
        [Category("ControlColor")]
        [Description("滚动条滑块默认情况下的颜色")]
        public Color ScrollSliderDefaultColor
        {
            set { chatVScroll.SliderDefaultColor = value; }
            get { return chatVScroll.SliderDefaultColor; }
        }

        /// <summary>
        /// 滚动条滑块被时候的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "DarkGray")]
        [Category("ControlColor")]
        [Description("滚动条滑块被时候的颜色")]
        public Color ScrollSliderDownColor
        {
            set { chatVScroll.SliderDownColor = value; }
            get { return chatVScroll.SliderDownColor; }
        }

        /// <summary>
        /// 滚动条滑块进入时候的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "DarkGray")]
        [Category("ControlColor")]
        [Description("滚动条滑块进入时候的颜色")]
        public Color ScrollSliderInColor
        {
            set { chatVScroll.SlideInColor = value; }
            get { return chatVScroll.SlideInColor; }
        }

        

        /// <summary>
        /// ListBox构造函数
        /// </summary>
        public CompanyCloudSearch()
        {
            // Creates the components container that Dispose releases.
            InitializeComponent();
            this.Size = new Size(150, 250);
            this.items = new CompanyCloudSearchItemCollection(this);

            this.chatVScroll = new ChatListVScroll(this);

            this.BackColor = Color.White;
            this.ForeColor = Color.DarkOrange;
            // ResizeRedraw repaints on every resize, so the column layout follows the new width;
            // double buffering and painting in WM_PAINT avoid flicker from redrawing the whole
            // grid.
            SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
           
        }

        /// <summary>
        /// Signature of ClickVScroll; the paint path passes null for both arguments.
        /// </summary>
        public delegate void ClickVScrollHandler(object sender, CloudSearchClickArgs e);
        /// <summary>
        /// Carries the ID and the title name of the clicked item.
        /// </summary>
        public class CloudSearchClickArgs : EventArgs
        {
            public string id;
            public string name;

            public CloudSearchClickArgs(string id1, string name1)
            {
                id = id1;
                name = name1;
            }
        }
        /// <summary>
        /// listbox的item。
        /// </summary>
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public CompanyCloudSearchItemCollection Items
        {
            get
            {
                // Gives callers a usable collection even if the field has been cleared.
                if (items == null)
                    items = new CompanyCloudSearchItemCollection(this);
                return items;
            }
        }

        /// <summary>
        /// owner的listbox
        /// </summary>
        [Browsable(false)]
        public CompanyCloudSearch OwnerChatListBox
        {
            // Only code in this assembly can set the owner.
            internal set
            {
                ownerChatListBox = value;             
            }
            get
            {
                return this.ownerChatListBox;
            }
        }
        /// <summary>
        /// VScroll的点击事件
        /// </summary>
        public event ClickVScrollHandler ClickVScroll;

        private void CalculateColumnWidths()
        {
            // Packs as many MinWidth columns as fit, at least one, and spreads the leftover pixels
            // so the widths sum to Width. With Width 400: 3 columns, 13 spare, 4 each plus 1 extra
            // for the first column, giving 134, 133, 133. A narrower control gets one column of
            // its own width.
            OneLineCount = Math.Max(1, Width / MinWidth);
            ColumnWidth = new int[OneLineCount];       //每一列的长度

            int MoreWidth = Width - OneLineCount * MinWidth;

            int RemainderWidth = MoreWidth % OneLineCount;
            int PerMoreWidth = MoreWidth / OneLineCount;

            for (int i = 0; i < RemainderWidth; i++)
            {
                ColumnWidth[i] = MinWidth + 1 + PerMoreWidth;
            }

            for (int i = RemainderWidth; i < OneLineCount; i++)
            {
                ColumnWidth[i] = MinWidth + PerMoreWidth;
            }
        }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="g"></param>
        /// <param name="item"></param>
        /// <param name="rectItem"></param>
        protected virtual void DrawListItem(Graphics g, CloudSearchItem item, Rectangle rectItem)
        {
            // Centres the image horizontally at the top of the slot and saves the rectangle on the
            // item. The mouse handlers hit-test it later, and it is in scrolled content
            // coordinates because OnPaint has already translated the graphics.
            item.RectImage = new Rectangle(rectItem.Location.X + (rectItem.Width - HeadImageSize.Width) / 2, rectItem.Location.Y,
                HeadImageSize.Width, HeadImageSize.Height);
            g.DrawImage(item.HeadImage, item.RectImage);                
              
            // Centres the text horizontally in the slot and vertically in the ContentHeight band
            // just below the image. For example, text 60 pixels wide in a 133-pixel slot gives
            // offsetX 36.5.
            SizeF szeMainTitle = g.MeasureString(item.ShowContent, ContentFont);
            float offsetX = (rectItem.Width - szeMainTitle.Width) / 2;
            float offsetY = (ContentHeight - szeMainTitle.Height) / 2;
            // The title is always drawn in black; ForeColor is not used here.
            Brush hBrush = new SolidBrush(Color.Black);
            PointF hPoint = new PointF(rectItem.Location.X + offsetX, rectItem.Location.Y + offsetY + HeadImageSize.Height);
            g.DrawString(item.ShowContent, ContentFont, hBrush, hPoint);
        }

        /// <summary>
        /// 重绘函数
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;
                // Moves the drawing origin up by the scroll value, so items are placed in content
                // coordinates and the visible part follows the slider.
                g.TranslateTransform(0, -chatVScroll.Value);

                if (items != null 
                    && items.Count > 0)
                {
                    //计算每行有几列，每一列宽度是多少
                    CalculateColumnWidths();
                    //绘制item
                    Rectangle hUnitRect = new Rectangle(0, 0, 0, 0);
                    for (int i = 0, nCount = items.Count; i < nCount; i++)
                    {
                        // The first slot sits FirstMargin below the top, in column 0.
                        if (i == 0)
                        {
                            hUnitRect = new Rectangle(0, FirstMargin, ColumnWidth[0], ListHeight);
                        }
                       
                        // Passes the item the graphics, font and slot width it is about to be
                        // drawn with.
                        items[i].Interstring(g, ContentFont, hUnitRect.Width);
                        DrawListItem(g, items[i], hUnitRect);

                        // After the last column of a row, the next slot goes back to x 0, one
                        // ListHeight plus TopMargin lower. With three columns, the slot after item
                        // 2 starts at y 36 + 70 + 42 = 148.
                        if ((i + 1) % OneLineCount == 0)
                        {
                            hUnitRect = new Rectangle(0, hUnitRect.Location.Y + hUnitRect.Height + TopMargin,            
                                ColumnWidth[0], ListHeight);
                        }

                        else
                        {
                            // nIndex is the column just drawn. The next slot moves right by that
                            // column's width and takes the same width. With widths 134, 133, 133,
                            // the slot after item 0 starts at x 134 and the slot after item 1 at x
                            // 267.
                            int nIndex = i % OneLineCount;
                            hUnitRect = new Rectangle(hUnitRect.Location.X + ColumnWidth[nIndex], hUnitRect.Location.Y,
                                ColumnWidth[nIndex], ListHeight);       //item的位置

                        }
                    }

                    // Goes back to control coordinates so the scroll bar is drawn fixed, not
                    // scrolled with the items.
                    g.ResetTransform();
                    if (items != null && items.Count > 0)
                    {
                        // hUnitRect is now the slot after the last item, so its bottom sets the
                        // scrollable height. With 3 columns and 3 items it is the next row's slot,
                        // Bottom 148 + 70 = 218.
                        chatVScroll.VirtualHeight = hUnitRect.Bottom;     //设置vscroll的虚拟区域的高度
                    }

                    // The bar is drawn only when the scroll bar reports that it should be shown.
                    if (chatVScroll.ShouldBeDraw)//绘制滚动条
                        chatVScroll.ReDrawScroll(g);

                    // When the bottom of the slider reaches the control's height, ClickVScroll is
                    // raised with null sender and args, and again on each paint while it stays
                    // there. Handlers must allow for both being null.
                    if (chatVScroll.SliderBounds.Y + chatVScroll.SliderBounds.Height >= chatVScroll.Ctrl.Height)
                    {
                        if (ClickVScroll != null)
                        {                        
                            ClickVScroll(null, null);       
                        }
                    }
                }
            }
            catch
            {
            }

            // The base paint runs even when drawing threw, because the catch above swallows the
            // exception.
            base.OnPaint(e);
        }

        /// <summary>
        /// 在listction的时候进行重绘
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {            
            // Each wheel event scrolls one twentieth of the virtual height, at least 50 pixels. A
            // virtual height of 2000 gives 100, and 600 gives 50. Only the sign of Delta is used,
            // so a larger delta still moves one step.
            if (e.Delta > 0)            //向上滑动
            {
                int page = chatVScroll.VirtualHeight / 20;

                if (page < 50)
                    page = 50;

                chatVScroll.Value -= page;
            }

            if (e.Delta < 0)
            {
                int page = chatVScroll.VirtualHeight / 20;

                if (page < 50)
                    page = 50;

                chatVScroll.Value += page;
            }

            // Repaints so the new scroll value takes effect.
            Invalidate();
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            m_ptMousePos = e.Location;
            // While the slider is held, the pointer's Y drags it and item hover is skipped.
            if (chatVScroll.IsMouseDown)        //vscroll的鼠标按下
            {
                chatVScroll.MoveSliderFromLocation(e.Y);
            }
            else
            {
                if (chatVScroll.ShouldBeDraw)       //ctrice的vscroll的绘制标志
                {
                    // Over the bar, only the slider's hover flag is updated, and the method
                    // returns before the cursor or base handler are touched.
                    if (chatVScroll.Bounds.Contains(m_ptMousePos))
                    {
                        if (chatVScroll.SliderBounds.Contains(m_ptMousePos))
                            chatVScroll.IsMouseOnSlider = true;
                        else
                            chatVScroll.IsMouseOnSlider = false;

                        return;
                    }
                    else
                    {
                        // Leaving the bar clears its hover state before items are checked.
                        chatVScroll.ClearAllMouseOn();
                    }
                }

                // Moves the point into content coordinates to match the RectImage values saved
                // while painting with the scroll transform.
                m_ptMousePos.Y += chatVScroll.Value;

                // A hand cursor shows over any item's image. base.OnMouseMove is then skipped, so
                // MouseMove subscribers hear of the move only when the pointer is not over an
                // image.
                foreach (CloudSearchItem info in this.items)
                {
                    if (info.RectImage.Contains(m_ptMousePos))
                    {
                        this.Cursor = Cursors.Hand;
                        return;
                    }
                }
                
                this.Cursor = Cursors.Arrow;

                base.OnMouseMove(e);
            }
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // Returns while the slider is flagged as held, so a press on the slider is not also
            // taken as an item click.
            if (chatVScroll.IsMouseDown)
                return;

            if (chatVScroll.ShouldBeDraw)
            {
                if (chatVScroll.Bounds.Contains(m_ptMousePos))
                {
                    // A click on the bar outside the slider jumps the slider to the clicked Y.
                    chatVScroll.MoveSliderToLocation(m_ptMousePos.Y);
                    return;
                }
            }

            // Uses the position saved by the last OnMouseMove, already in content coordinates. The
            // loop does not stop at the first hit, so every item whose image contains the point
            // raises the event.
            foreach (CloudSearchItem item in this.items)
            {
                if (item.RectImage.Contains(m_ptMousePos))
                {
                    //点击头像或名字触发事件
                    if (ClickVScroll != null)
                    {
                        ClickVScroll(this, new CloudSearchClickArgs(item.ID, item.TitleName));
                    }
                }
            }

            base.OnClick(e);
        }

        //鼠标按下
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    // A left press on the slider starts a drag. MouseDownY keeps the start Y, the
                    // repaint shows the pressed colour, and the base handler is skipped.
                    if (chatVScroll.SliderBounds.Contains(e.Location))
                    {
                        chatVScroll.IsMouseDown = true;
                        chatVScroll.MouseDownY = e.Y;
                        chatVScroll.IsMouseOnSlider = true;

                        this.Invalidate();
                        return;
                    }
                }

                // Other presses give this control input focus.
                Focus();
            }
            catch { }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// 鼠标松开
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                // A left release ends any slider drag. A release over the slider then returns
                // before base.OnMouseUp.
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                        chatVScroll.IsMouseDown = false;

                if (chatVScroll.SliderBounds.Contains(e.Location))
                {
                    return;
                }
            }
            catch { }

            base.OnMouseUp(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }


        /// <summary>
        /// Keeps items in an array that grows as needed, with count marking the filled part. Add
        /// and AddRange reject null and ignore items already present, and they set each new item's
        /// owner to this control. Adds, Insert, the removes and Clear repaint the owner.
        /// </summary>
        public class CompanyCloudSearchItemCollection : IList
        {
            /// <summary>
            /// Number of filled slots; m_arrItem can be longer, and slots from count onward are
            /// unused.
            /// </summary>
            private int count;
            private CloudSearchItem[] m_arrItem = null;
            private CompanyCloudSearch owner;

            public int Count
            {
                get { return this.count; }
            }

            /// <summary>
            /// ChatListBoxItemCollection构造函数
            /// </summary>
            /// <param name="owner">item的owner的listbox</param>
            public CompanyCloudSearchItemCollection(CompanyCloudSearch owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// 保证装item的列表有足够的位置来装不少于紧跟其后的item数量
            /// </summary>
            /// <param name="elements">elements</param>
            private void EnsureSpace(int elements)
            {
                // The first allocation holds at least 4 slots. After that the array grows to
                // whichever is larger, the needed size or double the length. Four items in four
                // slots plus one more give eight slots.
                if (m_arrItem == null)
                    m_arrItem = new CloudSearchItem[Math.Max(elements, 4)];
                else if (count + elements > m_arrItem.Length)
                {
                    CloudSearchItem[] newItems = new CloudSearchItem[Math.Max(count + elements, m_arrItem.Length * 2)];
                    m_arrItem.CopyTo(newItems, 0);
                    m_arrItem = newItems;
                }
            }

            /// <summary>
            /// 返回index
            /// </summary>
            /// <param name="item"></param>
            /// <returns></returns>
            public int IndexOf(CloudSearchItem item)
            {
                if (m_arrItem == null)
                    return -1;
                // Searches only the filled slots, so stale or null slots past count never match.
                return Array.IndexOf(m_arrItem, item, 0, count);
            }

            /// <summary>
            /// 加item
            /// </summary>
            /// <param name="item"></param>
            public void Add(CloudSearchItem item)
            {
                if (item == null)
                    throw new ArgumentNullException("Item cannot be null");

                EnsureSpace(1);
                // An item already in the collection is skipped without error, and no repaint
                // happens.
                if (-1 == this.IndexOf(item))
                {
                    item.OwnerChatListBox = this.owner;
                    m_arrItem[count++] = item;
                    this.owner.Invalidate();
                }
            }

            /// <summary>
            /// 加多个item
            /// </summary>
            /// <param name="items"></param>
            public void AddRange(CloudSearchItem[] items)
            {
                if (items == null) throw new ArgumentNullException("Items cannot be null");

                // Room is reserved for the whole array even if some items turn out to be
                // duplicates. If a null appears partway, the items before it stay added, and the
                // finally still repaints.
                EnsureSpace(items.Length);
                try
                {
                    foreach (CloudSearchItem item in items)
                    {
                        if (item == null) throw new ArgumentNullException("Item cannot be null");

                        if (-1 == this.IndexOf(item))
                        {
                            item.OwnerChatListBox = this.owner;
                            m_arrItem[count++] = item;
                        }
                    }
                }
                finally
                {
                    this.owner.Invalidate();
                }
            }

            /// <summary>
            /// 移除item
            /// </summary>
            /// <param name="item"></param>
            public void Remove(CloudSearchItem item)
            {
                int nIndex = this.IndexOf(item);
                if (-1 != nIndex)
                    this.RemoveAt(nIndex);
            }

            /// <summary>
            /// 移除指定index的item
            /// </summary>
            /// <param name="index"></param>
            public void RemoveAt(int index)
            {
                // Shifts the later items down one place and clears the freed last slot so the
                // array no longer holds the removed item.
                if (index < 0 || index >= count)
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                count--;
                for (int i = index, nCount = count; i < nCount; i++)
                    m_arrItem[i] = m_arrItem[i + 1];
                m_arrItem[count] = null;
                this.owner.Invalidate();
            }

            /// <summary>
            /// 清空list
            /// </summary>
            public void Clear()
            {
                // Drops the array entirely; the next add allocates a new one through EnsureSpace.
                count = 0;
                m_arrItem = null;
                this.owner.Invalidate();
            }

            /// <summary>
            /// 在指定位置插入
            /// </summary>
            /// <param name="index"></param>
            /// <param name="item"></param>
            public void Insert(int index, CloudSearchItem item)
            {
                // Accepts only the index of an existing item, so Insert cannot append and throws
                // on an empty collection. Unlike Add, it does not check for duplicates.
                if (index < 0 || index >= count)
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                if (item == null) throw new ArgumentNullException("Item cannot be null");

                EnsureSpace(1);
                // Moves items up one place from the end, down to the insert index, to open that
                // slot.
                for (int i = count; i > index; i--)
                    m_arrItem[i] = m_arrItem[i - 1];
                item.OwnerChatListBox = this.owner;
                m_arrItem[index] = item;
                count++;
                this.owner.Invalidate();
            }

            /// <summary>
            /// 判断是否存在
            /// </summary>
            /// <param name="item"></param>
            /// <returns></returns>
            public bool Contains(CloudSearchItem item)
            {
                return (-1 != IndexOf(item));
            }

            /// <summary>
            /// 讲所有的item加入到数组中
            /// </summary>
            /// <param name="array"></param>
            /// <param name="index"></param>
            public void CopyTo(Array array, int index)
            {
                if (array == null) throw new ArgumentNullException("array cannot be null");
                // Copies count items starting at the given index of the target array; after Clear
                // nothing is copied.
                if (m_arrItem != null) Array.Copy(m_arrItem, 0, array, index, count);
            }

            /// <summary>
            /// 索引item
            /// </summary>
            public CloudSearchItem this[int index]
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
                    // The setter replaces the slot directly; it does not set the item's owner or
                    // repaint the control.
                    m_arrItem[index] = value;
                }
            }

            #region IList Members

            int IList.Add(object value)
            {
                if (!(value is CloudSearchItem))
                    throw new ArgumentException("Value cannot convert to ListItem");

                Add((CloudSearchItem)value);
                // Returns the item's position after adding; for an item that was already present,
                // this is its existing position.
                return IndexOf((CloudSearchItem)value);
            }

            void IList.Clear()
            {
                Clear();
            }

            bool IList.Contains(object value)
            {
                if (!(value is CloudSearchItem))
                    throw new ArgumentException("Value cannot convert to ListItem");

                return Contains((CloudSearchItem)value);
            }

            int IList.IndexOf(object value)
            {
                if (!(value is CloudSearchItem))
                    throw new ArgumentException("Value cannot convert to ListItem");

                return IndexOf((CloudSearchItem)value);
            }

            void IList.Insert(int index, object value)
            {
                if (!(value is CloudSearchItem))
                    throw new ArgumentException("Value cannot convert to ListItem");

                Insert(index, (CloudSearchItem)value);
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
                if (!(value is CloudSearchItem))
                    throw new ArgumentException("Value cannot convert to ListItem");

                Remove((CloudSearchItem)value);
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
                    if (!(value is CloudSearchItem))
                        throw new ArgumentException("Value cannot convert to ListItem");

                    this[index] = (CloudSearchItem)value;
                }
            }
            #endregion

            #region ICollection Members

            void ICollection.CopyTo(Array array, int index)
            {
                this.CopyTo(array, index);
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

            #region IEnumerable Members
            /// <summary>
            /// 索引操作
            /// </summary>
            /// <returns></returns>
            IEnumerator IEnumerable.GetEnumerator()
            {
                // Yields only the filled slots, in order, reading the array as it is at each step.
                for (int i = 0, Len = this.count; i < this.count; i++)
                    yield return m_arrItem[i];
            }
            #endregion
        }
    }
}
