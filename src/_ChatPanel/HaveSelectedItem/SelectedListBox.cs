/*
 * Draws a scrollable box of items that flow left to right and wrap into rows, each with an image
 * at its right edge that removes the item when clicked. OnPaint lays items out under a vertical
 * translation by the scroll value and stores each item's Bounds and ImageClickRect in content
 * coordinates. The mouse handlers hit-test those rectangles after shifting the pointer by the same
 * value. Two fields track the hovered and the pressed item, and DrawListItem uses them to choose
 * among three images. Items live in the nested array-backed SelectItemCollection, whose changes
 * repaint this control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using _CustomChatPanel;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;

namespace _ChatPanel.HaveSelectedItem
{
    public partial class SelectedListBox : Control
    {
        /// <summary>
        /// constructor
        /// </summary>
        public SelectedListBox()
        {
            // InitializeComponent creates the components container that Dispose releases. The
            // background is a gray whose red, green and blue channels are all parsed from the same
            // hex pair.
            InitializeComponent();
            BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
            // The scroll bar is given this control and must exist before the Scroll* properties or
            // OnPaint run, since they all read chatVScroll without a null check.
            chatVScroll = new ChatListVScroll(this);
            // ResizeRedraw matters here because rows wrap against the current Width, so a resize
            // has to re-run the whole layout in OnPaint.
            SetStyle(ControlStyles.ResizeRedraw, true);  //onsize时强制重绘
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true); //双缓冲
            SetStyle(ControlStyles.AllPaintingInWmPaint, true); //禁止擦除背景
            SetStyle(ControlStyles.UserPaint, true); //自行绘制
            SetStyle(ControlStyles.SupportsTransparentBackColor, true); //支持透明

            // The collection keeps this control as owner so each change can call Invalidate on it.
            items = new SelectItemCollection(this);
        }

        #region 控制属性
        /// <summary>
        /// 滚动条的背景颜色
        /// </summary>
        [Category("ControlColor"), DefaultValue(typeof(Color), "LightYellow"), Description("滚动条的背景颜色")]
        public Color ScrollChannelColor
        {
            // DefaultValue only tells the designer which value counts as default; the color
            // actually in effect is whatever ChatListVScroll holds, since this control keeps no
            // copy.
            get { return chatVScroll.ChannelColor; }
            set
            {
                chatVScroll.ChannelColor = value;
            }
        }

        /// <summary>
        /// 滚动条的背景颜色
        /// </summary>
        [Category("ControlColor"), DefaultValue(typeof(Color), "LightYellow"), Description("滚动条的背景颜色")]
        public Color ScrollBackColor
        {
            // Same pass-through as ScrollChannelColor, but to the scroll bar's BackColor rather
            // than its channel color.
            get { return chatVScroll.BackColor; }
            set
            {
                chatVScroll.BackColor = value;
            }
        }

        /// <summary>
        /// 滚动条滑块默认情况下的颜色
        /// </summary>
        [Category("ControlColor"), DefaultValue(typeof(Color), "Gray"), Description("滚动条滑块默认情况下的颜色")]
        public Color ScrollSliderDefaultColor
        {
            get { return chatVScroll.SliderDefaultColor; }
            set { chatVScroll.SliderDefaultColor = value; }
        }

        /// <summary>
        /// 滚动条滑块被时候的颜色
        /// </summary>
        [Category("ControlColor"), DefaultValue(typeof(Color), "DarkGray"), Description("滚动条滑块被时候的颜色")]
        public Color ScrollSliderDownColor
        {
            get { return chatVScroll.SliderDownColor; }
            set { chatVScroll.SliderDownColor = value; }
        }

        /// <summary>
        /// 滚动条滑块进入时候的颜色
        /// </summary>
        [Category("ControlColor"), DefaultValue(typeof(Color), "DarkGray"), Description("滚动条滑块进入时候的颜色")]
        public Color ScrollSliderInColor
        {
            get { return chatVScroll.SlideInColor; }
            set { chatVScroll.SlideInColor = value; }
        }

        /// <summary>
        /// 子项集合
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SelectItemCollection Items
        {
            get
            {
                // Builds the collection when the field is null, so callers never receive null from
                // Items.
                if (items == null)
                    items = new SelectItemCollection(this);

                return this.items;
            }
        }

        /// <summary>
        /// 清除图标状态1
        /// </summary>
        public System.Drawing.Image QingchuStatus1
        {
            // QingchuStatus1 is the image for an item that is neither hovered nor pressed; all
            // three images start null and DrawListItem draws them as stored.
            get { return m_QingchuStatus1; }
            set { m_QingchuStatus1 = value; }
        }

        /// <summary>
        /// 清除图标状态2
        /// </summary>
        public System.Drawing.Image QingchuStatus2
        {
            // QingchuStatus2 is drawn while the pointer is over an item's image (m_mouseOnItem);
            // it wins over the pressed image.
            get { return m_QingchuStatus2; }
            set { m_QingchuStatus2 = value; }
        }

        /// <summary>
        /// 清除图标状态3
        /// </summary>
        public System.Drawing.Image QingchuStatus3
        {
            // QingchuStatus3 is drawn for the item whose image was pressed (m_selectItem), as long
            // as that item is not also the hovered one.
            get { return m_QingchuStatus3; }
            set { m_QingchuStatus3 = value; }
        }
        #endregion 控制属性

        #region 绘制item
        /// <summary>
        /// 绘制列表子项
        /// </summary>
        /// <param name="g"></param>
        /// <param name="item"></param>
        /// <param name="rectItem"></param>
        /// <param name="sb"></param>
        /// <param name="istitle"></param>
        protected virtual void DrawListItem(Graphics g, SelectedItem item, Rectangle rectItem, SolidBrush sb, bool istitle)
        {
            // Title rows draw only the item's Name in a gray brush at TitleLeftMargin; other rows
            // get a white box, a border, ShowContent and the image.
            if (istitle)
            {
                float textHeight = g.MeasureString(item.Name, this.FontContent).Height;
                Color textcolor = System.Drawing.Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
                SolidBrush titleBrush = new SolidBrush(textcolor);
                // Vertical centering uses ItemHeight rather than rectItem.Height. For example,
                // with ItemHeight 28 and a measured height of 16, the text starts 6 pixels below
                // the row top.
                PointF textloc = new PointF(rectItem.Location.X + TitleLeftMargin, rectItem.Location.Y + (ItemHeight - textHeight) / 2);
                g.DrawString(item.Name, FontContent, titleBrush, textloc);
            }
            else
            {
                // The brush shared from OnPaint is recolored to white for the fill, so its color
                // on entry is not relied on.
                sb.Color = Color.White;
                g.FillRectangle(sb, rectItem);

                // A 1-pixel border in a gray of equal channels outlines the white box; the pen is
                // disposed right after use.
                Color penColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
                System.Drawing.Pen myPen = new System.Drawing.Pen(penColor, 1);
                g.DrawRectangle(myPen, rectItem);
                myPen.Dispose();

                float textHeight = g.MeasureString(item.Name, this.FontContent).Height;

                SolidBrush textbrush = new SolidBrush(Color.Black);
                // Text starts LeftMargin pixels in from the item's left edge; OnPaint passes the
                // same LeftMargin to GetSubString before this item is drawn.
                PointF textloc = new PointF(rectItem.Location.X + this.LeftMargin, rectItem.Location.Y + (ItemHeight - textHeight) / 2);
                g.DrawString(item.ShowContent, FontContent, textbrush, textloc);
                textbrush.Dispose();

                // The image rect is a qingchuwidth square flush with the item's right edge and
                // centered vertically: with ItemHeight 28 and qingchuwidth 24 it starts 2 pixels
                // below the row top. It is stored on the item in content coordinates because the
                // mouse handlers hit-test against it.
                item.ImageClickRect = new Rectangle(rectItem.X + rectItem.Width - qingchuwidth, rectItem.Location.Y + (ItemHeight - qingchuwidth) / 2, qingchuwidth, qingchuwidth);
                // Hover is checked before press, so an item that is both hovered and pressed shows
                // QingchuStatus2.
                if (item.Equals(m_mouseOnItem))
                {
                    g.DrawImage(m_QingchuStatus2, item.ImageClickRect);
                }
                else if (item.Equals(m_selectItem))
                {
                    g.DrawImage(m_QingchuStatus3, item.ImageClickRect);
                }
                else
                {
                    g.DrawImage(m_QingchuStatus1, item.ImageClickRect);
                    sb.Color = Color.Red;
                }
                // Bounds is stored here and again by OnPaint after this call, both from rectItem;
                // the mouse handlers test it before they test ImageClickRect.
                item.Bounds = new Rectangle(rectItem.Location, rectItem.Size);
            }
        }
        #endregion 绘制item

        #region 事件处理

        /// <summary>
        /// ClickEventHandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ClickEventHandler(object sender, _CustomChatPanel.ClickItemEventArgs e);

        /// <summary>
        /// 点击图标事件
        /// </summary>
        public event ClickEventHandler ClickImage;
        #endregion 事件处理

        #region 重载方法

        /// <summary>
        /// 根据成员handle清除子项
        /// </summary>
        /// <param name="memid">成员ID</param>
        public void RemoveItem(string memid)
        {
            // Removes only the first item whose Memid equals memid. The collection's RemoveAt
            // already repaints, so no Invalidate is needed here.
            if (items != null && items.Count > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].Memid == memid)
                    {
                        items.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 根据组合的成员集合清除子项
        /// </summary>
        /// <param name="id"></param>
        public void RemoveItem(List<string> id)
        {
            if (items != null && items.Count > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    // An item is removed only when every entry of its MmemberList is in id: the
                    // loop breaks on the first missing member, and reaching the last index means
                    // all were found. For id {a, b, c}, an item with members {a, b} is removed and
                    // one with {a, d} is kept. An item with an empty MmemberList never enters this
                    // loop and is kept.
                    for (int j = 0; j < items[i].MmemberList.Count; j++)
                    {
                        if (!id.Contains(items[i].MmemberList[j]))
                        {
                            break;
                        }
                        if (j == (items[i].MmemberList.Count - 1))
                        {
                            items.RemoveAt(i);
                            // Stepping i back re-examines the slot that RemoveAt just filled with
                            // the following item.
                            i--;                            
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 根据键值对集合移除子项
        /// </summary>
        /// <param name="listitem"></param>
        public void RemoveItem(Dictionary<string, bool> listitem)
        {
            // Only the keys are used; their bool values play no part.
            int removecount = 0;
            if (listitem != null)
            {
                // At most one item is removed for each key, the first with that Memid, because the
                // scan breaks on a match; a key with no matching item removes nothing.
                foreach (string id in listitem.Keys)
                {
                    if (items != null && items.Count > 0)
                    {
                        for (int i = 0; i < items.Count; i++)
                        {
                            if (items[i].Memid == id)
                            {
                                items.Remove(items[i]);
                                i--;
                                removecount++;
                                break;
                            }
                        }
                    }
                }               
            }
            // A final full repaint runs when anything was removed, on top of the repaint that
            // Remove already requests.
            if (removecount > 0)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// 获取选择子项ituser
        /// </summary>
        /// <param name="Combination"></param>
        public void GetAllItem(ref List<string> Combination)
        {
            // The caller's list is replaced, not appended to. It ends up holding each item's Memid
            // in display order, or is empty when there are no items.
            Combination = new List<string>();
            if (items != null && items.Count > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    Combination.Add(items[i].Memid);
                }
            }
        }

        /// <summary>
        /// 获取子项
        /// </summary>
        /// <param name="id"></param>
        /// <param name="memberlist"></param>
        public void GetCurrentSelect(string id, ref List<string> memberlist)
        {
            // Appends the members of the first item whose Memid equals id, without clearing
            // memberlist first. memberlist must already be a list, and nothing is added when no
            // item matches.
            if (items != null && items.Count > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].Memid == id)
                    {
                        for (int j = 0; j < items[i].MmemberList.Count; j++)
                        {
                            memberlist.Add(items[i].MmemberList[j]);
                        }
                        break;
                    }
                }
            }
        }
        #endregion 重载方法

        #region protected event
        /// <summary>
        /// 重绘OnPaint
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Shifting the drawing up by the scroll value lets the layout below work in content
            // coordinates from Y 0, so Bounds and ImageClickRect are stored in content coordinates
            // too.
            Graphics g = e.Graphics;
            g.TranslateTransform(0, -chatVScroll.Value);
            // With no items the whole layout block is skipped, so VirtualHeight keeps its previous
            // value and the scroll bar is not drawn.
            if (items != null && items.Count > 0)
            {
                Rectangle rectItem = new Rectangle(0, 0, this.Width, ItemHeight);
                SolidBrush sb = new SolidBrush(Color.Black);

                // Ten pixels plus one gap are held back on the right of the row width; for
                // example, Width 200 gives maxWidth 184.
                int maxWidth = this.Width - 10 - MiddleMargin;
                int restWidth = maxWidth;
                bool newRow = false;

                try
                {
                    #region 计算绘制A
                    if (items.Count > 0)
                    {
                        // The first item is measured against a whole free row. It is then placed
                        // at X MiddleMargin in the first row, using the ControlWidth read after
                        // that call.
                        items[0].GetSubString(g, maxWidth, LeftMargin, restWidth, qingchuwidth, ref newRow);
                        rectItem = new Rectangle(MiddleMargin, 0, items[0].ControlWidth, ItemHeight);
                    }
                    #endregion 计算绘制A

                    #region 绘制
                    for (int i = 0, count = items.Count; i < count; i++)
                    {
                        // rectItem was computed for this item at the end of the previous pass, or
                        // just above for the first item.
                        this.DrawListItem(g, items[i], rectItem, sb, false);
                        items[i].Bounds = new Rectangle(rectItem.Location, rectItem.Size);
                        rectItem.Height = ItemHeight;
                        // restWidth is the room left on this row after this item and one gap:
                        // maxWidth 184, X 6 and width 80 give 184 - 6 - 80 - 6 = 92. It is passed
                        // to GetSubString for the next item, which sets newRow.
                        restWidth = maxWidth - rectItem.Location.X - rectItem.Width - MiddleMargin;
                        if (i + 1 < items.Count)
                        {
                            items[i + 1].GetSubString(g, maxWidth, LeftMargin, restWidth, qingchuwidth, ref newRow);
                            // When GetSubString sets newRow, the next tag starts a new row at
                            // MiddleMargin. That row is ItemHeight + topmargin lower, e.g. Y 0
                            // becomes 34.
                            if (newRow)
                            {
                                rectItem.Location = new Point(MiddleMargin, rectItem.Location.Y + ItemHeight + topmargin);
                            }
                            else
                            {
                                // On the same row the next item starts one MiddleMargin after this
                                // one ends: X 6 and width 80 give X 92.
                                rectItem.Location = new Point(rectItem.Location.X + rectItem.Width + MiddleMargin, rectItem.Location.Y);
                            }
                            rectItem.Width = items[i + 1].ControlWidth;
                            rectItem.Height = ItemHeight;
                        }
                    }
                    #endregion 绘制
                    // The transform is reset so the scroll bar is drawn in control coordinates and
                    // stays fixed while the items scroll.
                    g.ResetTransform();

                    if (items != null && items.Count > 0)
                    {
                        // The last item's bottom is the full content height the scroll bar covers;
                        // a single row of height 28 gives 28.
                        chatVScroll.VirtualHeight = rectItem.Bottom;
                    }

                    #region 滚动条绘制
                    if (chatVScroll.ShouldBeDraw)
                        chatVScroll.ReDrawScroll(g);
                    #endregion 滚动条绘制
                }
                catch
                {
                }
                finally
                {
                    // The shared brush is disposed even when drawing throws; the empty catch ends
                    // this paint pass silently on any exception in layout or drawing.
                    sb.Dispose();
                }
            }
            // base.OnPaint raises the Paint event for subscribers, including when the list is
            // empty.
            base.OnPaint(e);
        }

        /// <summary>
        /// 清除鼠标移至的
        /// </summary>
        private void ClearItemMouseOn()
        {
            // Only the image strip of the old hover item is repainted: the right qingchuwidth
            // pixels over the item's full height, with the scroll value subtracted to turn content
            // Y into client Y. At scroll 40, an item at content Y 68 repaints from client Y 28.
            if (m_mouseOnItem != null)
            {
                Invalidate(new Rectangle(m_mouseOnItem.Bounds.X + m_mouseOnItem.Bounds.Width - qingchuwidth,
                    m_mouseOnItem.Bounds.Y - chatVScroll.Value, qingchuwidth, m_mouseOnItem.Bounds.Height));
                m_mouseOnItem = null;
            }
        }

        /// <summary>
        /// 清除子项选择
        /// </summary>
        private void ClearItemSelected()
        {
            // This repaints the same strip as ClearItemMouseOn, but for the pressed item.
            // Afterwards that item draws QingchuStatus1 again unless it is hovered.
            if (m_selectItem != null)
            {
                Invalidate(new Rectangle(m_selectItem.Bounds.X + m_selectItem.Bounds.Width - qingchuwidth,
                    m_selectItem.Bounds.Y - chatVScroll.Value, qingchuwidth, m_selectItem.Bounds.Height));
                m_selectItem = null;
            }
        }    
        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Focus is taken so that later wheel input is routed to this control.
            this.Focus();
            if (e.Button == MouseButtons.Left)
            {
                // The slider test uses e.Location in client coordinates, because the scroll bar is
                // drawn after the transform is reset. MouseDownY records where the drag began.
                if (chatVScroll.SliderBounds.Contains(e.Location))
                {
                    chatVScroll.IsMouseDown = true;
                    chatVScroll.MouseDownY = e.Y;
                    Invalidate();
                }
            }

            #region 清除图标action
            if (e.Button == MouseButtons.Left)
            {
                // Item hit-testing uses m_ptMousePos from the last OnMouseMove, which has already
                // been shifted into content coordinates, rather than e.Location.
                for (int i = 0, count = items.Count; i < count; i++)
                {
                    if (items[i].Bounds.Contains(m_ptMousePos))
                    {
                        if (items[i].ImageClickRect.Contains(m_ptMousePos))
                        {
                            // Pressing an image marks that item as pressed and drops hover without
                            // its own repaint; when the hovered item is this one, the repaint
                            // below covers it. Returning skips base.OnMouseDown, so no MouseDown
                            // event is raised for a press on an image.
                            m_mouseOnItem = null;
                            m_selectItem = items[i];
                            Invalidate(new Rectangle(m_selectItem.Bounds.X + m_selectItem.Bounds.Width - qingchuwidth,
                            m_selectItem.Bounds.Y - chatVScroll.Value, qingchuwidth, m_selectItem.Bounds.Height));
                            return;
                        }
                    }
                }
            }
            #endregion 清除图标action
            base.OnMouseDown(e);
        }

        /// <summary>
        /// 鼠标按键up
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            bool isremove = false;
            if (e.Button == MouseButtons.Left)
            {
                // Releasing the left button always ends a slider drag, wherever the pointer is.
                chatVScroll.IsMouseDown = false;
                for (int i = 0, count = items.Count; i < count; i++)
                {
                    if (items[i].Bounds.Contains(m_ptMousePos))
                    {
                        if (items[i].ImageClickRect.Contains(m_ptMousePos))
                        {
                            // The event arguments are built from the item before RemoveAt, since
                            // index i no longer refers to it afterwards. The member list passed is
                            // the item's own list object.
                            List<string> memberlist = items[i].MmemberList;
                            ClickItemEventArgs eventArg = new ClickItemEventArgs(items[i].Name, items[i].Memid, memberlist);
                            items.RemoveAt(i);
                            // The item is removed whether or not ClickImage has a handler. Type is
                            // set to ClickType.QingChu only on arguments that are actually raised.
                            if (ClickImage != null)
                            {
                                eventArg.Type = ClickType.QingChu;
                                ClickImage(this, eventArg);
                            }
                            isremove = true;
                            break;
                        }
                    }
                }
            }
            if (isremove)
            {
                // A full repaint is needed because every item after the removed one moves and may
                // rewrap.
                Invalidate();
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// OnMouseMove
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {            
            // The position is first stored in client coordinates. It is converted to content
            // coordinates further down only when the pointer is not over the scroll bar, so
            // OnClick can compare it with the scroll bar's bounds.
            m_ptMousePos = e.Location;

            if (chatVScroll.IsMouseDown)
            {
                // While the slider is dragged, item hover is not updated and base.OnMouseMove is
                // not called.
                chatVScroll.MoveSliderFromLocation(e.Y);
            }
            else
            {
                #region 处理滚动条
                if (chatVScroll.ShouldBeDraw)
                {
                    if (chatVScroll.Bounds.Contains(m_ptMousePos))
                    {
                        // Entering the scroll bar drops any item hover and returns early. This
                        // leaves m_ptMousePos in client coordinates and skips the MouseMove event.
                        ClearItemMouseOn();
                        if (chatVScroll.SliderBounds.Contains(m_ptMousePos))
                            chatVScroll.IsMouseOnSlider = true;
                        return;
                    }
                    else
                    {
                        // Outside the scroll bar, its hover states are cleared before item
                        // hit-testing.
                        chatVScroll.ClearAllMouseOn();
                    }
                }
                #endregion 处理滚动条
                #region 其他
                // Adding the scroll value maps client Y to content Y: at scroll 40, client Y 30
                // becomes 70, which matches the Bounds stored by OnPaint.
                m_ptMousePos.Y = m_ptMousePos.Y + chatVScroll.Value;
                for (int i = 0, count = items.Count; i < count; i++)
                {
                    if (items[i].Bounds.Contains(m_ptMousePos))
                    {
                        if (items[i].ImageClickRect.Contains(m_ptMousePos))
                        {
                            // Staying on the same image only sets the cursor, so moving within it
                            // repaints nothing.
                            if (items[i].Equals(m_mouseOnItem))
                            {
                                this.Cursor = Cursors.Hand;
                                return;
                            }
                            else
                            {
                                // Moving to another item's image repaints the old hover strip
                                // first, then the new one.
                                ClearItemMouseOn();
                                this.Cursor = Cursors.Hand;
                                m_mouseOnItem = items[i];

                                Invalidate(new Rectangle(m_mouseOnItem.Bounds.X + m_mouseOnItem.Bounds.Width - qingchuwidth,
                                    m_mouseOnItem.Bounds.Y - chatVScroll.Value, qingchuwidth, m_mouseOnItem.Bounds.Height));
                                return;
                            }
                        }
                    }                    
                }
                #endregion 其他
                // Away from every image the cursor reverts and both hover and pressed states are
                // cleared, so a pressed image returns to QingchuStatus1 once the pointer leaves
                // it. Only this path raises the MouseMove event.
                this.Cursor = Cursors.Arrow;
                ClearItemMouseOn();
                ClearItemSelected();
                base.OnMouseMove(e);
            }
        }

        /// <summary>
        /// 点击
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // Clicks while the slider is held down are ignored, so a drag does not also trigger a
            // jump.
            if (chatVScroll.IsMouseDown)
                return;

            if (chatVScroll.ShouldBeDraw)
            {
                // m_ptMousePos is in client coordinates here, because OnMouseMove returns before
                // converting it whenever the pointer is over the scroll bar. A click on the scroll
                // bar moves the slider to that Y and skips base.OnClick.
                if (chatVScroll.Bounds.Contains(m_ptMousePos))
                {
                    chatVScroll.MoveSliderToLocation(m_ptMousePos.Y);
                    return;
                }
            }
            base.OnClick(e);
        }

        /// <summary>
        /// 滚动
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            try
            {
                // Each wheel notch moves by an eighth of the content height, and only the sign of
                // Delta is used: VirtualHeight 400 gives a step of 50. Any exception is swallowed
                // and the base handler still runs.
                int step = chatVScroll.VirtualHeight / 8;
                if (e.Delta > 0)
                    chatVScroll.Value -= step;
                if (e.Delta < 0)
                    chatVScroll.Value += step;

                Invalidate();
            }
            catch
            { }
            base.OnMouseWheel(e);
        }
        #endregion protected event


        //子元素，子元素项目  Item
        #region private memory
        /// <summary>
        /// 标题高度，即列属性高度
        /// </summary>
        private int TitleHeight = 32;
        /// <summary>
        /// 子项集合
        /// </summary>
        private SelectItemCollection items;
        /// <summary>
        /// 行高
        /// </summary>
        private int ItemHeight = 28;
        /// <summary>
        /// 鼠标移至的子项
        /// </summary>
        private SelectedItem m_mouseOnItem;

        /// <summary>
        /// m_selectItem is the item whose image was last pressed; it is cleared when the pointer
        /// moves off every image.
        /// </summary>
        private SelectedItem m_selectItem;
        /// <summary>
        /// m_ptMousePos is the last pointer position, in content coordinates except while the
        /// pointer is over the scroll bar.
        /// </summary>
        private System.Drawing.Point m_ptMousePos;
        private System.Drawing.Image m_QingchuStatus1 = null;//清除正常状态图标

        private System.Drawing.Image m_QingchuStatus2 = null;//清除鼠标移至状态图标

        private System.Drawing.Image m_QingchuStatus3 = null;//清除鼠标点击状态图标

        /// <summary>
        /// 子项左边缩进值
        /// </summary>
        private int LeftMargin = 9;
        /// <summary>
        /// 子项之间的间隔
        /// </summary>
        private int MiddleMargin = 6;
        /// <summary>
        /// 行与行之间的间隔
        /// </summary>
        private int topmargin = 6;
        /// <summary>
        /// 滚动条
        /// </summary>
        private ChatListVScroll chatVScroll;
        /// <summary>
        /// 字体内容
        /// </summary>
        private System.Drawing.Font FontContent = new System.Drawing.Font("微软雅黑", (float)(12), System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
        /// <summary>
        /// 标题子项左边缩进值
        /// </summary>
        private int TitleLeftMargin = 13;
        /// <summary>
        /// 清除图标宽度
        /// </summary>
        private int qingchuwidth = 24;
        #endregion private memory

        #region 子项集合
        /// <summary>
        /// 子项集合
        /// </summary>
        public class SelectItemCollection : IList, ICollection, IEnumerable
        {
            /// <summary>
            /// 子项数量
            /// </summary>
            private int count;
            /// <summary>
            /// 子项数组
            /// </summary>
            private SelectedItem[] m_arrItem;
            /// <summary>
            /// 所属控件
            /// </summary>
            private SelectedListBox owner;

            /// <summary>
            /// 子项数量
            /// </summary>
            public int Count
            {
                // Count is the number of used slots; m_arrItem may be longer, and only the first
                // Count slots hold items.
                get { return count; }
            }

            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="owner">所属控件</param>
            public SelectItemCollection(SelectedListBox owner)
            {
                // The owner is invalidated on each change and assigned to each added or inserted
                // item's OwnerChatListBox.
                this.owner = owner;
            }

            /// <summary>
            /// 确保数组空间足够
            /// </summary>
            /// <param name="elements"></param>
            private void EnsureSpace(int elements)
            {
                // The first allocation holds at least 4 slots. Later growth takes the larger of
                // the needed size and double the current length: a full array of 4 gaining 1 grows
                // to 8, and 3 of 8 used gaining 10 grows to 16.
                if (m_arrItem == null)
                    m_arrItem = new SelectedItem[Math.Max(elements, 4)];
                else if (count + elements > m_arrItem.Length)
                {
                    SelectedItem[] arrTemp = new SelectedItem[Math.Max(count + elements, m_arrItem.Length * 2)];
                    m_arrItem.CopyTo(arrTemp, 0);
                    m_arrItem = arrTemp;
                }
            }

            /// <summary>
            /// 获取子项索引
            /// </summary>
            /// <param name="item"></param>
            /// <returns></returns>
            public int IndexOf(SelectedItem item)
            {
                if (m_arrItem == null)
                    return -1;
                // The search covers only the used slots and compares with Equals, so an equal item
                // counts as present even if it is a different object.
                return Array.IndexOf<SelectedItem>(m_arrItem, item, 0, count);
            }

            /// <summary>
            /// 添加子项
            /// </summary>
            /// <param name="item"></param>
            public void Add(SelectedItem item)
            {
                // Space is reserved before the duplicate test, so adding an item already present
                // may still grow the array, but it adds nothing and does not repaint.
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
            /// 添加多个子项
            /// </summary>
            /// <param name="items"></param>
            public void AddRange(SelectedItem[] items)
            {
                if (items == null)
                    throw new ArgumentNullException("Items cannot be null");
                // Space for the whole batch is reserved once, up front. A null element throws
                // after the earlier elements have been added, and the finally repaints whatever
                // was added; duplicates, including repeats within the batch, are skipped.
                EnsureSpace(items.Length);
                try
                {
                    foreach (SelectedItem item in items)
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

            /// <summary>
            /// 移除子项
            /// </summary>
            /// <param name="item"></param>
            public void Remove(SelectedItem item)
            {
                int index = IndexOf(item);
                if (-1 != index)
                    RemoveAt(index);
            }

            /// <summary>
            /// 根据索引移除子项
            /// </summary>
            /// <param name="index"></param>
            public void RemoveAt(int index)
            {
                // Later items move down one slot. An index outside 0 to Count - 1 throws.
                if (index < 0 || index >= count)
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                count--;
                for (int i = index, len = count; i < len; i++)
                    m_arrItem[i] = m_arrItem[i + 1];
                owner.Invalidate();
            }

            /// <summary>
            /// 清空子项
            /// </summary>
            public void Clear()
            {
                // Dropping the array means the next Add allocates a fresh one with 4 slots.
                count = 0;
                m_arrItem = null;
                owner.Invalidate();
            }

            /// <summary>
            /// 插入子项
            /// </summary>
            /// <param name="index"></param>
            /// <param name="item"></param>
            public void Insert(int index, SelectedItem item)
            {
                // index must be below Count, so Insert cannot append and always throws on an empty
                // collection; Add is the way to add at the end. Unlike Add, Insert makes no
                // duplicate check.
                if (index < 0 || index >= count)
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                if (item == null)
                    throw new ArgumentNullException("Item cannot be null");
                EnsureSpace(1);
                // Items are shifted up starting from the end, so none is overwritten before it
                // moves.
                for (int i = count; i > index; i--)
                    m_arrItem[i] = m_arrItem[i - 1];
                item.OwnerChatListBox = owner;
                m_arrItem[index] = item;
                count++;
                owner.Invalidate();
            }

            /// <summary>
            /// 是否包含子项
            /// </summary>
            /// <param name="item"></param>
            /// <returns></returns>
            public bool Contains(SelectedItem item)
            {
                return IndexOf(item) != -1;
            }

            /// <summary>
            /// 复制到数组
            /// </summary>
            /// <param name="array"></param>
            /// <param name="index"></param>
            public void CopyTo(Array array, int index)
            {
                if (array == null)
                    throw new ArgumentNullException("array cannot be null");
                // Only the used slots are copied; nothing is copied when no array was ever
                // allocated or after Clear.
                if (m_arrItem != null) Array.Copy(m_arrItem, 0, array, index, count);
            }

            /// <summary>
            /// 索引器
            /// </summary>
            /// <param name="index"></param>
            /// <returns></returns>
            public SelectedItem this[int index]
            {
                get
                {
                    if (index < 0 || index >= count)
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    return m_arrItem[index];
                }
                set
                {
                    // The setter replaces the slot without setting OwnerChatListBox and without
                    // repainting, unlike Add and Insert.
                    if (index < 0 || index >= count)
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    m_arrItem[index] = value;
                }
            }

            int IList.Add(object value)
            {
                if (!(value is SelectedItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                this.Add((SelectedItem)value);
                // For an item that was already present, the index returned is its existing
                // position.
                return this.IndexOf((SelectedItem)value);
            }

            void IList.Clear()
            {
                this.Clear();
            }

            bool IList.Contains(object value)
            {
                if (!(value is SelectedItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                return this.Contains((SelectedItem)value);
            }

            int IList.IndexOf(object value)
            {
                if (!(value is SelectedItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                return this.IndexOf((SelectedItem)value);
            }

            void IList.Insert(int index, object value)
            {
                if (!(value is SelectedItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                this.Insert(index, (SelectedItem)value);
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
                if (!(value is SelectedItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                this.Remove((SelectedItem)value);
            }

            void IList.RemoveAt(int index)
            {
                this.RemoveAt(index);
            }

            object IList.this[int index]
            {
                get { return this[index]; }
                set
                {
                    if (!(value is SelectedItem))
                        throw new ArgumentException("Value cannot convert to ListItem");
                    this[index] = (SelectedItem)value;
                }
            }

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

            IEnumerator IEnumerable.GetEnumerator()
            {
                // Slots are yielded by index as they stand when each one is reached; changes made
                // during enumeration are not checked for.
                for (int i = 0; i < count; i++)
                    yield return m_arrItem[i];
            }
        }
        #endregion 子项集合
    }
}
