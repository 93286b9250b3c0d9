/*
 * Drives the ChatSet settings panel through the Host paint, click and move helpers, checking its
 * row layout, switch toggling, raised events and scrolling. Make builds a 300-wide panel with a
 * title, a label, three switch rows and a XiaLaKuang row, and records every ClickImage event in
 * the caller's list. Each test paints before clicking, because Bounds and ImageClickRect are
 * asserted only after a paint. After scrolling, the tests repaint and click rows at their shifted,
 * on-screen positions.
 */
using System.Collections.Generic;
using System.Drawing;
using _ChatPanel.ChatSet;
using _CustomChatPanel;
using Xunit;
using State = _ChatPanel.ChatSet.ChatSetItem.ChatSetListItemState;

namespace ChatPanelTests
{
    public class ChatSetTests
    {
        readonly Font font = new Font("微软雅黑", 10);
        readonly Image off = Host.Image(18, Color.Gray), on = Host.Image(18, Color.Green);

        /// <summary>
        /// Switch images: states 1 and 2 use the off image and states 4 and 5 the on image. A Check
        /// row that starts in state 4 reports "1" before any click.
        /// </summary>
        ChatSet Make(int height, List<ChatSet.ClickItemEventArgs> events)
        {
            var c = new ChatSet();
            c.Size = new Size(300, height);
            c.SlectedStatus1 = off;
            c.SlectedStatus2 = off;
            c.SlectedStatus4 = on;
            c.SlectedStatus5 = on;
            c.CloseStatus1 = Host.Image(20, Color.Red);
            // The title row is 40 high with no gap above it, and its image is the close icon.
            c.Items.Add(new ChatSetItem("聊天设置", 40, 0, font, Color.Black, 1, c.CloseStatus1, State.Title));
            // The number after the height is the space above the row: this label starts at 50, ten
            // below the title's bottom at 40.
            c.Items.Add(new ChatSetItem("设置", 30, 10, font, Color.Black, 1, null, State.Label));
            c.Items.Add(new ChatSetItem("聊天置顶", 30, 10, font, Color.Black, 1, off, State.Check));
            c.Items.Add(new ChatSetItem("消息免打扰", 30, 10, font, Color.Black, 4, on, State.Check));
            c.Items.Add(new ChatSetItem("向对方显示手机号", 30, 10, font, Color.Black, 1, off, State.Check));
            // This XiaLaKuang row is 40 high and ends at 250 (40, then 10+30 four times, then
            // 10+40), which sets the content height.
            c.Items.Add(new ChatSetItem("默认", 40, 10, font, Color.Black, 1, Host.Image(38, Color.Blue), State.XiaLaKuang));
            c.ClickImage += (s, e) => events.Add(e);
            return c;
        }

        [Fact]
        public void SwitchesFlipAndReportTheirSetting()
        {
            var events = new List<ChatSet.ClickItemEventArgs>();
            var c = Make(400, events);
            // Painting lays out the rows; each row is stacked at its gap plus height, giving 0 to
            // 40, 50 to 80 and 90 to 120.
            Host.Paint(c);
            Assert.Equal(new Rectangle(0, 0, 300, 40), c.Items[0].Bounds);
            Assert.Equal(new Rectangle(0, 50, 300, 30), c.Items[1].Bounds);
            Assert.Equal(new Rectangle(0, 90, 300, 30), c.Items[2].Bounds);
            // The switch image sits 50 from the right edge and is centred in its 30-high row: 90 +
            // (30 - 18) / 2 = 96.
            Assert.Equal(new Rectangle(300 - 50 - 18, 96, 18, 18), c.Items[2].ImageClickRect);

            string para = null;
            // Settings are looked up by row text. The row that started in state 4 reports "1".
            c.GetSetInfo("消息免打扰", ref para);
            Assert.Equal("1", para);

            // One click flips the switch: the event reports "1", the row now shows the on image,
            // and GetSetInfo returns the same value.
            Host.Click(c, Host.Center(c.Items[2].ImageClickRect));
            var e = Assert.Single(events);
            Assert.Equal(ChatSet.ChatSetClickType.ChatTopper, e.clicktye);
            Assert.Equal("1", e.Setpara);
            Assert.Same(on, c.Items[2].ImageClick);
            c.GetSetInfo("聊天置顶", ref para);
            Assert.Equal("1", para);

            events.Clear();
            Host.Click(c, Host.Center(c.Items[3].ImageClickRect));
            Assert.Equal(ChatSet.ChatSetClickType.NotDisturb, events[0].clicktye);
            // Turning an on switch off reports "0".
            Assert.Equal("0", events[0].Setpara);
            Host.Click(c, Host.Center(c.Items[4].ImageClickRect));
            Assert.Equal(ChatSet.ChatSetClickType.ShowPhone, events[1].clicktye);
            Assert.Equal("1", events[1].Setpara);

            // Labels do not react.
            events.Clear();
            Host.Click(c, Host.Center(c.Items[1].Bounds));
            Assert.Empty(events);
        }

