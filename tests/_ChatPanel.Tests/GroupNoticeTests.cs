/*
 * Checks the group notice control's layout and scrolling. The title and the text are split into
 * lines that each fit the width less 23 pixels, and a blank line stays in place. The virtual
 * height is 24 pixels per line, counting the title. The wheel moves an eighth of that height per
 * notch and stops at the bottom. A short notice fits, so there is no bar and the scroll value is
 * zero.
 */
using System.Drawing;
using _ChatPanel.ChatSet;
using _CustomChatPanel;
using Xunit;

namespace ChatPanelTests
{
    public class GroupNoticeTests
    {
        [Fact]
        public void TheNoticeIsWrappedToTheWidthOnItsOwnLinesAndScrollsWhenTaller()
        {
            string longLine = Host.Repeat("本周五下午三点开会请准时参加", 4);
            var c = new GroupNotice();
            c.Size = new Size(200, 100);
            c.ShowNotice = true;
            c.Title = "群公告";
            c.NoticeText = "第一行\n\n" + longLine;
            Host.Paint(c);

            Assert.Equal(new[] { "群公告" }, (string[])Host.Field(c, "SubstringTitle"));
            string[] lines = (string[])Host.Field(c, "SubstringContent");
            Assert.Equal("第一行", lines[0]);
            Assert.Equal("", lines[1]);
            // The pieces after the first line and the blank line join back into the long line, so
            // wrapping only splits it and drops no characters.
            Assert.Equal(longLine, string.Join("", lines, 2, lines.Length - 2));
            var font = new Font("微软雅黑", 10f);
            foreach (string line in lines) Assert.True(Host.Width(line, font) <= 200 - 23);

            var scroll = Host.Scroll(c);
            // The title line plus each content line, 24 pixels apiece.
            Assert.Equal((1 + lines.Length) * 24, scroll.VirtualHeight);
            Assert.True(scroll.ShouldBeDraw);
            Host.Wheel(c, -120);
            // One notch down (delta -120) moves by an eighth of the virtual height.
            Assert.Equal(scroll.VirtualHeight / 8, scroll.Value);
            for (int i = 0; i < 10; i++) Host.Wheel(c, -120);
            // Eleven notches overshoot, so the value stops at the virtual height less the
            // 100-pixel client height.
            Assert.Equal(scroll.VirtualHeight - 100, scroll.Value);

            // A short notice fits: no bar, no scrolling.
            c.NoticeText = "短";
            Host.Paint(c);
            // (1 title + 1 line) * 24 = 48, which fits in 100, so the value goes back to 0.
            Assert.Equal(48, scroll.VirtualHeight);
            Assert.Equal(0, scroll.Value);
            Assert.False(scroll.ShouldBeDraw);
        }
    }
}
