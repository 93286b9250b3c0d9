using System.Windows.Forms;

namespace _ChatPanel.HistoryMessage
{
    /// <summary>
    /// 历史消息面板：ChatHistoryMessageItem 的所有者
    /// </summary>
    public class HistortMessage : Control
    {
    }
}
