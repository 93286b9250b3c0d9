/*
 * Second-level menu entry of MenuClassify: a title fixed at construction and a layout rectangle
 * that any code may set.
 */
using System.Drawing;

namespace _ChatPanel.MenuClassify
{
    /// <summary>
    /// MenuClassify 的二级菜单
    /// </summary>
    public class MenuSubItem11
    {
        private string subItemTitle;
        private Rectangle bounds;

        public MenuSubItem11(string title)
        {
            subItemTitle = title;
        }

        public string SubItemTitle
        {
            get { return subItemTitle; }
        }

        [System.ComponentModel.Browsable(false)]
        public Rectangle Bounds
        {
            get { return bounds; }
            set { bounds = value; }
        }
    }
}
