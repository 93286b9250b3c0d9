/*
 * Exercises the GroupDeatail panel: the title and group-name shortening, the clickable links and
 * icons in each row kind, member cards, the exit button and scrolling. Make builds a 300-wide
 * panel for an admin or a plain member, with ten rows in order: title, owner, own nickname, one
 * switch, search box, label, three member cards and exit. It records every ClickVScroll event and
 * paints once, so Bounds and ImageClickRect are ready. An edit click leaves its row in
 * Selectedstate 0 until ClearSelected stores the new text.
 */
using System.Collections.Generic;
using System.Drawing;
using _ChatPanel.ChatSet;
using _CustomChatPanel;
using Xunit;
using Args = _ChatPanel.ChatSet.GroupDeatail.GroupDetailItemClickEventArgs;
using Kind = _ChatPanel.ChatSet.GroupDeatail.GroupImageClickType;
using Row = _ChatPanel.ChatSet.GroupDeatail.GroupDetailItemState;

namespace ChatPanelTests
{
    public class GroupDeatailTests
    {
        /// <summary>
        /// The title-width assertion only holds if nameFont matches the font the panel measures the
        /// group name with.
        /// </summary>
        readonly Font font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
        readonly Font nameFont = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
        readonly Image off = Host.Image(18, Color.Gray), on = Host.Image(18, Color.Green);

        GroupDeatail Make(bool admin, int height, List<Args> events, string groupName = "产品组")
        {
            var c = new GroupDeatail(groupName, "某公司", admin, false, Host.Image(38, Color.Orange));
            c.Size = new Size(300, height);
            c.GroupID = "g1";
            c.Edit1 = Host.Image(15, Color.Purple);
            c.QunZhuName = "老王";
            c.MyNickName = "小李";
            c.MemberCout = 3;
            // Member m0 is the manager, whose card gets no remove area.
            c.ManagerMemid = "m0";
            c.SlectedStatus1 = off;
            c.SlectedStatus2 = off;
            c.SlectedStatus4 = on;
            c.SlectedStatus5 = on;
            c.QingChuStatus1 = Host.Image(12, Color.Blue);
            c.QingChuStatus2 = Host.Image(12, Color.Red);
            c.QingChuStatus3 = Host.Image(12, Color.Green);
            // A single 118-wide image serves all three DuanKai states, so the exit button has one
            // fixed size.
            c.DuanKai1 = Host.Image(118, Color.White);
            c.DuanKai2 = c.DuanKai1;
            c.DuanKai3 = c.DuanKai1;
            c.Items.Add(new GroupDetailItem("", 60, 0, font, Color.Black, 1, null, Row.QunTitle));
            c.Items.Add(new GroupDetailItem("", 40, 10, font, Color.Black, 1, null, Row.QunZhu));
            // Rows with a gap of 0 sit directly under the row above.
            c.Items.Add(new GroupDetailItem("我在本群的昵称", 40, 0, font, Color.Black, 1, null, Row.MyNickName));
            c.Items.Add(new GroupDetailItem("消息免打扰", 40, 0, font, Color.Black, 1, off, Row.Check));
            c.Items.Add(new GroupDetailItem("", 30, 10, font, Color.Black, 1, Host.Image(14, Color.Gray), Row.SearchBox));
            c.Items.Add(new GroupDetailItem("", 30, 10, font, Color.Black, 1, null, Row.Label));
            for (int i = 0; i < 3; i++)
                c.Items.Add(new GroupDetailItem("m" + i, "成员" + i, Host.Image(38, Color.Green), Row.HeadImage, 62));
            c.Items.Add(new GroupDetailItem("退出群", 50, 20, font, Color.Red, 1, c.DuanKai1, Row.Exit));
            c.ClickVScroll += (s, e) => events.Add(e);
            // Painting here gives every row its Bounds before any test clicks.
            Host.Paint(c);
            return c;
        }

        static Point At(Rectangle r) { return Host.Center(r); }

