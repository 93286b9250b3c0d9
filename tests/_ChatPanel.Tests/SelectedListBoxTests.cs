/*
 * Tests the selected-tags box, whose tags flow left to right in 28-pixel rows, each with a clear
 * icon at its right end. Make fixes the width at 200, gives the icon coloured idle, hover and
 * pressed images, and records every ClickImage event. Clicking an icon removes that tag and raises
 * one event. Tags can also be removed through the RemoveItem overloads and listed with GetAllItem
 * and GetCurrentSelect.
 */
using System.Collections.Generic;
using System.Drawing;
using _ChatPanel.HaveSelectedItem;
using _CustomChatPanel;
using Xunit;

namespace ChatPanelTests
{
    public class SelectedListBoxTests
    {
        static SelectedListBox Make(int height, List<ClickItemEventArgs> events)
        {
            var c = new SelectedListBox();
            c.Size = new Size(200, height);
            c.QingchuStatus1 = Host.Image(24, Color.Blue);
            c.QingchuStatus2 = Host.Image(24, Color.Red);
            c.QingchuStatus3 = Host.Image(24, Color.Green);
            c.ClickImage += (s, e) => events.Add(e);
            return c;
        }

        /// <summary>
        /// Expected tag width: 9 pixels before the name, then the name measured in the 12-pixel
        /// font, then the 24-pixel icon, rounded up and less 3.
        /// </summary>
        static int TagWidth(string name)
        {
            var font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            return (int)System.Math.Ceiling(9 + Host.Width(name, font) + 24) - 3;
        }

        [Fact]
        public void TagsWrapAcrossRowsWithAClearIcon()
        {
            var c = Make(200, new List<ClickItemEventArgs>());
            string longName = "一个名字非常非常非常非常长的讨论组";
            c.Items.Add(new SelectedItem("1", "张三", false, null));
            c.Items.Add(new SelectedItem("2", "李四", false, null));
            c.Items.Add(new SelectedItem("g", longName, true, new List<string> { "1", "5" }));
            Bitmap shown = Host.Paint(c);

            int w0 = TagWidth("张三");
            // Tags start at x 6, y 0 with a 6-pixel gap, so the second begins at 6 + w0 + 6. The
            // icon fills the tag's last 24 pixels from y 2, and its centre (6 + w0 - 12, 14) shows
            // idle blue.
            Assert.Equal(new Rectangle(6, 0, w0, 28), c.Items[0].Bounds);
            Assert.Equal(new Rectangle(6 + w0 + 6, 0, TagWidth("李四"), 28), c.Items[1].Bounds);
            Assert.Equal(new Rectangle(6 + w0 - 24, 2, 24, 24), c.Items[0].ImageClickRect);
            Assert.Equal(Color.Blue.ToArgb(), shown.GetPixel(6 + w0 - 12, 14).ToArgb());

            // Too long for any row: a row of its own, shortened with "...".
            Assert.Equal(new Rectangle(6, 34, 184, 28), c.Items[2].Bounds);
            Assert.EndsWith("...", c.Items[2].ShowContent);
            Assert.StartsWith(c.Items[2].ShowContent.Substring(0, c.Items[2].ShowContent.Length - 3), longName);
            // The shortened text with its "..." fits 184 - 9 - 24 = 151 pixels, the tag less its
            // padding and icon; its row starts at 28 + 6 = 34.
            Assert.True(Host.Width(c.Items[2].ShowContent, new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134)) <= 184 - 9 - 24);

            // Hovering and pressing the icon change its image.
            Point icon = Host.Center(c.Items[1].ImageClickRect);
            Host.Move(c, icon);
            Assert.Equal(Color.Red.ToArgb(), Host.Paint(c).GetPixel(icon.X, icon.Y).ToArgb());
            Host.Down(c, icon);
            Assert.Equal(Color.Green.ToArgb(), Host.Paint(c).GetPixel(icon.X, icon.Y).ToArgb());
        }

