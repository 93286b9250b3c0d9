/*
 * Checks how the text box wraps its content into 22-pixel rows, caps its height at three rows and
 * scrolls the rest. Make sets a 200 by 100 size and the text. The tests read the private row array
 * m_SubContent through Host.Field and drive painting, the wheel and the mouse through Host.
 */
using System.Drawing;
using System.Linq;
using _ChatPanel.RichTextBoxEX;
using _CustomChatPanel;
using Xunit;

namespace ChatPanelTests
{
    public class RichRextBoxTests
    {
        static string Text(int count) { return Host.Repeat("这是一段说明文字", count); }

        static RichRextBox Make(string text)
        {
            var c = new RichRextBox();
            c.Size = new Size(200, 100);
            c.MessageContent = text;
            return c;
        }

        [Fact]
        public void TheTextIsWrappedToTheWidthAndTheHeightFollowsUpToThreeRows()
        {
            int rows = 0;
            var c = Make("短\n句");
            // Line breaks are dropped from the stored text, so both parts fit in one row: height
            // 22, one row, and Height follows.
            Assert.Equal("短句", c.MessageContent);
            Assert.Equal(22, c.GetActureHeight(ref rows));
            Assert.Equal(1, rows);
            Assert.Equal(22, c.Height);

            c.MessageContent = Text(2);
            c.Width = 200;
            int height = c.GetActureHeight(ref rows);
            // The row count returned through rows equals the number of wrapped lines in
            // m_SubContent.
            Assert.Equal(((string[])Host.Field(c, "m_SubContent")).Length, rows);
            Assert.InRange(rows, 2, 3);
            Assert.Equal(22 * rows, height);

            string longText = Text(8);
            c.MessageContent = longText;
            c.Width = 200;
            rows = -1;
            // Past three rows the height caps at 3 * 22 = 66 and rows keeps its -1, while
            // m_SubContent still holds every line.
            Assert.Equal(66, c.GetActureHeight(ref rows));
            Assert.Equal(-1, rows);
            Assert.Equal(66, c.Height);

            string[] lines = (string[])Host.Field(c, "m_SubContent");
            Assert.True(lines.Length > 3);
            Assert.Equal(longText, string.Concat(lines));
            var font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            foreach (string line in lines) Assert.True(Host.Width(line, font) < 190 + 6);
        }

        [Fact]
        public void ABoxNarrowerThanOneCharacterGivesEachCharacterItsRow()
        {
            var c = Make(Text(1));
            c.Width = 20;
            int rows = 0;
            // At width 20 no row fits more than one character, so each character gets its own row
            // and the height again caps at 66.
            Assert.Equal(66, c.GetActureHeight(ref rows));
            Assert.Equal(Text(1).Select(ch => ch.ToString()), (string[])Host.Field(c, "m_SubContent"));
        }

        [Fact]
        public void TheWheelADragAndAClickOnTheBarScrollTheText()
        {
            var c = Make(Text(8));
            int rows = 0;
            c.GetActureHeight(ref rows);
            c.Width = 200;
            Host.Paint(c);
            var scroll = Host.Scroll(c);
            int lines = ((string[])Host.Field(c, "m_SubContent")).Length;
            // Content is every line at 22 pixels, seen through 66, so max = lines * 22 - 66. One
            // notch moves 50 pixels, a 100-pixel drag clamps at max, and a click at the bar's top
            // at x 195 returns the value to 0.
            Assert.Equal(lines * 22, scroll.VirtualHeight);
            int max = lines * 22 - 66;

            Host.Wheel(c, -120);
            Assert.Equal(System.Math.Min(50, max), scroll.Value);
            Host.Wheel(c, 120);
            Assert.Equal(0, scroll.Value);

            Host.Up(c, Host.DragSlider(c, 100));
            Assert.Equal(max, scroll.Value);

            Host.Click(c, new Point(195, 1));
            Assert.Equal(0, scroll.Value);
        }
    }
}
