/*
 * Checks the CompanyCloudSearch avatar grid: column layout, name shortening, avatar clicks, and
 * its ChatListVScroll for the wheel, dragging and bar clicks. Make fills the control with numbered
 * items and records every ClickVScroll event, including the null one raised when the scroll
 * reaches the bottom. Tests paint before testing hits, since RectImage, ShowContent and the
 * scroll's VirtualHeight and SliderBounds are asserted only after a paint.
 */
using System.Collections.Generic;
using System.Drawing;
using _CustomChatPanel;
using Xunit;
using CloudSearchItem = _ChatPanel.CompanyCloudSearch.CloudSearchItem;

namespace ChatPanelTests
{
    public class CompanyCloudSearchTests
    {
        /// <summary>
        /// Items are named id0/name0 onward, so an event can be matched to its index.
        /// </summary>
        static CompanyCloudSearch Make(int count, int height, List<CompanyCloudSearch.CloudSearchClickArgs> events)
        {
            var c = new CompanyCloudSearch();
            c.Size = new Size(300, height);
            for (int i = 0; i < count; i++)
                c.Items.Add(new CloudSearchItem("id" + i, "name" + i, Host.Image(40, Color.Red)));
            c.ClickVScroll += (s, e) => events.Add(e);
            return c;
        }

        /// <summary>
        /// Short form for fetching the control's scroll bar through Host.
        /// </summary>
        static ChatListVScroll Scroll(CompanyCloudSearch c) { return Host.Scroll(c); }

        [Fact]
        public void AvatarsAreLaidOutInColumnsWithNamesShortenedToFit()
        {
            var events = new List<CompanyCloudSearch.CloudSearchClickArgs>();
            var c = Make(0, 400, events);
            string longName = "一个非常非常非常非常长的企业名称";
            c.Items.Add(new CloudSearchItem("a", "短名", Host.Image(40, Color.Red)));
            c.Items.Add(new CloudSearchItem("b", longName, Host.Image(40, Color.Red)));
            c.Items.Add(new CloudSearchItem("c", "第三", Host.Image(40, Color.Red)));
            Host.Paint(c);

            // Two columns of 150 in a width of 300; the second row starts one pitch (112) lower.
            Assert.Equal(new Rectangle(55, 36, 40, 40), c.Items[0].RectImage);
            // Avatars are centred in their column: 150 / 2 - 40 / 2 = 55, and the second column
            // adds 150, giving 205.
            Assert.Equal(new Rectangle(205, 36, 40, 40), c.Items[1].RectImage);
            // The third item wraps back to the first column, one pitch lower: 36 + 112 = 148.
            Assert.Equal(new Rectangle(55, 148, 40, 40), c.Items[2].RectImage);
            Assert.Equal("短名", c.Items[0].ShowContent);

            // Names are measured in this 14-pixel font, which the width checks below must share.
            var font = new Font("微软雅黑", 14, GraphicsUnit.Pixel);
            string shown = c.Items[1].ShowContent;
            Assert.EndsWith("...", shown);
            Assert.StartsWith(shown.Substring(0, shown.Length - 3), longName);
            // The shortened name, ellipsis included, fits the 150-wide column.
            Assert.True(Host.Width(shown, font) <= 150);
            // Keeping one more character would overflow, so the name keeps as many characters as
            // the column allows.
            string oneMore = longName.Substring(0, shown.Length - 2) + "...";
            Assert.True(Host.Width(oneMore, font) > 150);
            Assert.Empty(events);
        }

        [Fact]
        public void AControlNarrowerThanOneColumnStacksTheAvatars()
        {
            var c = Make(2, 400, new List<CompanyCloudSearch.CloudSearchClickArgs>());
            c.Width = 100;
            Host.Paint(c);
            // A 100-wide control has a single column, so the avatar is centred at 50 - 20 = 30 and
            // the next one drops by the same 112.
            Assert.Equal(new Rectangle(30, 36, 40, 40), c.Items[0].RectImage);
            Assert.Equal(new Rectangle(30, 148, 40, 40), c.Items[1].RectImage);
        }

        [Fact]
        public void TheItemListWorksWhileEmptyAfterTheLastIsRemovedAndWhenCopied()
        {
            // Runs the empty, last-removed and copied cases on the item list through
            // Host.CheckList.
            Host.CheckList(new CompanyCloudSearch().Items, new CloudSearchItem("a", "甲", null), new CloudSearchItem("b", "乙", null));
        }

        [Fact]
        public void ClickingAnAvatarRaisesItsIdAndName()
        {
            var events = new List<CompanyCloudSearch.CloudSearchClickArgs>();
            var c = Make(3, 400, events);
            Host.Paint(c);
            Host.Click(c, Host.Center(c.Items[2].RectImage));
            var e = Assert.Single(events);
            Assert.Equal("id2", e.id);
            Assert.Equal("name2", e.name);

            events.Clear();
            // A click on empty space raises nothing.
            Host.Click(c, new Point(5, 5));
            Assert.Empty(events);
        }

