/*
 * xUnit checks for ChatListItem11 sizing and wrapping. Each fact builds a chat row, calls
 * GetSubString, GetTimeSubstring, GetTitle or GetImageSize with a 400-pixel panel width, and
 * compares the rows, ControlWidth and ControlHeight with numbers derived from measured text.
 * Received rows are expected to be 20 taller than sent ones. AssertWrapped checks both that each
 * row fits and that each row but the last is full.
 */
using System;
using System.Drawing;
using _ChatPanel.Chatpanel11;
using Xunit;

namespace ChatPanelTests
{
    /// <summary>
    /// Chat rows laid out as their panel does it: a Graphics, the panel width and the font.
    /// </summary>
    public class ChatListItem11Tests
    {
        readonly Graphics g = Host.Measurer;
        readonly Font font = new Font("微软雅黑", 10);
        /// <summary>
        /// TextWidth is the room left for text: 400 − 49 − 24 = 327. The assertions add the same 49
        /// and 24 back to get ControlWidth.
        /// </summary>
        const int Width = 400, TextWidth = 400 - 49 - 24;

        float Measure(string s) { return Host.Width(s, font); }

        /// <summary>
        /// This field is internal so that ChatHistoryMessageItemTests can build its long titles and
        /// summaries from the same sentence.
        /// </summary>
        internal const string Latin = "The quick brown fox jumps over the lazy dog. ";

        static string Long(int count) { return Host.Repeat("这是一段很长的聊天内容", count); }

        ChatListItem11 Text(ChatListItem11.MessageType type, string text)
        {
            // All text rows share a 36-pixel head image and the same member id and nickname.
            return new ChatListItem11(type, text, Host.Image(36, Color.Gray), "m1", "nick");
        }

        void AssertWrapped(string[] rows, string text)
        {
            // The rows must join back to the text exactly, so no character is dropped or added at
            // a break.
            Assert.Equal(text, string.Concat(rows));
            int start = 0;
            for (int i = 0; i < rows.Length; i++)
            {
                Assert.True(Measure(rows[i]) <= TextWidth, rows[i]);
                // start is advanced before the check below, so start − rows[i].Length is this
                // row's first index, and the check measures the row plus the next character of the
                // text.
                start += rows[i].Length;
                // Each row is filled: one more character would not fit.
                if (i < rows.Length - 1) Assert.True(Measure(text.Substring(start - rows[i].Length, rows[i].Length + 1)) >= TextWidth, rows[i]);
            }
        }

        [Fact]
        public void AShortTextFitsOneRowAndTheBubbleShrinksToIt()
        {
            var item = Text(ChatListItem11.MessageType.Send, "你好");
            item.GetSubString(g, Width, ChatListItem11.MessageType.Send, 20, 30, font);
            Assert.Equal(new[] { "你好" }, item.SubContent);
            Assert.Equal(1, item.Rows);
            // A one-row bubble is as wide as its text plus 49 and 24, so a text measuring 28 gives
            // 28 + 73 = 101. Its height is the text height plus 16, but at least 36.
            Assert.Equal(Convert.ToInt32(Measure("你好") + 49 + 24), item.ControlWidth);
            Assert.Equal(Math.Max(36, Convert.ToInt32(g.MeasureString("你好", font).Height + 16)), item.ControlHeight);

            // A received row adds the nickname's height.
            var received = Text(ChatListItem11.MessageType.Receive, Long(1));
            received.GetSubString(g, Width, ChatListItem11.MessageType.Receive, 20, 30, font);
            Assert.Equal(Convert.ToInt32(g.MeasureString(Long(1), font).Height + 16) + 20, received.ControlHeight);
        }

        [Fact]
        public void ALongTextWrapsIntoRowsNoWiderThanTheTextWidth()
        {
            string text = Long(5);
            var item = Text(ChatListItem11.MessageType.Send, text);
            item.GetSubString(g, Width, ChatListItem11.MessageType.Send, 20, 30, font);
            Assert.True(item.Rows > 2);
            Assert.Equal(item.Rows, item.SubContent.Length);
            AssertWrapped(item.SubContent, text);
            // Once the text wraps, the bubble takes the full panel width of 400.
            Assert.Equal(Width, item.ControlWidth);
        }

