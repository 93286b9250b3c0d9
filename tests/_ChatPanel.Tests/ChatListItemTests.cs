/*
 * Checks ChatListItem's text wrapping and its SubItems collection. GetSubString splits the content
 * into SubContent rows for a given width and sets Rows, ControlWidth and ControlHeight. Every
 * expected size is worked out again from the shared Host.Measurer and the test font rather than
 * typed in, so the assertions follow whatever the font measures on the machine.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using _CustomChatPanel;
using Xunit;

namespace ChatPanelTests
{
    public class ChatListItemTests
    {
        /// <summary>
        /// The item is given this same Graphics, so the expected widths below are measured on the
        /// surface the item itself measures with.
        /// </summary>
        readonly Graphics g = Host.Measurer;
        /// <summary>
        /// The width and height assertions only hold if this font matches the one the item measures
        /// its text with.
        /// </summary>
        readonly Font font = new Font("微软雅黑", 10);

        [Fact]
        public void GetSubStringKeepsAShortTextOnOneRowAndWrapsALongOne()
        {
            var item = new ChatListItem(ChatListItem.MessageType.Send, "你好", null);
            item.GetSubString(g, 400);
            Assert.Equal(new[] { "你好" }, item.SubContent);
            // A single row is sized to its text: measured width plus 49 plus 24. For example, a
            // 30-pixel text gives a width of 103.
            Assert.Equal(Convert.ToInt32(g.MeasureString("你好", font).Width + 49 + 24), item.ControlWidth);
            // Height is one row plus 16, but never under 36. A 19-pixel row gives 35, so it is
            // raised to 36.
            Assert.Equal(Math.Max(36, Convert.ToInt32(g.MeasureString("你好", font).Height + 16)), item.ControlHeight);

            string text = Host.Repeat("这是一段很长的聊天内容", 5);
            var wrapped = new ChatListItem(ChatListItem.MessageType.Receive, text, null);
            wrapped.GetSubString(g, 400);
            // Text that needs wrapping takes the whole width it is allowed, here 400.
            Assert.Equal(400, wrapped.ControlWidth);
            Assert.True(wrapped.Rows > 2);
            string[] rows = new string[wrapped.Rows];
            // SubContent can hold more entries than Rows, so only the first Rows entries are
            // copied and compared.
            Array.Copy(wrapped.SubContent, rows, wrapped.Rows);
            Assert.Equal(text, string.Concat(rows));
            // Each row must fit the text area, which is 400 minus 49 minus 24, that is 327.
            foreach (string row in rows) Assert.True(g.MeasureString(row, font).Width <= 400 - 49 - 24);
            // Wrapped height is the last row's measured height times Rows, plus 16. For example,
            // four rows of 19 pixels give 92.
            Assert.Equal(Convert.ToInt32(g.MeasureString(rows[wrapped.Rows - 1], font).Height * wrapped.Rows + 16), wrapped.ControlHeight);
        }

        [Fact]
        public void SubItemsAreAddedInsertedRemovedAndSorted()
        {
            var item = new ChatListItem(ChatListItem.MessageType.Send, "你好", null);
            ChatListSubItem a = new ChatListSubItem(), b = new ChatListSubItem(), c = new ChatListSubItem();
            item.SubItems.Add(a);
            // Adding a for the second time must be ignored; the count of 3 below depends on that.
            item.SubItems.Add(a);
            item.SubItems.Add(c);
            item.SubItems.Insert(1, b);
            Assert.Equal(3, item.SubItems.Count);
            Assert.Same(item, b.OwnerListItem);
            Assert.Equal(new object[] { a, b, c }, ((IEnumerable)item.SubItems).Cast<object>());
            // Sort only has to keep every item; the order after sorting is not checked.
            item.SubItems.Sort();
            Assert.Equal(3, item.SubItems.Count);
            item.SubItems.Remove(b);
            Assert.Equal(new object[] { a, c }, ((IEnumerable)item.SubItems).Cast<object>());
            // After the removal Count is 2, yet Insert at 2 throws, so inserting at the end
            // position is refused.
            Assert.Throws<IndexOutOfRangeException>(() => item.SubItems.Insert(2, b));
            Assert.Throws<ArgumentNullException>(() => item.SubItems.Add(null));
            // Through the non-generic IList, anything that is not a ChatListSubItem is rejected
            // with ArgumentException.
            Assert.Throws<ArgumentException>(() => ((IList)item.SubItems).Add("a"));
            // Reading an index past the end returns null rather than throwing.
            Assert.Null(item.SubItems[5]);
        }

        [Fact]
        public void SubItemsWorkWhileEmptyAfterTheLastIsRemovedAndWhenCopied()
        {
            var item = new ChatListItem(ChatListItem.MessageType.Send, "你好", null);
            // Sorting an empty list must not throw. CheckList then runs the empty, last-removed
            // and copied cases.
            item.SubItems.Sort();
            Host.CheckList(item.SubItems, new ChatListSubItem(), new ChatListSubItem());
            item.SubItems.Sort();
        }

        [Fact]
        public void AThaiMessageWhoseRowsOutrunTheFirstGuessWrapsWhole()
        {
            // Thai rows hold fewer characters than the guess taken from one wide glyph.
            string text = Host.Repeat("ทำน้ำ", 78);
            var item = new ChatListItem(ChatListItem.MessageType.Send, text, null);
            // The call runs inside Host.Finishes because the first row guess is too long for this
            // text, and wrapping must still complete.
            Host.Finishes(() => item.GetSubString(g, 400));
            // No character is lost or repeated: the used rows joined together give back the
            // original text.
            Assert.Equal(text, string.Concat(item.SubContent.Take(item.Rows)));
        }
    }
}
