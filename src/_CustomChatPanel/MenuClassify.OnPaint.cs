/*
 * Paints the tab strip and the selected tab's grid of sub-entries, and tracks which tab or
 * sub-entry the pointer is over. Painting writes each entry's Bounds, and the click, press,
 * release and move handlers hit-test against those rectangles. OnMouseMove stores the pointer
 * position the other handlers reuse. Hover and selection live in four fields; the Clear helpers
 * invalidate an entry's last bounds before dropping it, so the next paint redraws that area in
 * normal colors.
 */
using System.Drawing;
using System.Windows.Forms;
using MenuItem11 = _ChatPanel.MenuClassify.MenuItem11;
using MenuSubItem11 = _ChatPanel.MenuClassify.MenuSubItem11;

namespace _CustomChatPanel
{
    partial class MenuClassify
    {
        /// <summary>
        /// Hover state read by DrawListItem and DrawSubItem; after any OnMouseMove at most one of
        /// these two is set.
        /// </summary>
        private MenuItem11 m_mouseOnItem;
        private MenuSubItem11 m_mouseOnSubItem;
    }
    partial class MenuClassify
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (this.items != null && items.Count > 0)
            {
                //菜单的高度是40  ，40-17-7 一级菜单的宽度。

                int firstitemwidth = this.Width / 5;  //因为一个是固定5个界面位置。
                // Tabs split the width into fifths and sub-entry columns into quarters, with the
                // last tab and the fourth column taking the remainder. Example: Width 410 gives
                // tabs 82 wide and columns 102 wide, the fourth column 410 - 306 = 104.
                int seconditemwidth = this.Width / 4;
                // Normally the tab strip sits at y 68, under room for two 34-pixel sub-entry rows
                // that start at y 0.
                Rectangle rectItem = new Rectangle(0, 68, firstitemwidth, FirstMenuHeight);
                Rectangle rectSubItem = new Rectangle(0, 0, seconditemwidth, SecondMenuHeight);
                // Below 108 pixels (68 plus the 40-pixel strip) the strip moves to the top and the
                // sub-entry rectangle collapses to zero.
                if (this.Height < 108)
                {
                    rectItem = new Rectangle(0, 0, firstitemwidth, FirstMenuHeight);
                    rectSubItem = new Rectangle(0, 0, 0, 0);
                }
                SolidBrush sb = new SolidBrush(MenuFirstBackColor1);
                // The first tab becomes selected on the first paint that has tabs, so its
                // sub-entries show without a click.
                if (selectItem == null)
                {
                    selectItem = items[0];
                }
                try
                {
                    // A band in the normal tab color spans the full width behind the tabs, so
                    // space right of the last tab matches the strip.
                    if (this.Height < 108)
                    {
                        g.FillRectangle(sb, new Rectangle(0, 0, this.Width, FirstMenuHeight));

                    }
                    else
                    {
                        g.FillRectangle(sb, new Rectangle(0, 68, this.Width, FirstMenuHeight));
                    }
                    for (int i = 0, Len = items.Count; i < Len; i++)
                    {
                        //原始的一级菜单还是需要的
                        DrawListItem(g, items[i], rectItem, sb);

                        if (items[i].Equals(selectItem))
                        {
                            rectSubItem.Y = 0;

                            //将一级菜单的栏目的距离的菜单就是为了可以走动
                            for (int j = 0, Len2 = items[i].SubItems.Count; j < Len2; j++)
                            {
                                // Restores the row height; compact mode keeps it at zero, so no
                                // sub-entry is drawn or hit over the tab strip.
                                rectSubItem.Height = this.Height < 108 ? 0 : SecondMenuHeight;
                                //二级菜单的显示位置
                                DrawSubItem(g, items[i].SubItems[j], ref rectSubItem, sb);
                                Rectangle rectSubx = items[i].SubItems[j].Bounds;
                                // Places sub-entries four per row: after columns 0 and 1 the cell
                                // moves one column right; after column 2 it moves right and takes
                                // the remaining width; after column 3 it drops one row and returns
                                // to x 0. Example with Width 410: entries 0 to 3 land at x 0, 102,
                                // 204 and 306 on y 0, and entry 4 at x 0, y 34.
                                if (j % 4 == 2)
                                {
                                    rectSubItem.Width = Width - 3 * seconditemwidth;  //因为是一块
                                    rectSubItem.X = rectSubItem.X + seconditemwidth;
                                }
                                else if (j % 4 == 3)
                                {
                                    if (j > 0)
                                    {
                                        rectSubItem.Y = rectSubItem.Bottom;
                                        rectSubItem.X = 0;
                                        rectSubItem.Width = seconditemwidth;
                                    }
                                    else
                                    {
                                        rectSubItem.X = rectSubItem.X + seconditemwidth;
                                        rectSubItem.Width = seconditemwidth;
                                    }
                                }
                                else
                                {
                                    rectSubItem.X = rectSubItem.X + seconditemwidth;
                                    rectSubItem.Width = seconditemwidth;
                                }

                            }
                        }


                        // Stores the same rectangle DrawListItem stored, before rectItem moves on
                        // to the next tab.
                        items[i].Bounds = new Rectangle(rectItem.Location, rectItem.Size);
                        rectItem.Width = firstitemwidth;
                        rectItem.X = rectItem.X + firstitemwidth;
                        // After the fourth tab (i == 3), the fifth rectangle gets the remainder
                        // Width - 4 * firstitemwidth; Width 403 gives 80 per tab and 83 there.
                        if (i == 3)
                        {
                            rectItem.Width = Width - 4 * firstitemwidth;
                        }
                    }
                }
                catch
                {

                }
                finally
                {
                    // Disposed in finally because DrawListItem recolors this one brush for every
                    // tab.
                    sb.Dispose();
                }
            }
            base.OnPaint(e);
        }
    }

    partial class MenuClassify
    {
        //清除移动状态
        private void ClearItemMouseOn()
        {
            // Invalidates the last painted bounds before dropping the reference, so only that area
            // repaints in normal colors; the other three helpers follow the same pattern.
            if (m_mouseOnItem != null)
            {
                this.Invalidate(new Rectangle(m_mouseOnItem.Bounds.X, m_mouseOnItem.Bounds.Y,
                    m_mouseOnItem.Bounds.Width, m_mouseOnItem.Bounds.Height));
                m_mouseOnItem = null;
            }
        }
        private void ClearSubItemMouseOn()
        {
            if (m_mouseOnSubItem != null)
            {
                this.Invalidate(new Rectangle(m_mouseOnSubItem.Bounds.X, m_mouseOnSubItem.Bounds.Y,
                    m_mouseOnSubItem.Bounds.Width, m_mouseOnSubItem.Bounds.Height));
                m_mouseOnSubItem = null;
            }
        }
        /// <summary>
        /// Once this runs, the next paint selects the first tab again.
        /// </summary>
        private void ClearItemSelected()
        {
            if (selectItem != null)
            {
                this.Invalidate(new Rectangle(selectItem.Bounds.X, selectItem.Bounds.Y,
                    selectItem.Bounds.Width, selectItem.Bounds.Height));
                selectItem = null;
            }
        }
        private void ClearSubItemSelected()
        {
            if (selectSubItem != null)
            {
                this.Invalidate(new Rectangle(selectSubItem.Bounds.X, selectSubItem.Bounds.Y,
                    selectSubItem.Bounds.Width, selectSubItem.Bounds.Height));
                selectSubItem = null;
            }
        }
    }

    /// <summary>
    /// OnMouseMove
    /// </summary>
    partial class MenuClassify
    {
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Stored for OnClick, OnMouseDown and OnMouseUp, which hit-test against this point.
            m_ptMousePos = e.Location;
            if (items != null)
            {
                for (int i = 0, Len = items.Count; i < Len; i++)
                {
                    // The first tab whose bounds hold the pointer wins; hovering a tab clears any
                    // sub-entry hover, so only one entry is highlighted.
                    if (items[i].Bounds.Contains(m_ptMousePos))
                    {
                        ClearSubItemMouseOn();

                        // Moving inside the tab that is already hovered returns before any
                        // invalidation, so small moves cause no repaint.
                        if (items[i].Equals(m_mouseOnItem))
                        {
                            return;
                        }

                        ClearItemMouseOn();
                        m_mouseOnItem = items[i];
                        this.Invalidate(new Rectangle(m_mouseOnItem.Bounds.X, m_mouseOnItem.Bounds.Y,
                            m_mouseOnItem.Bounds.Width, m_mouseOnItem.Bounds.Height));

                        return;
                    }
                    else if (items[i].Equals(selectItem))
                    {
                        // Only the selected tab's sub-entries are drawn, so only they are
                        // hit-tested.
                        for (int j = 0, Len2 = items[i].SubItems.Count; j < Len2; j++)
                        {
                            if (items[i].SubItems[j].Bounds.Contains(m_ptMousePos))
                            {
                                ClearItemMouseOn();

                                if (items[i].SubItems[j].Equals(m_mouseOnSubItem))
                                {
                                    return;
                                }

                                ClearSubItemMouseOn();
                                m_mouseOnSubItem = items[i].SubItems[j];
                                this.Invalidate(new Rectangle(m_mouseOnSubItem.Bounds.X, m_mouseOnSubItem.Bounds.Y,
                                    m_mouseOnSubItem.Bounds.Width, m_mouseOnSubItem.Bounds.Height));

                                return;
                            }
                        }
                    }
                }
            }

            // Nothing is under the pointer, so both hovers are cleared; base.OnMouseMove, and with
            // it the MouseMove event, runs only on this path.
            ClearItemMouseOn();
            ClearSubItemMouseOn();

            base.OnMouseMove(e);
        }
    }
}