        [Fact]
        public void AThaiTextWhoseRowsOutrunTheFirstGuessWrapsWhole()
        {
            string text = Host.Repeat("ทำน้ำ", 78);
            var item = Text(ChatListItem11.MessageType.Send, text);
            // The call runs inside Host.Finishes, and only the row count and the rejoined text are
            // checked here, not the row widths.
            Host.Finishes(() => item.GetSubString(g, Width, ChatListItem11.MessageType.Send, 20, 30, font));
            Assert.Equal(item.Rows, item.SubContent.Length);
            Assert.Equal(text, string.Concat(item.SubContent));
        }

        [Fact]
        public void SubItemsWorkWhileEmptyAfterTheLastIsRemovedAndWhenCopied()
        {
            var subItems = new ChatListItem11.ChatListSubItemCollection11(Text(ChatListItem11.MessageType.Send, "你好"));
            // Sort runs on the still-empty collection before Host.CheckList exercises it with two
            // fresh sub-items.
            subItems.Sort();
            Host.CheckList(subItems, new ChatListSubItem11(), new ChatListSubItem11());
        }

        [Fact]
        public void ATextWithLineBreaksKeepsItsLinesAndWrapsALongOne()
        {
            string text = Long(5);
            var item = Text(ChatListItem11.MessageType.Send, "第一行\n" + text + "\n\n末行");
            item.GetSubString(g, Width, ChatListItem11.MessageType.Send, 20, 30, font);
            string[] rows = item.SubContent;
            Assert.Equal("第一行", rows[0]);
            Assert.Equal("", rows[rows.Length - 2]);
            Assert.Equal("末行", rows[rows.Length - 1]);
            // The rows are the first line, the wrapped long line, an empty row for the blank line,
            // and the last line. So the wrapped part is rows.Length − 3 rows, starting at index 1.
            string[] wrapped = new string[rows.Length - 3];
            Array.Copy(rows, 1, wrapped, 0, wrapped.Length);
            Assert.True(wrapped.Length > 2);
            AssertWrapped(wrapped, text);
            Assert.Equal(Width, item.ControlWidth);
            // The height is one line height per row, measured on a fixed sample string, plus 16,
            // and the empty row counts too.
            Assert.Equal(Convert.ToInt32(g.MeasureString("A查看详情", font).Height * rows.Length + 16), item.ControlHeight);
        }

        [Fact]
        public void ATimeOrNoticeRowIsWrappedToTheCentreWidth()
        {
            string text = Long(3);
            var item = new ChatListItem11(ChatListItem11.MessageType.Time, "12:00\n" + text);
            item.GetTimeSubstring(g, Width, font);
            string[] rows = item.SubContent;
            Assert.Equal("12:00", rows[0]);
            Assert.Equal(text, string.Join("", rows, 1, rows.Length - 1));
            // Time and notice rows wrap to 400 − 13 − 120 = 267 pixels, and the text before the
            // line break is kept whole as the first row.
            for (int i = 1; i < rows.Length; i++) Assert.True(Measure(rows[i]) <= Width - 13 - 120);
            Assert.Equal(Convert.ToInt32(g.MeasureString("A查看详情", font).Height * rows.Length + 16), item.ControlHeight);
        }