        [Fact]
        public void TheTitleRowShowsTheGroupAndItsEditIconOpensAnEditThatClearSelectedEnds()
        {
            var events = new List<Args>();
            var c = Make(true, 600, events);
            var title = c.Items[0];
            Assert.Equal(new Rectangle(0, 0, 300, 60), title.Bounds);
            // The group avatar is drawn 13 from the left, and its centre, 13 + 19, is sampled for
            // the orange image.
            using (var shown = Host.Paint(c))
                Assert.Equal(Color.Orange.ToArgb(), shown.GetPixel(13 + 19, 19).ToArgb());
            Graphics g = Host.Measurer;
            float nameWidth = Host.Width("产品组", nameFont);
            // The edit icon follows the avatar and the name: 13 + 38 + 12 + name width + 8 across,
            // (60 - 14) / 2 = 23 down, 15 by 14.
            Assert.Equal(new Rectangle((int)(13 + 38 + 12 + nameWidth + 8), (60 - 14) / 2, 15, 14), title.ImageClickRect);
            // A name that fits in 170 comes back unchanged.
            Assert.Equal("产品组", c.GetShowGroupName(g, nameFont, 170, "产品组"));
            string longName = "一个名字非常非常非常非常非常长的群";
            string shortened = c.GetShowGroupName(g, nameFont, 170, longName);
            Assert.EndsWith("...", shortened);
            Assert.StartsWith(shortened.Substring(0, shortened.Length - 3), longName);
            // Shortening drops characters, so the result with its ellipsis stays shorter than the
            // full name plus three.
            Assert.True(shortened.Length < longName.Length + 3);

            Host.Click(c, At(title.ImageClickRect));
            var e = Assert.Single(events);
            Assert.Equal(Kind.XiuGaiQunBeiZhu, e.clicktype);
            Assert.Equal("g1", e.GroupID);
            Assert.Equal(title.Bounds, e.Qunrect);
            // The edit click leaves the title in state 0 until ClearSelected is called.
            Assert.Equal(0, title.Selectedstate);

            // With true, ClearSelected stores the group name; with false, it stores the own
            // nickname, as the next test shows.
            c.ClearSelected(true, "新群名");
            Assert.Equal("新群名", c.GroupName);
            Assert.Equal(1, title.Selectedstate);

            // Once the edit is over, a later drag of the bar is only a drag.
            c.Height = 200;
            Host.Paint(c);
            events.Clear();
            var scroll = Host.Scroll(c);
            // A drag of 20 followed by a release moves Value but raises no edit event.
            Host.Up(c, Host.DragSlider(c, 20));
            Assert.True(scroll.Value > 0);
            Assert.Empty(events);

            // No edit icon for a member who is not an admin.
            var member = Make(false, 600, events);
            // Without admin rights the title has no edit rectangle.
            Assert.Equal(Rectangle.Empty, member.Items[0].ImageClickRect);
        }

        [Fact]
        public void TheOwnerNicknameSwitchSearchAndMemberRowsRaiseTheirEvents()
        {
            var events = new List<Args>();
            var c = Make(true, 600, events);

            // The owner row's link raises ZhuanRangQunZhu.
            Host.Click(c, At(c.Items[1].ImageClickRect));
            Assert.Equal(Kind.ZhuanRangQunZhu, events[0].clicktype);

            var nick = c.Items[2];
            Host.Click(c, At(nick.ImageClickRect));
            Assert.Equal(Kind.XiuGaiMyNickName, events[1].clicktype);
            Assert.Equal(0, nick.Selectedstate);
            c.ClearSelected(false, "小张");
            Assert.Equal("小张", c.MyNickName);
            Assert.Equal(1, nick.Selectedstate);

            var check = c.Items[3];
            Host.Click(c, At(check.ImageClickRect));
            Assert.Equal(Kind.ClickCheck, events[2].clicktype);
            Assert.Equal("消息免打扰", events[2].name);
            // The switch event puts the row text in name and the new setting in memid: "1" when
            // turned on, "0" when turned off.
            Assert.Equal("1", events[2].memid);
            Assert.Same(on, check.ImageClick);
            Host.Click(c, At(check.ImageClickRect));
            Assert.Equal("0", events[3].memid);

            // The whole search row is clickable, and its Bounds come back in Qunrect.
            Host.Click(c, At(c.Items[4].Bounds));
            Assert.Equal(Kind.ClickSearchBox, events[4].clicktype);
            Assert.Equal(c.Items[4].Bounds, events[4].Qunrect);

            // The label row's link raises AddMember.
            Host.Click(c, At(c.Items[5].ImageClickRect));
            Assert.Equal(Kind.AddMember, events[5].clicktype);
            Assert.Equal(6, events.Count);

            // Text beside the links is no link.
            Host.Click(c, new Point(60, c.Items[1].Bounds.Y + 5));
            Assert.Equal(6, events.Count);
        }

