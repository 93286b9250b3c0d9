/*
 * Carries two chat list sub-items as read-only values, the one under the mouse and the selected
 * one, both fixed when the object is constructed.
 */
namespace _CustomChatPanel
{
    //鼠标选择子项(单击，二击)
    public class ChatListEventArgs
    {
        private ChatListSubItem mouseOnSubItem;
        private ChatListSubItem selectSubItem;
        public ChatListSubItem MouseOnSubItem
        {
            get { return mouseOnSubItem; }
        }
        public ChatListSubItem SelectSubItem
        {
            get { return selectSubItem; }
        }

        /// <summary>
        /// Stores both arguments exactly as given; nothing checks for null, so either property may
        /// return null.
        /// </summary>
        public ChatListEventArgs(ChatListSubItem mouseonsubitem, ChatListSubItem selectsubitem)
        {
            mouseOnSubItem = mouseonsubitem;
            selectSubItem = selectsubitem;
        }
    }
}
