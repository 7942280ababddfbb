/*
 * Slide toggle switch. DrawControl paints a recessed black track with a glowing knob over its left
 * half for Close or its right half for Open, plus three grip bars on the knob. A click flips
 * State, and the State, Radius and ShadowColor setters repaint.
 */
using PrineLin.ConfigClass;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PrineLin.GeneralControls
{
    /// <summary>
    /// 滑条按钮
    /// </summary>
    public class STButton : JalbetorControlBase
    {
        public enum Status { Open, Close }
        Color _borderColor = Color.Black;
        Color _shadowColor = Color.DodgerBlue;
        int _radius = 5;
        Status _state = Status.Close;
        /// <summary>
        /// Setting State raises no event; it only repaints.
        /// </summary>
        public Status State { get => _state; set { _state = value; Invalidate(); } }
        public int Radius
        {
            get => _radius;
            set
            {
                // Accepts 0 up to Height/4 (11 at the default height of 45) and otherwise keeps
                // the old value; the limit uses the height at the moment of setting.
                _radius = (value <= Height / 4 && value >= 0) ? value : _radius;
                Invalidate();
            }
        }
        public Color ShadowColor { get => _shadowColor; set { _shadowColor = value; Invalidate(); } }

        public STButton()
        {
            Size = new Size(100, 45);
        }
        protected override void DrawControl(Graphics G)
        {
            G.DrawRoundShadow(new Rectangle(0, 0, Width, Height), Color.Black, 16, false);
            // The track is inset from the edges: (8,9,83,27) at the default 100x45.
            G.FillRoundRect(new Rectangle(8, 9, Width - 17, Height - 18), Color.Black, _radius);
            using var pen = new Pen(ControlPaint.Light(Color.Black, 0.5f), 2);
            G.DrawRoundRect(new Rectangle(8, 9, Width - 17, Height - 18), pen, _radius);
            //绘制不同的滑块
            if (_state == Status.Close)
            {

                using var lgb = new LinearGradientBrush(new Rectangle(0, 0, Width, Height), Color.Gray, Color.Black, 90);
                // Black peaks halfway down the knob, with gray at the top and bottom.
                lgb.SetSigmaBellShape(0.5f);
                G.DrawRoundShadow(new Rectangle(0, 0, Width / 2 + 16, Height), _shadowColor, 16, false);
                // At width 100 the closed knob spans x 8 to 54, while the open knob starts at
                // Width/2 − 4 = 46 and ends at 92.
                G.FillRoundRect(new Rectangle(8, 8, Width / 2 - 4, Height - 16), lgb, _radius);
                using var knobPen = new Pen(ControlPaint.Light(_shadowColor, 0.2f), 2);
                G.DrawRoundRect(new Rectangle(8, 8, Width / 2 - 4, Height - 16), knobPen, _radius);
            }
            else
            {
                using var lgb = new LinearGradientBrush(new Rectangle(0, 0, Width, Height), _shadowColor, ControlPaint.Dark(_shadowColor), 90);
                lgb.SetSigmaBellShape(0.5f);
                G.DrawRoundShadow(new Rectangle(Width / 2 - 16, 0, Width / 2 + 16, Height), _shadowColor, 16, false);
                G.FillRoundRect(new Rectangle(Width / 2 - 4, 8, Width / 2 - 4, Height - 16), lgb, _radius);
                using var knobPen = new Pen(ControlPaint.Light(_shadowColor, 0.5f), 2);
                G.DrawRoundRect(new Rectangle(Width / 2 - 4, 8, Width / 2 - 4, Height - 16), knobPen, _radius);
            }
            //绘制中间的花纹
            if (_state == Status.Close)
            {
                // The gradient runs vertically, so one brush serves bars at any x; the ending
                // colour peaks halfway along y 12 to Height − 12.
                using var lgb = new LinearGradientBrush(new Rectangle(24, 12, 4, Height - 24), Color.Silver, Color.Black, 270);
                lgb.SetBlendTriangularShape(0.5f);
                // The bars sit at Width/4 − 4, +4 and +12 (21, 29 and 37 at width 100), 8 apart
                // and centred on the closed knob around x 31.
                G.FillRectangle(lgb, Width / 4 + 4, 16, 4, Height - 32);
                G.FillRectangle(lgb, Width / 4 - 4, 16, 4, Height - 32);
                G.FillRectangle(lgb, Width / 4 + 12, 16, 4, Height - 32);
                G.DrawRectangle(Pens.Gray, Width / 4 + 4, 16, 4, Height - 32);
                G.DrawRectangle(Pens.Gray, Width / 4 + 12, 16, 4, Height - 32);
                G.DrawRectangle(Pens.Gray, Width / 4 - 4, 16, 4, Height - 32);
            }
            else
            {
                using var lgb = new LinearGradientBrush(new Rectangle(24, 12, 4, Height - 24), _shadowColor, ControlPaint.Dark(_shadowColor), 270);
                lgb.SetSigmaBellShape(0.5f);
                // The open-state bars sit at 59, 67 and 75 for width 100, centred on the open knob
                // around x 69.
                G.FillRectangle(lgb, Width - Width / 4, 16, 4, Height - 32);
                G.FillRectangle(lgb, Width - Width / 4 - 16, 16, 4, Height - 32);
                G.FillRectangle(lgb, Width - Width / 4 - 8, 16, 4, Height - 32);
                using var gripPen = new Pen(_shadowColor);
                G.DrawRectangle(gripPen, Width - Width / 4, 16, 4, Height - 32);
                G.DrawRectangle(gripPen, Width - Width / 4 - 16, 16, 4, Height - 32);
                G.DrawRectangle(gripPen, Width - Width / 4 - 8, 16, 4, Height - 32);
            }

        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Base OnClick raises Click first, so Click handlers still see the old State.
            State = State == Status.Close ? Status.Open : Status.Close;
        }
    }
}
