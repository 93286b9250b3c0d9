/*
 * Tests the related-questions list by painting it to bitmaps through Host and feeding it mouse and
 * wheel input. Make builds a 300-pixel-wide control whose first item is the title and whose last
 * question wraps. It also sets coloured bullet images, so a sampled pixel shows the idle, hover or
 * pressed state. Layout checks paint before reading bounds or scroll sizes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using _ChatPanel.RelatedIssues;
using _CustomChatPanel;
using Xunit;

namespace ChatPanelTests
{
    public class RelatedIssuesTests
    {
        const string LongQuestion = "请问如何修改我的登录密码并且同时绑定新的手机号码呢";

        /// <summary>
        /// The handler checks that the sender is the item itself and records the question text, so
        /// tests compare the list of reported questions.
        /// </summary>
        static RelatedIssues Make(int height, List<string> clicked)
        {
            var c = new RelatedIssues();
            c.Size = new Size(300, height);
            c.QuestionImage1 = Host.Image(6, Color.Blue);
            c.QuestionImage2 = Host.Image(6, Color.Red);
            c.QuestionImage3 = Host.Image(6, Color.Green);
            c.Items.Add(new ChatListReleatedIssuesItem("相关问题"));
            c.Items.Add(new ChatListReleatedIssuesItem("怎么注册"));
            c.Items.Add(new ChatListReleatedIssuesItem(LongQuestion));
            c.ClickQuestionItem += (s, q) => { Assert.IsType<ChatListReleatedIssuesItem>(s); clicked.Add(q); };
            return c;
        }

        [Fact]
        public void ATitleAndWrappedQuestionsAreDrawnWithBullets()
        {
            var c = Make(300, new List<string>());
            // Assigning null does not clear the bullet: the getter still returns an image
            // afterwards.
            c.QuestionImage1 = null;
            Assert.NotNull(c.QuestionImage1);
            Host.Paint(c);

            Assert.Equal("相关问题", c.MainTitle);
            // The title row is 36 high and each question row is 22, so item 1 starts at y 36 and
            // item 2 at 36 + 22 = 58, its height growing by 22 per wrapped row.
            Assert.Equal(new Rectangle(0, 0, 300, 36), c.Items[0].Bounds);
            Assert.Equal(new Rectangle(0, 36, 300, 22), c.Items[1].Bounds);
            var item = c.Items[2];
            Assert.True(item.RowNum > 1);
            Assert.Equal(new Rectangle(0, 58, 300, 22 * item.RowNum), item.Bounds);
            // Wrapping keeps every character, and each row fits 300 - 40 = 260 pixels in the
            // 14-pixel font.
            Assert.Equal(LongQuestion, string.Concat(item.Substring));
            var font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            foreach (string row in item.Substring) Assert.True(Host.Width(row, font) <= 300 - 40);

            // With no bullet assigned, the built-in one is drawn and the questions are laid out.
            var plain = new RelatedIssues();
            plain.Size = new Size(300, 300);
            plain.Items.Add(new ChatListReleatedIssuesItem("相关问题"));
            plain.Items.Add(new ChatListReleatedIssuesItem("怎么注册"));
            Host.Paint(plain);
            Assert.Equal(new Rectangle(0, 36, 300, 22), plain.Items[1].Bounds);
        }

        [Fact]
        public void HoveringAndPressingRecolourAQuestionAndReleasingReportsIt()
        {
            var clicked = new List<string>();
            var c = Make(300, clicked);
            Host.Paint(c);
            // The long question's row starts at y 58; the point (15, 68) lies on its bullet, and
            // blue is the idle image.
            Point bullet = new Point(15, 58 + 10);
            Assert.Equal(Color.Blue.ToArgb(), Host.Paint(c).GetPixel(bullet.X, bullet.Y).ToArgb());

            // This point is in the long question's first row: hovering shows image 2 (red),
            // pressing shows image 3 (green), and releasing reports the question and restores
            // blue.
            Point on = new Point(100, 60);
            Host.Move(c, on);
            Assert.Equal(Color.Red.ToArgb(), Host.Paint(c).GetPixel(bullet.X, bullet.Y).ToArgb());
            Host.Down(c, on);
            Assert.Equal(Color.Green.ToArgb(), Host.Paint(c).GetPixel(bullet.X, bullet.Y).ToArgb());
            Host.Up(c, on);
            Assert.Equal(new List<string> { LongQuestion }, clicked);
            Assert.Equal(Color.Blue.ToArgb(), Host.Paint(c).GetPixel(bullet.X, bullet.Y).ToArgb());

            // The title is no question.
            clicked.Clear();
            Host.Click(c, new Point(150, 10));
            Assert.Empty(clicked);
        }

        [Fact]
        public void TheWheelScrollsTheQuestions()
        {
            var clicked = new List<string>();
            // At 60 pixels tall the list overflows, and its virtual height is 58 plus 22 per
            // wrapped row.
            var c = Make(60, clicked);
            Host.Paint(c);
            var scroll = Host.Scroll(c);
            int content = 58 + 22 * c.Items[2].RowNum;
            Assert.Equal(content, scroll.VirtualHeight);
            // One notch moves 50 pixels, clamped to content - 60; with two wrapped rows content is
            // 102, so the steps give min(50, 42) = 42, then 42 again, then max(0, -8) = 0.
            Host.Wheel(c, -120);
            Assert.Equal(System.Math.Min(50, content - 60), scroll.Value);
            Host.Wheel(c, -120);
            Assert.Equal(content - 60, scroll.Value);
            Host.Wheel(c, 120);
            Assert.Equal(System.Math.Max(0, content - 110), scroll.Value);
        }

        [Fact]
        public void DraggingTheSliderScrollsTheQuestionsAndPressesNone()
        {
            var clicked = new List<string>();
            var c = Make(60, clicked);
            Host.Paint(c);
            var scroll = Host.Scroll(c);
            Rectangle slider = scroll.SliderBounds;
            // Released where the first question is drawn before scrolling.
            int dy = 45 - Host.Center(slider).Y;
            Point end = Host.DragSlider(c, dy);
            int max = scroll.VirtualHeight - 60;
            // Slider travel maps to content travel: dy pixels of a 60 - slider-height track give
            // dy * max / (60 - slider height), clamped at max.
            int dragged = System.Math.Min(max, dy * max / (60 - slider.Height));
            Assert.Equal(dragged, scroll.Value);
            Host.Release(c, end);
            Assert.Empty(clicked);
            Host.Move(c, new Point(end.X, 1));
            Assert.Equal(dragged, scroll.Value);

            Host.Paint(c);
            // The value lies between 0 and content - 60, so screen y 58 maps to content y at most
            // content - 2, which is inside the long question.
            Host.Click(c, new Point(100, 58));
            Assert.Equal(new List<string> { LongQuestion }, clicked);

            // A click on the bar below the slider, beside a question, clicks none.
            clicked.Clear();
            Host.Scroll(c).Value = 0;
            Host.Paint(c);
            Rectangle bar = Host.Scroll(c).Bounds;
            // At value 0, y 58 is the long question's top, but x is on the bar, so no question is
            // reported.
            Host.Click(c, new Point(bar.X + bar.Width / 2, 58));
            Assert.Empty(clicked);
        }

        [Fact]
        public void TheListInterfaceAcceptsItsOwnItems()
        {
            var c = new RelatedIssues();
            var a = new ChatListReleatedIssuesItem("a");
            IList list = c.Items;
            list.Add(a);
            Assert.True(list.Contains(a));
            Assert.Equal(0, list.IndexOf(a));
            var b = new ChatListReleatedIssuesItem("b");
            list[0] = b;
            Assert.Same(b, c.Items[0]);
            list.Remove(b);
            Assert.Equal(0, c.Items.Count);
        }
    }
}
