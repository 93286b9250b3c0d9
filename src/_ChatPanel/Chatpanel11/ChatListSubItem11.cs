/*
 * Child entry of a ChatListItem11 that holds only a layout rectangle and a reference to its owning
 * item. Both can be set only from inside the assembly and are hidden from the designer's property
 * grid.
 */
using System;
using System.Drawing;

namespace _ChatPanel.Chatpanel11 {
    /// <summary>
    /// ChatListItem11 的子项
    /// </summary>
    public class ChatListSubItem11 : IComparable {
        Rectangle bounds;
        ChatListItem11 ownerListItem;

        [System.ComponentModel.Browsable( false )]
        public Rectangle Bounds {
            get {
                return bounds;
            }
            internal set {
                bounds = value;
            }
        }

        [System.ComponentModel.Browsable( false )]
        public ChatListItem11 OwnerListItem {
            get {
                return ownerListItem;
            }
            internal set {
                ownerListItem = value;
            }
        }

        /// <summary>
        /// Every ChatListSubItem11 compares equal to any other, so sorting gives them no defined
        /// order. Any other object type throws NotImplementedException.
        /// </summary>
        int IComparable.CompareTo( object obj ) {
            if ( !( obj is ChatListSubItem11 ) )
                throw new NotImplementedException( "obj is not ChatListSubItem11" );
            return 0;
        }
    }
}
