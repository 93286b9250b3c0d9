/*
 * Holds the data for one entry in a chat list: an ID, a display name and a head image, plus the
 * rectangles of the entry and its head image. Changing the name or the image asks the owning list
 * box to repaint only this entry's Bounds, which it reaches through the parent item. Bounds,
 * HeadRect and the owner have internal setters, so only code in this assembly can set them, and
 * Bounds stays an empty rectangle until it does.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Drawing;


namespace _CustomChatPanel
{
    #region 通用函数
    /// <summary>
    /// ChatListPhoneSubItem 微聊列表子项内容类
    /// </summary>
    public class ChatListPhoneSubItem : IComparable
    {

        #region 变量定义
        /// <summary>
        /// Stays "0" unless the three-argument constructor or the ID setter replaces it; the
        /// default constructor leaves it as is.
        /// </summary>
        private string id = "0";
        private string displayName;
        private System.Drawing.Image headImage;
        private System.Drawing.Rectangle bounds;
        private System.Drawing.Rectangle headRect;

        /// <summary>
        /// 列表高度
        /// </summary>
        public int ListHeight = 72;
        /// <summary>
        /// 头像高度
        /// </summary>
        public int HeadImageHeight = 38;

        /// <summary>
        /// 头像左边距
        /// </summary>
        public int LeftMargin = 15;
        /// <summary>
        /// 内容左边距
        /// </summary>
        public int ContentLeftMargin = 13;
        /// <summary>
        /// 右边距
        /// </summary>
        public int RightMargin = 13;

        /// <summary>
        /// Link back to the parent that RedrawSubItem follows to reach the list box; while it is
        /// null, property changes repaint nothing.
        /// </summary>
        ChatListPhoneItem ownerListItem; //子项所拥有的父项
        #endregion
        #region 子项属性定义

        /// <summary>
        /// 子项的标识
        /// </summary>
        public string ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        ///  显示的标题名称
        /// </summary>
        public string DisplayName
        {
            get
            {
                return displayName;
            }
            set
            {
                displayName = value;
                // The new name is stored before the repaint request, so the next paint of this
                // entry sees it.
                RedrawSubItem();
            }
        }
        /// <summary>
        /// 子项的头像
        /// </summary>
        public System.Drawing.Image HeadImage
        {
            get
            {
                return headImage;
            }
            set
            {
                headImage = value;
                RedrawSubItem();
            }
        }
        /// <summary>
        /// 表示ChatList子项大小位置的矩形
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.Drawing.Rectangle Bounds
        {
            get
            {
                return bounds;
            }
            internal set
            {
                bounds = value;
            }
        }
        /// <summary>
        /// 表示头像框大小位置的矩形
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.Drawing.Rectangle HeadRect
        {
            get
            {
                return headRect;
            }
            internal set
            {
                headRect = value;
            }
        }
        /// <summary>
        /// 表示ChatList子项拥有的父项
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ChatListPhoneItem OwnerListItem
        {
            get
            {
                return ownerListItem;
            }
            internal set
            {
                ownerListItem = value;
            }
        }

        #endregion

        #region 事件方法

        /// <summary>
        /// 重新绘制子项
        /// </summary>
        private void RedrawSubItem()
        {
            // Both links are checked because a sub-item can exist without a parent, and a parent
            // without a list box. Invalidate only marks the Bounds area as needing a repaint, so
            // the drawing itself happens later, when the control paints.
            if (ownerListItem != null)
                if (ownerListItem.OwnerChatListBox != null)
                    ownerListItem.OwnerChatListBox.Invalidate(bounds);
        }
        /// <summary>
        /// 实现比较接口
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        int IComparable.CompareTo(object obj)
        {
            // Any other sub-item compares as greater (1), whatever its contents. Any other
            // argument, including null, throws NotImplementedException.
            if (!(obj is ChatListPhoneSubItem))
                throw new System.NotImplementedException("obj is not ChatListPhoneSubItem");
            return 1;
        }
        #endregion

        #region 构造函数
        public ChatListPhoneSubItem()
        {
            // Only the name gets default text; the head image stays null.
            displayName = "displayName";
        }
        public ChatListPhoneSubItem(string displayname, System.Drawing.Image headImage1, string ID)
        {
            // The fields are set directly rather than through the properties, so building an entry
            // requests no repaint.
            displayName = displayname;
            headImage = headImage1;
            id = ID;
        }
        #endregion

    }
    #endregion
}
