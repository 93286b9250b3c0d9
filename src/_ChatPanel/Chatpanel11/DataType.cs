/*
 * Holds the data passed around by a chat list. ChatListEventArgs carries the hovered and the
 * selected sub-item. ClickItemEventArgs carries a ClickType, an optional robot id and head image,
 * and an EnterpriseInfo record. EnterpriseInfo's nine-argument constructor turns string flags into
 * a boolean and a status text. Each ClickItemEventArgs constructor sets part of the fields and
 * leaves the rest at their declared defaults; the fullest one hands all enterprise values to
 * EnterpriseInfo's parsing constructor.
 */
using System;

namespace _ChatPanel.Chatpanel11
{
    class DataType
    {

    }


    /// <summary>
    /// Read-only pair of the sub-item under the mouse and the selected sub-item; the constructor
    /// does not check either for null, so consumers must allow for null.
    /// </summary>
    public class ChatListEventArgs
    {
        private ChatListSubItem11 mouseOnSubItem;
        private ChatListSubItem11 selectSubItem;

        public ChatListSubItem11 MouseOnSubItem
        {
            get { return mouseOnSubItem; }
        }

        public ChatListSubItem11 SelectSubItem
        {
            get { return selectSubItem; }
        }

        public ChatListEventArgs(ChatListSubItem11 mouseonsubitem, ChatListSubItem11 selectsubitem)
        {
            mouseOnSubItem = mouseonsubitem;
            selectSubItem = selectsubitem;
        }
    }

    /// <summary>
    /// 展开的企业信息
    /// </summary>
    public class EnterpriseInfo
    {
        /// <summary>
        /// Fields start as null or false, and the parameterless constructor leaves them that way,
        /// so callers that use it must fill what they need.
        /// </summary>
        public System.Drawing.Image img = null;
        public string detailedAddr = null;
        public string intro = null;
        public bool isAttent = false;
        public string pubActId = null;
        public string pubActName = null;
        public string telephone = null;
        public string verified = null;
        public string addr = null;
        public EnterpriseInfo()
        {
        }

        public EnterpriseInfo(System.Drawing.Image img1,
                              string detailedAddr1,
                              string intro1,
                              string isAttent1,
                              string pubActId1,
                              string pubActName1,
                              string telephone1,
                              string verified1,
                              string addr1)
        {
            img = img1;
            detailedAddr = detailedAddr1;
            intro = intro1;
            // isAttent becomes true only when isAttent1 is exactly "1"; any other value, including
            // null or "true", leaves it false.
            isAttent = false;
            if (isAttent1 == "1")
            {
                isAttent = true;
            }
            pubActId = pubActId1;
            pubActName = pubActName1;
            telephone = telephone1;
            // Maps "2", "1" and "0" to the labels for verified, verification in progress and not
            // verified; any other value, including null, leaves verified null.
            if (verified1 == "2")
            {
                verified = "已认证";
            }
            if (verified1 == "1")
            {
                verified = "认证中";
            }
            if (verified1 == "0")
            {
                verified = "未认证";
            }
            addr = addr1;
        }
    }

    /// <summary>
    /// 点击列表时的事件参数
    /// </summary>
    public class ClickItemEventArgs
    {
        /// <summary>
        /// Type starts as ClickClose, and the first two constructors do not change it, so their
        /// arguments report ClickClose unless the caller assigns Type afterwards.
        /// </summary>
        public ClickType Type = ClickType.ClickClose;
        public string RobotID = "";
        public System.Drawing.Image HeadImg = null;
        public bool HaveConcerd = false;
        public EnterpriseInfo EnterInfo = null;

        /// <summary>
        /// 弹出左侧窗口（当前情况下访问 左侧窗口详细）
        /// </summary>
        /// <param name="CompanyName1"></param>
        /// <param name="CompanyID1"></param>
        public ClickItemEventArgs(string CompanyName1, string CompanyID1)
        {
            // Only name and id are set here, so the record's verified, addr and similar fields
            // stay null and isAttent stays false.
            EnterInfo = new EnterpriseInfo();
            EnterInfo.pubActName = CompanyName1;
            EnterInfo.pubActId = CompanyID1;
        }

        /// <summary>
        /// 弹出右侧窗口（当前情况下访问 右侧窗口详细）
        /// </summary>
        /// <param name="CompanyName1"></param>
        /// <param name="CompanyID1"></param>
        /// <param name="RobotID1"></param>
        /// <param name="img"></param>
        public ClickItemEventArgs(string CompanyName1, string CompanyID1, string RobotID1, System.Drawing.Image img)
        {
            EnterInfo = new EnterpriseInfo();
            EnterInfo.pubActName = CompanyName1;
            EnterInfo.pubActId = CompanyID1;
            // RobotID and HeadImg are set only by this constructor; in the other two they keep
            // their defaults of "" and null.
            RobotID = RobotID1;
            HeadImg = img;
        }

        /// <summary>
        /// 反馈左侧window到右侧
        /// </summary>
        /// <param name="img1"></param>
        /// <param name="detailedAddr1"></param>
        /// <param name="intro1"></param>
        /// <param name="isAttent1"></param>
        /// <param name="pubActId1"></param>
        /// <param name="pubActName1"></param>
        /// <param name="telephone1"></param>
        /// <param name="verified1"></param>
        /// <param name="Type1"></param>
        /// <param name="addr1"></param>
        public ClickItemEventArgs(System.Drawing.Image img1,
                                  string detailedAddr1,
                                  string intro1,
                                  string isAttent1,
                                  string pubActId1,
                                  string pubActName1,
                                  string telephone1,
                                  string verified1,
                                  ClickType Type1,
                                  string addr1)
        {
            // The string flags go through EnterpriseInfo's parsing: for example, isAttent1 "1"
            // with verified1 "0" gives isAttent true and verified "未认证".
            Type = Type1;
            EnterInfo = new EnterpriseInfo(img1,
                                            detailedAddr1,
                                            intro1,
                                            isAttent1,
                                            pubActId1,
                                            pubActName1,
                                            telephone1,
                                            verified1,
                                            addr1);
        }
    }

    /// <summary>
    /// 点击的事件类型（预分配的）
    /// </summary>
    public enum ClickType
    {
        /// <summary>
        /// Members take implicit values 0 to 12 in this order, so default(ClickType) is
        /// ClickSwitch, not ClickClose. This enum is a different type from the ClickType in
        /// _CustomChatPanel, even though the two have the same members.
        /// </summary>
        ClickSwitch,
        ClickOpen,
        ClickClose,
        ClickSearch,
        ClickConcerd,
        ClickPopupDetail,
        ClickSubItem,
        UpdateClick,
        ClickChildWindowDetail,
        ClickEnterApply,
        MoveOnSwitch,
        MoveLeaveSwitch,
        QingChu
    }
}
