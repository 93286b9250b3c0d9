/*
 * Declares a ClickType enum with the same members in the same order as the one in
 * _ChatPanel.Chatpanel11, so their numeric values match but the types are distinct.
 */
namespace _CustomChatPanel
{
    /// <summary>
    /// 点击的事件类型（预分配的）
    /// </summary>
    public enum ClickType
    {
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
