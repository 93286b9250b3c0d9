/*
 * Turns a click on a tab into a tab selection and a ClickMenu event with MenuType.First,
 * hit-testing the position OnMouseMove last stored.
 */
using System;
using System.Windows.Forms;
using MenuItem11 = _ChatPanel.MenuClassify.MenuItem11;

namespace _CustomChatPanel
{
    partial class MenuClassify
    {
        public delegate void ClickEmptytHandler(object sender, MenuClickArgs args);
        /// <summary>
        /// Carries what was clicked; for MenuType.First SecondMenuName is empty, for
        /// MenuType.Second OnMouseUp fills both titles.
        /// </summary>
        public class MenuClickArgs
        {
            public MenuType type = MenuType.First;
            public string FirstMenuName = "";
            public string SecondMenuName = "";
            public MenuClickArgs(MenuType type1, String FirstMenuName11, string SecondMenuName1)
            {
                type = type1;
                FirstMenuName = FirstMenuName11;
                SecondMenuName = SecondMenuName1;
            }
        }
        public event ClickEmptytHandler ClickMenu;
        protected override void OnClick(EventArgs e)
        {

            foreach (MenuItem11 i in this.Items)
            {
                if (i.Bounds.Contains(m_ptMousePos))
                {
                    // Clicking the tab that is already selected still raises the event, but
                    // returns early, so there is no repaint and base.OnClick (and with it the
                    // Click event) is skipped.
                    if (i.Equals(selectItem))
                    {
                        if (ClickMenu != null)
                        {
                            ClickMenu.Invoke(this, new MenuClickArgs(MenuType.First, i.MenuTitle,""));
                        }
                        return;
                    }
                    else
                    {
                        // The selection changes before the event fires, so a handler calling
                        // GetMenuFirstName or AddSubitem for this title already sees the new tab
                        // as selected.
                        this.selectItem = i;
                        if (ClickMenu != null)
                        {
                            ClickMenu.Invoke(this, new MenuClickArgs(MenuType.First, i.MenuTitle,""));
                        }
                        this.Invalidate();
                    }
                    break;
                }
            }
            base.OnClick(e);
        }
    }
}