        [Fact]
        public void MembersOpenTheirCardAnAdminRemovesOthersAndTheExitButtonLeaves()
        {
            var events = new List<Args>();
            var c = Make(true, 600, events);
            var manager = c.Items[6];
            var other = c.Items[7];
            // The first card starts 9 from the left and 12 below the label; the next is 58 further
            // on, 9 + 58 = 67.
            Assert.Equal(new Rectangle(9, c.Items[5].Bounds.Bottom + 12, 50, 62), manager.Bounds);
            Assert.Equal(new Rectangle(67, manager.Bounds.Y, 50, 62), other.Bounds);
            // The manager's card has no remove area.
            Assert.Equal(0, manager.ImageClickRect.Width);

            Host.Click(c, At(other.HeadRect));
            Assert.Equal(Kind.ClickCard, events[0].clicktype);
            Assert.Equal("m1", events[0].memid);

            // This point falls inside the remove icon at the card's corner.
            Point corner = new Point(other.ImageClickRect.X + 6, other.ImageClickRect.Y + 3);
            Host.Click(c, corner);
            Assert.Equal(Kind.ClickQingChu, events[1].clicktype);
            Assert.Equal("m1", events[1].memid);
            Assert.Equal("g1", events[1].GroupID);

            // The same corner on the manager's card is only a card click for m0.
            Host.Click(c, new Point(manager.Bounds.Right - 6, manager.Bounds.Y + 35));
            Assert.Equal(Kind.ClickCard, events[2].clicktype);
            Assert.Equal("m0", events[2].memid);

            var exit = c.Items[9];
            // The exit image is centred: (300 - 118) / 2 = 91 across, 10 below the row top, 30
            // high.
            Assert.Equal(new Rectangle((300 - 118) / 2, exit.Bounds.Y + 10, 118, 30), exit.ImageClickRect);
            Host.Click(c, At(exit.ImageClickRect));
            Assert.Equal(Kind.Exit, events[3].clicktype);
            Assert.Equal(4, events.Count);

            // A member who is not an admin only opens cards.
            events.Clear();
            var plain = Make(false, 600, events);
            // For a plain member, a corner click gives ClickCard and never ClickQingChu.
            Host.Click(plain, new Point(plain.Items[7].Bounds.Right - 6, plain.Items[7].Bounds.Y + 35));
            Assert.Equal(Kind.ClickCard, Assert.Single(events).clicktype);
        }

        [Fact]
        public void TheRowListWorksWhileEmptyAfterTheLastIsRemovedAndWhenCopied()
        {
            // Runs the empty, last-removed and copied cases on an unfilled panel's row list.
            Host.CheckList(new GroupDeatail().Items, new GroupDetailItem("m1", "甲", null, Row.HeadImage, 62), new GroupDetailItem("m2", "乙", null, Row.HeadImage, 62));
        }

        [Fact]
        public void TheWheelAndTheBarScrollThePanel()
        {
            var events = new List<Args>();
            var c = Make(true, 200, events);
            var scroll = Host.Scroll(c);
            // Content height is the exit row's bottom plus 24.
            Assert.Equal(c.Items[9].Bounds.Bottom + 24, scroll.VirtualHeight);
            Host.Wheel(c, -120);
            // One wheel step moves an eighth of the content.
            Assert.Equal(scroll.VirtualHeight / 8, scroll.Value);
            // A click at the bottom of the bar jumps to the end, VirtualHeight - 200.
            Host.Click(c, new Point(295, 199));
            Assert.Equal(scroll.VirtualHeight - 200, scroll.Value);
            Host.Wheel(c, 120);
            // A wheel step up from the end goes back one eighth.
            Assert.Equal(scroll.VirtualHeight - 200 - scroll.VirtualHeight / 8, scroll.Value);

            Host.Paint(c);
            Host.Click(c, Host.Shown(c.Items[9].ImageClickRect, scroll.Value));
            Assert.Equal(Kind.Exit, Assert.Single(events).clicktype);
        }
    }
}
