/*
 * Declares an empty internal class with no members.
 */
namespace _CustomChatPanel
{
    class DataType
    {
    }
}
