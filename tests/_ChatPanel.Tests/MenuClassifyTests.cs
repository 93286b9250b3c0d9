/*
 * Checks the two-level menu control. Tabs sit in a bottom row 40 pixels high, each a fifth of the
 * width, and the selected tab's sub-entries fill the space above in rows of four. Painting selects
 * the first tab. A click on a tab raises ClickMenu with type First and an empty second name. A
 * press and release on a sub-entry raises type Second with both titles. Hover and mouse-leave
 * change the tab's fill and the sub-entry's text colour. The tab list is also driven through the
 * shared Host.CheckList sequence.
 */
using System.Collections.Generic;
using System.Drawing;
using _CustomChatPanel;
using Xunit;

namespace ChatPanelTests
{
    public class MenuClassifyTests
    {
        /// <summary>
        /// Builds a 400 by 108 control with tabs A, B and C from the dictionary, then D. Tab A gets
        /// the six sub-entries a1 to a6, B gets b1 and b2, and C gets none. Each ClickMenu argument
        /// is recorded in events.
        /// </summary>
        static MenuClassify Make(List<MenuClassify.MenuClickArgs> events)
        {
            var tabs = new Dictionary<string, string> { { "A", "1" }, { "B", "2" }, { "C", "3" } };
            var c = new MenuClassify(tabs, new List<string> { "a1", "a2", "a3", "a4", "a5", "a6" });
            c.Size = new Size(400, 108);
            c.AddFirstItem(new List<string> { "D" });
            c.AddSubitem("B", new List<string> { "b1", "b2" });
            c.ClickMenu += (s, e) => events.Add(e);
            return c;
        }

        [Fact]
        public void TabsTakeAFifthOfTheWidthAndSubEntriesFormRowsOfFour()
        {
            var c = Make(new List<MenuClassify.MenuClickArgs>());
            // No tab is selected until the first paint, which selects the first tab, A.
            Assert.Null(c.GetMenuFirstName());
            Host.Paint(c);
            Assert.Equal("A", c.GetMenuFirstName());
            Assert.Equal(4, c.Items.Count);
            // The tab row starts at 108 - 40 = 68. Each tab is 400 / 5 = 80 wide, so the four tabs
            // span 0 to 320 and leave the last fifth empty.
            Assert.Equal(new Rectangle(0, 68, 80, 40), c.Items[0].Bounds);
            Assert.Equal(new Rectangle(240, 68, 80, 40), c.Items[3].Bounds);
            var subs = c.Items[0].SubItems;
            Assert.Equal(6, subs.Count);
            // Sub-entries are 400 / 4 = 100 wide and 34 high. Entry index 4, a5, wraps to the
            // second row at y = 34.
            Assert.Equal(new Rectangle(0, 0, 100, 34), subs[0].Bounds);
            Assert.Equal(new Rectangle(300, 0, 100, 34), subs[3].Bounds);
            Assert.Equal(new Rectangle(0, 34, 100, 34), subs[4].Bounds);
            Assert.Equal("b2", c.Items[1].SubItems[1].SubItemTitle);
            Assert.Empty(c.Items[2].SubItems);
        }

        [Fact]
        public void ClickingATabSelectsItAndShowsItsSubEntries()
        {
            var events = new List<MenuClassify.MenuClickArgs>();
            var c = Make(events);
            Host.Paint(c);
            // A click on tab B reports only the tab and selects it.
            Host.Click(c, Host.Center(c.Items[1].Bounds));
            var e = Assert.Single(events);
            Assert.Equal(MenuClassify.MenuType.First, e.type);
            Assert.Equal("B", e.FirstMenuName);
            Assert.Equal("", e.SecondMenuName);
            Assert.Equal("B", c.GetMenuFirstName());

            Host.Paint(c);
            // The next paint lays out B's entries: b2 is the second cell of the top row.
            Assert.Equal(new Rectangle(100, 0, 100, 34), c.Items[1].SubItems[1].Bounds);

            // A compact control shows no sub-entries, so the pointer on a tab hovers and presses
            // the tab.
            events.Clear();
            var compact = Make(events);
            // With a height of 40 the control holds only the tab row, so the tabs start at y = 0.
            compact.Height = 40;
            Host.Paint(compact);
            Host.Move(compact, Host.Center(compact.Items[1].Bounds));
            using (var bmp = Host.Paint(compact))
                Assert.Equal(Color.FromArgb(0xee, 0xee, 0xee).ToArgb(), bmp.GetPixel(compact.Items[1].Bounds.X + 1, 1).ToArgb());
            Host.Click(compact, Host.Center(compact.Items[1].Bounds));
            Assert.Equal(MenuClassify.MenuType.First, Assert.Single(events).type);
            Assert.Equal("B", compact.GetMenuFirstName());
        }

