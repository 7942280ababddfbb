/*
 * Draws a flat bar near the button's bottom edge, in ForeColor while Key is -1 and in DodgerBlue
 * otherwise, and minimizes the containing form when clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PrineLin.SingleSkinForm
{
    [DesignTimeVisible(false)]
    public class SingleFormMinBtn : SingleSkinFormBtnBase
    {
        public SingleFormMinBtn()
        {
            ForeColor = Color.Silver;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.None;
            using (SolidBrush b = new SolidBrush(Key == -1 ? ForeColor : Color.DodgerBlue))
            {
                // The bar is 3 pixels high and inset 7 pixels from the left; the default 30×20
                // button gives a 15×3 bar at (7, 12).
                g.FillRectangle(b, new Rectangle(7, Height - 8, Width - 15, 3));
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            FindForm().WindowState = FormWindowState.Minimized;
        }
    }
}
