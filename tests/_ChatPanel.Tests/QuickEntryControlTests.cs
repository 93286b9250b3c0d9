/*
 * Checks the grid of quick-entry tiles. Three columns share the width, and rows are 112 high. A
 * 52-pixel icon sits 18 pixels from the top of the tile, over a caption of up to two lines that
 * each fit in 100 pixels. Text that will not fit ends in "...". A press and release on the same
 * icon raises ClickSend with the tile's menu, type, id and URL; the click type comes from the
 * tile's last constructor argument. Hover and press on a default tile must still leave the other
 * tiles and the scroll bar drawn. The wheel moves a twentieth of the virtual height per notch.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using _ChatPanel;
using _CustomChatPanel;
using Xunit;

namespace ChatPanelTests
{
    public class QuickEntryControlTests
    {
        static QuickEntryItem Tile(string title, int n)
        {
            // In these tests, tiles with n % 2 == 1 report OpenUrl and those with 0 report
            // SHowNewForm.
            return new QuickEntryItem(Host.Image(52, Color.Red), title, false, "menu" + n, "type" + n, "id" + n, "http://localhost/" + n, n % 2);
        }

        static QuickEntryControl Make(int count, int height, List<QuickEntryControl.QuickEntryClickArgs> events)
        {
            var c = new QuickEntryControl();
            c.Size = new Size(400, height);
            for (int i = 0; i < count; i++) c.Items.Add(Tile("入口" + i, i));
            c.ClickSend += (s, e) => events.Add(e);
            return c;
        }

        [Fact]
        public void TilesAreLaidOutInColumnsWithIconsAndTwoLineCaptions()
        {
            var c = Make(0, 400, new List<QuickEntryControl.QuickEntryClickArgs>());
            var font = new Font("微软雅黑", 13f, GraphicsUnit.Pixel);
            // The first title too wide for one line, all of whose shorter prefixes fit.
            string edge = "";
            while (Host.Width(edge, font) <= 100) edge += "宽";
            string longTitle = edge + edge + edge;
            // GDI+ cannot create a Graphics on an indexed pixel format, so this icon checks that
            // painting still succeeds.
            var indexed = new Bitmap(52, 52, PixelFormat.Format8bppIndexed);
            c.Items.Add(new QuickEntryItem(indexed, "短", false));
            c.Items.Add(Tile(edge, 1));
            c.Items.Add(Tile(longTitle, 2));
            c.Items.Add(Tile("第四", 3));
            // Adding an item that is already in the list leaves the count at 4.
            c.Items.Add(c.Items[3]);
            Assert.Equal(4, c.Items.Count);

            using (Bitmap shown = Host.Paint(c))
            {
                // Columns of 134, 133 and 133; rows 112 high; icons 52 square, 18 from the top.
                Assert.Equal(new Rectangle(41, 18, 52, 52), c.Items[0].ImageRect);
                Assert.Equal(new Rectangle(175, 18, 52, 52), c.Items[1].ImageRect);
                Assert.Equal(new Rectangle(307, 18, 52, 52), c.Items[2].ImageRect);
                Assert.Equal(new Rectangle(0, 112, 134, 112), c.Items[3].Bounds);
                // The indexed icon is rounded and drawn like the others.
                Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(201, 44).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(67, 112 + 44).ToArgb());
            }

            // A title that fits one line gets an empty second line.
            Assert.Equal(new[] { "短", "" }, c.Items[0].ShowContent);
            // The character that does not fit moves to the second line.
            Assert.Equal(new[] { edge.Substring(0, edge.Length - 1), "宽" }, c.Items[1].ShowContent);
            string[] two = c.Items[2].ShowContent;
            Assert.Equal(edge.Substring(0, edge.Length - 1), two[0]);
            // A title longer than two lines is cut on the second line, which ends in "..." and
            // still fits in 100.
            Assert.EndsWith("...", two[1]);
            Assert.True(Host.Width(two[1], font) <= 100);
        }

        [Fact]
        public void AControlNarrowerThanOneColumnStacksTheTiles()
        {
            var c = Make(2, 400, new List<QuickEntryControl.QuickEntryClickArgs>());
            c.Width = 100;
            Host.Paint(c);
            // At a width of 100 there is one column, and the icon is centred: (100 - 52) / 2 = 24.
            // The second tile sits one 112-pixel row lower.
            Assert.Equal(new Rectangle(24, 18, 52, 52), c.Items[0].ImageRect);
            Assert.Equal(new Rectangle(24, 112 + 18, 52, 52), c.Items[1].ImageRect);
        }

        [Fact]
        public void PressingAndReleasingOnAnIconSendsTheTilesAction()
        {
            var events = new List<QuickEntryControl.QuickEntryClickArgs>();
            var c = Make(4, 400, events);
            Host.Paint(c);
            Host.Click(c, Host.Center(c.Items[1].ImageRect));
            var e = Assert.Single(events);
            Assert.Equal(QuickEntryControl.ModuleClickType.OpenUrl, e.clicktype);
            Assert.Equal("http://localhost/1", e.moduleur);
            Assert.Equal("id1", e.mouduleid);
            Assert.Equal("type1", e.muduletype);
            Assert.Equal("menu1", e.ismenu);

            events.Clear();
            Host.Click(c, Host.Center(c.Items[2].ImageRect));
            Assert.Equal(QuickEntryControl.ModuleClickType.SHowNewForm, Assert.Single(events).clicktype);

            // Below the icon, on the caption, is no hit.
            events.Clear();
            // (67, 90) lies below the first icon, which ends at 70, on the caption. A click there
            // raises nothing.
            Host.Click(c, new Point(67, 90));
            Assert.Empty(events);
        }

        [Fact]
        public void MovingToAnotherTileBeforeReleasingSendsNothing()
        {
            var events = new List<QuickEntryControl.QuickEntryClickArgs>();
            var c = Make(4, 400, events);
            Host.Paint(c);
            Point from = Host.Center(c.Items[0].ImageRect), to = Host.Center(c.Items[1].ImageRect);
            Host.Move(c, from);
            Host.Down(c, from);
            // The release lands on another tile, so no event is raised.
            Host.Move(c, to);
            Host.Up(c, to);
            Assert.Empty(events);
        }

        [Fact]
        public void ADefaultTileHoveredOrPressedLeavesTheOtherTilesAndTheBarDrawn()
        {
            var c = Make(0, 150, new List<QuickEntryControl.QuickEntryClickArgs>());
            c.Items.Add(new QuickEntryItem(Host.Image(52, Color.Blue), "默认", true));
            for (int i = 1; i < 5; i++) c.Items.Add(Tile("入口" + i, i));
            Host.Paint(c);
            Point icon = Host.Center(c.Items[0].ImageRect);
            // The caption area under the default tile's icon, 30 pixels high.
            Rectangle caption = new Rectangle(c.Items[0].Bounds.X, c.Items[0].ImageRect.Bottom, c.Items[0].Bounds.Width, 30);

            Host.Move(c, icon);
            AssertAllDrawn(c, caption);
            Host.Down(c, icon);
            AssertAllDrawn(c, caption);
        }

        static void AssertAllDrawn(QuickEntryControl c, Rectangle caption)
        {
            using (Bitmap shown = Host.Paint(c))
            {
                // The pixel at the default tile's icon centre, 44 pixels down, must not show the
                // blue image itself.
                Assert.NotEqual(Color.Blue.ToArgb(), shown.GetPixel(c.Items[0].ImageRect.X + 26, 44).ToArgb());
                bool captionDrawn = false;
                for (int x = caption.Left; x < caption.Right; x++)
                    for (int y = caption.Top; y < caption.Bottom; y++)
                        captionDrawn |= shown.GetPixel(x, y).A > 0;
                Assert.True(captionDrawn);
                for (int i = 1; i < 5; i++)
                {
                    Rectangle r = c.Items[i].ImageRect;
                    Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(r.X + 26, r.Y + 5).ToArgb());
                }
                // The bottom pixel 10 from the right edge shows the scroll bar's back colour, so
                // the bar was still drawn.
                Assert.Equal(Host.Scroll(c).BackColor.ToArgb(), shown.GetPixel(c.Width - 10, c.Height - 1).ToArgb());
            }
        }

        [Fact]
        public void TheWheelScrollsTheGrid()
        {
            var events = new List<QuickEntryControl.QuickEntryClickArgs>();
            var c = Make(30, 300, events);
            Host.Paint(c);
            var scroll = Host.Scroll(c);
            // 30 tiles in three columns give 10 rows of 112, and the virtual height adds one more
            // 112-pixel row: 1232.
            Assert.Equal(10 * 112 + 112, scroll.VirtualHeight);
            Host.Wheel(c, -120);
            // One notch down moves 1232 / 20 = 61.
            Assert.Equal(1232 / 20, scroll.Value);
            for (int i = 0; i < 30; i++) Host.Wheel(c, -120);
            // The value stops at 1232 - 300 = 932.
            Assert.Equal(1232 - 300, scroll.Value);

            Host.Paint(c);
            // Clicks tile 27's icon where it is drawn at this scroll value.
            Host.Click(c, Host.Shown(c.Items[27].ImageRect, scroll.Value));
            Assert.Equal("id27", Assert.Single(events).mouduleid);

            for (int i = 0; i < 30; i++) Host.Wheel(c, 120);
            // Thirty notches up return the value to 0 and stop there.
            Assert.Equal(0, scroll.Value);
        }
    }
}
