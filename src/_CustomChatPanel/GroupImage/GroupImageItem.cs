/*
 * Data for one member card in a GroupImage panel: a member id, a nickname and its shortened
 * display form, a head picture and a second picture, three layout rectangles, and a reference to
 * the owning panel. The constructor sets only the id, nickname and head picture; everything else
 * stays null or empty until set.
 */
using System.Drawing;

namespace _CustomChatPanel
{
    /// <summary>
    /// 群成员头像面板中的一个成员卡片
    /// </summary>
    public class GroupImageItem
    {
        private string memid;
        private string nickName;
        private string showNickContent;
        private Image headImage;
        private Image imageClick;
        private Rectangle headRect;
        private Rectangle imageClickRect;
        private Rectangle bounds;
        private GroupImage.GroupImage ownerChatListBox;

        public GroupImageItem(string memid1, string nickname1, Image Headimg)
        {
            memid = memid1;
            nickName = nickname1;
            headImage = Headimg;
        }

        public string Memid
        {
            get { return memid; }
            set { memid = value; }
        }
        public string NickName
        {
            get { return nickName; }
            set { nickName = value; }
        }
        /// <summary>
        /// 绘制时按宽度截短的昵称
        /// </summary>
        public string ShowNickContent
        {
            get { return showNickContent; }
            set { showNickContent = value; }
        }
        public Image HeadImage
        {
            get { return headImage; }
            set { headImage = value; }
        }
        /// <summary>
        /// 删除图标
        /// </summary>
        public Image ImageClick
        {
            get { return imageClick; }
            set { imageClick = value; }
        }
        /// <summary>
        /// HeadRect, ImageClickRect and Bounds have internal setters, so only code in this assembly
        /// can lay out a card, while outside code can only read the rectangles.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Rectangle HeadRect
        {
            get { return headRect; }
            internal set { headRect = value; }
        }
        [System.ComponentModel.Browsable(false)]
        public Rectangle ImageClickRect
        {
            get { return imageClickRect; }
            internal set { imageClickRect = value; }
        }
        [System.ComponentModel.Browsable(false)]
        public Rectangle Bounds
        {
            get { return bounds; }
            internal set { bounds = value; }
        }
        /// <summary>
        /// The owner also has an internal setter, so a card is attached to its panel only from
        /// inside the assembly.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public GroupImage.GroupImage OwnerChatListBox
        {
            get { return ownerChatListBox; }
            internal set { ownerChatListBox = value; }
        }
    }
}
