/*
 * A scrollable list control draws a centred title row followed by bulleted, word-wrapped question
 * rows, and raises ClickQuestionItem when a question is clicked. Items live in the nested
 * array-backed collection, and every change to it repaints the control. OnPaint lays the items out
 * top to bottom, stores each item's Bounds in scrolled content coordinates, and sets MainTitle
 * from the first item. The mouse handlers hit-test those stored Bounds and skip any item whose
 * text equals MainTitle, so they depend on a paint having run first. The custom vertical scroll
 * bar takes the content height from OnPaint and shifts the whole drawing by its Value.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using _CustomChatPanel;
using _ChatPanel.Properties;

namespace _ChatPanel.RelatedIssues
{
    public class RelatedIssues : Control
    {
        /// <summary>
        /// Creates the item collection and the scroll bar, both bound to this control, then enables
        /// double-buffered user painting. ResizeRedraw matters here because text wrapping in
        /// OnPaint depends on Width.
        /// </summary>
        public RelatedIssues()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            items = new ChatListRelatedIssuesItemCollection(this);
            chatVScroll = new ChatListVScroll(this);

            BackColor = Color.White;
            ForeColor = Color.DarkOrange;

            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);

            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            chatVScroll.SliderDefaultColor = Color.FromArgb(0xe5, 0xe5, 0xe5);
            chatVScroll.SlideInColor = Color.FromArgb(0xeb, 0xeb, 0xeb);
            chatVScroll.SliderDownColor = Color.FromArgb(0xdb, 0xdb,0xdb);

            // These handlers keep VScrollEnabled true while the pointer is inside the control and
            // false after it leaves.
            this.MouseEnter += new EventHandler(RelatedIssues_MouseEnter);
            this.MouseLeave += new EventHandler(RelatedIssues_MouseLeave);
        }
        private void RelatedIssues_MouseEnter(object sender, EventArgs e)
        {
            VScrollEnabled = true;
        }

        private void RelatedIssues_MouseLeave(object sender, EventArgs e)
        {
            VScrollEnabled = false;
        }
        private bool VScrollEnabled = true;

       
        #region 全局属性定义
        private ChatListRelatedIssuesItemCollection items;

        private ChatListVScroll chatVScroll;

        private string m_title = "";

        /// <summary>
        /// Last pointer position. OnMouseMove shifts it into content coordinates by adding the
        /// scroll offset, except when it returns early over the scroll bar. OnMouseDown and
        /// OnMouseUp hit-test this stored point, not their own event location.
        /// </summary>
        private Point m_ptMousePos;

        private int CurrentHeight = 0;

        private int _imagewidth = 6;

        private Font TitleFont = new Font("微软雅黑", 12, FontStyle.Regular, GraphicsUnit.Pixel, ((System.Byte)(134)));
        private Font QuestionFont = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((System.Byte)(134)));
        /// <summary>
        /// Height of the title row, and of each wrapped text line in a question. A question's
        /// height is RowNum * QuestionHeight, so three lines take 66 pixels.
        /// </summary>
        private int TitleHeight = 36;
        private int QuestionHeight = 22;
        /// <summary>
        /// Bullet images for the normal, hovered and pressed states. The setters replace null with
        /// the resource image, so DrawListItem always has an image to measure and draw.
        /// </summary>
        private Image mQuestionImage1 = Resources.yuan_dian_1;
        private Image mQuestionImage2 = Resources.yuan_dian_1;
        private Image mQuestionImage3 = Resources.yuan_dian_1;
        /// <summary>
        /// X position of the bullet. Question text starts at LeftMargin + imageWidth +
        /// contentleftmargin, which is 13 + 6 + 5 = 24.
        /// </summary>
        private int LeftMargin = 13;

        /// <summary>
        /// The hovered item and the pressed item. DrawListItem checks hover first, so an item that
        /// is both is drawn as hovered.
        /// </summary>
        private ChatListReleatedIssuesItem m_mouseOnItem = null;

        private ChatListReleatedIssuesItem m_mouseDownItem = null;

        /// <summary>
        /// Text colours for the normal, hovered and pressed states, used in the same order as the
        /// three bullet images.
        /// </summary>
        private Color QuestionColor1 = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        private Color QuestionColor2 = Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));
        private Color QuestionColor3 = Color.FromArgb(Convert.ToInt32("1a", 16), Convert.ToInt32("b4", 16), Convert.ToInt32("c1", 16));
        private int imageWidth = 6;
        private int contentleftmargin = 5;
        private int contentrightmargin = 5;
        private Color TitleColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));

        private IContainer components = null;
        #endregion

        #region 对外呈现数据
        /// <summary>
        /// 集合，因为设定了内容呈现方式的代码，所以这里不用向列表框中一样，需要为item 设定一下父对象
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChatListRelatedIssuesItemCollection Items
        {
            get
            {
                // Creates the collection again if it is missing, so callers never receive null.
                if (items == null) items = new ChatListRelatedIssuesItemCollection(this);
                return items;
            }
        }
        /// <summary>
        /// 标题
        /// </summary>
        public string MainTitle
        {
            // OnPaint overwrites this on every paint with the first item's Content. Any item whose
            // text equals it is treated as the title and cannot be hovered or clicked.
            get { return m_title; }
            set { m_title = value; }
        }

        /// <summary>
        /// 图片
        /// </summary>
        public Image QuestionImage1
        {
            get
            {
                return mQuestionImage1;
            }
            set
            {
                // A null value restores the resource image rather than storing null.
                if (value == null) 
                    mQuestionImage1 = Resources.yuan_dian_1;
                else
                    mQuestionImage1 = value;
            }
        }
        /// <summary>
        /// 选中或者hover图片
        /// </summary>
        public Image QuestionImage2
        {
            get
            {
                return mQuestionImage2;
            }
            set
            {
                if (value == null)
                    mQuestionImage2 = Resources.yuan_dian_1;
                else
                    mQuestionImage2 = value;
            }
        }
        /// <summary>
        /// zhidi图片
        /// </summary>
        public Image QuestionImage3
        {
            get
            {
                return mQuestionImage3;
            }
            set
            {
                if (value == null)
                    mQuestionImage3 = Resources.yuan_dian_1;
                else
                    mQuestionImage3 = value;
            }
        }

        #endregion
        #region 定义相应的事件

        /// <summary>
        /// Each wheel event scrolls a fixed 50 pixels in the direction of Delta, whatever the size
        /// of Delta.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (e.Delta > 0) chatVScroll.Value -= 50;
            if (e.Delta < 0) chatVScroll.Value += 50;
            base.OnMouseWheel(e);
        }
        /// <summary>
        /// 重写画图工作
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;

                // Shifting the drawing up by the scroll offset lets items be drawn and stored at
                // their unscrolled content positions.
                g.TranslateTransform(0, -chatVScroll.Value);

                CurrentHeight = 0;

                // Stays empty when there are no items; otherwise it starts as the title slot,
                // Width wide and TitleHeight tall.
                Rectangle ri = new Rectangle(0, 0, 0, 0);

                if (items != null && items.Count > 0)
                {
                    ri = new Rectangle(0, 0, Width, TitleHeight);
                }

                // Each pass draws the item in ri, records its Bounds, then moves ri to the item's
                // bottom. It then sizes ri for the next item by wrapping that item's text, so an
                // item's RowNum and Substring are ready before it is drawn.
                for (int idx = 0, Len = items.Count; idx < Len; idx++)
                {
                    bool title = false;
                    if (idx == 0)
                    {
                        title = true;
                        // Side effect: the title text is refreshed from the first item on every
                        // paint.
                        MainTitle = items[0].Content;
                    }
                    DrawListItem(g, items[idx], ri, title);

                    // Bounds are kept in content coordinates. Hit tests compare them with the
                    // pointer after the scroll offset is added.
                    items[idx].Bounds = new Rectangle(ri.Location, ri.Size);

                    ri.Y = ri.Bottom;

                    if (idx + 1 < items.Count)
                    {
                        //计算接下来的string的行数
                        int leftwidth = this.Width - this.imageWidth - LeftMargin - contentleftmargin - contentrightmargin-11;
                        // X position where the wrapped text starts, 6 + 13 + 5 = 24, passed with
                        // the wrap width to the next item's GetSubString.
                        int firstleft = imageWidth + LeftMargin + contentleftmargin;
                        items[idx + 1].GetSubString(e.Graphics, leftwidth, imageWidth, firstleft, QuestionFont);

                        // Gives the next item one QuestionHeight per wrapped row.
                        ri.Height = items[idx + 1].RowNum * QuestionHeight;
                        ri.Width = this.Width;
                    }



                }

                // The transform is reset so the scroll bar is drawn in client coordinates, over
                // the items.
                g.ResetTransform();

                if (items != null && items.Count > 0)
                {
                    // After the last item, ri has moved down by that item's height but kept its
                    // size, so subtracting the height once gives the content bottom. Title 36 plus
                    // a 2-row question: ri ends at Y 80, height 44, Bottom 124, and 124 - 44 = 80.
                    chatVScroll.VirtualHeight = ri.Bottom - items[items.Count - 1].RowNum * QuestionHeight;
                }
                if (chatVScroll.ShouldBeDraw) chatVScroll.ReDrawScroll(g);
            }
            catch { }
            base.OnPaint(e);
        }

        /// <summary>
        /// Repaints only the previously hovered item, converting its content Bounds to client
        /// coordinates by subtracting the scroll offset, and then forgets it.
        /// </summary>
        private void ClearItemMouseOn()
        {
            if (m_mouseOnItem != null)
            {
                Invalidate(new Rectangle(m_mouseOnItem.Bounds.X, m_mouseOnItem.Bounds.Y - chatVScroll.Value, m_mouseOnItem.Bounds.Width, m_mouseOnItem.Bounds.Height));
                m_mouseOnItem = null;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            m_ptMousePos = e.Location;

            // While the slider is being dragged, the move only moves the slider; no item is
            // hit-tested.
            if (chatVScroll.IsMouseDown)
            {
                chatVScroll.MoveSliderFromLocation(e.Y);
            }
            else
            {
                if (chatVScroll.ShouldBeDraw)
                {
                    // Over the scroll bar, item hover is cleared and the method returns without
                    // calling base.OnMouseMove.
                    if (chatVScroll.Bounds.Contains(e.Location))
                    {
                        ClearItemMouseOn();
                        if (chatVScroll.SliderBounds.Contains(e.Location)) chatVScroll.IsMouseOnSlider = true;
                        return;
                    }
                    else chatVScroll.ClearAllMouseOn();
                }
                // Converts the stored point to content coordinates to match the items' Bounds.
                m_ptMousePos.Y += chatVScroll.Value;
                //处理，鼠标划过item的情况
                if (items != null && items.Count > 0)
                {
                    for (int idx = 0, Len = items.Count; idx < Len; idx++)
                    {
                        // The first non-title item under the pointer becomes hovered. Any pressed
                        // state is cleared, so moving the pointer after a press removes the
                        // pressed look.
                        if (items[idx].Bounds.Contains(m_ptMousePos))
                        {
                            if (items[idx].Content != this.MainTitle)
                            {
                                Cursor = Cursors.Hand;
                                m_mouseOnItem = items[idx];
                                m_mouseDownItem = null;
                                Invalidate();
                                return;
                            }
                        }
                    }
                    // No question is under the pointer, so hover is cleared and the arrow cursor
                    // restored. The cursor is left unchanged when there are no items.
                    ClearItemMouseOn();
                    Cursor = Cursors.Arrow;
                }

                base.OnMouseMove(e);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Clears only the scroll bar's hover state.
            chatVScroll.ClearAllMouseOn();
            base.OnMouseLeave(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A left press on the slider starts a drag, which OnMouseMove follows and OnMouseUp
            // ends; it presses no question.
            if (e.Button == MouseButtons.Left && chatVScroll.SliderBounds.Contains(e.Location))
            {
                chatVScroll.IsMouseDown = true;
                chatVScroll.MouseDownY = e.Y;
                base.OnMouseDown(e);
                return;
            }
            //鼠标点中item的处理
            if (items != null && items.Count > 0)
            {
                // Uses the point stored by the last OnMouseMove. A pressed non-title item gets the
                // pressed look until the next move or release.
                for (int idx = 0, Len = items.Count; idx < Len; idx++)
                {
                    if (items[idx].Bounds.Contains(m_ptMousePos))
                    {
                        if (items[idx].Content != this.MainTitle)
                        {
                            m_mouseOnItem = null;
                            m_mouseDownItem = items[idx];
                            Invalidate();
                            return;
                        }
                    }
                }
                ClearItemMouseOn();
                Cursor = Cursors.Arrow;
            }

            base.OnMouseDown(e);
        }
        /// <summary>
        /// The sender passed to handlers is the clicked item, not this control, together with its
        /// text.
        /// </summary>
        public delegate void ClickEventHandler(object sender, string question);
        public event ClickEventHandler ClickQuestionItem;

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The release that ends a slider drag, or any release on the scroll bar, clicks no
            // question.
            if (e.Button == MouseButtons.Left && chatVScroll.IsMouseDown || chatVScroll.ShouldBeDraw && chatVScroll.Bounds.Contains(e.Location))
            {
                chatVScroll.IsMouseDown = false;
                base.OnMouseUp(e);
                return;
            }
            //鼠标点中item的处理
            for (int idx = 0, Len = items.Count; idx < Len; idx++)
            {
                if (items[idx].Bounds.Contains(m_ptMousePos))
                {
                    if (items[idx].Content != this.MainTitle)
                    {
                        m_mouseDownItem = null;
                        m_mouseOnItem = null;
                        Invalidate();
                        if (this.ClickQuestionItem != null)
                        {
                            ClickQuestionItem(items[idx],items[idx].Content);
                        }

                        return;
                    }

                }
            }
            ClearItemMouseOn();
            base.OnMouseUp(e);
        }

        /// <summary>
        /// 绘制标题或者问题项
        /// </summary>
        protected virtual void DrawListItem(Graphics g, ChatListReleatedIssuesItem item, Rectangle rectItem, bool title)
        {
            // Both modes apply to the bullet image and the text drawn below.
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            if (title)
            {
                // Centres the title in a Width by TitleHeight box. With Width 200, text 80 wide
                // and 17 high: left is 60 and top is 9.5.
                SizeF titleSize = g.MeasureString(item.Content, TitleFont);
                float titleTop = (TitleHeight - titleSize.Height) / 2f;
                float titleLeft = (Width - titleSize.Width) / 2f;
                SolidBrush titleBrush = new SolidBrush(TitleColor);
                g.DrawString(item.Content, TitleFont, titleBrush, new PointF(titleLeft, titleTop));
            }
            else
            {
                Image questionImage = mQuestionImage1;
                Color questionColor = QuestionColor1;
                // Picks the bullet image and text colour for the current state: hovered first,
                // then pressed, otherwise normal.
                if (item.Equals(m_mouseOnItem))
                {
                    questionImage = mQuestionImage2;
                    questionColor = QuestionColor2;
                }
                else if (item.Equals(m_mouseDownItem))
                {
                    questionImage = mQuestionImage3;
                    questionColor = QuestionColor3;
                }

                // The bullet is vertically centred in the first text line. A 6-pixel-high image
                // sits 8 pixels below the item's top.
                Point imageLocation = new Point(LeftMargin, rectItem.Location.Y + (QuestionHeight - questionImage.Height) / 2);
                g.DrawImage(questionImage, imageLocation);

                // The unwrapped text's height centres every row inside its 22-pixel line. Row n is
                // drawn n * QuestionHeight lower, from the Substring that GetSubString filled.
                SizeF contentSize = g.MeasureString(item.Content, QuestionFont);
                SolidBrush contentBrush = new SolidBrush(questionColor);
                Point rowLocation = new Point(0, 0);
                for (int row = 0; row < item.RowNum; row++)
                {
                    rowLocation = new Point(LeftMargin + imageWidth + contentleftmargin, rectItem.Location.Y + (int)(QuestionHeight - contentSize.Height) / 2 + row * QuestionHeight);
                    g.DrawString(item.Substring[row], QuestionFont, contentBrush, rowLocation);
                }
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container; the fonts, images and scroll bar are not
            // touched here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        #region 集合类，严格的说，CheckListBox的item设计不合理，应该向此类一样，那么item的状态不受其他影响

        /// <summary>
        /// 集合类，该集合类，向微信的相识问题进行注意，实现
        /// </summary>
        public class ChatListRelatedIssuesItemCollection : IList, ICollection, IEnumerable
        {


            // Fields
            private int count;
            private ChatListReleatedIssuesItem[] m_arrItem;
            private RelatedIssues owner;

            public int Count
            {
                get { return count; }
            }

            // Methods
            public ChatListRelatedIssuesItemCollection(RelatedIssues owner)
            {
                this.owner = owner;

            }


            /// <summary>
            /// Grows the array so that the given number of extra items fits. The first array holds
            /// at least 4 slots. Growth takes the larger of the needed size and double the length:
            /// count 4 of 4 plus 1 gives 8, and count 4 of 8 plus 10 gives 16.
            /// </summary>
            private void EnsureSpace(int elements)
            {
                if (m_arrItem == null) m_arrItem = new ChatListReleatedIssuesItem[Math.Max(elements, 4)];
                else if (count + elements > m_arrItem.Length)
                {
                    ChatListReleatedIssuesItem[] tmp = new ChatListReleatedIssuesItem[Math.Max(count + elements, m_arrItem.Length * 2)];
                    m_arrItem.CopyTo(tmp, 0);
                    m_arrItem = tmp;
                }
            }

            public int IndexOf(ChatListReleatedIssuesItem item)
            {
                if (m_arrItem == null) return -1;
                // Array.IndexOf compares with Equals and searches only the live slots.
                return Array.IndexOf(m_arrItem, item, 0, count);
            }
            public void Add(ChatListReleatedIssuesItem item)
            {
                if (item == null) throw new ArgumentNullException("Item cannot be null");

                EnsureSpace(1);

                // An item already present is skipped silently, with no error and no repaint.
                if (-1 == IndexOf(item))
                {
                    item.OwnerChatListBox = owner;
                    m_arrItem[count++] = item;
                    owner.Invalidate();
                }
            }
            /// <summary>
            /// 可以批量以加入数组到集合
            /// </summary>
            /// <param name="items"></param>
            public void AddRange(ChatListReleatedIssuesItem[] items)
            {
                if (items == null) throw new ArgumentNullException("Items cannot be null");

                // Space is reserved for the whole array even if some items turn out to be
                // duplicates.
                EnsureSpace(items.Length);

                try
                {
                    foreach (ChatListReleatedIssuesItem item in items)
                    {
                        // A null element stops the loop, but items added before it stay in the
                        // collection, and the finally block still repaints.
                        if (item == null) throw new ArgumentNullException("Item cannot be null");
                        if (-1 == IndexOf(item))
                        {
                            item.OwnerChatListBox = owner;
                            m_arrItem[count++] = item;
                        }
                    }
                }
                finally { owner.Invalidate(); }
            }

            public void Remove(ChatListReleatedIssuesItem item)
            {
                int index = IndexOf(item);
                if (-1 != index) RemoveAt(index);
            }

            /// <summary>
            /// Shifts later items one slot left; the old last slot keeps its reference but lies
            /// outside the live range.
            /// </summary>
            public void RemoveAt(int index)
            {
                if (index < 0 || index >= count) throw new IndexOutOfRangeException("Index was outside the bounds of the array");

                count--;

                for (int i = index, Len = count; i < Len; i++) m_arrItem[i] = m_arrItem[i + 1];

                owner.Invalidate();
            }

            public void Clear()
            {
                // Drops the array, so the next Add allocates a new one with 4 slots.
                count = 0;
                m_arrItem = null;
                owner.Invalidate();
            }

            public void Insert(int index, ChatListReleatedIssuesItem item)
            {
                // Index must point at an existing item, so Insert cannot append at the end and
                // always throws on an empty collection; use Add to append.
                if (index < 0 || index >= count) throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                if (item == null) throw new ArgumentNullException("Item cannot be null");

                EnsureSpace(1);

                // Shifts items one slot right, from the end backwards, to open the slot at index.
                for (int i = count; i > index; i--) m_arrItem[i] = m_arrItem[i - 1];

                item.OwnerChatListBox = owner;
                m_arrItem[index] = item;
                count++;
                owner.Invalidate();
            }

            public bool Contains(ChatListReleatedIssuesItem item)
            {
                return -1 != IndexOf(item);
            }



            public void CopyTo(Array array, int index)
            {
                if (array == null) throw new ArgumentNullException("array cannot be null");
                // Copies only the live items; nothing is copied when the array has not been
                // created yet.
                if (m_arrItem != null) Array.Copy(m_arrItem, 0, array, index, count);
            }

            public ChatListReleatedIssuesItem this[int index]
            {
                get
                {
                    if (index < 0 || index >= count) throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    return m_arrItem[index];
                }
                // Unlike Add and Insert, the setter only replaces the slot: it does not check for
                // duplicates, set the owner or repaint.
                set
                {
                    if (index < 0 || index >= count) throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    m_arrItem[index] = value;
                }
            }
            #region EXPLICIT INTERFACE IList

            int IList.Add(object value)
            {
                if (!(value is ChatListReleatedIssuesItem)) throw new ArgumentException("Value cannot convert to ListItem");
                Add((ChatListReleatedIssuesItem)value);
                // Returns the item's position after adding; for a duplicate this is its existing
                // position.
                return IndexOf((ChatListReleatedIssuesItem)value);
            }
            void IList.Clear() { Clear(); }
            bool IList.Contains(object value)
            {
                if (!(value is ChatListReleatedIssuesItem)) throw new ArgumentException("Value cannot convert to ListItem");
                return Contains((ChatListReleatedIssuesItem)value);
            }
            int IList.IndexOf(object value)
            {
                if (!(value is ChatListReleatedIssuesItem)) throw new ArgumentException("Value cannot convert to ListItem");
                return IndexOf((ChatListReleatedIssuesItem)value);
            }
            void IList.Insert(int index, object value)
            {
                if (!(value is ChatListReleatedIssuesItem)) throw new ArgumentException("Value cannot convert to ListItem");
                Insert(index, (ChatListReleatedIssuesItem)value);
            }
            bool IList.IsFixedSize { get { return false; } }
            bool IList.IsReadOnly { get { return false; } }
            void IList.Remove(object value)
            {
                if (!(value is ChatListReleatedIssuesItem)) throw new ArgumentException("Value cannot convert to ListItem");
                Remove((ChatListReleatedIssuesItem)value);
            }
            void IList.RemoveAt(int index) { RemoveAt(index); }
            object IList.this[int index]
            {
                get { return this[index]; }
                set
                {
                    if (!(value is ChatListReleatedIssuesItem)) throw new ArgumentException("Value cannot convert to ListItem");
                    this[index] = (ChatListReleatedIssuesItem)value;
                }
            }
            #endregion

            #region EXPLICIT INTERFACE ICollection
            void ICollection.CopyTo(Array array, int index) { CopyTo(array, index); }
            int ICollection.Count { get { return count; } }
            bool ICollection.IsSynchronized { get { return true; } }
            object ICollection.SyncRoot { get { return this; } }

            #endregion
            #region EXPLICIT INTERFACE IEnumerable

            IEnumerator IEnumerable.GetEnumerator()
            {
                // Yields the live items in order, reading count on each step.
                for (int i = 0, Len = count; i < count; i++)
                    yield return m_arrItem[i];
            }
            #endregion
        }



        #endregion
    }
}
