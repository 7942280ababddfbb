/*
 * Draws one X-shaped close glyph and turns a left click on it into either a subscriber callback or
 * disposal of the host form. Mouse handlers keep two small keys, one for hover and one for press,
 * each -1 when inactive and 0 when over the glyph's square, and both setters repaint. DrawControl
 * reads them to tint the square while pressed and to swap the stroke to the hover color. The
 * square is rebuilt from the control height on load and on resize, so the glyph scales with
 * height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PrineLin.ConfigClass;

namespace PrineLin.GeneralControls
{
    [DefaultEvent("eventCloseButtonDown")]
    public class CloseButton : JalbetorControlBase
    {
        public  event CloseButtonDownEventHandler eventCloseButtonDown;
        public delegate void CloseButtonDownEventHandler(object sender);

        /// <summary>
        /// Hover key: -1 off the glyph, 0 over it; read by DrawControl to pick the stroke color and
        /// by OnMouseClick.
        /// </summary>
        int _mouseMoveKey = -1;

        /// <summary>
        /// Press key with the same values, set on mouse down and cleared on mouse up. WinForms
        /// raises MouseClick before MouseUp, so the click handler still sees the press.
        /// </summary>
        int _mouseDownKey = -1;

        Color _hoverColor = Color.Red;

        public CloseButton()
        {
            BackColor = Color.Transparent;
            // The default is 27 by 25, so the glyph square built from the height is 24 pixels on
            // each side.
            Size = new Size(22 + 5, 20 + 5);
            Font = new Font("Consolas", 12f);
            Anchor = AnchorStyles.Right | AnchorStyles.Top;
        }

        /// <summary>
        /// 悬停颜色
        /// </summary>
        public Color HoverColor
        {
            get => _hoverColor;
            set
            {
                _hoverColor = value;
                Invalidate();
            }
        }

        #region mouseProp

        //-1:表示未选中任何按钮
        //0：标识当前鼠标在关闭按钮上
        int MouseMoveKey
        {
            get { return _mouseMoveKey; }
            set
            {
                _mouseMoveKey = value;
                Invalidate();
            }
        }

        int MouseDownKey
        {
            get { return _mouseDownKey; }
            set
            {
                _mouseDownKey = value;
                Invalidate();
            }
        }
        #endregion


        /// <summary>
        /// Hit and paint square at the left edge, Height - 1 on each side. It holds a zero size
        /// until OnLoad or OnResize sets it.
        /// </summary>
        Rectangle CloseRect;
        protected override void DrawControl(Graphics G)
        {
            G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            G.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixel;

            if(MouseDownKey==0)
            {
                // Press feedback: ForeColor at alpha 55 over the square.
                using (SolidBrush sb = new SolidBrush(Color.FromArgb(55,ForeColor)))
                {
                    G.FillRectangle(sb, CloseRect);
                }
            }
            using (Pen p = new Pen(_mouseMoveKey == -1 ? ForeColor : _hoverColor))
            {
                // Each stroke is drawn three times, shifted one pixel left and right, to give a
                // three-pixel-wide line. With height 25 the first diagonal runs from (X+6, 5) to
                // (X+19, 18).
                G.DrawLine(p, CloseRect.X + Height / 4, Height / 5, CloseRect.X + Height - Height / 4, Height - Height / 5-2);
                G.DrawLine(p, CloseRect.X + Height / 4-1, Height / 5, CloseRect.X + Height - Height / 4-1, Height - Height / 5-2);
                G.DrawLine(p, CloseRect.X + Height / 4+1, Height / 5, CloseRect.X + Height - Height / 4+1, Height - Height / 5-2);
                G.DrawLine(p, CloseRect.X + Height / 4, Height - Height / 5-2, CloseRect.X + Height - Height / 4, Height / 5);
                G.DrawLine(p, CloseRect.X + Height / 4-1, Height - Height / 5-2, CloseRect.X + Height - Height / 4-1, Height / 5);
                G.DrawLine(p, CloseRect.X + Height / 4+1, Height - Height / 5-2, CloseRect.X + Height - Height / 4+1, Height / 5);
                G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            }
            
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            CloseRect = new Rectangle(0, 0, Height - 1, Height - 1);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            CloseRect = new Rectangle(0, 0, Height - 1, Height - 1);
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);
            MouseDownKey = -1;
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Strict comparisons leave the square's edge pixels outside, so a press at x = 0 or y
            // = 0 counts as off the glyph.
            if (e.X > CloseRect.X && e.Y > CloseRect.Y && e.X < CloseRect.X + CloseRect.Width && e.Y < CloseRect.Y + CloseRect.Height)
            {
                if (MouseDownKey != 0) MouseDownKey = 0;
            }
            else
            {
                if (MouseDownKey != -1) MouseDownKey = -1;
            }
        }
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (e.X > CloseRect.X && e.Y > CloseRect.Y && e.X < CloseRect.X + CloseRect.Width && e.Y < CloseRect.Y + CloseRect.Height)
            {
                // Comparing first keeps every mouse move over the glyph from forcing a repaint
                // through the setter.
                if (MouseMoveKey != 0) MouseMoveKey = 0;
            }
            else
            {
                if (MouseMoveKey != -1) MouseMoveKey = -1;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MouseMoveKey = -1;
        }

        protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseClick(e);

            // This fires only when the left button was both pressed and released over the glyph,
            // since both keys must be 0.
            if (e.Button == System.Windows.Forms.MouseButtons.Left && MouseMoveKey == MouseDownKey && MouseDownKey != -1)
            {
                eventCloseButtonDown?.Invoke(this);
                // With no subscriber the host form is disposed rather than closed. If FindForm
                // returns null, the null-conditional call skips this step.
                if(eventCloseButtonDown == null)
                {
                    this.FindForm()?.Dispose();
                }
            }
        }
    }
}
