/*
 * Checks the department path control. Each level's name is drawn after an arrow image, with 4
 * pixels on each side of the arrow. Rows start 11 pixels from the left and 13 from the top and are
 * 22 high. A name too wide for the width less 24 is split into pieces over several rows. The first
 * paint raises ClickVScroll once with null arguments. A click on a level removes every deeper
 * level and reports the clicked level's ids and company. GetLastDepartment returns the deepest
 * level's id and fills in its name, its parent and the company through ref arguments.
 */
using System.Collections.Generic;
using System.Drawing;
using _ChatPanel.PathExpand;
using Xunit;

namespace ChatPanelTests
{
    public class PathExpandControlTests
    {
        readonly Font font = new Font("微软雅黑", 12, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);

        float Measure(string s) { return Host.Width(s, font); }

        /// <summary>
        /// Builds a 200 by 100 control with three levels: d0, its child d1, and d1's child d2 named
        /// by deepest. The arrow is a red 6-pixel image. Each ClickVScroll argument is recorded in
        /// events.
        /// </summary>
        PathExpandControl Make(List<PathExpandControl.PathExpandClickEventArgs> events, string deepest)
        {
            var c = new PathExpandControl();
            c.Size = new Size(200, 100);
            c.ImageNext = Host.Image(6, Color.Red);
            c.Companyid = "co";
            c.Items.Add(new PathExpandItem("d0", "总公司", ""));
            c.Items.Add(new PathExpandItem("d1", "研发中心", "d0"));
            c.Items.Add(new PathExpandItem("d2", deepest, "d1"));
            c.ClickVScroll += (s, e) => events.Add(e);
            return c;
        }

        [Fact]
        public void LevelsAreJoinedByArrowsAndWrapOntoRows()
        {
            var events = new List<PathExpandControl.PathExpandClickEventArgs>();
            string deepest = "一个名字非常非常非常非常非常长的部门";
            var c = Make(events, deepest);
            Bitmap shown = Host.Paint(c);
            // Only the first paint raises ClickVScroll, and its argument is null. The second paint
            // adds nothing.
            Assert.Null(Assert.Single(events));
            Host.Paint(c);
            Assert.Single(events);

            float w0 = Measure("总公司");
            Assert.Equal(new RectangleF(11, 13, w0, 22), c.Items[0].Rect);
            // The arrow's red pixel lies 3 pixels into the image, which starts 4 pixels past the
            // first name, on the row's middle line (13 + 11).
            Assert.Equal(Color.Red.ToArgb(), shown.GetPixel((int)(11 + w0 + 4) + 3, 13 + 11).ToArgb());
            // The second name starts after 4 + 6 + 4 pixels of gap, arrow and gap.
            Assert.Equal(11 + w0 + 4 + 6 + 4, c.Items[1].Rect.X);

            string[] pieces = c.Items[2].m_SubContent;
            Assert.True(pieces.Length > 1);
            Assert.Equal(deepest, string.Concat(pieces));
            // Every piece after the first fits in 200 - 24. The first piece can be shorter because
            // it continues the row after the arrow.
            for (int i = 1; i < pieces.Length; i++) Assert.True(Measure(pieces[i]) <= 200 - 24);
            // The control takes the height of its rows, a margin and the separator.
            int rows = (int)(c.Items[2].EndPos.Y - 13) / 22 + 1;
            Assert.True(rows >= 2);
            // For two rows: 13 + 2 * 22 + 13 + 1 = 71.
            Assert.Equal(13 + rows * 22 + 13 + 1, c.GetHeight());
        }

        [Fact]
        public void ClickingALevelDropsTheDeeperOnesAndReportsIt()
        {
            var events = new List<PathExpandControl.PathExpandClickEventArgs>();
            var c = Make(events, "测试组");
            Host.Paint(c);
            events.Clear();
            PathExpandItem deepest = c.Items[2];
            string name = null, parent = null, company = null;
            Assert.Equal("d2", c.GetLastDepartment(ref name, ref parent, ref company));
            Assert.Equal(new[] { "测试组", "d1", "co" }, new[] { name, parent, company });

            // Clicks 5 pixels into level d1's name and 10 pixels down.
            Host.Click(c, Point.Round(new PointF(c.Items[1].Rect.X + 5, c.Items[1].Rect.Y + 10)));
            var e = Assert.Single(events);
            Assert.Equal("d1", e.DepartmentId);
            Assert.Equal("研发中心", e.DepartmentName);
            Assert.Equal("d0", e.ParentId);
            Assert.Equal("co", e.companyid);
            // The deeper level d2 is dropped from Items, so d1 becomes the last department.
            Assert.Equal(2, c.Items.Count);
            Assert.Equal("d1", c.GetLastDepartment(ref name, ref parent));

            // A click beside the path selects nothing.
            events.Clear();
            Host.Click(c, new Point(190, 90));
            Assert.Empty(events);
            Assert.Equal(2, c.Items.Count);

            // The level clicked away can be opened again.
            c.Items.Add(deepest);
            Assert.Equal(3, c.Items.Count);
            Assert.Equal("d2", c.GetLastDepartment(ref name, ref parent));
            // Runs the shared list sequence on a fresh control's Items.
            Host.CheckList(new PathExpandControl().Items, new PathExpandItem("a", "甲", ""), new PathExpandItem("b", "乙", "a"));
        }

        [Fact]
        public void ANameOnAControlNarrowerThanOneCharacterGetsARowForEachCharacter()
        {
            var c = Make(new List<PathExpandControl.PathExpandClickEventArgs>(), "测试组");
            c.Width = 30;
            // At a width of 30 no character fits beside another. Host.Finishes fails the test if
            // the layout has not returned within ten seconds.
            Host.Finishes(() => Host.Paint(c));
            Assert.Equal(new[] { "测", "试", "组" }, c.Items[2].m_SubContent);
        }
    }
}
