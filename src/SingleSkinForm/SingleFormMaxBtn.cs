/*
 * Draws a maximize glyph whose shape follows the hosting form's window state, in the fore colour
 * or in blue while the base class's Key is not -1. A click flips the form between Maximized and
 * Normal, then repaints at once so the glyph matches the new state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PrineLin.SingleSkinForm
{
    /// <summary>
    /// Title-bar maximize button; it draws a square, or two overlapping squares while the form is
    /// maximized, and toggles the hosting form between Maximized and Normal.
    /// </summary>
    [DesignTimeVisible(false)]
    public class SingleFormMaxBtn : SingleSkinFormBtnBase
    {
        public SingleFormMaxBtn()
        {
            ForeColor = Color.Silver;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            // Antialiasing is off so the 1 px outlines stay crisp on whole pixels.
            g.SmoothingMode = SmoothingMode.None;
            using (Pen p = new Pen(Key == -1 ? ForeColor : Color.DodgerBlue))
            {
                Form form = FindForm();
                if (form != null && form.WindowState == FormWindowState.Maximized)
                {
                    g.DrawRectangle(p, new Rectangle(Width / 2 - 3, Height / 2 - 6, 8, 8));
                    // Fills the front square's area with the back colour first, so the back
                    // square's outline does not show through it.
                    using (SolidBrush b = new SolidBrush(BackColor))
                        g.FillRectangle(b, new Rectangle(Width / 2 - 6, Height / 2 - 3, 9, 9));
                    g.DrawRectangle(p, new Rectangle(Width / 2 - 6, Height / 2 - 3, 8, 8));
                }
                else
                {
                    g.DrawRectangle(p, new Rectangle(Width / 2 - 5, Height / 2 - 5, 10, 10));
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Form form = FindForm();
            // Any state other than Maximized, including Minimized, goes to Maximized.
            form.WindowState = form.WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            Invalidate();
        }
    }
}
