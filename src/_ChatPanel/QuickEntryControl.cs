/*
 * Draws a scrollable grid of tiles, each an image with up to two centred text lines, and raises
 * ClickSend when a tile's image is pressed with the left button and released over it. Items live
 * in ChatListItemCollection. Every paint recomputes the column widths, asks each item to split its
 * title into two lines, draws the item and stores its image and tile rectangles on it. Those
 * rectangles are in content coordinates, so the mouse handlers add the scroll bar's Value to the
 * pointer before hit-testing and subtract it when invalidating a tile. Hover and press state are
 * two tracked items, and hit-testing only finds a tile after a paint has set its rectangles.
 */
namespace _ChatPanel
{
    using _CustomChatPanel;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class QuickEntryControl : Control
    {
        /// <summary>
        /// Raised from OnMouseUp with the released tile's click type, URL, module id, menu type and
        /// menu flag. Nothing is raised when no handler is attached.
        /// </summary>
        public event ClickVScrollHandler ClickSend;
        private IContainer components;
        /// <summary>
        /// Holds the vertical scroll state. Its Value is the pixel offset subtracted from content y
        /// when painting, and its slider drag flags are set and cleared by the mouse handlers here.
        /// </summary>
        private ChatListVScroll chatVScroll;
        private Font ContentFont = new Font("微软雅黑", 13f, GraphicsUnit.Pixel);
        /// <summary>
        /// Hover text colour, 0x55 gray, darker than the pressed colour below. Black is used when a
        /// tile is neither hovered nor pressed.
        /// </summary>
        private Color ColorFont2 = Color.FromArgb(Convert.ToInt32("55", 16), Convert.ToInt32("55", 16), Convert.ToInt32("55", 16));
        /// <summary>
        /// Pressed text colour, 0x77 gray.
        /// </summary>
        private Color ColorFont3 = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
        // Blank placeholders of the icon size for the missing hover and pressed art of default tiles.
        private Image DefaultImageState2 = new Bitmap(52, 52);
        private Image DefaultImageState3 = new Bitmap(52, 52);
        /// <summary>
        /// Per-column pixel widths, rebuilt on each paint by CalculateColumnWidths. It stays null
        /// until the first paint with items.
        /// </summary>
        private int[] ColumnWidth = null;
        private ChatListItemCollection items;
        /// <summary>
        /// The tile under a left press. It is cleared when the pointer moves to another tile,
        /// leaves all tiles or enters the scroll bar, and on a release over a tile image.
        /// </summary>
        private QuickEntryItem m_mouseDownItem = null;
        /// <summary>
        /// The tile whose image the pointer is over, drawn in the hover state.
        /// </summary>
        private QuickEntryItem m_mouseOnItem = null;
        /// <summary>
        /// Last pointer position. OnMouseMove shifts it into content coordinates unless a slider
        /// drag is active or the pointer is over the scroll bar, and OnMouseUp hit-tests this
        /// value.
        /// </summary>
        private Point m_ptMousePos;
        /// <summary>
        /// Row height, matching the tile layout: 18 top margin + 52 image + 10 gap + two 16-pixel
        /// text lines = 112.
        /// </summary>
        private int ListHeight = 112;
        /// <summary>
        /// Width a title line may take before Interstring wraps or truncates it. It is less than
        /// MinWidth, so a line stays narrower than a column of at least MinWidth.
        /// </summary>
        private int MaxWidth = 100;
        private int MinWidth = 128;
        /// <summary>
        /// Columns per row, set together with ColumnWidth. The layout loop in OnPaint starts a new
        /// row after this many tiles.
        /// </summary>
        private int OneLineCount = 0;
        private Size ImageSize = new Size(52, 52);
        private int TextHeight = 16;
        private int TextTopMargin = 10;
        private int topmargin = 18;

        public QuickEntryControl()
        {
            this.InitializeComponent();
            this.items = new ChatListItemCollection(this);
            this.chatVScroll = new ChatListVScroll(this);
            // ResizeRedraw repaints the whole control on resize, which is when the column widths
            // change.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// Splits Width into OneLineCount columns of at least MinWidth and hands out the spare
        /// pixels so the widths sum to Width exactly. Example: Width 400 gives 3 columns and 16
        /// spare pixels. Each column gets 5 and the first also gets the last 1, giving 134, 133,
        /// 133. A control narrower than MinWidth gets one column of its own width.
        /// </summary>
        private void CalculateColumnWidths()
        {
            this.OneLineCount = Math.Max(1, base.Width / this.MinWidth);
            this.ColumnWidth = new int[this.OneLineCount];
            int remainder = base.Width - (this.OneLineCount * this.MinWidth);
            int extraCount = remainder % this.OneLineCount;
            int extraEach = remainder / this.OneLineCount;
            for (int i = 0; i < extraCount; i++)
            {
                this.ColumnWidth[i] = this.MinWidth + extraEach + 1;
            }
            for (int j = extraCount; j < this.OneLineCount; j++)
            {
                this.ColumnWidth[j] = this.MinWidth + extraEach;
            }
        }

        /// <summary>
        /// Repaints the pressed tile in its normal state. Bounds are content coordinates, so the
        /// scroll Value is subtracted to get the client rectangle that Invalidate expects.
        /// </summary>
        private void ClearItemMouseDown()
        {
            if (this.m_mouseDownItem != null)
            {
                base.Invalidate(new Rectangle(this.m_mouseDownItem.Bounds.X, this.m_mouseDownItem.Bounds.Y - this.chatVScroll.Value, this.m_mouseDownItem.Bounds.Width, this.m_mouseDownItem.Bounds.Height));
                this.m_mouseDownItem = null;
            }
        }

        /// <summary>
        /// Does the same as ClearItemMouseDown, but for the hover tile.
        /// </summary>
        private void ClearItemMouseOn()
        {
            if (this.m_mouseOnItem != null)
            {
                base.Invalidate(new Rectangle(this.m_mouseOnItem.Bounds.X, this.m_mouseOnItem.Bounds.Y - this.chatVScroll.Value, this.m_mouseOnItem.Bounds.Width, this.m_mouseOnItem.Bounds.Height));
                this.m_mouseOnItem = null;
            }
        }

        /// <summary>
        /// Adds valBrightness to each colour channel in place, clamped to 0..255, with alpha kept.
        /// For example, +20 turns (250, 10, 100) into (255, 30, 120). It works pixel by pixel with
        /// GetPixel and SetPixel, so its cost grows with image area.
        /// </summary>
        private void AdjustBrightness(Bitmap bitmap, int valBrightness)
        {
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color pixel = bitmap.GetPixel(x, y);
                    int red = Math.Max(0, Math.Min(255, pixel.R + valBrightness));
                    int blue = Math.Max(0, Math.Min(255, pixel.B + valBrightness));
                    int green = Math.Max(0, Math.Min(255, pixel.G + valBrightness));
                    bitmap.SetPixel(x, y, Color.FromArgb(pixel.A, red, green, blue));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Draws one tile into rectItem, given in content coordinates, and records ImageRect and
        /// Bounds on the item for hit-testing and invalidation. It expects item.ShowContent to have
        /// been filled by Interstring.
        /// </summary>
        protected virtual void DrawListItem(Graphics g, QuickEntryItem item, Rectangle rectItem)
        {
            // The image is centred across the column and sits topmargin below the row top. In a
            // 134-pixel column starting at x 0 it lands at x 41, y 18.
            item.ImageRect = new Rectangle(rectItem.Location.X + ((rectItem.Width - this.ImageSize.Width) / 2), rectItem.Location.Y + this.topmargin, this.ImageSize.Width, this.ImageSize.Height);
            Bitmap image = null;
            Color color = Color.Black;
            // The pressed check comes first, so a tile that is both pressed and hovered draws as
            // pressed.
            if (item.Equals(this.m_mouseDownItem))
            {
                color = this.ColorFont3;
                // Default tiles show the blank placeholder while pressed or hovered, and their
                // HeadImage otherwise.
                if (item.IsdDefault)
                {
                    image = new Bitmap(this.DefaultImageState3);
                }
                else
                {
                    Image rounded = this.RoundCorners(item.HeadImage, Color.White);
                    // A separate bitmap copy is adjusted, so HeadImage is not altered, and the
                    // rounded intermediate is disposed. A shift of -20 darkens the pressed tile.
                    image = new Bitmap(rounded);
                    rounded.Dispose();
                    this.AdjustBrightness(image, -20);
                }
            }
            else if (item.Equals(this.m_mouseOnItem))
            {
                color = this.ColorFont2;
                if (item.IsdDefault)
                {
                    image = new Bitmap(this.DefaultImageState2);
                }
                else
                {
                    Image rounded = this.RoundCorners(item.HeadImage, Color.White);
                    image = new Bitmap(rounded);
                    rounded.Dispose();
                    this.AdjustBrightness(image, 20);
                }
            }
            else
            {
                Image rounded = this.RoundCorners(item.HeadImage, Color.White);
                image = new Bitmap(rounded);
                rounded.Dispose();
            }
            if (image != null)
            {
                g.DrawImage(image, item.ImageRect);
                image.Dispose();
            }
            // Two text lines from ShowContent, each centred in the column. The first starts at row
            // top + 18 + 52 + 10 = 80 and the second 16 pixels lower, each nudged by half the
            // difference between 16 and the measured height.
            for (int i = 0; i < 2; i++)
            {
                if (!string.IsNullOrEmpty(item.ShowContent[i]))
                {
                    SizeF textSize = g.MeasureString(item.ShowContent[i], this.ContentFont);
                    float offsetX = (rectItem.Width - textSize.Width) / 2f;
                    float offsetY = (this.TextHeight - textSize.Height) / 2f;
                    SolidBrush brush = new SolidBrush(color);
                    PointF textPoint = new PointF(rectItem.Location.X + offsetX, rectItem.Location.Y + offsetY + i * this.TextHeight + this.topmargin + this.ImageSize.Height + this.TextTopMargin);
                    g.DrawString(item.ShowContent[i], this.ContentFont, brush, textPoint);
                    brush.Dispose();
                }
            }
            // Bounds is stored last. The mouse handlers use it to invalidate this tile.
            item.Bounds = rectItem;
        }

        /// <summary>
        /// Returns a new image with all four corners rounded in cornerColor, working on a clone of
        /// img. DrawListItem copies the result and then disposes it.
        /// </summary>
        private Image RoundCorners(Image img, Color cornerColor)
        {
            Image image = (Image) img.Clone();
            // An indexed clone comes back as a new 32-bit copy, and the clone is freed.
            Image corner = ImageOperation.CreateRoundedCorner(image, ImageOperation.RoundRectanglePosition.TopLeft, 1, cornerColor);
            if (corner != image) image.Dispose();
            image = corner;
            image = ImageOperation.CreateRoundedCorner(image, ImageOperation.RoundRectanglePosition.TopRight, 1, cornerColor);
            image = ImageOperation.CreateRoundedCorner(image, ImageOperation.RoundRectanglePosition.BottomLeft, 1, cornerColor);
            return ImageOperation.CreateRoundedCorner(image, ImageOperation.RoundRectanglePosition.BottomRight, 1, cornerColor);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// A left press either starts a slider drag or records the tile whose image is under the
        /// pointer. Both paths return early, which also skips base.OnMouseDown, and any exception
        /// is swallowed.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    this.Focus();
                    // The slider is tested in client coordinates, before the scroll offset is
                    // added.
                    if (this.chatVScroll.SliderBounds.Contains(e.Location))
                    {
                        // Drag state read by OnMouseMove and cleared by OnMouseUp.
                        this.chatVScroll.IsMouseDown = true;
                        this.chatVScroll.MouseDownY = e.Y;
                        this.chatVScroll.IsMouseOnSlider = true;
                        base.Invalidate();
                        return;
                    }
                    Point point = e.Location;
                    // Tile rectangles are in content coordinates, so the scroll offset is added. A
                    // click at y 50 with Value 100 tests y 150, inside the second row's image at
                    // 130 to 182.
                    point.Y += this.chatVScroll.Value;
                    foreach (QuickEntryItem item in this.items)
                    {
                        if (item == null)
                        {
                            continue;
                        }
                        // Only the image rectangle counts, so clicks on the title text do not
                        // select the tile.
                        if (item.ImageRect.Contains(point))
                        {
                            this.ClearItemMouseDown();
                            this.m_mouseDownItem = item;
                            base.Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - this.chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
                            return;
                        }
                    }
                }
                this.Focus();
            }
            catch
            {
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Continues a slider drag, hands the scroll bar area to the scroll bar, or finds the tile
        /// image under the pointer. Moving to a different tile or off all tiles clears both hover
        /// and press, so a press only lasts while the pointer stays on its tile.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                this.m_ptMousePos = e.Location;
                if (this.chatVScroll.IsMouseDown)
                {
                    this.chatVScroll.MoveSliderFromLocation(e.Y);
                    return;
                }
                if (this.chatVScroll.ShouldBeDraw)
                {
                    if (this.chatVScroll.Bounds.Contains(this.m_ptMousePos))
                    {
                        this.ClearItemMouseOn();
                        this.ClearItemMouseDown();
                        if (this.chatVScroll.SliderBounds.Contains(this.m_ptMousePos))
                        {
                            this.chatVScroll.IsMouseOnSlider = true;
                        }
                        return;
                    }
                    // Outside the scroll bar, its hover highlight is dropped.
                    this.chatVScroll.ClearAllMouseOn();
                }
                this.m_ptMousePos.Y += this.chatVScroll.Value;
                int index = 0;
                int count = this.items.Count;
                while (index < count)
                {
                    if (this.items[index].ImageRect.Contains(this.m_ptMousePos))
                    {
                        // Same tile as before, so nothing needs repainting.
                        if (this.items[index].Equals(this.m_mouseOnItem))
                        {
                            this.Cursor = Cursors.Hand;
                            return;
                        }
                        this.Cursor = Cursors.Hand;
                        this.ClearItemMouseOn();
                        this.ClearItemMouseDown();
                        this.m_mouseOnItem = this.items[index];
                        base.Invalidate(new Rectangle(this.items[index].Bounds.X, this.items[index].Bounds.Y - this.chatVScroll.Value, this.items[index].Bounds.Width, this.items[index].Bounds.Height));
                        return;
                    }
                    index++;
                }
                // The pointer is over no tile image.
                this.ClearItemMouseOn();
                this.ClearItemMouseDown();
                this.Cursor = Cursors.Arrow;
            }
            catch
            {
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Ends a slider drag on a left release, then raises ClickSend if the release lands on the
        /// tile image that was pressed. Releasing over the slider returns early and skips
        /// base.OnMouseUp.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    this.chatVScroll.IsMouseDown = false;
                }
                if (this.chatVScroll.SliderBounds.Contains(e.Location))
                {
                    return;
                }
                foreach (QuickEntryItem item in this.items)
                {
                    if (item == null)
                    {
                        continue;
                    }
                    // Tested against the last move position rather than e.Location. The pressed
                    // tile must still match, because moving off it cleared m_mouseDownItem.
                    if (item.ImageRect.Contains(this.m_ptMousePos))
                    {
                        if (item.Equals(this.m_mouseDownItem) && this.ClickSend != null)
                        {
                            // The arguments map MenuUrl to moduleur, ModuleId to mouduleid,
                            // MenuType to muduletype and IsMenu to ismenu.
                            this.ClickSend(this, new QuickEntryClickArgs(item.ClickType, item.MenuUrl, item.ModuleId, item.MenuType, item.IsMenu));
                        }
                        this.ClearItemMouseDown();
                    }
                }
            }
            catch
            {
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Each wheel event scrolls by a twentieth of the content height, at least 50 pixels.
        /// VirtualHeight 2240 gives 112, while 448 gives 22, raised to 50. Only the sign of Delta
        /// is used, so positive scrolls up and every event moves a full step whatever its size.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (e.Delta > 0)
            {
                int step = this.chatVScroll.VirtualHeight / 20;
                if (step < 50)
                {
                    step = 50;
                }
                this.chatVScroll.Value -= step;
            }
            if (e.Delta < 0)
            {
                int step = this.chatVScroll.VirtualHeight / 20;
                if (step < 50)
                {
                    step = 50;
                }
                this.chatVScroll.Value += step;
            }
            base.Invalidate();
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Lays out and draws all tiles in content coordinates by shifting the Graphics up by the
        /// scroll Value. It then updates the scroll bar's content height and draws the bar in
        /// client coordinates. Nothing, not even the scroll bar, is drawn when there are no items,
        /// and exceptions are swallowed.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                Graphics graphics = e.Graphics;
                graphics.TranslateTransform(0f, -this.chatVScroll.Value);
                if ((this.items != null) && (this.items.Count > 0))
                {
                    // Recomputed on every paint, so a resize reflows the grid.
                    this.CalculateColumnWidths();
                    Rectangle rectItem = new Rectangle(0, 0, 0, 0);
                    int i = 0;
                    int count = this.items.Count;
                    while (i < count)
                    {
                        if (i == 0)
                        {
                            rectItem = new Rectangle(0, 0, this.ColumnWidth[0], this.ListHeight);
                        }
                        this.items[i].Interstring(graphics, this.ContentFont, this.MaxWidth);
                        this.DrawListItem(graphics, this.items[i], rectItem);
                        // Tiles fill a row left to right and wrap after OneLineCount. With widths
                        // 134, 133, 133 they start at x 0, 134 and 267, and the fourth starts at x
                        // 0, y 112.
                        if (((i + 1) % this.OneLineCount) == 0)
                        {
                            rectItem = new Rectangle(0, rectItem.Location.Y + rectItem.Height, this.ColumnWidth[0], this.ListHeight);
                        }
                        else
                        {
                            int index = i % this.OneLineCount;
                            rectItem = new Rectangle(rectItem.Location.X + this.ColumnWidth[index], rectItem.Location.Y, this.ColumnWidth[index], this.ListHeight);
                        }
                        i++;
                    }
                    // The transform is reset so the scroll bar is drawn in client coordinates.
                    graphics.ResetTransform();
                    if ((this.items != null) && (this.items.Count > 0))
                    {
                        // rectItem is now the slot after the last tile, so its bottom reaches at
                        // least the last row. Four tiles in three columns give 224.
                        this.chatVScroll.VirtualHeight = rectItem.Bottom;
                    }
                    if (this.chatVScroll.ShouldBeDraw)
                    {
                        this.chatVScroll.ReDrawScroll(graphics);
                    }
                }
            }
            catch (Exception)
            {
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// The collection is created lazily if null. Content serialization makes the designer write
        /// the collection's items rather than replace the collection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChatListItemCollection Items
        {
            get
            {
                if (this.items == null)
                {
                    this.items = new ChatListItemCollection(this);
                }
                return this.items;
            }
        }

        /// <summary>
        /// The three colour properties pass straight through to the scroll bar's slider colours.
        /// </summary>
        [DefaultValue(typeof(Color), "Gray"), Category("ControlColor"), Description("滚动条滑块默认情况下的颜色")]
        public Color ScrollSliderDefaultColor
        {
            get
            {
                return this.chatVScroll.SliderDefaultColor;
            }
            set
            {
                this.chatVScroll.SliderDefaultColor = value;
            }
        }

        [Description("滚动条滑块进入时候的颜色"), Category("ControlColor"), DefaultValue(typeof(Color), "DarkGray")]
        public Color ScrollSliderInColor
        {
            get
            {
                return this.chatVScroll.SlideInColor;
            }
            set
            {
                this.chatVScroll.SlideInColor = value;
            }
        }

        [Category("ControlColor"), Description("滚动条滑块被点击或者鼠标移动到上面时候的颜色"), DefaultValue(typeof(Color), "DarkGray")]
        public Color ScrollSliderDownColor
        {
            get
            {
                return this.chatVScroll.SliderDownColor;
            }
            set
            {
                this.chatVScroll.SliderDownColor = value;
            }
        }

        /// <summary>
        /// 快速入口的集合
        /// </summary>
        public class ChatListItemCollection : System.Collections.IEnumerable
        {
            /// <summary>
            /// Backing list in insertion order, which is also draw and hit-test order.
            /// </summary>
            private System.Collections.Generic.List<QuickEntryItem> m_arrItem = new System.Collections.Generic.List<QuickEntryItem>();
            private QuickEntryControl owner;

            public ChatListItemCollection(QuickEntryControl owner)
            {
                this.owner = owner;
            }

            public int Count
            {
                get { return m_arrItem.Count; }
            }

            public QuickEntryItem this[int index]
            {
                get { return m_arrItem[index]; }
            }

            /// <summary>
            /// Rejects null and ignores an instance already present, by reference equality since
            /// QuickEntryItem does not override Equals. It then claims the item for this control
            /// and repaints.
            /// </summary>
            public void Add(QuickEntryItem item)
            {
                if (item == null)
                    throw new ArgumentNullException("Item cannot be null");
                if (m_arrItem.Contains(item))
                    return;
                item.OwnerChatListBox = owner;
                m_arrItem.Add(item);
                owner.Invalidate();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return m_arrItem.GetEnumerator();
            }
        }

        /// <summary>
        /// Signature of ClickSend.
        /// </summary>
        public delegate void ClickVScrollHandler(object sender, QuickEntryClickArgs e);

        /// <summary>
        /// QuickEntryItem maps type 0 to SHowNewForm and every other value to OpenUrl. The control
        /// only passes the value on.
        /// </summary>
        public enum ModuleClickType
        {
            SHowNewForm,
            OpenUrl
        }

        /// <summary>
        /// Click payload whose public fields carry the clicked item's values. The OpenUrl
        /// initializer is always overwritten by the constructor.
        /// </summary>
        public class QuickEntryClickArgs : EventArgs
        {
            public QuickEntryControl.ModuleClickType clicktype = QuickEntryControl.ModuleClickType.OpenUrl;
            public string ismenu;
            public string moduleur;
            public string mouduleid;
            public string muduletype;

            public QuickEntryClickArgs(QuickEntryControl.ModuleClickType clicktype1, string moduleur1, string mouduleid1, string muduletype1, string ismenu1)
            {
                this.clicktype = clicktype1;
                this.moduleur = moduleur1;
                this.mouduleid = mouduleid1;
                this.muduletype = muduletype1;
                this.ismenu = ismenu1;
            }
        }
    }
}
