/*
 * Completes a sub-entry press: releasing over a sub-entry of the selected tab raises ClickMenu
 * with MenuType.Second, naming the selected tab and the sub-entry the preceding press chose, and
 * keeps that selection drawn. Releasing over a tab changes nothing; releasing elsewhere drops the
 * sub-entry selection.
 */
using System.Windows.Forms;
using MenuItem11 = _ChatPanel.MenuClassify.MenuItem11;

namespace _CustomChatPanel
{
    partial class MenuClassify
    {
        protected override void OnMouseUp(MouseEventArgs e)
        {
            foreach (MenuItem11 i in this.Items)
            {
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
                            if (ClickMenu != null)
                            {
                                // selectSubItem is set only by OnMouseDown, so without a preceding
                                // press on a sub-entry no event is raised.
                                if (selectSubItem != null)
                                {
                                    ClickMenu.Invoke(this, new MenuClickArgs(MenuType.Second, this.selectItem.MenuTitle, this.selectSubItem.SubItemTitle));
                                }
                            }
                            return;


                        }
                    }
                }
            }

            // Only reached when the release is over no tab and no sub-entry; base.OnMouseUp runs
            // only on this path.
            ClearSubItemSelected();

            base.OnMouseUp(e);
        }
    }
}
