/*
 * Measures text, either on a caller's Graphics or on a throwaway 1x1 bitmap. It also renders a
 * shadow bitmap for a path: the path is copied, shifted into a padded canvas, stroked with
 * widening translucent pens, and then filled solid.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace PrineLin.ConfigClass
{
    /// <summary>
    /// Text measuring and the soft shadow bitmap that the painted buttons draw their face onto.
    /// </summary>
    public static class GraphicsHelper
    {
        /// <summary>
        /// 测量文字尺寸
        /// </summary>
        public static SizeF GetTextSize(Graphics g, string text, Font font)
        {
            return g.MeasureString(text, font);
        }

        /// <summary>
        /// 不借助控件的Graphics测量文字尺寸；width为0时不限制宽度
        /// </summary>
        public static SizeF MeasureString(string text, Font font, int width = 0, StringFormat format = null)
        {
            // Only the bitmap's Graphics is needed for measuring, so one pixel is enough; both are
            // disposed before the method returns.
            using (var bmp = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bmp))
            {
                // With a width of 0 or less, the text is measured from the origin with no width
                // limit; a positive width makes it wrap to that width.
                return width > 0 ? g.MeasureString(text, font, width, format) : g.MeasureString(text, font, PointF.Empty, format);
            }
        }

        /// <summary>
        /// 生成阴影图：路径外扩2*radius，阴影在约radius像素内渐淡；路径本身不变
        /// </summary>
        public static Bitmap Create(GraphicsPath path, Color color, int radius)
        {
            RectangleF bounds = path.GetBounds();
            // The canvas adds 2*radius on every side: a 100x40 path with radius 5 gives a 120x60
            // bitmap.
            var bmp = new Bitmap((int)bounds.Width + 4 * radius, (int)bounds.Height + 4 * radius, PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(bmp))
            using (var shadow = (GraphicsPath)path.Clone())
            using (var m = new Matrix())
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                // Moves the copy so its bounds start at (2*radius, 2*radius); the caller's path is
                // not changed.
                m.Translate(2 * radius - bounds.X, 2 * radius - bounds.Y);
                shadow.Transform(m);
                // The widest pen comes first. Pen i reaches i pixels outside the path, and each
                // stroke has alpha color.A / (radius + 1), for example 42 for alpha 255 and radius
                // 5. The overlapping strokes stack up near the edge and fade outward.
                for (int i = radius; i > 0; i--)
                {
                    using (var pen = new Pen(Color.FromArgb(color.A / (radius + 1), color), 2 * i) { LineJoin = LineJoin.Round })
                        g.DrawPath(pen, shadow);
                }
                // The solid fill covers the inner halves of the strokes, so only the outer fade
                // stays visible.
                using (var brush = new SolidBrush(color))
                    g.FillPath(brush, shadow);
            }
            return bmp;
        }
    }
}