        [Fact]
        public void ClickingTheClearIconRemovesTheTagAndReportsIt()
        {
            var events = new List<ClickItemEventArgs>();
            var c = Make(200, events);
            c.Items.Add(new SelectedItem("1", "张三", false, null));
            c.Items.Add(new SelectedItem("g", "讨论组", true, new List<string> { "1", "5" }));
            Host.Paint(c);

            // A press on the name, not the icon, removes nothing.
            Host.Click(c, new Point(10, 14));
            Assert.Empty(events);

            // A full click on the group's icon gives one QingChu event carrying the group's name,
            // its id and its member ids as Removeid, and leaves only the other tag.
            Host.Click(c, Host.Center(c.Items[1].ImageClickRect));
            var e = Assert.Single(events);
            Assert.Equal(ClickType.QingChu, e.Type);
            Assert.Equal("讨论组", e.EnterInfo.pubActName);
            Assert.Equal("g", e.EnterInfo.pubActId);
            Assert.Equal(new List<string> { "1", "5" }, e.Removeid);
            Assert.Equal(1, c.Items.Count);
            Assert.Equal("1", c.Items[0].Memid);
        }

        [Fact]
        public void TagsAreRemovedByIdByMembersAndByDictionaryAndListed()
        {
            var c = Make(200, new List<ClickItemEventArgs>());
            c.Items.Add(new SelectedItem("1", "张三", false, null));
            c.Items.Add(new SelectedItem("g1", "组一", true, new List<string> { "1", "2" }));
            c.Items.Add(new SelectedItem("g2", "组二", true, new List<string> { "2", "3" }));
            c.Items.Add(new SelectedItem("4", "李四", false, null));
            c.Items.Add(new SelectedItem("5", "王五", false, null));

            // GetAllItem replaces the list's contents, dropping the stale entry, and gives ids in
            // insertion order; GetCurrentSelect gives a group's member ids.
            var all = new List<string> { "stale" };
            c.GetAllItem(ref all);
            Assert.Equal(new List<string> { "1", "g1", "g2", "4", "5" }, all);
            var members = new List<string>();
            c.GetCurrentSelect("g2", ref members);
            Assert.Equal(new List<string> { "2", "3" }, members);

            c.RemoveItem("1");
            // After tag 1 goes by id, this list removes group g1, whose members 1 and 2 are both
            // listed, keeps g2, whose member 3 is not listed, and ignores the unknown id 9.
            c.RemoveItem(new List<string> { "1", "2", "9" });
            c.GetAllItem(ref all);
            Assert.Equal(new List<string> { "g2", "4", "5" }, all);

            // Keys are removed whatever their bool value, so both 4 and 5 go, and the unknown key
            // x changes nothing.
            c.RemoveItem(new Dictionary<string, bool> { { "4", true }, { "5", false }, { "x", true } });
            c.GetAllItem(ref all);
            Assert.Equal(new List<string> { "g2" }, all);

            // Runs the shared list checks on an empty Items collection with two fresh tags.
            Host.CheckList(new SelectedListBox().Items, new SelectedItem("a", "甲", false, null), new SelectedItem("b", "乙", false, null));
        }

        [Fact]
        public void TheWheelScrollsTheTags()
        {
            // Twenty tags overflow 60 pixels, and each notch moves an eighth of the virtual
            // height. Scrolling clamps at VirtualHeight - 60, so one notch back gives
            // VirtualHeight - 60 - VirtualHeight / 8.
            var c = Make(60, new List<ClickItemEventArgs>());
            for (int i = 0; i < 20; i++) c.Items.Add(new SelectedItem("m" + i, "成员" + i, false, null));
            Host.Paint(c);
            var scroll = Host.Scroll(c);
            Assert.True(scroll.VirtualHeight > 60);
            Host.Wheel(c, -120);
            Assert.Equal(scroll.VirtualHeight / 8, scroll.Value);
            for (int i = 0; i < 20; i++) Host.Wheel(c, -120);
            Assert.Equal(scroll.VirtualHeight - 60, scroll.Value);
            Host.Wheel(c, 120);
            Assert.Equal(scroll.VirtualHeight - 60 - scroll.VirtualHeight / 8, scroll.Value);
        }
    }
}
