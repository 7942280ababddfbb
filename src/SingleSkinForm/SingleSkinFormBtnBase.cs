/*
 * This is an abstract base for the caption buttons. It turns on double-buffered user painting and
 * sets a default size of 30×20. Key tracks hover: 0 while the pointer is inside and -1 outside,
 * and changing it repaints the button. In the 2D style OnPaint adds nothing, so derived buttons
 * draw on a plain background. In the 3D style it first draws a rounded gradient face, a gradient
 * inner edge and a dark outline. SingleFormMinBtn calls this OnPaint first and draws its bar on
 * top.
 */
using PrineLin.ConfigClass;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PrineLin.SingleSkinForm
{
    [DefaultEvent("Click")]
    public abstract class SingleSkinFormBtnBase : Control
    {
        public enum BtnStyles
        {
            With3D = 0,
            With2D = 1
        }

        private int _key = -1;
        private BtnStyles _btnStyle = BtnStyles.With2D;

        public SingleSkinFormBtnBase()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Size = new Size(30, 20);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (_btnStyle == BtnStyles.With2D) return;

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;

            // The face is filled with a vertical gradient from BackColor at the top to BackColor
            // lightened by 0.2 at the bottom.
            using (LinearGradientBrush b = new LinearGradientBrush(
                new PointF(0f, 0f), new PointF(0f, Height), BackColor, ControlPaint.Light(BackColor, 0.2f)))
            {
                g.FillRoundRect(new Rectangle(0, 0, Width - 1, Height - 1), b, 3);
            }
            // The inner edge is inset one pixel and stroked with a pen that fades from light at
            // the top to BackColor at the bottom (a 90° angle).
            using (GraphicsPath path = GraphicsExtensions.GetRoundRect(new Rectangle(1, 1, Width - 3, Height - 3), 3))
            {
                using (LinearGradientBrush b = new LinearGradientBrush(ClientRectangle, ControlPaint.Light(BackColor, 0.3f), BackColor, 90f))
                {
                    using (Pen p = new Pen(b))
                    {
                        g.DrawPath(p, path);
                    }
                }
            }
            g.DrawRoundRect(new Rectangle(0, 0, Width - 1, Height - 1), ControlPaint.Dark(BackColor, 0.05f), 3, 1);

        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Setting Key invalidates the button, so the hover colour appears on entry and clears
            // on leave.
            Key = 0;
            Cursor = Cursors.Arrow;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Key = -1;
            Cursor = Cursors.Default;
        }

        [Browsable(false)]
        public int Key
        {
            get { return _key; }
            set
            {
                _key = value;
                Invalidate();
            }
        }

        public BtnStyles BtnStyle
        {
            get { return _btnStyle; }
            set
            {
                _btnStyle = value;
                Invalidate();
            }
        }
    }
}
