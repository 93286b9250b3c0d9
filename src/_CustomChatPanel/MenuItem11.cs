/*
 * Top-level menu entry of MenuClassify, with a read-only title, its list of second-level entries,
 * a layout rectangle and a reference back to the owning control.
 */
using System.Collections.Generic;
using System.Drawing;

namespace _ChatPanel.MenuClassify
{
    /// <summary>
    /// MenuClassify 的一级菜单（页签）
    /// </summary>
    public class MenuItem11
    {
        private string menuTitle;
        /// <summary>
        /// The list is created with the item, and SubItems returns this same list, so it is never
        /// null and callers add sub-entries to it directly.
        /// </summary>
        private List<MenuSubItem11> subItems = new List<MenuSubItem11>();
        private Rectangle bounds;
        private _CustomChatPanel.MenuClassify ownerChatListBox;

        public MenuItem11(string title)
        {
            menuTitle = title;
        }

        public string MenuTitle
        {
            get { return menuTitle; }
        }

        /// <summary>
        /// 该页签的二级菜单
        /// </summary>
        public List<MenuSubItem11> SubItems
        {
            get { return subItems; }
        }

        [System.ComponentModel.Browsable(false)]
        public Rectangle Bounds
        {
            get { return bounds; }
            // Bounds and the owner here have public setters, so any code may lay out or reassign
            // this entry.
            set { bounds = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public _CustomChatPanel.MenuClassify OwnerChatListBox
        {
            get { return ownerChatListBox; }
            set { ownerChatListBox = value; }
        }
    }
}
