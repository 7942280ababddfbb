/*
 * Builds a demo form holding a button, a switch and a chart with one sine-shaped curve, then runs
 * the message loop on it. Each button click appends a point to the curve and repaints the chart.
 * The switch's state sets the form's caption.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PrineLin.DataControls;
using PrineLin.GeneralControls;

namespace PrineLin.Example
{
    /// <summary>A plain form holding a button, a switch and a curve chart.</summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            var form = new Form { Text = "PrineLin example", ClientSize = new Size(520, 360) };
            var button = new JalbetorButton { Text = "Add a point", Location = new Point(12, 12), Size = new Size(120, 36) };
            var toggle = new JalbetorSwitch { Location = new Point(150, 16) };
            var chart = new JalbetorCurve { Location = new Point(12, 60), Size = new Size(496, 288) };
            var curve = new Curve();
            // Seeds ten points at x = 0, 10, ..., 90, with y swinging 40 around 50; for example, x
            // = 1 gives 50 + 40 * sin(0.5), about 69.2.
            for (int x = 0; x < 10; x++)
                curve.Points.Add(new PointF(x * 10, (float)(50 + 40 * Math.Sin(x / 2.0))));
            chart.Curves.Add(curve);
            // The new x is the point count before the add times 10, so the first click adds (100,
            // 50) and the next adds (110, 50); the chart is then repainted explicitly.
            button.Click += (s, e) => { curve.Points.Add(new PointF(curve.Points.Count * 10, 50)); chart.Invalidate(); };
            toggle.eventSwitchStateChanged += (s, open) => form.Text = open ? "Switch on" : "Switch off";
            form.Controls.AddRange(new Control[] { button, toggle, chart });
            Application.Run(form);
        }
    }
}
