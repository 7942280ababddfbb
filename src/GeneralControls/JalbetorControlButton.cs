/*
 * Draws and runs a form's minimize, maximize/restore and close buttons as three square cells in
 * one control. OnResize sizes the cells from the control height. The mouse handlers hit-test the
 * cursor against the cells and store the hovered and pressed cell as keys: -1 for none, 1 for
 * minimize, 2 for maximize, 3 for close. Each key change invalidates the control, so DrawControl
 * repaints the highlights through DrawState and then draws the glyphs. A left click acts on the
 * hosting form only when the pressed cell equals the hovered cell.
 */
using PrineLin.ConfigClass;
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Drawing.Drawing2D;

namespace PrineLin.GeneralControls
{
    /// <summary>
    /// 控制按钮
    /// </summary>
    public class JalbetorControlButton : JalbetorControlBase
    {
        #region 构造方法
        public JalbetorControlButton()
        {
            // At the default height of 22, OnResize makes cells at x 0 (width 22), x 22 (width 23)
            // and x 45 (width 23), which end exactly at the width of 68.
            this.Size = new Size(68, 22);
            // Top/right anchoring keeps the buttons pinned to the parent's top-right corner while
            // the parent resizes.
            this.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        }
        #endregion


        #region 控件属性
        /// <summary>
        /// Cell under the cursor, using the key values above; DrawState and OnMouseClick read the
        /// field directly, and assigning the property also repaints.
        /// </summary>
        int _mouseMoveKey = -1;
        /// <summary>
        /// Cell the button went down on, with the same key values; it is cleared by mouse up and
        /// mouse leave.
        /// </summary>
        int _mouseDownKey = -1;
        Color _hoverColor = Color.DodgerBlue;
        public Color HoverColor
        {
            get => _hoverColor; set
            {
                _hoverColor = value;
                Invalidate();
            }
        }

