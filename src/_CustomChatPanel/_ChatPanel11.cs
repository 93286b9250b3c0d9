using System.Windows.Forms;

namespace _CustomChatPanel
{
    /// <summary>
    /// 聊天面板：ChatListItem 和 ChatListItem11 的所有者
    /// </summary>
    public class _ChatPanel11 : Control
    {
    }
}