        [Fact]
        public void PictureMapVoiceAndCardRowsAreSizedByTheirContent()
        {
            var head = Host.Image(36, Color.Gray);
            var picture = new ChatListItem11(ChatListItem11.MessageType.Send, head, new Bitmap(300, 120), "m1", ChatListItem11.SendOrReceiveContentType.PictureContent, "nick");
            // Pictures are scaled with their aspect ratio, so 300 by 120 becomes 200 by 80.
            // GetImageSize then adds 49 across and 8 each way, giving 257 by 88.
            Assert.Equal(new Size(200, 80), picture.ImageSize);
            picture.GetImageSize(Width, 20);
            Assert.Equal(new Size(200 + 49 + 8, 80 + 8), new Size(picture.ControlWidth, picture.ControlHeight));

            var map = new ChatListItem11(ChatListItem11.MessageType.Receive, head, new Bitmap(40, 80), "m1", ChatListItem11.SendOrReceiveContentType.PictureMap, new PointF(1, 2), "某地", "nick");
            Assert.Equal(new Size(50, 100), map.ImageSize);
            Assert.Equal("某地", map.MessageContent);
            map.GetImageSize(Width, 20);
            // The received map, 40 by 80 scaled to 50 by 100, adds 8 and then 20 for the received
            // row: 108 + 20 = 128.
            Assert.Equal(new Size(50 + 49 + 8, 108 + 20), new Size(map.ControlWidth, map.ControlHeight));

            // A picture too wide for a narrow panel is narrowed to it.
            var wide = new ChatListItem11(ChatListItem11.MessageType.Send, head, new Bitmap(300, 120), "m1", ChatListItem11.SendOrReceiveContentType.PictureContent, "nick");
            wide.GetImageSize(200, 20);
            Assert.Equal(200, wide.ControlWidth);
            // In a 200-pixel panel the bubble is capped at 200, and the picture at 200 − 49 − 8 =
            // 143.
            Assert.Equal(200 - 49 - 8, wide.ImageSize.Width);

            var voice = new ChatListItem11(ChatListItem11.MessageType.Receive, head, new Bitmap(20, 20), 30, null, false, "v.amr", "m1", "nick");
            voice.GetImageSize(Width, 20);
            // Voice width follows the duration within bounds: 30 gives 85, 1 gives 70 and 600
            // gives 170, each plus 49.
            Assert.Equal(new Size(85 + 49, 58), new Size(voice.ControlWidth, voice.ControlHeight));
            voice.VoiceTimer = 1;
            voice.GetImageSize(Width, 20);
            Assert.Equal(70 + 49, voice.ControlWidth);
            voice.VoiceTimer = 600;
            voice.GetImageSize(Width, 20);
            Assert.Equal(170 + 49, voice.ControlWidth);

            var card = new ChatListItem11(ChatListItem11.MessageType.Send, head, new Bitmap(52, 52), "m1", "c1", "名片", "123", "nick", "", ChatListItem11.SendOrReceiveContentType.TextContent);
            // The card constructor's TextContent argument is replaced with Card, and the card's
            // size is 242 + 49 = 291 by 78.
            Assert.Equal(ChatListItem11.SendOrReceiveContentType.Card, card.ContentType);
            card.GetImageSize(Width, 20);
            Assert.Equal(new Size(242 + 49, 78), new Size(card.ControlWidth, card.ControlHeight));
        }

        [Fact]
        public void ASharedLinkGetsItsTitleAndSummaryThenItsSize()
        {
            var head = Host.Image(36, Color.Gray);
            string title = Host.Repeat(Latin, 4), summary = Host.Repeat(Latin, 3);
            var share = new ChatListItem11(ChatListItem11.MessageType.Send, head, new Bitmap(52, 52), "m1", title, summary, "http://localhost/", "", "nick");
            share.GetTitle(g);
            Assert.Equal(2, share.Title.Length);
            Assert.StartsWith(share.Title[0], title);
            // The first title line fits within 218 pixels, and the second ends in an ellipsis when
            // the title runs on.
            Assert.True(Measure(share.Title[0]) <= 218);
            Assert.EndsWith("...", share.Title[1]);
            string[] lines = share.SubContent;
            Assert.Equal(3, lines.Length);
            Assert.EndsWith("...", lines[2]);
            // The three summary lines, without the trailing ellipsis, form the start of the
            // summary.
            Assert.StartsWith(lines[0] + lines[1] + lines[2].Substring(0, lines[2].Length - 3), summary);
            share.GetImageSize(Width, 20);
            // A sent link with a two-line title is 291 by 98 + 24 = 122. The received untitled
            // link below, with the default title, is 98 + 20 = 118 tall.
            Assert.Equal(new Size(242 + 49, 98 + 24), new Size(share.ControlWidth, share.ControlHeight));

            var untitled = new ChatListItem11(ChatListItem11.MessageType.Receive, head, new Bitmap(52, 52), "m1", "", "短", "http://localhost/", "", "nick");
            untitled.GetTitle(g);
            Assert.Equal(new[] { "分享链接" }, untitled.Title);
            Assert.Equal(new[] { "短" }, untitled.SubContent);
            untitled.GetImageSize(Width, 20);
            Assert.Equal(20 + 98, untitled.ControlHeight);
        }
    }
}
