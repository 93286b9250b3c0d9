/*
 * Draws a path of department names as a wrapping breadcrumb: an ImageNext arrow follows each name,
 * a name too long for the row is split across rows, and the last name has its own color. OnPaint
 * does the layout, writes each item's Rect, StartPos, EndPos and m_SubContent, and sets Height to
 * the rows used. OnMouseMove and OnClick hit-test those stored positions, so they depend on a
 * prior paint. Clicking a name removes every deeper item and raises ClickVScroll with that
 * department's data and Companyid. The first paint raises ClickVScroll with null args.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace _ChatPanel.PathExpand
{
    public class PathExpandControl : Control
    {
        /// <summary>
        /// The constructor creates this collection, so the null check in the Items getter only
        /// matters if this field is cleared.
        /// </summary>
        private PathExpandItemCollection items;
        private IContainer components = null;
        #region 外部方法

        /// <summary>
        /// False until the first OnPaint, which sets it and raises ClickVScroll with null args.
        /// Setting FirstFlag back to false makes the next paint raise it again.
        /// </summary>
        private bool firstflag = false;
        public bool FirstFlag
        {
            get
            {
                return firstflag;
            }
            set
            {
                firstflag = value;
            }
        }
        /// <summary>
        /// Height of one text row. Every wrapped line, the arrow's vertical centering and the final
        /// control height are computed in steps of this value.
        /// </summary>
        private int m_ListHeight = 22;


        private Image m_Next = null;
        public Image ImageNext
        {
            get
            {
                return m_Next;
            }
            set
            {
                m_Next = value;
            }
        }


        /// <summary>
        /// A 12-pixel font used for every measurement and every draw, so row splits and hit areas
        /// depend on it.
        /// </summary>
        private Font FontContent = new Font("微软雅黑", 12, FontStyle.Regular, GraphicsUnit.Pixel, (byte)(134));

        /// <summary>
        /// ColorDefault paints every name except the last, which is painted with ColorLast.
        /// </summary>
        private Color ColorDefault = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
        private Color ColorLast = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
    
    
        /// <summary>
        /// Horizontal layout constants. Text starts LeftMargin from the left edge, and RightMargin
        /// is kept clear on the right. MiddleWidth separates text from the arrow on both sides.
        /// ImageSize is the size the arrow is drawn at, whatever the size of ImageNext itself.
        /// </summary>
        private int LeftMargin = 11;
        private int RightMargin = 13;
        private int MiddleWidth = 4;
        private Size ImageSize = new Size(6, 8);
        /// <summary>
        /// Height worked out by the last item's pass in OnPaint and then applied to Height.
        /// </summary>
        private int ControlHeight = 0;

        private bool m_DrawSplitLine = true;

        /// <summary>
        /// Not used in layout; it is only handed out by GetLastDepartment and in click event args.
        /// </summary>
        private string m_Companyid = "";

       
        /// <summary>
        /// 自定义控件中LISTBOX中Item集合
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PathExpandItemCollection Items
        {
            get
            {
                if (items == null)
                    items = new PathExpandItemCollection(this);

                return items;
            }

        }

        /// <summary>
        /// Invalidate only queues a repaint, so the returned Height is the one set by the previous
        /// paint, not by the repaint it asks for.
        /// </summary>
        public int GetHeight()
        {
            this.Invalidate();
            return this.Height;

        }

        /// <summary>
        /// Returns the deepest item's id and fills name, parent id and company id. With an empty
        /// collection the first index access throws before any ref argument is assigned, so the
        /// caller's variables stay unchanged and "" is returned.
        /// </summary>
        public string GetLastDepartment(ref string name, ref string parentid,ref string Companyid)
        {
            try
            {
                string departmentid = items[items.Count - 1].DepartmentID;
                name = items[items.Count - 1].DepartmentName;
                parentid = items[items.Count - 1].ParentID;
                Companyid = this.Companyid;
                return departmentid;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Same as the overload above, without the company id.
        /// </summary>
        public string GetLastDepartment(ref string name, ref string parentid)
        {
            try
            {
                string departmentid = items[items.Count - 1].DepartmentID;
                parentid = items[items.Count - 1].ParentID;
                name = items[items.Count - 1].DepartmentName;
                return departmentid;
            }
            catch
            {
                return "";
            }
        }


        public bool DrawSplitLine
        {
            get
            {
                return m_DrawSplitLine;
            }
            set
            {
                m_DrawSplitLine = value;
            }
        }

        public string Companyid
        {
            get
            {
                return m_Companyid;
            }
            set
            {
                m_Companyid = value;
            }
        }

        #endregion

        #region 构构函数,描画
        /// <summary>
        /// After construction Items never needs to create the collection lazily.
        /// </summary>
        public PathExpandControl()
        {
            InitializeComponent();
            items = new PathExpandItemCollection(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }


        /// <summary>
        /// Y of the first row. With DrawSplitLine it is added again below the last row as a bottom
        /// margin.
        /// </summary>
        private int topmargin = 13;

        public int TopMargin
        {
            get
            {
                return topmargin;

            }
            set
            {
                topmargin = value;
            }
        }
        public int ListHeight
        {
            get
            {
                return m_ListHeight;

            }
            set
            {
                m_ListHeight = value;
            }
        }
        private Point m_ptMousePos = new Point(0, 0);
        /// <summary>
        /// Lays items out left to right, using rf as the cursor that holds the position and width
        /// for the text being placed. Each pass draws item i and then sets where item i+1 starts
        /// and how it is split into rows. So when an item is drawn, its m_SubContent was set by the
        /// previous pass, or, for the first item, by the split at the start of its own pass.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // Width of a full text row; it is also the width used to cut long names into rows.
            // Example: a 300-wide control gives 300 - 11 - 13 = 276.
            int _maxcontrolwidth = Width - LeftMargin - RightMargin;

            if (items != null)
            {
                if (items.Count > 0)
                {
                    // Sizes only the first item's rectangle; later items are sized by the
                    // measurements taken after each arrow.
                    SizeF nameSize = g.MeasureString(items[0].DepartmentName, FontContent);

                    RectangleF rf = new RectangleF(LeftMargin, topmargin, nameSize.Width, m_ListHeight);

                    // Set on the final pass; that pass gets ColorLast, no arrow, and the height
                    // calculation.
                    bool IsLastItem = false;

                    for (int i = 0; i < items.Count; i++)
                    {

                        if (i == 0)
                        {
                            // The first item always starts at LeftMargin on the first row, so it
                            // is split against the full row width on both sides.
                            items[0].SplitStringSize(g, _maxcontrolwidth, _maxcontrolwidth,FontContent);
                        }
                        
                        if (i == items.Count - 1)
                        {
                            //是否是最后一个Item
                            IsLastItem = true;
                        }

                        

                        // Vertical offset that centers the text inside a ListHeight row.
                        float yPos = (rf.Height - nameSize.Height) / 2;
                        // A new brush is made for each item and disposed at the end of the pass;
                        // its color is changed for the last item and for the split line.
                        SolidBrush BrushDefault = new SolidBrush(ColorDefault);

                        if (!IsLastItem)
                        {

                            //如果不是最后一个Item

                            if (items[i].m_SubContent.Length == 1)
                            {
                                // A single-row item keeps its drawing rectangle in Rect for
                                // hit-testing.
                                g.DrawString(items[i].DepartmentName, FontContent, BrushDefault, new RectangleF(rf.Location.X, rf.Location.Y + yPos, rf.Width, ListHeight));
                                items[i].Rect = new RectangleF(rf.Location.X, rf.Location.Y, rf.Width, rf.Height);
                            }
                            else
                            {
                                // A wrapped item records StartPos, the top-left of its first row,
                                // and below that EndPos, the right end of its last row;
                                // hit-testing treats the rows in between as full width.
                                items[i].StartPos = new PointF(rf.Location.X, rf.Location.Y);
                                for (int ii = 0; ii < items[i].m_SubContent.Length; ii++)
                                {

                                    nameSize = g.MeasureString(items[i].m_SubContent[ii], FontContent);
                                    yPos = (rf.Height - nameSize.Height) / 2;
                                    RectangleF rf1 = new RectangleF(rf.Location.X, rf.Location.Y + yPos, rf.Width, ListHeight);
                                    g.DrawString(items[i].m_SubContent[ii], FontContent, BrushDefault, rf1);

                                    if (ii < items[i].m_SubContent.Length-1)
                                    {
                                        nameSize = g.MeasureString(items[i].m_SubContent[ii + 1], FontContent);
                                        // Each further line starts a new row at LeftMargin,
                                        // ListHeight lower, sized to that line's width.
                                        rf = new RectangleF(LeftMargin, rf.Location.Y + ListHeight, nameSize.Width, ListHeight);

                                    }
                                }

                                nameSize = g.MeasureString(items[i].m_SubContent[items[i].m_SubContent.Length - 1], FontContent);
                                // EndPos.Y is the top of the last row, because the loop has moved
                                // rf there.
                                items[i].EndPos = new PointF(rf.Location.X + nameSize.Width, rf.Location.Y);
                            }

                            // For a wrapped item, rf now describes its last row, so the arrow is
                            // placed after that row's text.
                            RectangleF arrowRect = new RectangleF(0, 0, 0, 0);
                            float rowY = 0;
                            // The arrow goes right after the text if it fits within Width.
                            // Otherwise it starts the next row at LeftMargin. rowY follows
                            // whichever row the arrow ends up on.
                            if (rf.Location.X + rf.Width + MiddleWidth + ImageSize.Width <= Width)
                            {
                                // The arrow is centered within the row using integer division.
                                // Example: ListHeight 22 and arrow height 8 give an offset of (22
                                // - 8) / 2 = 7.
                                arrowRect = new RectangleF(rf.Location.X + rf.Width + MiddleWidth, rf.Location.Y + (ListHeight - ImageSize.Height) / 2, ImageSize.Width, ImageSize.Height);
                                rowY = rf.Location.Y;
                            }
                            else
                            {
                                rowY = ListHeight + rf.Location.Y;
                                arrowRect = new RectangleF(LeftMargin, (ListHeight - ImageSize.Height) / 2 + ListHeight + rf.Location.Y, ImageSize.Width, ImageSize.Height);
                            }
                            // Graphics.DrawImage throws on a null image, so ImageNext must be set
                            // whenever there are two or more items.
                            g.DrawImage(ImageNext, arrowRect);

                            // items[i + 1] exists because this branch only runs for items before
                            // the last one.
                            nameSize = g.MeasureString(items[i + 1].DepartmentName, FontContent);
                            // Tests whether the whole next name fits on this row after the arrow,
                            // with MiddleWidth and RightMargin still clear.
                            if (arrowRect.Width + arrowRect.Location.X + nameSize.Width + RightMargin + MiddleWidth < Width)
                            {
                                rf = new RectangleF(arrowRect.Width + arrowRect.Location.X + MiddleWidth, rowY, nameSize.Width, ListHeight);


                                // Marks the next item as single-row. Drawing and hit-testing check
                                // only the array's Length, so the one element stays null.
                                items[i + 1].m_SubContent = new string[1];

                            }
                            else
                            {

                                // Space left on this row after the arrow. Example: Width 300 and
                                // an arrow at X 200 that is 6 wide give 300 - (6 + 200 + 13 + 4) =
                                // 77. The next name's first piece is then fitted into 77, and the
                                // rest into 276-wide rows.
                                float leftsize = Width - (arrowRect.Width + arrowRect.Location.X + RightMargin + MiddleWidth);
                                items[i + 1].SplitStringSize(g, _maxcontrolwidth, leftsize,FontContent);
                                nameSize = g.MeasureString(items[i + 1].m_SubContent[0], FontContent);
                                // If the first piece fits in the leftover space, the next item
                                // starts beside the arrow. Otherwise, typically when no prefix
                                // fitted and the first piece is a full-row chunk, the item starts
                                // on a new row.
                                if (leftsize >= nameSize.Width)
                                {
                                    rf = new RectangleF(arrowRect.Width + arrowRect.Location.X + MiddleWidth, rowY, leftsize, ListHeight);
                                }
                                else
                                {
                                    rowY = rowY + ListHeight;
                                    // A new row starts at LeftMargin with the full row width.
                                    rf = new RectangleF(LeftMargin, rowY, _maxcontrolwidth, ListHeight);
                                }
                            }



                        }
                        else
                        {
                            //最后一个Item
                            BrushDefault.Color = ColorLast;
                            // The last item is drawn the same way as the others, but no arrow
                            // follows it, and its pass ends by sizing the control.
                            if (items[i].m_SubContent.Length == 1)
                            {
                                g.DrawString(items[i].DepartmentName, FontContent, BrushDefault, new RectangleF(rf.Location.X, rf.Location.Y + yPos, rf.Width, ListHeight));
                                items[i].Rect = new RectangleF(rf.Location.X, rf.Location.Y, rf.Width, rf.Height);
                            }
                            else
                            {
                                items[i].StartPos = new PointF(rf.Location.X, rf.Location.Y);

                                for (int ii = 0; ii < items[i].m_SubContent.Length; ii++)
                                {

                                    nameSize = g.MeasureString(items[i].m_SubContent[ii], FontContent);
                                    yPos = (rf.Height - nameSize.Height) / 2;
                                    RectangleF rf1 = new RectangleF(rf.Location.X, rf.Location.Y + yPos, rf.Width, ListHeight);
                                    g.DrawString(items[i].m_SubContent[ii], FontContent, BrushDefault, rf1);
                                    if (ii < items[i].m_SubContent.Length - 1)
                                    {
                                        nameSize = g.MeasureString(items[i].m_SubContent[ii + 1], FontContent);
                                        rf = new RectangleF(LeftMargin, rf.Location.Y + ListHeight, nameSize.Width, ListHeight);

                                    }
                                }

                                nameSize = g.MeasureString(items[i].m_SubContent[items[i].m_SubContent.Length - 1], FontContent);
                                items[i].EndPos = new PointF(rf.Location.X + nameSize.Width, rf.Location.Y);

                            }
            
                                if (DrawSplitLine)
                                { 
                                    
                                    // Example: TopMargin 13, ListHeight 22 and a single row leave
                                    // rf.Y at 13, so ControlHeight is 13 + 22 + 13 + 1 = 49 and
                                    // the line is drawn at y 48.
                                    ControlHeight = (int)rf.Location.Y + ListHeight + TopMargin + 1;
                                    
                                //画分割线
                                BrushDefault.Color = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
                                Pen splitPen = new Pen(BrushDefault);
                                splitPen.Width = 1f;
                                // Drawn on the bottom pixel row of the resized control, across its
                                // full width.
                                g.DrawLine(splitPen, new Point(0, ControlHeight - 1), new Point(Width, ControlHeight - 1));
                                splitPen.Dispose();
                                }
                        
                            else
                            {
                                    // Without the split line, the control ends at the bottom of
                                    // the last row. For the single-row example above that gives 13
                                    // + 22 = 35.
                                    ControlHeight = (int)rf.Location.Y + ListHeight;
                            }

                            // The control is resized from inside OnPaint so that it follows its
                            // content. With an empty collection this never runs, and Height is
                            // left unchanged.
                            Height = ControlHeight;

                        }
                        BrushDefault.Dispose();
                    }

                }
            }
            // Runs after layout, so a handler already sees this first paint's item positions and
            // Height. Handlers must accept null event args here.
            if (firstflag == false)
            {
                firstflag = true;
                if (ClickVScroll != null)
                {
                    ClickVScroll(this, null);
                }

            }
            base.OnPaint(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Saved for OnClick, which hit-tests this last pointer position instead of a location
            // from the click.
            m_ptMousePos = e.Location;

            foreach (PathExpandItem p in items)
            {


                // Uses the same hit areas as OnClick. A single-row item uses Rect. A wrapped
                // item's first row runs from StartPos to the right margin, its last row runs from
                // LeftMargin to EndPos.X, and its middle rows span the full text width.
                if (p.m_SubContent.Length == 1)
                {
                    if (p.Rect.Contains(m_ptMousePos))
                    {
                        Cursor = Cursors.Hand;
                        // Returning here skips base.OnMouseMove, so the MouseMove event is raised
                        // only while the pointer is over no item.
                        return;

                    }
                }
                else
                {
                    for (int i = 0; i < p.m_SubContent.Length; i++)
                    {
                        if (i == 0)
                        {
                            // The first row of a wrapped item runs from where it started to Width
                            // - RightMargin.
                            RectangleF rf = new RectangleF(p.StartPos, new SizeF(Width - RightMargin - p.StartPos.X, ListHeight));
                            if (rf.Contains(m_ptMousePos))
                            {
                                Cursor = Cursors.Hand;
                                return;
                            }
                        }
                        else if (i == p.m_SubContent.Length - 1)
                        {
                            // The last row of a wrapped item runs from LeftMargin to the right end
                            // of its text.
                            RectangleF rf = new RectangleF(LeftMargin, p.EndPos.Y, p.EndPos.X - LeftMargin, ListHeight);


                            if (rf.Contains(m_ptMousePos))
                            {
                                Cursor = Cursors.Hand;
                                return;
                            }
                        }
                        else
                        {
                            // Middle row i lies i * ListHeight below StartPos.
                            RectangleF rf = new RectangleF(LeftMargin, p.StartPos.Y + i * ListHeight, Width - RightMargin - LeftMargin, ListHeight);
                            if (rf.Contains(m_ptMousePos))
                            {
                                Cursor = Cursors.Hand;
                                return;
                            }
                        }
                    }
                }
            }

            // Reached only when no item is under the pointer.
            Cursor = Cursors.Arrow;
            base.OnMouseMove(e);
        }

        #endregion

        #region 响应鼠标点击事件
        // 自定义点击事件
        public delegate void ClickVScrollHandler(object sender, PathExpandClickEventArgs e);
        //响应点击事件
        public event ClickVScrollHandler ClickVScroll;
        /// <summary>
        /// The loop does not stop at the first hit, so if areas overlap, the highest matching index
        /// wins. base.OnClick is not called, so the Click event is not raised.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            // Stays -1 when the click hits no item; then nothing is removed and no event is
            // raised.
            int _selectedindex = -1;
            for (int j = 0; j < items.Count; j++)
            {

                if (items[j].m_SubContent.Length == 1)
                {
                    if (items[j].Rect.Contains(m_ptMousePos))
                    {
                        _selectedindex = j;
                    }
                }
                else
                {
                    for (int i = 0; i < items[j].m_SubContent.Length; i++)
                    {
                        if (i == 0)
                        {
                            RectangleF rf = new RectangleF(items[j].StartPos, new SizeF(Width - RightMargin - items[j].StartPos.X, ListHeight));
                            if (rf.Contains(m_ptMousePos))
                            {
                                _selectedindex = j;
                                // break leaves only the row loop; the outer loop still checks
                                // later items.
                                break;
                            }
                            
                        }
                        else if (i == items[j].m_SubContent.Length - 1)
                        {
                            RectangleF rf = new RectangleF(LeftMargin, items[j].EndPos.Y, items[j].EndPos.X - LeftMargin, ListHeight);


                            if (rf.Contains(m_ptMousePos))
                            {
                                _selectedindex = j;
                                break;
                            }
                        }
                        else
                        {
                            RectangleF rf = new RectangleF(LeftMargin, items[j].StartPos.Y + i * ListHeight, Width - RightMargin - LeftMargin, ListHeight);
                            if (rf.Contains(m_ptMousePos))
                            {
                                _selectedindex = j;
                                break;
                            }
                        }
                    }
                }
            }

            if (_selectedindex >= 0)
            {
                //删除掉后面的部门
                for (int i = _selectedindex + 1; i < items.Count; i++)
                {
                    // RemoveAt shifts later items down, and i-- keeps i on the same slot. Example:
                    // with 5 items and index 1 clicked, slot 2 is removed three times, until Count
                    // is 2.
                    items.RemoveAt(i);
                    i--;
                }

                //点击某个部门后进行刷新
                if (ClickVScroll != null)
                {//向外扩展的事件参数
                    // Only deeper levels were removed, so _selectedindex is still valid and is now
                    // the last item. Clicking the deepest level removes nothing but still raises
                    // the event.
                    //响应触发事件
                    ClickVScroll(this, new PathExpandClickEventArgs(items[_selectedindex].DepartmentID, items[_selectedindex].DepartmentName, items[_selectedindex].ParentID, this.Companyid));
                }
            }
        }

        #region 点击事件

        /// <summary>
        /// Data passed to ClickVScroll handlers for the clicked department. Every field starts as
        /// "" and is public.
        /// </summary>
        public class PathExpandClickEventArgs : EventArgs
        {
            public string DepartmentId = "";
            public string DepartmentName = "";
            public string ParentId = "";

            public string companyid = "";



            public PathExpandClickEventArgs(string DepartmentId1, string DepartmentName1, string ParentId1, string companyid1)
            {
                this.DepartmentId = DepartmentId1;
                this.DepartmentName = DepartmentName1;
                this.ParentId = ParentId1;
                this.companyid = companyid1;
            }
        }
        #endregion

        #endregion

        #region Implmentation 自定义集合

        /// <summary>
        /// Array-backed list of PathExpandItem. Add, AddRange and Insert set an item's
        /// OwnerChatListBox, and each change repaints the owning control through Invalidate.
        /// </summary>
        public class PathExpandItemCollection : IList
        {
            private int count;
            private PathExpandItem[] m_arrItem;
            private PathExpandControl owner;

            /// <summary>
            /// Number of used slots; m_arrItem can be longer.
            /// </summary>
            public int Count
            {
                get { return count; }
            }

            public PathExpandItemCollection(PathExpandControl owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Grows the array to at least double its size. Example: a 4-slot array holding 4 items
            /// grows to max(5, 8) = 8 slots for 1 more item, and to max(14, 8) = 14 for 10 more.
            /// The first allocation holds at least 4.
            /// </summary>
            private void EnsureSpace(int elements)
            {
                if (m_arrItem == null)
                    m_arrItem = new PathExpandItem[Math.Max(elements, 4)];
                else if (count + elements > m_arrItem.Length)
                {
                    PathExpandItem[] expand = new PathExpandItem[Math.Max(count + elements, m_arrItem.Length * 2)];
                    m_arrItem.CopyTo(expand, 0);
                    m_arrItem = expand;
                }
            }

            /// <summary>
            /// Array.IndexOf compares with Equals, which PathExpandItem does not override, so this
            /// finds the same instance, not an item with an equal id.
            /// </summary>
            public int IndexOf(PathExpandItem item)
            {
                if (m_arrItem == null)
                    return -1;
                return Array.IndexOf(m_arrItem, item, 0, count);
            }

            /// <summary>
            /// Adding an instance that is already present is ignored, with no error and no repaint.
            /// </summary>
            public void Add(PathExpandItem item)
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
            /// Space for every element is reserved first. A null element throws partway, and the
            /// elements before it stay added; finally still repaints. Duplicates, including repeats
            /// within the array, are skipped.
            /// </summary>
            public void AddRange(PathExpandItem[] items)
            {
                if (items == null)
                    throw new ArgumentNullException("Items cannot be null");
                EnsureSpace(items.Length);
                try
                {
                    foreach (PathExpandItem item in items)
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

            public void Remove(PathExpandItem item)
            {
                int index = IndexOf(item);
                // Removing an item that is not present does nothing.
                if (-1 != index)
                    RemoveAt(index);

            }

            /// <summary>
            /// Shifts later items down one slot, then repaints.
            /// </summary>
            public void RemoveAt(int index)
            {
                if (index < 0 || index >= count)
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                count--;
                for (int i = index, len = count; i < len; i++)
                    m_arrItem[i] = m_arrItem[i + 1];
                owner.Invalidate();
            }

            /// <summary>
            /// Drops the array, so the next add allocates a new one.
            /// </summary>
            public void Clear()
            {
                count = 0;
                m_arrItem = null;
                owner.Invalidate();
            }

            /// <summary>
            /// index must be below Count, so this cannot append. Unlike Add, it does not skip an
            /// instance that is already present.
            /// </summary>
            public void Insert(int index, PathExpandItem item)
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

            public bool Contains(PathExpandItem item)
            {
                return (IndexOf(item) == -1) ? false : true;
            }

            public void CopyTo(Array array, int index)
            {
                if (array == null)
                    throw new ArgumentNullException("array cannot be null");
                // Copies only the used slots; a collection that was never filled copies nothing.
                if (m_arrItem != null) Array.Copy(m_arrItem, 0, array, index, count);
            }

            /// <summary>
            /// The setter stores the item without setting its owner and without repainting.
            /// </summary>
            public PathExpandItem this[int index]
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

            int IList.Add(object value)
            {
                if (value is PathExpandItem)
                {
                    Add((PathExpandItem)value);
                    // If the item was already present, Add ignored it, and the existing index is
                    // returned.
                    return IndexOf((PathExpandItem)value);
                }
                else
                    throw new ArgumentException("Value cannot convert to ListItem");
            }

            void IList.Clear()
            {
                Clear();
            }

            bool IList.Contains(object value)
            {
                if (value is PathExpandItem)
                    return Contains((PathExpandItem)value);
                else
                    throw new ArgumentException("Value cannot convert to ListItem");
            }

            int IList.IndexOf(object value)
            {
                if (value is PathExpandItem)
                    return IndexOf((PathExpandItem)value);
                else
                    throw new ArgumentException("Value cannot convert to ListItem");
            }

            void IList.Insert(int index, object value)
            {
                if (value is PathExpandItem)
                    Insert(index, (PathExpandItem)value);
                else
                    throw new ArgumentException("Value cannot convert to ListItem");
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
                if (value is PathExpandItem)
                    Remove((PathExpandItem)value);
                else
                    throw new ArgumentException("Value cannot convert to ListItem");
            }

            void IList.RemoveAt(int index)
            {
                RemoveAt(index);
            }

            object IList.this[int index]
            {
                get { return this[index]; }
                set
                {
                    if (value is PathExpandItem)
                        this[index] = (PathExpandItem)value;
                    else
                        throw new ArgumentException("Value cannot convert to ListItem");

                }
            }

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
                // The collection itself serves as the lock object.
                get { return this; }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                // The condition reads count on every step, so removing items during enumeration
                // shortens it.
                for (int i = 0, Len = count; i < count; i++)
                    yield return m_arrItem[i];
            }
        }
        #endregion
    }
}