        [Fact]
        public void TheTabListWorksWhileEmptyAfterTheLastIsRemovedAndWhenCopied()
        {
            var c = new MenuClassify();
            // The tab list must handle lookups and removals while empty, then adds, copies and
            // Clear.
            Host.CheckList(c.Items, new _ChatPanel.MenuClassify.MenuItem11("甲"), new _ChatPanel.MenuClassify.MenuItem11("乙"));

            // A tab put in another's place belongs to the control; null is refused.
            c.Items.Add(new _ChatPanel.MenuClassify.MenuItem11("甲"));
            var replacement = new _ChatPanel.MenuClassify.MenuItem11("乙");
            // Assigning through the indexer gives the new tab this control as its
            // OwnerChatListBox.
            c.Items[0] = replacement;
            Assert.Same(c, replacement.OwnerChatListBox);
            Assert.Throws<System.ArgumentNullException>(() => c.Items[0] = null);
        }

        [Fact]
        public void PressingAndReleasingOnASubEntryReportsBothTitles()
        {
            var events = new List<MenuClassify.MenuClickArgs>();
            var c = Make(events);
            Host.Paint(c);
            // a6 is index 5: second row, second column, at (100, 34).
            Host.Click(c, Host.Center(c.Items[0].SubItems[5].Bounds));
            var e = Assert.Single(events);
            Assert.Equal(MenuClassify.MenuType.Second, e.type);
            Assert.Equal("A", e.FirstMenuName);
            Assert.Equal("a6", e.SecondMenuName);

            // Releasing away from the entries reports nothing.
            events.Clear();
            Host.Move(c, Host.Center(c.Items[0].SubItems[1].Bounds));
            Host.Down(c, Host.Center(c.Items[0].SubItems[1].Bounds));
            // (350, 50) lies in the fourth column of the second row, which A leaves empty. The
            // release there cancels the press made on a2.
            Host.Move(c, new Point(350, 50));
            Host.Up(c, new Point(350, 50));
            Assert.Empty(events);
        }

        [Fact]
        public void HoveringColoursTheEntryAndLeavingClearsIt()
        {
            var c = Make(new List<MenuClassify.MenuClickArgs>());
            Host.Paint(c);
            Point corner = new Point(c.Items[2].Bounds.X + 1, c.Items[2].Bounds.Y + 1);
            int normal = Color.FromArgb(0xf7, 0xf7, 0xf7).ToArgb();
            int hover = Color.FromArgb(0xee, 0xee, 0xee).ToArgb();
            int selected = Color.FromArgb(0x1e, 0xc9, 0xd5).ToArgb();
            using (var bmp = Host.Paint(c))
            {
                Assert.Equal(normal, bmp.GetPixel(corner.X, corner.Y).ToArgb());
                // (1, 69) is just inside tab A, which the first paint selected.
                Assert.Equal(selected, bmp.GetPixel(1, 69).ToArgb());
            }

            Host.Move(c, Host.Center(c.Items[2].Bounds));
            using (var bmp = Host.Paint(c))
                Assert.Equal(hover, bmp.GetPixel(corner.X, corner.Y).ToArgb());

            Host.Leave(c);
            using (var bmp = Host.Paint(c))
                Assert.Equal(normal, bmp.GetPixel(corner.X, corner.Y).ToArgb());

            // A hovered sub-entry's text turns black.
            Rectangle cell = c.Items[0].SubItems[0].Bounds;
            // Looks for any pure black pixel inside the cell of a1, which shows only while that
            // entry is hovered.
            System.Func<Bitmap, bool> hasHoverText = bmp =>
            {
                for (int x = cell.X; x < cell.Right; x++)
                    for (int y = cell.Y; y < cell.Bottom; y++)
                        if (bmp.GetPixel(x, y).ToArgb() == Color.Black.ToArgb()) return true;
                return false;
            };
            using (var bmp = Host.Paint(c)) Assert.False(hasHoverText(bmp));
            Host.Move(c, Host.Center(cell));
            using (var bmp = Host.Paint(c)) Assert.True(hasHoverText(bmp));
            Host.Leave(c);
            using (var bmp = Host.Paint(c)) Assert.False(hasHoverText(bmp));
        }
    }
}