        Color _downColor = Color.Orange;
        public Color DownColor
        {
            get => _downColor; set
            {
                _downColor = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Setter repaints so the hover highlight follows the cursor.
        /// </summary>
        int MouseMoveKey
        {
            get => _mouseMoveKey;
            set
            {
                _mouseMoveKey = value;
                Invalidate();
            }
        }
        int MouseDownKey
        {
            get => _mouseDownKey;
            set
            {
                _mouseDownKey = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Cell rectangles, recomputed on every resize and used both for hit-testing and for
        /// placing the glyphs.
        /// </summary>
        Rectangle MinRect { get; set; }
        Rectangle MaxRect { get; set; }
        Rectangle CloseRect { get; set; }
        #endregion

        #region 事件
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            MouseDownKey = -1;
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MouseMoveKey = -1;
            // Both keys are cleared here, so no highlight stays behind once the cursor is gone.
            MouseDownKey = -1;
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            MinRect = new Rectangle(0, 0, this.Height, this.Height - 1);
            // Each cell is Height wide, with one extra pixel for the maximize and close cells; the
            // close cell starts at 2 * Height + 1, so the cells abut without overlapping.
            MaxRect = new Rectangle(this.Height, 0, this.Height + 1, this.Height - 1);
            CloseRect = new Rectangle(this.Height * 2 + 1, 0, this.Height + 1, this.Height - 1);
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left)
            {
                // A press that started in one cell and was released over another triggers nothing;
                // key -1 on both sides also does nothing.
                if (_mouseDownKey == _mouseMoveKey && _mouseMoveKey != -1)
                {
                    switch (_mouseDownKey)
                    {
                        case 1:
                            this.FindForm().WindowState = FormWindowState.Minimized;
                            break;
                        case 2:
                            // Toggles only between Normal and Maximized; a form in any other state
                            // becomes Normal.
                            this.FindForm().WindowState = this.FindForm().WindowState == FormWindowState.Normal ? FormWindowState.Maximized : FormWindowState.Normal;
                            break;
                        case 3:
                            this.FindForm().Close();
                            break;
                    }
                }
            }
        }
        #endregion

        #region 绘图操作
        /// <summary>
        /// Highlights are painted first so the glyphs stay on top of them.
        /// </summary>
        protected override void DrawControl(Graphics G)
        {
            DrawState(G);
            G.SmoothingMode = SmoothingMode.HighQuality;
            using (Pen p = new Pen(ForeColor))
            {
                // The close X is two diagonals, each drawn three times at x offsets -1, 0 and +1
                // to thicken it; at Height 22 the first diagonal runs from (50, 4) to (62, 16).
                G.DrawLine(p, CloseRect.X + Height / 4, Height / 5, CloseRect.X + Height - Height / 4, Height - Height / 5 - 2);
                G.DrawLine(p, CloseRect.X + Height / 4 - 1, Height / 5, CloseRect.X + Height - Height / 4 - 1, Height - Height / 5 - 2);
                G.DrawLine(p, CloseRect.X + Height / 4 + 1, Height / 5, CloseRect.X + Height - Height / 4 + 1, Height - Height / 5 - 2);
                G.DrawLine(p, CloseRect.X + Height / 4, Height - Height / 5 - 2, CloseRect.X + Height - Height / 4, Height / 5);
                G.DrawLine(p, CloseRect.X + Height / 4 - 1, Height - Height / 5 - 2, CloseRect.X + Height - Height / 4 - 1, Height / 5);
                G.DrawLine(p, CloseRect.X + Height / 4 + 1, Height - Height / 5 - 2, CloseRect.X + Height - Height / 4 + 1, Height / 5);
                // Antialiasing is turned off for the rectangles so their 2-pixel outlines stay
                // sharp.
                G.SmoothingMode = SmoothingMode.None;
                p.Width = 2;
                // A normal window shows the single maximize square; any other state shows the two
                // overlapping squares of a restore glyph.
                if (FindForm().WindowState == FormWindowState.Normal)
                {
                    G.DrawRectangle(p, new Rectangle(MaxRect.X + Height / 5 + 1, Height / 4, Height - 2 * Height / 5, Height - 2 * Height / 4));
                }
                else
                {
                    p.Width = 1;
                    // The back square is painted after the front square and is filled with
                    // BackColor, so it hides the part of the front outline it overlaps.
                    Rectangle back = new Rectangle(MaxRect.X + Height / 6 + 1, Height / 3, Height / 2 + Height / 12 + 1, Height / 2);
                    G.DrawRectangle(p, new Rectangle(MaxRect.X + Height / 2 - Height / 8, Height / 5 - 1, Height / 3 + Height / 5, Height / 3 + Height / 6));
                    using (SolidBrush backBrush = new SolidBrush(this.BackColor))
                    {
                        G.FillRectangle(backBrush, back);
                    }
                    p.Width = 2;
                    G.DrawRectangle(p, back);
                }
            }
            using (SolidBrush lineBrush = new SolidBrush(ForeColor))
            {
                // Minimize bar, 2 pixels tall; at Height 22 it sits at x 4, y 12 (3 * 21 / 5 in
                // integer math) and is 14 wide.
                G.FillRectangle(lineBrush, new RectangleF(MaxRect.Width / 5, 3 * MaxRect.Height / 5, MinRect.Width - 2 * MinRect.Width / 5, 2));
            }
        }
        /// <summary>
        /// Paints the hover fill and then the pressed fill over it, so a pressed cell shows both
        /// colors. The 90-degree gradient with a triangular blend at 0.5 fades from BackColor at
        /// the top and bottom edges to the color at 150 alpha in the middle.
        /// </summary>
        public virtual void DrawState(Graphics G)
        {
            if (_mouseMoveKey == 1)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(MinRect, BackColor, Color.FromArgb(150, _hoverColor), 90))
                {
                    brush.SetBlendTriangularShape(0.5f, 0.5f);
                    G.FillRectangle(brush, MinRect);
                }
            }
            else if (_mouseMoveKey == 2)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(MinRect, BackColor, Color.FromArgb(150, _hoverColor), 90))
                {
                    brush.SetBlendTriangularShape(0.5f, 0.5f);
                    G.FillRectangle(brush, MaxRect);
                }
            }
            else if (_mouseMoveKey == 3)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(MinRect, BackColor, Color.FromArgb(150, _hoverColor), 90))
                {
                    brush.SetBlendTriangularShape(0.5f, 0.5f);
                    G.FillRectangle(brush, CloseRect);
                }
            }
            if (_mouseDownKey == 1)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(MinRect, BackColor, Color.FromArgb(150, _downColor), 90))
                {
                    brush.SetBlendTriangularShape(0.5f, 0.5f);
                    G.FillRectangle(brush, MinRect);
                }
            }
            else if (_mouseDownKey == 2)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(MinRect, BackColor, Color.FromArgb(150, _downColor), 90))
                {
                    brush.SetBlendTriangularShape(0.5f, 0.5f);
                    G.FillRectangle(brush, MaxRect);
                }
            }
            else if (_mouseDownKey == 3)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(MinRect, BackColor, Color.FromArgb(150, _downColor), 90))
                {
                    brush.SetBlendTriangularShape(0.5f, 0.5f);
                    G.FillRectangle(brush, CloseRect);
                }
            }
        }
        #endregion

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            ///////////////////////////////按钮
            if (e.X > MinRect.X && e.X < MinRect.X + MinRect.Width && e.Y > MinRect.Y && e.Y < MinRect.Height)
            {
                // The property is assigned only when the value changes, which avoids repainting on
                // every mouse move.
                if (MouseMoveKey != 1)
                    MouseMoveKey = 1;
            }
            else if (e.X > MaxRect.X && e.X < MaxRect.X + MaxRect.Width && e.Y > MaxRect.Y && e.Y < MaxRect.Height)
            {
                if (MouseMoveKey != 2)
                    MouseMoveKey = 2;
            }
            else if (e.X > CloseRect.X && e.X < CloseRect.X + CloseRect.Width && e.Y > CloseRect.Y && e.Y < CloseRect.Height)
            {
                if (MouseMoveKey != 3)
                    MouseMoveKey = 3;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Uses the same strict cell tests as OnMouseMove, so a press on a border pixel records
            // no cell.
            if (e.X > MinRect.X && e.X < MinRect.X + MinRect.Width && e.Y > MinRect.Y && e.Y < MinRect.Height)
            {
                if (MouseDownKey != 1)
                    MouseDownKey = 1;
            }
            else if (e.X > MaxRect.X && e.X < MaxRect.X + MaxRect.Width && e.Y > MaxRect.Y && e.Y < MaxRect.Height)
            {
                if (MouseDownKey != 2)
                    MouseDownKey = 2;
            }
            else if (e.X > CloseRect.X && e.X < CloseRect.X + CloseRect.Width && e.Y > CloseRect.Y && e.Y < CloseRect.Height)
            {
                if (MouseDownKey != 3)
                    MouseDownKey = 3;
            }
        }
    }
}