        [Fact]
        public void TheWheelScrollsWithinTheContentAndTheBottomAsksForMore()
        {
            var events = new List<CompanyCloudSearch.CloudSearchClickArgs>();
            // Twenty items in a control 200 high make the content taller than the view.
            var c = Make(20, 200, events);
            Host.Paint(c);
            var scroll = Host.Scroll(c);
            int max = scroll.VirtualHeight - c.Height;
            Assert.True(max > 0);
            Assert.Empty(events);

            // One wheel step is a twentieth of the content, at least 50.
            Host.Wheel(c, -120);
            // For example, content 1200 high gives a step of 60; below 1000 the floor of 50
            // applies.
            Assert.Equal(System.Math.Max(50, scroll.VirtualHeight / 20), scroll.Value);
            // Forty steps go past the end, and Value stops at VirtualHeight minus the control
            // height.
            for (int i = 0; i < 40; i++) Host.Wheel(c, -120);
            Assert.Equal(max, scroll.Value);

            // At the bottom the slider touches the bottom edge: the paint asks for more items.
            Host.Paint(c);
            // At the largest scroll, the slider's bottom meets the control's bottom.
            Assert.Equal(c.Height, scroll.SliderBounds.Bottom);
            var e = Assert.Single(events);
            // The request for more items is one event whose argument is null, so handlers have to
            // accept a null argument.
            Assert.Null(e);

            // Hit tests follow the scroll: the last avatar is shown Value higher.
            events.Clear();
            Host.Click(c, Host.Shown(c.Items[19].RectImage, scroll.Value));
            Assert.Equal("id19", Assert.Single(events).id);

            // Scrolling back up stops at 0.
            for (int i = 0; i < 40; i++) Host.Wheel(c, 120);
            Assert.Equal(0, scroll.Value);
        }

        [Fact]
        public void TheBarIsDrawnAndHitOnlyWhenTheContentIsTaller()
        {
            var events = new List<CompanyCloudSearch.CloudSearchClickArgs>();
            var low = Make(2, 400, events);
            // With only two items nothing overflows, so no LightYellow track is painted at the
            // right edge.
            using (Bitmap bmp = Host.Paint(low))
                Assert.NotEqual(Color.LightYellow.ToArgb(), bmp.GetPixel(low.Width - 2, 10).ToArgb());
            // Without overflow, the slider bounds stay empty and the wheel leaves Value at 0.
            Assert.Equal(Rectangle.Empty, Scroll(low).SliderBounds);
            Host.Wheel(low, -120);
            Assert.Equal(0, Scroll(low).Value);

            var c = Make(20, 200, events);
            var scroll = Host.Scroll(c);
            using (Bitmap bmp = Host.Paint(c))
            {
                Rectangle slider = scroll.SliderBounds;
                Assert.Equal(0, slider.Y);
                // The slider is drawn Gray from the top, and the track below it is LightYellow.
                Assert.Equal(Color.Gray.ToArgb(), bmp.GetPixel(c.Width - 5, slider.Height / 2).ToArgb());
                Assert.Equal(Color.LightYellow.ToArgb(), bmp.GetPixel(c.Width - 2, c.Height - 2).ToArgb());
            }

            // Hovering the slider shows it in its hover colour until the pointer leaves the bar.
            Point slider2 = Host.Center(scroll.SliderBounds);
            Host.Move(c, slider2);
            using (Bitmap bmp = Host.Paint(c))
                Assert.Equal(Color.DarkGray.ToArgb(), bmp.GetPixel(slider2.X, slider2.Y).ToArgb());
            Host.Move(c, new Point(5, 5));
            using (Bitmap bmp = Host.Paint(c))
                Assert.Equal(Color.Gray.ToArgb(), bmp.GetPixel(slider2.X, slider2.Y).ToArgb());
        }

        [Fact]
        public void DraggingTheSliderAndClickingTheBarMoveTheContent()
        {
            var events = new List<CompanyCloudSearch.CloudSearchClickArgs>();
            var c = Make(20, 200, events);
            Host.Paint(c);
            var scroll = Host.Scroll(c);
            int max = scroll.VirtualHeight - c.Height;
            Rectangle slider = scroll.SliderBounds;
            // Track is the distance the slider can travel.
            int track = c.Height - slider.Height;

            Point p = Host.DragSlider(c, 30);
            Assert.True(scroll.IsMouseDown);
            // Value scales with slider travel, 30 * max / track; the slider may then be drawn at
            // 29 or 30.
            Assert.Equal(30 * max / track, scroll.Value);
            Assert.InRange(scroll.SliderBounds.Y, 29, 30);
            // Dragging far past the end clamps Value at max.
            p.Y += 970;
            Host.Move(c, p);
            Assert.Equal(max, scroll.Value);
            Host.Up(c, p);
            // Releasing clears IsMouseDown, and the drag raised no item events.
            Assert.False(scroll.IsMouseDown);
            Assert.Empty(events);

            // A click on the bar above the slider makes the slider jump there.
            Host.Click(c, new Point(c.Width - 5, slider.Height / 2));
            // A click on the bar at half the slider height sends the content back to 0.
            Assert.Equal(0, scroll.Value);
            Host.Click(c, new Point(c.Width - 5, c.Height / 2));
            // A bar click centres the slider on the pointer, to within one pixel.
            Assert.InRange(scroll.SliderBounds.Y, c.Height / 2 - slider.Height / 2 - 1, c.Height / 2 - slider.Height / 2);
            Assert.Empty(events);
        }
    }
}
