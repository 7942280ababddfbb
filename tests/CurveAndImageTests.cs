/*
 * Renders JalbetorCurve and ImageBox on shown forms and checks their pixels and state: curve
 * placement within margins, grid colours, wheel zoom and drag pan of the axes, how points are
 * joined, serializing an axis and exporting, and ImageBox display, zoom, pan, loading and
 * animation. Chart builds a 500×300 chart with one red curve added before the form loads, and
 * RedAt tests a pixel for strong red. Most chart checks export an image with ExportImage and probe
 * it at positions worked out from the margins.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PrineLin.DataControls;
using PrineLin.ImageBox;
using Xunit;

namespace PrineLin.Tests
{
    public class CurveAndImageTests
    {
        private static JalbetorCurve Chart(params float[] ys)
        {
            var chart = new JalbetorCurve { Size = new Size(500, 300) };
            var curve = new Curve { LineColor = Color.Red, VertexType = Curve.VertexTypes.None };
            // x values step 80/(n-1) apart from 10, so two values give x 10 and 90; integer
            // division truncates when n-1 does not divide 80 × i.
            for (int i = 0; i < ys.Length; i++) curve.Points.Add(new PointF(10 + 80 * i / (ys.Length - 1), ys[i]));
            chart.Curves.Add(curve);                    // before the form loads
            return chart;
        }

        /// <summary>
        /// Loose thresholds accept antialiased red while rejecting grey, grid and text colours.
        /// </summary>
        private static bool RedAt(Bitmap b, int x, int y) { var c = b.GetPixel(x, y); return c.R > 200 && c.G < 60 && c.B < 60; }

        [Fact]
        public void CurveIsDrawnAtItsYValueWithUnequalMargins()
        {
            var chart = Chart(50, 50);
            chart.UserRegionOffset.Top = 20;
            chart.UserRegionOffset.Bottom = 60;     // plot 220 high, from y 20 to 240
            using (Ui.Show(chart))
            using (var img = chart.ExportImage())
            {
                // y 50 on the 0 to 100 axis sits halfway up the 220-pixel plot: 240 − 110 = 130.
                Assert.True(RedAt(img, 250, 240 - 110));
                // 170 is where the line would fall with the margins swapped, a plot from 60 to
                // 280, so it must stay clear of red.
                Assert.False(RedAt(img, 250, 300 - 110 - 20));
                chart.UserRegionOffset.Left = 120;      // the plot moves at once
                // With the left margin at 120 the plot starts right of x 110, so that point on row
                // 130 is no longer red.
                using (var moved = chart.ExportImage())
                    Assert.False(RedAt(moved, 110, 130));
            }
        }

        [Fact]
        public void GridLinesTakeTheirOwnColours()
        {
            var chart = Chart(50, 50);
            chart.Style.SplitLineX_Color = Color.Lime;    // horizontal lines
            chart.Style.SplitLineY_Color = Color.Blue;    // vertical lines
            using (Ui.Show(chart))
            using (var img = chart.ExportImage())
            {
                // Two points on the default grid are probed: one on a horizontal line and one on a
                // vertical line.
                Color h = img.GetPixel(300, 40 + 22), v = img.GetPixel(80 + 34, 100);
                Assert.Equal(Color.Lime.ToArgb(), h.ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), v.ToArgb());
                chart.AxisY.EndValue = 50;
                chart.AxisY.Delta = 20;                   // labels 0, 20, 40 from the bottom, 88 px apart
                chart.UpdateAxis();
                using (var part = chart.ExportImage())
                {
                    // Row 172 is 88 above the bottom line at 260 and must carry the lime 20 line;
                    // row 128, 88 below the top line at 40, must not, so lines are counted from
                    // the axis start.
                    Assert.Equal(Color.Lime.ToArgb(), part.GetPixel(300, 260 - 88).ToArgb());
                    Assert.NotEqual(Color.Lime.ToArgb(), part.GetPixel(300, 40 + 88).ToArgb());
                }
            }
        }

        [Fact]
        public void WheelZoomsYAboutItsOwnCentre()
        {
            var chart = Chart(50, 50);
            chart.Style.UseScaleAndTranslation = true;
            chart.AxisX.StartValue = 2000;
            chart.AxisX.EndValue = 2020;
            chart.AxisX.Delta = 2;
            using (Ui.Show(chart))
            {
                // One wheel notch, delta 120, narrows each axis by 10% about its centre: X
                // 2000–2020 becomes 2001–2019 with Delta 2 → 1.8, and Y 0–100 becomes 5–95.
                Ui.Call(chart, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 200, 150, 120));
                Assert.Equal(new[] { 2001m, 2019m, 1.8m }, new[] { chart.AxisX.StartValue, chart.AxisX.EndValue, chart.AxisX.Delta });
                Assert.Equal(new[] { 5m, 95m }, new[] { chart.AxisY.StartValue, chart.AxisY.EndValue });
                // Zooming out widens the current span by 10%, 18 × 1.1 = 19.8, so X becomes
                // 2000.1–2019.9 rather than returning to 2000–2020.
                Ui.Call(chart, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 200, 150, -120));
                Assert.Equal(new[] { 2000.1m, 2019.9m }, new[] { chart.AxisX.StartValue, chart.AxisX.EndValue });
                Ui.Move(chart, 200, 150);
                Ui.Down(chart, 200, 150);
                Ui.Move(chart, 240, 170, true);
                Ui.Up(chart, 240, 170);
                // Dragging pans without zooming: the spans stay 19.8 and 99, and dragging right
                // moves X towards lower values.
                Assert.Equal(19.8m, Math.Round(chart.AxisX.EndValue - chart.AxisX.StartValue, 20));
                Assert.Equal(99m, Math.Round(chart.AxisY.EndValue - chart.AxisY.StartValue, 20));
                Assert.True(chart.AxisX.StartValue < 2000.1m);
            }
        }

        [Fact]
        public void CurvesJoinRepeatedPointsInTheirOrder()
        {
            var chart = new JalbetorCurve { Size = new Size(500, 300) };
            chart.UserRegionOffset.Left = chart.UserRegionOffset.Right = chart.UserRegionOffset.Top = chart.UserRegionOffset.Bottom = 50;
            var loop = new Curve { LineColor = Color.Red, VertexType = Curve.VertexTypes.None };   // x 50 + 4X, y 250 - 2Y
            loop.Points.AddRange(new[] { new PointF(10, 80), new PointF(90, 80), new PointF(90, 20), new PointF(10, 80) });
            chart.Curves.Add(loop);
            using (Ui.Show(chart))
            {
                // The closing segment runs from (90,20) at pixel (410,210) to (10,80) at (90,90);
                // at x 250 it passes y 150, checked with two pixels of slack and well away from
                // the first segment's row 90.
                using (var img = chart.ExportImage())
                    Assert.Contains(true, new[] { 148, 149, 150, 151, 152 }.Select(y => RedAt(img, 250, y)));
                chart.Curves.Clear();
                var bezier = new Curve { LineColor = Color.Red, VertexType = Curve.VertexTypes.None, CurveType = Curve.CurveTypes.Bezier };
                // The points land at pixels (290,210), (370,190), (290,210) and (410,170), all
                // inside the box probed below for red.
                bezier.Points.AddRange(new[] { new PointF(60, 20), new PointF(80, 30), new PointF(60, 20), new PointF(90, 40) });
                chart.Curves.Add(bezier);
                using (var img = chart.ExportImage())
                {
                    Assert.Contains(true, Enumerable.Range(280, 140).Select(x => Enumerable.Range(150, 80).Any(y => RedAt(img, x, y))));
                    // The upper-left area, which none of the points reaches, must hold no red at
                    // all.
                    for (int x = 52; x < 200; x++)
                        for (int y = 52; y < 120; y++)
                            Assert.False(RedAt(img, x, y));
                }
            }
        }

        [Fact]
        public void AxisCopiesWithoutItsListenersAndExportKeepsTheChartsPlace()
        {
            var chart = new JalbetorCurve { Dock = DockStyle.Top, Height = 150 };
            var below = new Panel { Dock = DockStyle.Fill };
            using (var form = Ui.Show(chart, below))
            {
                chart.AxisX.EndValue = 42;
                // The axis must survive binary serialization and keep EndValue 42 in the copy.
                var copy = (Axis_X)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(Copy(chart.AxisX));
                Assert.Equal(42, copy.EndValue);
                int index = form.Controls.GetChildIndex(chart);
                // Exporting at another size must leave the chart with the same parent, child index
                // and docked bounds as before.
                using (chart.ExportImage(new Size(200, 100))) { }
                Assert.Same(form, chart.Parent);
                Assert.Equal(index, form.Controls.GetChildIndex(chart));
                Assert.Equal(new Rectangle(0, 0, form.ClientSize.Width, 150), chart.Bounds);
            }
        }

        private static System.IO.Stream Copy(object o)
        {
            // Rewinding after writing lets the caller's Deserialize read from the start of the
            // stream.
            var stream = new System.IO.MemoryStream();
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, o);
            stream.Position = 0;
            return stream;
        }

        [Fact]
        public void ImageBoxShowsZoomsAboutTheCursorAndPans()
        {
            var box = new PrineLin.ImageBox.ImageBox { Location = new Point(100, 80), Size = new Size(300, 200) };
            var bmp = new Bitmap(400, 300);
            using (var g = Graphics.FromImage(bmp)) g.Clear(Color.Red);
            using (Ui.Show(box))
            {
                box.Image = bmp;
                Ui.Pump();
                // Red at the box's centre shows the image is drawn once it is set.
                using (var shot = Ui.Shot(box)) Assert.True(RedAt(shot, 150, 100));
                var client = new Point(150, 100);
                // The cursor is moved over the box and read back, since the screen may place it
                // elsewhere; zooming must then keep the image point under the cursor within 3
                // pixels.
                Cursor.Position = box.PointToScreen(client);
                Ui.Pump();
                client = box.PointToClient(Cursor.Position);
                var before = box.PointToFullImage(client);
                box.ZoomPercentage = box.ZoomPercentage * 2;
                var after = box.PointToFullImage(client);
                Assert.InRange(after.X - before.X, -3, 3);
                Assert.InRange(after.Y - before.Y, -3, 3);
                var zoom = box.ZoomPercentage;
                box.ZoomPercentage = 0;                 // refused by Zoom
                Assert.Equal(zoom, box.ZoomPercentage);
                var at = box.DrawnImageLocation;
                // A drag of 20 and 10 pixels must move the drawn image by exactly that.
                Ui.Down(box, 150, 100);
                Ui.Move(box, 170, 110, true);
                Ui.Up(box, 170, 110);
                Assert.Equal(new Point(at.X + 20, at.Y + 10), box.DrawnImageLocation);

                string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "prinelin-box.png");
                bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
                int begun = 0;
                box.LoadingBegun += (s, e) => begun++;
                // Loading from a file must raise LoadingBegun exactly once.
                box.LoadFromFile(file);
                Assert.Equal(1, begun);
                var gif = Image.FromStream(new System.IO.MemoryStream(Convert.FromBase64String(   // two 1x1 frames
                    "R0lGODlhAQABAIAAAAAAAP///yH/C05FVFNDQVBFMi4wAwEAAAAh+QQAAgAAACwAAAAAAQABAAACAkQBACH5BAACAAAALAAAAAABAAEAAAICTAEAOw==")));
                // Swapping the animated image for a still one must stop the animation, so pumping
                // afterwards brings no invalidation.
                box.Image = gif;
                box.Image = bmp;
                int frames = 0;
                box.Invalidated += (s, e) => frames++;
                for (int i = 0; i < 60; i++) Ui.Pump(1);
                Assert.Equal(0, frames);
                // A double-click after a zoom change with no image set must go through without an
                // exception.
                box.ZoomPercentage = 50;
                box.Image = null;
                Ui.Call(box, "OnMouseDoubleClick", Ui.At(150, 100));
            }
        }
    }
}
