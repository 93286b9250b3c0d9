/*
 * Draws a scrollable, owner-painted list of country and area-code rows and reports which row the
 * user clicks. Rows live in the nested item collection, and every change to it invalidates the
 * control. OnPaint lays the rows out top to bottom in scrolled content coordinates, stores each
 * row's Bounds and gives the total height to the ChatListVScroll helper. The mouse handlers use
 * those stored Bounds for hover and click hit-testing, so a row can only be hit after it has been
 * painted at least once. ClickItem is raised for a clicked row, and ClickVScroll is raised when
 * the slider reaches the bottom of the track.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Drawing.Design;
using _CustomChatPanel;

namespace _ChatPanel.PhoneCombox
{
    /// <summary>
    /// The control paints itself, keeps its own hover and selection state, and drives a
    /// ChatListVScroll that it creates and feeds with the virtual content height on every paint.
    /// </summary>
    public class PhoneCombox : Control
    {
        /// <summary>
        /// Payload of ClickItem: the clicked row's country name and area code, the kind of click,
        /// and this control's PanelName, so one handler can serve several panels.
        /// </summary>
        public class SelectItemEventArgs
        {
            public string CountryName = "";
            public string AreaCode = "";
            public string panelname = ""; //获取侧此控件的名字
            public ClickType ClickType = ClickType.Select;
            /// <summary>
            /// 控件自定义选中值
            /// </summary>
            /// <param name="CountryName1"></param>
            /// <param name="AreaCode1"></param>
            /// <param name="ClickType1"></param>
            public SelectItemEventArgs(string CountryName1, string AreaCode1, ClickType ClickType1, string name1)
            {
                CountryName = CountryName1;
                AreaCode = AreaCode1;
                ClickType = ClickType1;
                panelname = name1;
            }
        }

        /// <summary>
        /// Growable array of rows owned by one PhoneCombox. Each row added or inserted gets that
        /// control as its OwnerChatListBox, and each structural change repaints the control.
        /// </summary>
        public class ChatListPhoneItemCollection : IList, ICollection, IEnumerable
        {
            #region 成员变量

            /// <summary>
            /// Number of used slots in m_arrItem; the array is usually longer than this, and slots
            /// at or past count are not part of the list.
            /// </summary>
            int count; // 成员数量
            ChatListPhoneItem[] m_arrItem;
            PhoneCombox owner;

            #endregion

            #region 属性

            public int Count
            {
                get
                {
                    return count;
                }
            }

            #endregion

            #region 构造函数

            public ChatListPhoneItemCollection(PhoneCombox owner)
            {
                this.owner = owner;
            }

            #endregion

            #region 成员函数

            /// <summary>
            /// Makes room for `elements` more rows. The first allocation holds at least 4 rows;
            /// after that the array at least doubles. Example: with length 4 and count 4, adding
            /// one row allocates max(5, 8) = 8 slots and copies the 4 existing rows.
            /// </summary>
            private void EnsureSpace(int elements)
            {
                if (m_arrItem == null)
                    m_arrItem = new ChatListPhoneItem[Math.Max(elements, 4)];
                else if (count + elements > m_arrItem.Length)
                {
                    ChatListPhoneItem[] newList = new ChatListPhoneItem[Math.Max(count + elements, m_arrItem.Length * 2)];
                    m_arrItem.CopyTo(newList, 0);
                    m_arrItem = newList;
                }
            }

            public int IndexOf(ChatListPhoneItem item)
            {
                if (m_arrItem == null)
                    return -1;
                // The search stops at count, so stale slots past the end are never matched.
                // Matching uses Equals.
                return Array.IndexOf(m_arrItem, item, 0, count);
            }

            /// <summary>
            /// Duplicates are ignored silently: a row that is already in the list is neither
            /// re-added nor moved, and no repaint happens for it.
            /// </summary>
            public void Add(ChatListPhoneItem item)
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

            public void AddRange(ChatListPhoneItem[] items)
            {
                if (items == null)
                    throw new ArgumentNullException("Items cannot be null");

                // Space for the whole batch is reserved up front, even if some rows turn out to be
                // duplicates and are skipped.
                EnsureSpace(items.Length);

                try
                {
                    foreach (ChatListPhoneItem item in items)
                    {
                        // A null entry stops the batch partway: rows before it stay added, and the
                        // finally block still repaints.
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

            public void Remove(ChatListPhoneItem item)
            {
                int index = IndexOf(item);

                if (-1 != index)
                    RemoveAt(index);
            }

            /// <summary>
            /// Shifts every later row one slot to the left, so indexes above `index` drop by one.
            /// </summary>
            public void RemoveAt(int index)
            {
                if (index < 0 || index >= count)
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                count--;
                for (int i = index, min = count; i < min; i++)
                    m_arrItem[i] = m_arrItem[i + 1];
                owner.Invalidate();
            }

            /// <summary>
            /// Drops the array completely, so the next Add allocates a fresh one through
            /// EnsureSpace.
            /// </summary>
            public void Clear()
            {
                count = 0;
                m_arrItem = null;
                owner.Invalidate();
            }

            /// <summary>
            /// The index must point at an existing row, so this cannot append at the end (an index
            /// equal to Count throws); use Add for that. Unlike Add, Insert does not check for
            /// duplicates.
            /// </summary>
            public void Insert(int index, ChatListPhoneItem item)
            {
                if (index < 0 || index >= count)
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");

                if (item == null)
                    throw new ArgumentNullException("Item cannot be null");

                EnsureSpace(1);

                // Moves rows right, starting from the end, to free the slot at `index`;
                // EnsureSpace has already guaranteed room for one more slot.
                for (int i = count; i > index; i--)
                    m_arrItem[i] = m_arrItem[i - 1];

                item.OwnerChatListBox = owner;
                m_arrItem[index] = item;
                count++;
                owner.Invalidate();
            }

            public bool Contains(ChatListPhoneItem item)
            {
                return -1 != IndexOf(item);
            }

            public void CopyTo(Array array, int index)
            {
                if (array == null)
                    throw new ArgumentNullException("array cannot be null");

                // Copies only the used count of rows. An empty or cleared collection copies
                // nothing and does not throw.
                if (m_arrItem != null) Array.Copy(m_arrItem, 0, array, index, count);
            }

            #endregion

            #region 索引

            public ChatListPhoneItem this[int index]
            {
                get
                {
                    if (index < 0 || index >= count)
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");

                    return m_arrItem[index];
                }
                // Replaces the slot directly and does not set OwnerChatListBox on the new row or
                // repaint.
                set
                {
                    if (index < 0 || index >= count)
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");

                    m_arrItem[index] = value;
                }
            }

            #endregion

            #region IList 接口实现

            /// <summary>
            /// Returns the row's position after adding. If the row was already present, this is its
            /// existing index, because Add skipped it.
            /// </summary>
            int IList.Add(object value)
            {
                if (!(value is ChatListPhoneItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                Add((ChatListPhoneItem)value);
                return IndexOf((ChatListPhoneItem)value);
            }

            void IList.Clear()
            {
                Clear();
            }

            bool IList.Contains(object value)
            {
                if (!(value is ChatListPhoneItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                return Contains((ChatListPhoneItem)value);
            }

            int IList.IndexOf(object value)
            {
                if (!(value is ChatListPhoneItem))
                    throw new ArgumentException("Value cannot convert to ListItem");

                return IndexOf((ChatListPhoneItem)value);
            }

            void IList.Insert(int index, object value)
            {
                if (!(value is ChatListPhoneItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                Insert(index, (ChatListPhoneItem)value);
            }

            bool IList.IsFixedSize
            {
                get
                {
                    return false;
                }
            }

            bool IList.IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            void IList.Remove(object value)
            {
                if (!(value is ChatListPhoneItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                Remove((ChatListPhoneItem)value);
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
                    if (!(value is ChatListPhoneItem))
                        throw new ArgumentException("Value cannot convert to ListItem");
                    this[index] = (ChatListPhoneItem)value;
                }
            }
            #endregion 

            #region ICollection 接口实现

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
                get
                {
                    return true;
                }
            }

            object ICollection.SyncRoot
            {
                get
                {
                    return this;
                }
            }

            #endregion 

            #region IEnumerable 接口实现

            /// <summary>
            /// Walks the live array up to count on each step, so the sequence reflects changes made
            /// while it is being enumerated.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                for (int i = 0, Len = count; i < count; i++)
                    yield return m_arrItem[i];
            }
            #endregion 
        }

        #region 变量

        private ChatListPhoneItemCollection items;
        /// <summary>
        /// Scroll helper; its Value is the number of pixels the content is scrolled up and is
        /// subtracted from every painted and hit-tested Y.
        /// </summary>
        private ChatListVScroll chatVScroll;
        /// <summary>
        /// Row currently under the mouse, painted with the hover colour; null when no row is
        /// hovered.
        /// </summary>
        private ChatListPhoneItem m_mouseOnItem;
        /// <summary>
        /// Last row clicked while a ClickItem handler was attached; painted with the selection
        /// colour, which takes priority over hover.
        /// </summary>
        private ChatListPhoneItem selectItem;
        /// <summary>
        /// Last mouse position. OnMouseMove stores it in client coordinates and then, when the
        /// mouse is not over the scroll bar, shifts its Y by the scroll value, so OnClick compares
        /// rows against content coordinates but the scroll bar against client coordinates.
        /// </summary>
        private Point m_ptMousePos;
        /// <summary>
        /// Gates mouse-wheel scrolling: MouseEnter sets it and MouseLeave clears it, so the wheel
        /// only scrolls while the pointer is over the control.
        /// </summary>
        private bool VScrollEnabled = true;
        /// <summary>
        /// 定义最大的国家和最大的区号,定义控件大小标准
        /// </summary>
        private string maxCountryName = "巴基斯坦";
        private string maxAreaCode = "+5523";

        /// <summary>
        /// Height in pixels of every row except separator rows, which OnPaint draws 1 pixel high.
        /// </summary>
        private int ItemHeight = 36;
        //是否显示出滚动条
        private bool m_ShowVscroll = false;

        private string name = "";
        public string PanelName { get { return name; } set { name = value; } }

        /// <summary>
        /// The final argument is the GDI character set passed to the Font constructor.
        /// </summary>
        private Font ContentFont = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
        private Color ContentColor = Color.Black;
        private int LeftMargin = 13;
        private int RightMargin = 0;
        private Color itemColor = Color.White;
        /// <summary>
        /// Each channel is parsed from a two-digit hexadecimal string, so these are fixed RGB greys
        /// and accents for hover, selection and separator lines.
        /// </summary>
        private Color itemMouseOnColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
        private Color itemSelectColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        private Color FenGeXian = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));

        private IContainer components = null;

        #endregion

        /// <summary>
        /// The collection and scroll helper are created before any paint can run, because OnPaint
        /// and the mouse handlers use both without null checks on the helper.
        /// </summary>
        public PhoneCombox()
        {
            //初始化代码
            InitializeComponent();

            items = new ChatListPhoneItemCollection(this);
            chatVScroll = new ChatListVScroll(this);

            this.BackColor = Color.White;
            this.ForeColor = Color.DarkOrange;
            // ResizeRedraw forces a full repaint on resize, which matters because row widths are
            // recomputed from Width on every paint.
            SetStyle(ControlStyles.ResizeRedraw, true);        //调整大小时重绘  
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true); //双缓冲  
            SetStyle(ControlStyles.AllPaintingInWmPaint, true); //禁止擦除背景.  
            SetStyle(ControlStyles.UserPaint, true);          //自行绘制  
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);//透明  

            chatVScroll.SliderDefaultColor = Color.FromArgb(Convert.ToInt32("e5", 16), Convert.ToInt32("e5", 16), Convert.ToInt32("e5", 16));
            chatVScroll.SlideInColor = Color.FromArgb(Convert.ToInt32("eb", 16), Convert.ToInt32("eb", 16), Convert.ToInt32("eb", 16));
            chatVScroll.SliderDownColor = Color.FromArgb(Convert.ToInt32("db", 16), Convert.ToInt32("db", 16), Convert.ToInt32("db", 16));

            this.MouseEnter += new EventHandler(PhoneCombox_MouseEnter);
            this.MouseLeave += new EventHandler(PhoneCombox_MouseLeave);
        }

        /// <summary>
        /// Taking focus on enter lets the control receive wheel messages without a click first.
        /// </summary>
        void PhoneCombox_MouseEnter(object sender, EventArgs e)
        {
            if (this.Focused == false)
            {
                this.Focus();
            }
            VScrollEnabled = true;
        }

        void PhoneCombox_MouseLeave(object sender, EventArgs e)
        {
            VScrollEnabled = false;
        }

        /// <summary>
        ///  控件内部处理滚动条,表示开始触发滚动事件
        /// </summary>
        public delegate void ClickVScrollHandler(object sender, ClickItemEventArgs e);   // declare the delegate type
        /// <summary>
        /// Raises ClickVScroll with a null sender and null arguments, in the same way OnPaint
        /// raises it.
        /// </summary>
        private void HandleClickVScrollHandler(object sender, ClickItemEventArgs e)
        {
            if (this.ClickVScroll != null)
            {
                this.ClickVScroll(null, null);
            }
        }

        [DefaultValue(typeof(Color), "LightYellow"), Category("ControlColor"), Description("滚动条的背景颜色")]
        public Color ScrollBackColor
        {
            get
            {
                return this.chatVScroll.BackColor;
            }
            set
            {
                this.chatVScroll.BackColor = value;
            }
        }

        [DefaultValue(typeof(Color), "Gray"), Category("ControlColor"), Description("滚动条滑块默认情况下的颜色")]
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

        [DefaultValue(typeof(Color), "DarkGray"), Category("ControlColor"), Description("滚动条滑块被时候的颜色")]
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

        [DefaultValue(typeof(Color), "DarkGray"), Category("ControlColor"), Description("滚动条滑块进入时候的颜色")]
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
        /// Chains to the default constructor first, so all setup is complete before the two maximum
        /// strings are stored.
        /// </summary>
        public PhoneCombox(string maxCountryName1, string maxAreaCode1)
            : this()
        {
            maxCountryName = maxCountryName1;
            maxAreaCode = maxAreaCode1;
        }

        public string MaxCountryName
        {
            get
            {
                return maxCountryName;
            }
            set
            {
                this.maxCountryName = value;
            }
        }

        public string MaxAreaCode
        {
            get
            {
                return maxAreaCode;
            }
            set
            {
                this.maxAreaCode = value;
            }
        }

        /// <summary>
        /// 获取测试集合的集合
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChatListPhoneItemCollection Items
        {
            get
            {
                // The constructor already creates the collection, so this lazy branch only runs if
                // the field has been cleared.
                if (items == null)
                    items = new ChatListPhoneItemCollection(this);
                return items;
            }
        }

        /// <summary>
        /// Scrolls back to the first row and repaints.
        /// </summary>
        public void SetChatVScrollValueToTop()
        {
            chatVScroll.Value = 0;
            this.Invalidate();
        }

        /// <summary>
        /// Each wheel notch moves the content 50 pixels: up for a positive Delta and down for a
        /// negative one. base.OnMouseWheel, and with it any MouseWheel subscribers, only runs while
        /// scrolling is enabled.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (this.VScrollEnabled == true)
            {
                if (e.Delta > 0)
                    this.chatVScroll.Value -= 50;
                if (e.Delta < 0)
                    this.chatVScroll.Value += 50;
                base.OnMouseWheel(e);
            }
        }

        /// <summary>
        /// A left press on the slider starts a drag. The press Y is stored so that OnMouseMove can
        /// move the slider relative to it. Any press also takes focus.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (this.chatVScroll.SliderBounds.Contains(e.Location))
                {
                    this.chatVScroll.IsMouseDown = true;
                    this.chatVScroll.MouseDownY = e.Y;
                    base.Invalidate();
                }
            }
            this.Focus();
            base.OnMouseDown(e);

        }

        /// <summary>
        /// Ends a slider drag started in OnMouseDown.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                this.chatVScroll.IsMouseDown = false;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// 获取画布上是否显示出滚动条,设置滚动条是否需求显示出来,这个是动态计算出来的,没什么用
        /// </summary>
        public bool ShowVscroll
        {
            get
            {
                return m_ShowVscroll;
            }
            // OnPaint overwrites this on every paint that has rows, using
            // chatVScroll.ShouldBeDraw, so a value set here only affects row widths until that
            // next paint.
            set
            {

                this.m_ShowVscroll = value;
            }
        }


        /// <summary>
        /// 获取每个集合Item中的最大高度
        /// </summary>
        /// <returns></returns>
        public int GetListHeight()
        {
            return ItemHeight;
        }

        /// <summary>
        /// 清除鼠标经过的Item的区域
        /// </summary>
        private void ClearItemMouseOn()
        {
            if (m_mouseOnItem != null)
            {
                // Item Bounds are in scrolled content coordinates, so the scroll value is
                // subtracted to invalidate the row where it appears on screen.
                this.Invalidate(new Rectangle(m_mouseOnItem.Bounds.X, m_mouseOnItem.Bounds.Y - chatVScroll.Value, m_mouseOnItem.Bounds.Width, m_mouseOnItem.Bounds.Height));
                m_mouseOnItem = null;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            m_ptMousePos = e.Location;

            // While the slider is being dragged, mouse movement only moves the slider and row
            // hover is not updated.
            if (chatVScroll.IsMouseDown)
            {
                chatVScroll.MoveSliderFromLocation(e.Y);
            }
            else
            {
                if (chatVScroll.ShouldBeDraw)
                {
                    // Over the scroll bar only the slider hover flag changes. The method returns
                    // before row hit-testing and before base.OnMouseMove runs, so MouseMove
                    // subscribers see no moves over the bar.
                    if (chatVScroll.Bounds.Contains(m_ptMousePos))
                    {
                        if (chatVScroll.SliderBounds.Contains(m_ptMousePos))
                            chatVScroll.IsMouseOnSlider = true;
                        else
                            chatVScroll.IsMouseOnSlider = false;
                        return;
                    }
                    chatVScroll.ClearAllMouseOn();
                }

                //获取到当前经过的参数
                m_ptMousePos.Y += chatVScroll.Value;
                for (int i = 0, len = items.Count; i < len; i++)
                {
                    if (items[i].Bounds.Contains(m_ptMousePos))
                    {
                        // The mouse is still on the same row, so nothing needs repainting and
                        // base.OnMouseMove is skipped.
                        if (items[i].Equals(m_mouseOnItem))
                        {
                            return;
                        }

                        // Only the old and new hovered rows are invalidated, not the whole
                        // control.
                        ClearItemMouseOn();
                        m_mouseOnItem = items[i];
                        this.Invalidate(new Rectangle(m_mouseOnItem.Bounds.X, m_mouseOnItem.Bounds.Y - chatVScroll.Value, m_mouseOnItem.Bounds.Width, m_mouseOnItem.Bounds.Height));
                    }
                }

                base.OnMouseMove(e);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            chatVScroll.ClearAllMouseOn();
            base.OnMouseLeave(e);
        }



        #region 申明事件



        /// <summary>点击的类型</summary>
        public enum ClickType
        {
            Refresh = 0,
            Select = 1,
            FirstUp = 2,
            SelectFirstTishi = 3       //只是点击了选择其余情况
        }

        /// <summary>
        /// 抛出用户点击时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ClickEventHandler(object sender, SelectItemEventArgs e);   // declare the delegate type

        public event ClickEventHandler ClickItem;

        /// <summary>
        /// 控件的点击事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            if (chatVScroll.IsMouseDown) return;

            if (chatVScroll.ShouldBeDraw)
            {
                // m_ptMousePos is still in client coordinates here, because OnMouseMove returns
                // before shifting it when the mouse is over the scroll bar.
                if (chatVScroll.Bounds.Contains(m_ptMousePos))
                {
                    chatVScroll.MoveSliderToLocation(m_ptMousePos.Y);
                    return;
                }
            }

            foreach (ChatListPhoneItem item in this.items)
            {
                if (item == null) continue;
                if (item.Bounds.Contains(m_ptMousePos))
                {
                    // Separator rows cannot be selected. The selection only changes while a
                    // ClickItem handler is attached, and in that case base.OnClick is skipped.
                    if (this.ClickItem != null && item.ComType != ChatListPhoneItem.ComboxType.FenGexian)
                    {
                        selectItem = item;
                        // The event is raised with a null sender; handlers tell controls apart by
                        // panelname in the arguments.
                        ClickItem(null, new SelectItemEventArgs(item.CountryName, item.AreaCode, ClickType.Select, name));
                        this.Invalidate();
                        return;
                    }
                }
            }

            base.OnClick(e);
        }

        // declare an event based on the above delegate
        /// <summary>
        /// 如果控件定义了添加Item,则可以使用渲染出来的滚动条点击时间,如果控件是默认的,自己重新渲染了一次,那么不触发这个委托
        /// </summary>
        public event ClickVScrollHandler ClickVScroll;
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {

            Graphics g = e.Graphics;
            try
            {
                // Rows are drawn in content coordinates and shifted up by the scroll value, so
                // each Bounds stored below is independent of scrolling.
                g.TranslateTransform(0, -chatVScroll.Value);
                if (items != null && items.Count > 0)
                {
                    int rowHeight = 1;
                    if (items[0].ComType != ChatListPhoneItem.ComboxType.FenGexian)
                    {
                        rowHeight = this.ItemHeight;
                    }

                    // The first row is always ItemHeight tall. When the bar is shown it is
                    // narrowed by the bar width plus 1 pixel; otherwise it takes the full width.
                    Rectangle rectItem = new Rectangle(0, 0, this.Width - chatVScroll.Bounds.Width - 1, ItemHeight);
                    if (m_ShowVscroll == false)
                    {
                        rectItem = new Rectangle(0, 0, this.Width, ItemHeight);
                    }

                    for (int i = 0, len = items.Count; i < len; i++)
                    {
                        DrawListItem(g, items[i], rectItem);
                        // Stores the unscrolled rectangle the row was drawn in; the hover and
                        // click hit-tests depend on this.
                        items[i].Bounds = new Rectangle(rectItem.Location, rectItem.Size);
                        rectItem.Y = rectItem.Bottom;
                        // The height of the next row is decided here: 1 pixel if it is a
                        // separator, otherwise ItemHeight.
                        if (i + 1 < this.items.Count)
                        {
                            if (items[i + 1].ComType == _CustomChatPanel.ChatListPhoneItem.ComboxType.FenGexian)
                            {
                                rowHeight = 1;
                            }
                            else
                            {
                                rowHeight = this.ItemHeight;
                            }
                        }

                        rectItem.Height = rowHeight;
                        rectItem.Width = this.Width - chatVScroll.Bounds.Width - 1;
                        if (m_ShowVscroll == false)
                        {
                            // Later rows leave a 1-pixel right edge when there is no scroll bar,
                            // whereas the first row uses the full width.
                            rectItem.Width = this.Width - 1;
                        }
                    }

                    g.ResetTransform();

                    if (items != null && items.Count > 0)
                    {
                        // After the loop, rectItem's top is the end of the content and its height
                        // is the last row's height. Example: three 36-pixel rows leave Y = 108 and
                        // Height = 36, so Bottom = 144, and subtracting ItemHeight gives a virtual
                        // height of 108.
                        chatVScroll.VirtualHeight = rectItem.Bottom - ItemHeight;
                    }

                    // The bar is drawn after ResetTransform, so it stays fixed in client
                    // coordinates while the rows scroll. The result also decides the row widths
                    // for the next paint.
                    if (chatVScroll.ShouldBeDraw)
                    {
                        chatVScroll.ReDrawScroll(g);
                        m_ShowVscroll = true;
                    }
                    else
                    {
                        m_ShowVscroll = false;
                    }

                    // The slider's bottom edge touching the bottom of the track means the list is
                    // scrolled to its end, and ClickVScroll is raised on every paint while it
                    // stays there.
                    if (chatVScroll.SliderBounds.Y + chatVScroll.SliderBounds.Height == chatVScroll.Ctrl.Height)
                    {
                        if (this.ClickVScroll != null)
                        {
                            this.ClickVScroll(null, null);
                        }
                    }

                }
            }
            catch (Exception)
            {

            }
            finally
            {
            }

            base.OnPaint(e);

        }

        /// <summary>
        /// 截取字符串中的字符,返回被...截取的字符
        /// </summary>
        /// <param name="content"></param>
        /// <param name="font"></param>
        /// <param name="rect"></param>
        /// <returns></returns>
        private string InterceptString(string content, Font font, Rectangle rect)
        {
            string strReturn = "";
            Size tempsize = TextRenderer.MeasureText(content, font);
            //处理余下的字符串的截取
            int tempWidth = rect.Width - LeftMargin - RightMargin - 10;
            if (tempsize.Width < tempWidth)
            {
                return content;
            }
            else//截取字符串...
            {
                //文字不够的情况下开始截取后面的省略号
                Size glyphSize = TextRenderer.MeasureText("好", font);
                int DotWidth = TextRenderer.MeasureText("...", font).Width;
                tempWidth -= DotWidth;
                int len = Convert.ToInt32(Math.Floor(tempWidth * 1.0 / glyphSize.Width));
                int tempLen = 0;
                // Grows the prefix one character at a time until it fills the room exactly, or
                // until it overflows, in which case the last character that fitted is kept.
                for (int i = len; i <= content.Length; i++)
                {
                    string tempStr = content.Substring(0, i);
                    tempLen = TextRenderer.MeasureText(tempStr, font).Width;
                    if (tempLen == tempWidth)
                    {
                        strReturn = tempStr + "...";
                        return strReturn;
                    }
                    if (tempLen > tempWidth)
                    {
                        tempStr = content.Substring(0, i - 1);
                        strReturn = tempStr + "...";
                        return strReturn;
                    }
                }
                return strReturn;
            }
        }

        /// <summary>
        /// 绘制Item信息
        /// <param name="g"></param>
        /// <param name="item"></param>
        /// <param name="rectItem"></param>
        /// </summary>
        protected virtual void DrawListItem(Graphics g, ChatListPhoneItem item, Rectangle rectItem)
        {
            SolidBrush brush = new SolidBrush(itemColor);
            if (item.Equals(selectItem))
            {
                brush.Color = itemSelectColor;
            }
            else if (item.Equals(m_mouseOnItem))
                brush.Color = itemMouseOnColor;
            else
                brush.Color = itemColor;
            g.FillRectangle(brush, rectItem);
            // The country name is shortened with an ellipsis and left-aligned at LeftMargin,
            // centred vertically in the row.
            if (item.ComType == _CustomChatPanel.ChatListPhoneItem.ComboxType.One)
            {
                int strHeight = Convert.ToInt32(g.MeasureString(item.CountryName, ContentFont).Height);
                int top = rectItem.Y + (rectItem.Height - strHeight) / 2;
                string tempCountryName = InterceptString(item.CountryName, ContentFont, rectItem);
                g.DrawString(tempCountryName, ContentFont, new SolidBrush(ContentColor), new Point(LeftMargin, top));
            }
            else if (item.ComType == _CustomChatPanel.ChatListPhoneItem.ComboxType.Two)
            {
                int strHeight = Convert.ToInt32(g.MeasureString(item.CountryName, ContentFont).Height);
                int top = rectItem.Y + (rectItem.Height - strHeight) / 2;
                g.DrawString(item.CountryName, ContentFont, new SolidBrush(ContentColor), new Point(LeftMargin, top));
                // The area code is right-aligned 10 pixels plus RightMargin from the row's right
                // edge. Example: a 200-pixel row and a code 40 pixels wide (plus 1) give x = 200 -
                // 10 - 0 - 41 = 149.
                int Comwidth = Convert.ToInt32(g.MeasureString(item.AreaCode, ContentFont).Width) + 1;
                Comwidth = rectItem.Width - 10 - RightMargin - Comwidth;
                g.DrawString(item.AreaCode, ContentFont, new SolidBrush(ContentColor), new Point(Comwidth, top));
            }
            else if (item.ComType == _CustomChatPanel.ChatListPhoneItem.ComboxType.MainTitle)
            {
                int strHeight = Convert.ToInt32(g.MeasureString(item.CountryName, ContentFont).Height);
                int top = rectItem.Y + (rectItem.Height - strHeight) / 2;
                int strWidth = Convert.ToInt32(g.MeasureString(item.CountryName, ContentFont).Width);
                // Title rows are centred horizontally, using the measured width of the text.
                strWidth = (rectItem.Width - strWidth) / 2;
                g.DrawString(item.CountryName, ContentFont, new SolidBrush(ContentColor), new Point(strWidth, top));
            }
            else if (item.ComType == _CustomChatPanel.ChatListPhoneItem.ComboxType.FenGexian)
            {
                Pen FenGepen = new Pen(new SolidBrush(FenGeXian), 1);
                // Separator rows are 1 pixel high, and the line runs at the row's top from x = 13
                // to 13 pixels short of the row's right edge.
                g.DrawLine(FenGepen, new Point(13, rectItem.Y), new Point(rectItem.Width - 10 - 3, rectItem.Y));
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

        /// <summary>
        /// Only creates the component container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }

    }
}
