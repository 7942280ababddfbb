/*
 * Base for scrolling views that draw their content in content coordinates. OnPaint clears the
 * client area, shifts the origin by the viewport offset and lets the subclass's PaintContent draw.
 * It then restores the origin and fills the corner between the two scrollbars.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PrineLin.ListView
{
    public abstract class ScrollView : ScrollBase
    {
        protected abstract void PaintContent(Graphics g);

        protected ScrollView()
            : base()
        {
            SetStyle(ControlStyles.UserPaint 
                   | ControlStyles.ResizeRedraw
                   | ControlStyles.OptimizedDoubleBuffer, true);
        }
               
        /// <summary>
        /// The origin is shifted by minus the viewport offset, so with Viewport.Left at 100,
        /// content drawn at x 100 appears at client x 0.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // erase background
            using (SolidBrush brush = new SolidBrush(this.BackColor))
            {
                g.FillRectangle(brush, ClientRectangle);
            }

            // translate graphics object
            g.TranslateTransform(Viewport.Left * -1, Viewport.Top * -1);

            // paint content
            PaintContent(g);

            // reset graphics
            g.TranslateTransform(Viewport.Left, Viewport.Top);

            // paint only if there is a "corner hole" between 
            // both scrollbars
            if (_vScrollBar.Visible && _hScrollBar.Visible)
            {
                using (SolidBrush brush = new SolidBrush(this.BackColor))
                {
                    Rectangle holeRectangle = new Rectangle(
                        _hScrollBar.Right, _vScrollBar.Bottom, 
                        _vScrollBar.Width, _hScrollBar.Height);
                    g.FillRectangle(brush, holeRectangle);
                }
            }
        }

        /// <summary>
        /// Left empty because OnPaint clears the whole client area itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // not call base class method
        }
    }
}
