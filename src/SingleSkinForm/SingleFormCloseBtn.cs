using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PrineLin.ConfigClass;

namespace PrineLin.SingleSkinForm
{
    /// <summary>
    /// Title-bar close button; it only draws an X. SingleSkinFormBase handles its click.
    /// </summary>
    [DesignTimeVisible(false)]
    public class SingleFormCloseBtn : SingleSkinFormBtnBase
    {
        public SingleFormCloseBtn()
        {
            ForeColor = Color.Silver;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            // The X turns red while hovered; at the default 30x20 size it spans x 10..20, y 5..15.
            g.DrawClose(new Rectangle(Width / 2 - 5, Height / 2 - 5, 10, 10), Key == -1 ? ForeColor : Color.Red);
        }
    }
}