        [Fact]
        public void TheCloseIconAndTheDropDownRaiseTheirEvents()
        {
            var events = new List<ChatSet.ClickItemEventArgs>();
            var c = Make(400, events);
            Host.Paint(c);
            Host.Click(c, Host.Center(c.Items[0].ImageClickRect));
            Assert.Equal(ChatSet.ChatSetClickType.ClickChatSetClose, Assert.Single(events).clicktye);

            events.Clear();
            var dropDown = c.Items[5];
            // The whole XiaLaKuang row is the click target, and the event carries that row's
            // Bounds.
            Host.Click(c, Host.Center(dropDown.Bounds));
            var e = Assert.Single(events);
            Assert.Equal(ChatSet.ChatSetClickType.ClickChatSetXiaLa, e.clicktye);
            Assert.Equal(dropDown.Bounds, e.rect);
            // While opened, the row is painted in Status3; the pixel 60 across and 2 below the row
            // top is sampled.
            int selected = ChatSet.Status3.ToArgb();
            Assert.Equal(selected, Host.Paint(c).GetPixel(60, dropDown.Bounds.Y + 2).ToArgb());

            // After SetSelectedItem and a pointer move away, the row text holds the choice and the
            // row returns to Status1.
            c.SetSelectedItem("一周");
            Assert.Equal("一周", dropDown.text);
            Host.Move(c, new Point(5, 5));
            Assert.Equal(ChatSet.Status1.ToArgb(), Host.Paint(c).GetPixel(60, dropDown.Bounds.Y + 2).ToArgb());
        }

        [Fact]
        public void ClickingTheBarScrollsTheRows()
        {
            var events = new List<ChatSet.ClickItemEventArgs>();
            // At 100 high, the 250-high content needs the scroll bar.
            var c = Make(100, events);
            Host.Paint(c);
            var scroll = Host.Scroll(c);
            // The last row, 40 high, ends at 250.
            Assert.Equal(250, scroll.VirtualHeight);
            // A click at the bottom of the bar jumps to the last position, 250 - 100 = 150, and
            // raises no item event.
            Host.Click(c, new Point(295, 99));
            Assert.Equal(scroll.VirtualHeight - 100, scroll.Value);
            Assert.Empty(events);

            // Rows are hit where they are shown.
            Host.Paint(c);
            // Shown moves the rectangle up by the scroll Value, so the click lands on the row
            // where it is painted.
            Host.Click(c, Host.Shown(c.Items[4].ImageClickRect, scroll.Value));
            Assert.Equal(ChatSet.ChatSetClickType.ShowPhone, Assert.Single(events).clicktye);
        }

        [Fact]
        public void DraggingTheSliderScrollsTheRowsUntilReleased()
        {
            var events = new List<ChatSet.ClickItemEventArgs>();
            var c = Make(100, events);
            Host.Paint(c);
            var scroll = Host.Scroll(c);
            // The track is the distance the slider can travel.
            int track = 100 - scroll.SliderBounds.Height;
            Point end = Host.DragSlider(c, 30);
            Assert.Equal(30, scroll.SliderBounds.Y);
            // Value is in proportion to slider travel. For example, a 40-high slider gives a track
            // of 60, and 30 * 150 / 60 = 75.
            int dragged = 30 * (250 - 100) / track;
            Assert.Equal(dragged, scroll.Value);
            Host.Release(c, end);
            Assert.Empty(events);
            // Once released, further pointer moves must not scroll.
            Host.Move(c, new Point(end.X, end.Y + 20));
            Assert.Equal(dragged, scroll.Value);

            Host.Paint(c);
            Host.Click(c, Host.Shown(c.Items[4].ImageClickRect, scroll.Value));
            Assert.Equal(ChatSet.ChatSetClickType.ShowPhone, Assert.Single(events).clicktye);
        }
    }
}
