using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using _CustomChatPanel;

// GDI+ and WinForms under Mono are not safe to drive from several threads at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ChatPanelTests
{
    /// <summary>
    /// Drives a control as its host would: paints it on a bitmap and sends it mouse events.
    /// </summary>
    static class Host
    {
        static void Call(Control c, string name, EventArgs e)
        {
            MethodInfo m = typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic);
            try { m.Invoke(c, new object[] { e }); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        public static Bitmap Paint(Control c)
        {
            Bitmap bmp = new Bitmap(c.Width, c.Height);
            using (Graphics g = Graphics.FromImage(bmp))
                Call(c, "OnPaint", new PaintEventArgs(g, c.ClientRectangle));
            return bmp;
        }

        public static void Move(Control c, Point p) { Call(c, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0)); }
        public static void Down(Control c, Point p) { Call(c, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0)); }
        public static void Up(Control c, Point p) { Call(c, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0)); }
        public static void Leave(Control c) { Call(c, "OnMouseLeave", EventArgs.Empty); }
        public static void Wheel(Control c, int delta) { Call(c, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 1, 1, delta)); }

        /// <summary>Move, press, click and release at one point, in the order WinForms raises them.</summary>
        public static void Click(Control c, Point p)
        {
            Move(c, p);
            Down(c, p);
            Release(c, p);
        }

        /// <summary>A left release: WinForms raises Click before MouseUp.</summary>
        public static void Release(Control c, Point p)
        {
            Call(c, "OnClick", EventArgs.Empty);
            Up(c, p);
        }

        public static Point Center(Rectangle r) { return new Point(r.X + r.Width / 2, r.Y + r.Height / 2); }

        /// <summary>A point in content coordinates shown at client coordinates for a scroll offset.</summary>
        public static Point Shown(Rectangle content, int scroll) { Point p = Center(content); p.Y -= scroll; return p; }

        public static Bitmap Image(int size, Color color)
        {
            Bitmap b = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(b)) g.Clear(color);
            return b;
        }

        /// <summary>A Graphics to measure text with, as the controls measure it while painting.</summary>
        public static readonly Graphics Measurer = Graphics.FromImage(new Bitmap(1, 1));

        public static float Width(string text, Font font) { return Measurer.MeasureString(text, font).Width; }

        public static string Repeat(string text, int count) { return string.Concat(System.Linq.Enumerable.Repeat(text, count)); }

        /// <summary>The scroll bar each control keeps in its chatVScroll field.</summary>
        public static ChatListVScroll Scroll(Control c) { return (ChatListVScroll)Field(c, "chatVScroll"); }

        /// <summary>Presses the slider at its centre and drags it dy down; returns where the pointer is.</summary>
        public static Point DragSlider(Control c, int dy)
        {
            Point p = Center(Host.Scroll(c).SliderBounds);
            Move(c, p);
            Down(c, p);
            p.Y += dy;
            Move(c, p);
            return p;
        }

        /// <summary>Runs a layout that must end, so that a hang fails the test instead of the run.</summary>
        public static void Finishes(Action layout)
        {
            Xunit.Assert.True(System.Threading.Tasks.Task.Run(layout).Wait(10000), "the layout did not finish");
        }

        /// <summary>
        /// Uses a control's item list as a caller does: while empty, after its last item is removed
        /// and added again, copied into an array of its own size, and after Clear.
        /// </summary>
        public static void CheckList(System.Collections.IList list, object a, object b)
        {
            Xunit.Assert.False(list.Contains(a));
            Xunit.Assert.Equal(-1, list.IndexOf(a));
            list.Remove(a);
            list.CopyTo(new object[0], 0);
            list.Add(a);
            list.Add(b);
            list.Remove(b);
            Xunit.Assert.False(list.Contains(b));
            list.Add(b);
            object[] copy = new object[list.Count];
            list.CopyTo(copy, 0);
            Xunit.Assert.Equal(new[] { a, b }, copy);
            list.Clear();
            Xunit.Assert.False(list.Contains(a));
            list.Remove(a);
        }

        public static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }
    }
}
