/*
 * Rounds one corner of an image. It paints, in a given colour, the part of a radius-sized square
 * in that corner that lies outside a circle of the same radius. The image is drawn on in place and
 * returned.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace _ChatPanel
{
    /// <summary>
    /// 图片处理
    /// </summary>
    public class ImageOperation
    {
        /// <summary>
        /// 圆角的位置
        /// </summary>
        public enum RoundRectanglePosition
        {
            TopLeft,
            TopRight,
            BottomLeft,
            BottomRight
        }

        /// <summary>
        /// 把图片的一个角变成圆角，圆弧外的部分涂成 color。索引格式的图片先转成32位图片。
        /// </summary>
        public static Image CreateRoundedCorner(Image img, RoundRectanglePosition corner, int radius, Color color)
        {
            // Graphics.FromImage cannot draw on indexed pixel formats, so such an image is first
            // copied to a new 32-bit bitmap. In that case the caller's image stays unchanged.
            if ((img.PixelFormat & PixelFormat.Indexed) != 0)
                img = new Bitmap(img);
            int x = (corner == RoundRectanglePosition.TopLeft || corner == RoundRectanglePosition.BottomLeft) ? 0 : img.Width - radius;
            int y = (corner == RoundRectanglePosition.TopLeft || corner == RoundRectanglePosition.TopRight) ? 0 : img.Height - radius;
            // The circle's bounding box is 2 × radius wide and touches the two image edges of the
            // chosen corner. For BottomRight on a 100-by-80 image with radius 10, the square
            // starts at (90, 70) and the box at (80, 60), so the circle is centred on the square's
            // inner corner.
            int ex = x == 0 ? 0 : img.Width - 2 * radius;
            int ey = y == 0 ? 0 : img.Height - 2 * radius;
            using (Graphics g = Graphics.FromImage(img))
            using (GraphicsPath arc = new GraphicsPath())
            using (Region region = new Region(new Rectangle(x, y, radius, radius)))
            using (SolidBrush sb = new SolidBrush(color))
            {
                arc.AddEllipse(ex, ey, 2 * radius, 2 * radius);
                region.Exclude(arc);
                g.FillRegion(sb, region);
            }
            return img;
        }
    }
}
