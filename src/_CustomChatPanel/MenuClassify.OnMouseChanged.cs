/*
 * Ends hover and handles a button press. Leaving the control clears both hover entries and
 * repaints their areas. A press on a sub-entry of the selected tab clears the sub-entry hover and
 * makes that sub-entry selected, repainting the old and new cells, for OnMouseUp to report later.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MenuItem11 = _ChatPanel.MenuClassify.MenuItem11;

namespace _CustomChatPanel
{
    partial class MenuClassify
    {
        protected override void OnMouseLeave(EventArgs e)
        {
            ClearItemMouseOn();
            ClearSubItemMouseOn();

            base.OnMouseLeave(e);
        }
    }

    partial class MenuClassify
    {
        protected override void OnMouseDown(MouseEventArgs e)
        {
            foreach (MenuItem11 i in this.Items)
            {
                // A press on any tab returns at once, skipping base.OnMouseDown; tab selection
                // itself happens in OnClick.
                if (i.Bounds.Contains(m_ptMousePos))
                {
                    return;
                }
                else if (i.Equals(selectItem))
                {
                    for (int j = 0, Len2 = i.SubItems.Count; j < Len2; j++)
                    {
                        if (i.SubItems[j].Bounds.Contains(m_ptMousePos))
                        {
                            ClearSubItemMouseOn();

                            // Pressing the sub-entry that is already selected leaves the selection
                            // and the painting as they are.
                            if (!i.SubItems[j].Equals(selectSubItem))
                            {
                                ClearSubItemSelected();
                                selectSubItem = i.SubItems[j];
                                this.Invalidate(new Rectangle(selectSubItem.Bounds.X, selectSubItem.Bounds.Y,
                                    selectSubItem.Bounds.Width, selectSubItem.Bounds.Height));
                            }
                        }
                    }
                }
            }
            base.OnMouseDown(e);
        }
    }
}
