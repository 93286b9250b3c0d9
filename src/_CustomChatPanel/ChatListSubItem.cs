/*
 * Child entry of a ChatListItem that holds only a layout rectangle and a reference to its owning
 * item. Both have internal setters and are hidden from the property grid.
 */
using System;
using System.Drawing;

namespace _CustomChatPanel
{
    /// <summary>
    /// ChatListItem 的子项
    /// </summary>
    public class ChatListSubItem : IComparable
    {
        private Rectangle bounds;
        private ChatListItem ownerListItem;

        [System.ComponentModel.Browsable(false)]
        public Rectangle Bounds
        {
            get { return bounds; }
            internal set { bounds = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public ChatListItem OwnerListItem
        {
            get { return ownerListItem; }
            internal set { ownerListItem = value; }
        }

        /// <summary>
        /// All ChatListSubItem instances compare equal, and a comparison with any other type throws
        /// NotImplementedException.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (!(obj is ChatListSubItem))
                throw new System.NotImplementedException("obj is not ChatListSubItem");
            return 0;
        }
    }
}
