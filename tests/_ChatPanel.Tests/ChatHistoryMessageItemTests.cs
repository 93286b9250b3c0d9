/*
 * xUnit checks for ChatHistoryMessageItem layout. Each fact builds items of one content type, runs
 * the measuring calls, and compares the rows from Substring and Title and the height from
 * GetHeight with fixed numbers. All measuring uses one shared Graphics from Host.Measurer and a
 * 10-point font, with a width of 300 and a row-height argument of 20.
 */
using System;
using System.Drawing;
using _ChatPanel.HistoryMessage;
using Xunit;

namespace ChatPanelTests
{
    public class ChatHistoryMessageItemTests
    {
        readonly Graphics g = Host.Measurer;
        readonly Font font = new Font("微软雅黑", 10);

        [Fact]
        public void ATextRowIsWrappedAndGetsOneRowMoreThanItsLines()
        {
            string text = Host.Repeat("这是一段很长的聊天内容", 4);
            var item = new ChatHistoryMessageItem("第一行\n" + text, ChatHistoryMessageItem.HistoryMessageType.You, "12:00");
            int height = item.GetHeight(font, g, 300, "nick", 20);
            string[] rows = item.Substring;
            Assert.Equal("第一行", rows[0]);
            Assert.Equal(text, string.Join("", rows, 1, rows.Length - 1));
            foreach (string row in rows) Assert.True(g.MeasureString(row, font).Width <= 300);
            // A text row is one row taller than its lines: three wrapped rows give (3 + 1) × 20 =
            // 80.
            Assert.Equal((rows.Length + 1) * 20, height);
            Assert.Equal(height, item.ItemHeght);

            var date = new ChatHistoryMessageItem("2026-12-14", ChatHistoryMessageItem.HistoryMessageType.DateTime, "");
            // A DateTime row is as tall as its string measured once, rounded by Convert.ToInt32,
            // rather than a multiple of the row-height argument.
            Assert.Equal(Convert.ToInt32(g.MeasureString("2026-12-14", font).Height), date.GetHeight(font, g, 300, "", 20));
        }

        [Fact]
        public void ASharedLinkWithALongSummaryShowsThreeLinesEndingInAnEllipsis()
        {
            string summary = Host.Repeat(ChatListItem11Tests.Latin, 3);
            var item = new ChatHistoryMessageItem(Host.Image(54, Color.Gray), ChatHistoryMessageItem.HistoryMessageType.MySelf, "12:00", "http://localhost/", summary, Host.Repeat(ChatListItem11Tests.Latin, 4));
            // GetTitle is called before Title and Substring are read.
            item.GetTitle(g);
            Assert.Equal(2, item.Title.Length);
            Assert.EndsWith("...", item.Title[1]);
            Assert.Equal(3, item.Substring.Length);
            string third = item.Substring[2];
            Assert.EndsWith("...", third);
            Assert.StartsWith(item.Substring[0] + item.Substring[1] + third.Substring(0, third.Length - 3), summary);
            // The third line is filled before its ellipsis: at the 9-point font it measures at
            // least 152.
            Assert.True(g.MeasureString(third, new Font("微软雅黑", 9F)).Width >= 152);
            // Two title lines give 122 over the 20 base. The untitled case below, with one default
            // title line, gives 98, so the second title line adds 24.
            Assert.Equal(20 + 122, item.GetHeight(font, g, 300, "", 20));

            var untitled = new ChatHistoryMessageItem(Host.Image(54, Color.Gray), ChatHistoryMessageItem.HistoryMessageType.MySelf, "12:00", "http://localhost/", "短", "");
            untitled.GetTitle(g);
            Assert.Equal(new[] { "分享链接" }, untitled.Title);
            Assert.Equal(new[] { "短" }, untitled.Substring);
            Assert.Equal(20 + 98, untitled.GetHeight(font, g, 300, "", 20));
        }

        [Fact]
        public void PictureMapVoiceAndCardRowsHaveTheirHeights()
        {
            var you = ChatHistoryMessageItem.HistoryMessageType.You;
            var picture = new ChatHistoryMessageItem(new Bitmap(60, 30), you, "12:00", "a.png");
            // Pictures keep their aspect ratio: 60 by 30 becomes 100 by 50, and the tall map
            // below, 120 by 300, becomes 80 by 200.
            Assert.Equal(new Size(100, 50), picture.ImageSize);
            Assert.Equal(20 + 50, picture.GetHeight(font, g, 300, "", 20));

            var map = new ChatHistoryMessageItem(new Bitmap(120, 300), you, "12:00", new PointF(1, 2), "某地", ChatHistoryMessageItem.ContentType.PictureMap);
            Assert.Equal(new Size(80, 200), map.ImageSize);
            Assert.Equal(20 + 200, map.GetHeight(font, g, 300, "", 20));

            var voice = new ChatHistoryMessageItem(new Bitmap(20, 20), you, "12:00", 5, "v.amr", false, null);
            Assert.Equal(20 + 38, voice.GetHeight(font, g, 300, "", 20));

            var card = new ChatHistoryMessageItem(new Bitmap(52, 52), you, "12:00", "m1", "名片", "123", ChatHistoryMessageItem.ContentType.Text);
            // The Text content type passed to the card constructor is replaced with Card, and the
            // card's height of 116 has no 20 added to it.
            Assert.Equal(ChatHistoryMessageItem.ContentType.Card, card.MaeeageContentType);
            Assert.Equal(116, card.GetHeight(font, g, 300, "", 20));
        }
    }
}
