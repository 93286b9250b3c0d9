/*
 * Checks the phone-code drop-down list. Rows stack from the top: a MainTitle row is 200 wide, and
 * other rows are one pixel narrower. Rows are 36 high, and a FenGexian row is 1 high. A click on a
 * country row raises ClickItem with its name, code, Select and the panel name, and that row stays
 * drawn in the selected colour until another row is clicked. The wheel moves 50 pixels per notch.
 * Painting at the bottom raises ClickVScroll once with null arguments.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using _ChatPanel.PhoneCombox;
using _CustomChatPanel;
using Xunit;

namespace ChatPanelTests
{
    public class PhoneComboxTests
    {
        static PhoneCombox Make(int height)
        {
            var c = new PhoneCombox("巴基斯坦", "+5523");
            c.Size = new Size(200, height);
            return c;
        }

        static ChatListVScroll Scroll(PhoneCombox c) { return Host.Scroll(c); }

        [Fact]
        public void RowsAreStackedAndClickingOneRaisesItsCountryAndCode()
        {
            var c = Make(300);
            var events = new List<PhoneCombox.SelectItemEventArgs>();
            c.ClickItem += (s, e) => events.Add(e);
            c.PanelName = "phone";
            var title = new ChatListPhoneItem("常用", "", ChatListPhoneItem.ComboxType.MainTitle);
            var china = new ChatListPhoneItem("中国", "+86", ChatListPhoneItem.ComboxType.Two);
            var line = new ChatListPhoneItem("", "", ChatListPhoneItem.ComboxType.FenGexian);
            var one = new ChatListPhoneItem("日本", "+81", ChatListPhoneItem.ComboxType.One);
            c.Items.Add(title);
            c.Items.Add(china);
            c.Items.Add(line);
            c.Items.Add(one);
            Host.Paint(c);

            Assert.Equal(new Rectangle(0, 0, 200, 36), title.Bounds);
            // Rows other than MainTitle are 199 wide.
            Assert.Equal(new Rectangle(0, 36, 199, 36), china.Bounds);
            Assert.Equal(new Rectangle(0, 72, 199, 1), line.Bounds);
            // The 1-pixel FenGexian row at y = 72 moves the next row to 73.
            Assert.Equal(new Rectangle(0, 73, 199, 36), one.Bounds);

            Host.Click(c, Host.Center(china.Bounds));
            var e1 = Assert.Single(events);
            Assert.Equal("中国", e1.CountryName);
            Assert.Equal("+86", e1.AreaCode);
            Assert.Equal(PhoneCombox.ClickType.Select, e1.ClickType);
            Assert.Equal("phone", e1.panelname);

            events.Clear();
            // (50, 72) is on the FenGexian row, which raises nothing.
            Host.Click(c, new Point(50, 72));
            Assert.Empty(events);
            Host.Click(c, Host.Center(one.Bounds));
            Assert.Equal("+81", Assert.Single(events).AreaCode);
        }

        [Fact]
        public void TheClickedRowStaysDrawnAsSelectedUntilAnotherIsClicked()
        {
            var c = Make(300);
            c.ClickItem += (s, e) => { };
            var china = new ChatListPhoneItem("中国", "+86", ChatListPhoneItem.ComboxType.Two);
            var japan = new ChatListPhoneItem("日本", "+81", ChatListPhoneItem.ComboxType.Two);
            c.Items.Add(china);
            c.Items.Add(japan);
            Host.Paint(c);
            Color selected = Color.FromArgb(0x1e, 0xc9, 0xd5);
            // Paints afresh and samples the pixel just inside a row's top-left corner.
            System.Func<ChatListPhoneItem, Color> colour = item => Host.Paint(c).GetPixel(item.Bounds.X + 1, item.Bounds.Y + 1);

            Host.Click(c, Host.Center(china.Bounds));
            // Leaving clears the hover, so only the selected state decides the fill.
            Host.Leave(c);
            Assert.Equal(selected.ToArgb(), colour(china).ToArgb());
            Assert.Equal(Color.White.ToArgb(), colour(japan).ToArgb());

            Host.Click(c, Host.Center(japan.Bounds));
            Host.Leave(c);
            Assert.Equal(Color.White.ToArgb(), colour(china).ToArgb());
            Assert.Equal(selected.ToArgb(), colour(japan).ToArgb());
        }

        [Fact]
        public void TheWheelScrollsAndTheBottomAsksForMore()
        {
            var c = Make(100);
            int asked = 0;
            c.ClickVScroll += (s, e) => { Assert.Null(e); asked++; };
            for (int i = 0; i < 10; i++)
                c.Items.Add(new ChatListPhoneItem("国家" + i, "+" + i, ChatListPhoneItem.ComboxType.Two));
            Host.Paint(c);
            var scroll = Host.Scroll(c);
            // Ten rows of 36 pixels each.
            Assert.Equal(360, scroll.VirtualHeight);
            Assert.Equal(0, asked);

            Host.Wheel(c, -120);
            // One notch down (delta -120) moves 50 pixels.
            Assert.Equal(50, scroll.Value);
            for (int i = 0; i < 10; i++) Host.Wheel(c, -120);
            // The value stops at 360 - 100 = 260.
            Assert.Equal(260, scroll.Value);
            Host.Paint(c);
            // The paint at the bottom raises ClickVScroll once. The paint after the return to the
            // top raises nothing more.
            Assert.Equal(1, asked);

            // Rows are hit where they are shown.
            string picked = null;
            c.ClickItem += (s, e) => picked = e.CountryName;
            // Host.Shown moves the row's centre up by the scroll value, so the click lands where
            // row 9 is drawn.
            Host.Click(c, Host.Shown(c.Items[9].Bounds, scroll.Value));
            Assert.Equal("国家9", picked);

            // Resets the scroll value to 0.
            c.SetChatVScrollValueToTop();
            Assert.Equal(0, scroll.Value);
            Host.Paint(c);
            Assert.Equal(1, asked);
        }

        [Fact]
        public void TheListInterfaceAcceptsItsOwnItems()
        {
            var c = Make(100);
            var a = new ChatListPhoneItem("中国", "+86", ChatListPhoneItem.ComboxType.Two);
            var b = new ChatListPhoneItem("日本", "+81", ChatListPhoneItem.ComboxType.Two);
            // The non-generic IList view must accept the list's own items for Add, Contains,
            // IndexOf, the indexer and Remove.
            IList list = c.Items;
            list.Add(a);
            Assert.True(list.Contains(a));
            Assert.Equal(0, list.IndexOf(a));
            list[0] = b;
            Assert.Same(b, c.Items[0]);
            list.Remove(b);
            Assert.Equal(0, c.Items.Count);
            // A value of another type, here a string, throws ArgumentException.
            Assert.Throws<System.ArgumentException>(() => list.Contains("中国"));
            Host.CheckList(Make(100).Items, new ChatListPhoneItem("甲", "+1", ChatListPhoneItem.ComboxType.Two), new ChatListPhoneItem("乙", "+2", ChatListPhoneItem.ComboxType.Two));

            // A row's sub-entries sort among themselves.
            a.SubItems.Add(new ChatListPhoneSubItem("甲", null, "1"));
            a.SubItems.Add(new ChatListPhoneSubItem("乙", null, "2"));
            a.SubItems.Sort();
            Assert.Equal(2, a.SubItems.Count);

            // Sort must work on an empty sub-entry list, and again after CheckList ends with
            // Clear.
            b.SubItems.Sort();
            Host.CheckList(b.SubItems, new ChatListPhoneSubItem("甲", null, "1"), new ChatListPhoneSubItem("乙", null, "2"));
            b.SubItems.Sort();
        }
    }
}
