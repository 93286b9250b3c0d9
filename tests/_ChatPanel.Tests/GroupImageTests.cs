/*
 * Checks the GroupImage member grid: card layout, nickname shortening, card and remove clicks,
 * hover images and scrolling. Make builds a 150-wide control of members m0/n0 onward, sets the two
 * QingChu images and records each ClickVScroll event. A ClickQingChu click also takes the card out
 * of Items, so count checks come after the event checks. Tests paint first, so Bounds, HeadRect
 * and ImageClickRect are set.
 */
using System.Collections.Generic;
using System.Drawing;
using _CustomChatPanel;
using _CustomChatPanel.GroupImage;
using Xunit;
using GroupImageControl = _CustomChatPanel.GroupImage.GroupImage;

namespace ChatPanelTests
{
    public class GroupImageTests
    {
        static GroupImageControl Make(int count, int height, List<GroupImageControl.GroupImageClickEventArgs> events)
        {
            var c = new GroupImageControl();
            c.Size = new Size(150, height);
            // QingChuStatus1 is the idle remove icon and QingChuStatus2 the one shown while the
            // icon is hovered; the pixel checks compare these colours.
            c.QingChuStatus1 = Host.Image(12, Color.Blue);
            c.QingChuStatus2 = Host.Image(12, Color.Red);
            for (int i = 0; i < count; i++)
                c.Items.Add(new GroupImageItem("m" + i, "n" + i, Host.Image(38, Color.Green)));
            c.ClickVScroll += (s, e) => events.Add(e);
            return c;
        }

        [Fact]
        public void CardsAreLaidOutInRowsWithNicknamesShortenedToFit()
        {
            var c = Make(3, 300, new List<GroupImageControl.GroupImageClickEventArgs>());
            string longName = "一个很长很长的群成员昵称";
            c.Items.Add(new GroupImageItem("long", longName, Host.Image(38, Color.Green)));
            Host.Paint(c);

            Assert.Equal(new Rectangle(0, 0, 50, 62), c.Items[0].Bounds);
            // Cards are 50 wide and placed 58 apart.
            Assert.Equal(new Rectangle(58, 0, 50, 62), c.Items[1].Bounds);
            // A third card would run past the control, so the row wraps.
            Assert.Equal(new Rectangle(0, 69, 50, 62), c.Items[2].Bounds);
            // Rows are 69 apart, and the avatar sits 6 in from the card's left: 58 + 6 = 64.
            Assert.Equal(new Rectangle(58, 69, 50, 62), c.Items[3].Bounds);
            Assert.Equal(new Rectangle(64, 69, 38, 38), c.Items[3].HeadRect);
            Assert.Equal("n0", c.Items[0].ShowNickContent);

            string shown = c.Items[3].ShowNickContent;
            Assert.EndsWith("...", shown);
            Assert.StartsWith(shown.Substring(0, shown.Length - 3), longName);
            // Nicknames must fit the 50-wide card in a 9-point font.
            Assert.True(Host.Width(shown, new Font("微软雅黑", 9)) <= 50);
        }

        [Fact]
        public void ClickingACardReportsTheMember()
        {
            var events = new List<GroupImageControl.GroupImageClickEventArgs>();
            var c = Make(3, 300, events);
            // Without admin rights, a click only reports the card and removes nothing.
            c.IsGuanLiYuan = false;
            Host.Paint(c);
            Host.Click(c, Host.Center(c.Items[1].HeadRect));
            var e = Assert.Single(events);
            Assert.Equal(GroupImageControl.GroupImageClickType.ClickCard, e.clicktype);
            Assert.Equal("m1", e.memid);
            Assert.Equal("n1", e.name);
            Assert.Equal(3, c.Items.Count);
        }

        [Fact]
        public void AnAdminRemovesAMemberWithTheIconShownOnHoverButNotTheManager()
        {
            var events = new List<GroupImageControl.GroupImageClickEventArgs>();
            var c = Make(3, 300, events);
            c.ManagerMemid = "m0";
            Host.Paint(c);
            var target = c.Items[1];
            // The manager's card has no remove rectangle.
            Assert.Equal(Rectangle.Empty, c.Items[0].ImageClickRect);
            // The icon sits at the card's top right: 58 + 50 - 12 = 96 across, 32 down.
            Assert.Equal(new Rectangle(96, 32, 12, 12), target.ImageClickRect);

            // Hovering the card shows the icon; hovering the icon itself swaps its image.
            Host.Move(c, Host.Center(target.HeadRect));
            using (var bmp = Host.Paint(c))
                Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(target.ImageClickRect.X + 2, target.ImageClickRect.Y + 2).ToArgb());
            Point icon = new Point(target.ImageClickRect.X + 6, target.ImageClickRect.Y + 3);
            Host.Move(c, icon);
            using (var bmp = Host.Paint(c))
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(target.ImageClickRect.X + 2, target.ImageClickRect.Y + 2).ToArgb());

            // Clicking the icon reports the member and removes that card from Items.
            Host.Click(c, icon);
            var e = Assert.Single(events);
            Assert.Equal(GroupImageControl.GroupImageClickType.ClickQingChu, e.clicktype);
            Assert.Equal("m1", e.memid);
            Assert.Equal("n1", e.name);
            Assert.Equal(2, c.Items.Count);
            Assert.False(c.Items.Contains(target));

            // The manager's card has no icon: its corner is a card click.
            events.Clear();
            Host.Click(c, new Point(c.Items[0].Bounds.Right - 6, 35));
            Assert.Equal(GroupImageControl.GroupImageClickType.ClickCard, Assert.Single(events).clicktype);
            Assert.Equal(2, c.Items.Count);
        }

        [Fact]
        public void TheCardListWorksWhileEmptyAfterTheLastIsRemovedAndWhenCopied()
        {
            Host.CheckList(new GroupImageControl().Items, new GroupImageItem("a", "甲", null), new GroupImageItem("b", "乙", null));
        }

        [Fact]
        public void TheWheelAndTheBarScrollTheGrid()
        {
            var events = new List<GroupImageControl.GroupImageClickEventArgs>();
            // Thirty cards in a control 150 high overflow the view.
            var c = Make(30, 150, events);
            c.IsGuanLiYuan = false;
            Host.Paint(c);
            var scroll = Host.Scroll(c);
            int max = scroll.VirtualHeight - c.Height;
            Assert.True(max > 0);

            Host.Wheel(c, -120);
            // A wheel step moves an eighth of the content, and one step up returns to 0.
            Assert.Equal(scroll.VirtualHeight / 8, scroll.Value);
            Host.Wheel(c, 120);
            Assert.Equal(0, scroll.Value);

            // Dragging 500 down goes past the end and clamps Value at max.
            Host.Up(c, Host.DragSlider(c, 500));
            Assert.Equal(max, scroll.Value);

            // A click at the top of the bar sends the content back to 0.
            Host.Click(c, new Point(c.Width - 5, 2));
            Assert.Equal(0, scroll.Value);
            Assert.Empty(events);

            // Cards are hit where they are shown after scrolling.
            for (int i = 0; i < 8; i++) Host.Wheel(c, -120);
            // Eight wheel steps scroll as far as allowed, and the repaint sets the shifted
            // positions before the hit test.
            Host.Paint(c);
            // Card 27 is in the last rows, which are only reachable after scrolling.
            Host.Click(c, Host.Shown(c.Items[27].HeadRect, scroll.Value));
            Assert.Equal("m27", Assert.Single(events).memid);
        }
    }
}
