/*
 * Draws and drives a strip of three caption buttons for the host form: minimize, maximize or
 * restore, and close, each a square as wide as the control is tall. Mouse-move and mouse-down map
 * the pointer to a zone key (0, 1, 2, or -1 outside), and the click handler compares the two keys
 * before changing the form's window state or closing it. DrawControl reads the hover key and the
 * form's current window state to pick colors and to switch the middle icon between a single window
 * and two overlapping windows. Painting also forces the width to three times the height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PrineLin.ConfigClass;

namespace PrineLin.GeneralControls
{
    [DefaultEvent("eventCloseButtonDown")]
    public class FormControl : JalbetorControlBase
    {
       
        /// <summary>
        /// Raised on a click in the close zone. Having any subscriber stops the control from
        /// closing the form itself.
        /// </summary>
        public  event CloseButtonDownEventHandler eventCloseButtonDown;
        public  delegate void CloseButtonDownEventHandler(object sender);

        Color _maxAndMinButtonColor = Color.DodgerBlue;
        Color _closeButtonColor = Color.FromArgb(55, 55, 55);
        /// <summary>
        /// Shared hover color for the minimize and maximize icons; the close icon uses its own
        /// hover color.
        /// </summary>
        Color _hoverColor = Color.DarkOrange;
        Color _closeBtnHoverColor = Color.Red;
        /// <summary>
        /// 最大最小化按钮颜色
        /// </summary>
        public Color MaxAndMinButtonColor
        {
            get => _maxAndMinButtonColor;
            set
            {
                _maxAndMinButtonColor = value;
                Invalidate();
            }
        }
        /// <summary>
        /// 关闭按钮悬停的颜色
        /// </summary>
        public Color CloseBtnHoverColor
        {
            get => _closeBtnHoverColor;
            set
            {
                _closeBtnHoverColor = value;
                Invalidate();
            }
        }
      
        /// <summary>
        /// 关闭按钮非悬停颜色
        /// </summary>
        public Color CloseButtonColor
        {
            get => _closeButtonColor;
            set
            {
                _closeButtonColor = value;
                Invalidate();
            }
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


        //-1:表示未选中任何按钮
        //0：标识在最小化按钮上
        //1：标识在最大化按钮上
        //2：标识在关闭按钮上

        int _mouseMoveKey = -1;
        int MouseMoveKey
        {
            get { return _mouseMoveKey; }
            set
            {
                _mouseMoveKey = value;
                Invalidate();
            }
        }

        int _mouseDownKey = -1;
        /// <summary>
        /// Press key with the same values as the hover key. Its setter does not repaint because
        /// DrawControl does not read it. WinForms raises MouseClick before MouseUp, so the click
        /// handler still sees the press.
        /// </summary>
        int MouseDownKey
        {
            get { return _mouseDownKey; }
            set { _mouseDownKey = value; }
        }

        public FormControl()
        {
            Size = new Size(60, 20);
            Anchor = AnchorStyles.Right | AnchorStyles.Top;
        }


        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            // There is no button check, so whichever mouse button made the click triggers the
            // action.
            var form = FindForm();
            if (form == null) return;

            // A click acts only when the press started on the button the pointer is over.
            if (_mouseMoveKey == 0 && _mouseDownKey == 0)
            {
                form.WindowState = FormWindowState.Minimized;
            }
            else if (_mouseMoveKey == 1 && _mouseDownKey == 1)
            {
                // Toggles the window state: a maximized form is restored to Normal, and any other
                // state, including Minimized, goes to Maximized.
                if (form.WindowState == FormWindowState.Maximized)
                {
                    form.WindowState = FormWindowState.Normal;
                }
                else
                {
                    form.WindowState = FormWindowState.Maximized;
                }

            }
            else if (_mouseMoveKey == 2 && _mouseDownKey == 2)
            {
                eventCloseButtonDown?.Invoke(this);

                if (eventCloseButtonDown == null)
                {
                    // Only reached when nobody subscribes. The form is closed, so its FormClosing
                    // and FormClosed handlers run.
                    form.Close();
                }

            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Each zone is one height wide, and strict comparisons map the boundary columns to -1.
            // With height 20, x = 10 is minimize, 30 is maximize, 50 is close, and x = 20 is none.
            var len = Height;

            if (e.X > 0 && e.X < len && e.Y > 0 && e.Y < len)
            {
                // Assigning only on change keeps each move inside a zone from forcing a repaint.
                if (_mouseMoveKey != 0) MouseMoveKey = 0;
            }
            else if (e.X > len && e.X < 2 * len && e.Y > 0 && e.Y < len)
            {
                if (_mouseMoveKey != 1) MouseMoveKey = 1;
            }
            else if (e.X > 2 * len && e.X < this.Width && e.Y > 0 && e.Y < len)
            {
                if (_mouseMoveKey != 2) MouseMoveKey = 2;
            }
            else
            {
                if (_mouseMoveKey != -1) MouseMoveKey = -1;
            }

        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            var len = this.Height;

            if (e.X > 0 && e.X < len && e.Y > 0 && e.Y < len)
            {
                // The pressed key is compared with the hover key when the click comes.
                if (_mouseDownKey != 0) MouseDownKey = 0;

            }
            else if (e.X > len && e.X < 2 * len && e.Y > 0 && e.Y < len)
            {
                if (_mouseDownKey != 1) MouseDownKey = 1;
            }
            else if (e.X > 2 * len && e.X < Width && e.Y > 0 && e.Y < len)
            {
                if (_mouseDownKey != 2) MouseDownKey = 2;
            }
            else
            {
                if (_mouseDownKey != -1) MouseDownKey = -1;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            MouseDownKey = -1;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MouseMoveKey = -1;
        }

        protected override void DrawControl(Graphics G)
        {
            //最小化按钮
            var len = this.Height;
            // The width is recomputed from the height on every paint, so a width set elsewhere is
            // replaced at the next paint; with height 20 it becomes 60.
            Width = len * 3;

            // A third of the height is the inset unit; height 20 gives 6.
            var clip = len / 3;

            // The hover color applies only to the minimize and maximize icons, and each icon below
            // checks its own key, so only the hovered one changes color.
            Color color = (MouseMoveKey != -1 && MouseMoveKey != 2) ? HoverColor : _maxAndMinButtonColor;

            using (SolidBrush sb = new SolidBrush((_mouseMoveKey == 0) ? color : _maxAndMinButtonColor))
            {
                // Minimize is a 2-pixel bar two units down; with height 20 the rectangle is (3,
                // 12, 14, 2).
                G.FillRectangle(sb, new Rectangle(clip / 2, clip * 2, len - clip, 2));
            }


            using (Pen p = new Pen((_mouseMoveKey == 1) ? color : _maxAndMinButtonColor, 1))
            {
                // A maximized form gets a restore icon. It draws a front frame, then a back frame
                // offset up and right, then a BackColor fill that hides the back frame where it
                // falls inside the front one, and finally the front frame's 3-pixel title bar.
                if (FindForm().WindowState == FormWindowState.Maximized)
                {
                    G.DrawRectangle(p, new Rectangle(len + (clip / 2), len / 2 - clip / 2 + 2, len / 2, len - len / 2 - 1));

                    p.Width = 1;
                    using (SolidBrush sb = new SolidBrush((_mouseMoveKey == 1) ? color : _maxAndMinButtonColor))
                    {
                        G.FillRectangle(sb, new Rectangle(len + clip, clip / 2 + 1, (len / 2), 3));
                        G.DrawRectangle(p, new Rectangle(len + clip, clip / 2 + 1, len / 2, len - len / 2 - 1));

                        sb.Color = BackColor;
                        G.FillRectangle(sb, new Rectangle(len + clip / 2 + 1, len / 2 - clip / 2 + 2, len / 2 - 1, len - len / 2 - 2));


                        sb.Color = (_mouseMoveKey == 1) ? color : _maxAndMinButtonColor;
                        G.FillRectangle(sb, new Rectangle(len + clip / 2 + 1, len / 2 - clip / 2 + 2, len / 2 - 2, 3));
                        p.Width = 1;
                        G.DrawRectangle(p, new Rectangle(len + clip / 2 + 1, len / 2 - clip / 2 + 2, len / 2 - 2, 3));
                    }
                }
                else
                {
                    using (SolidBrush sb = new SolidBrush(BackColor))
                    {
                        // Normal state: clear the square, fill a band clip / 3 + 2 pixels tall
                        // along its top as a title bar, and outline the whole square. With height
                        // 20 the square is (23, 3, 14, 14) and the band is 4 pixels tall.
                        G.FillRectangle(sb, new Rectangle(len + clip / 2, clip / 2, len - clip, len - clip));

                        p.Width = 1;
                        G.DrawRectangle(p, new Rectangle(len + clip / 2, clip / 2, len - clip, clip / 3));

                        sb.Color = ((_mouseMoveKey == 1) ? color : _maxAndMinButtonColor);

                        G.FillRectangle(sb, new Rectangle(len + clip / 2, clip / 2, len - clip, clip / 3 + 2));
                        G.DrawRectangle(p, new Rectangle(len + clip / 2, clip / 2, len - clip, len - clip));
                    }
                }



            }

            //关闭按钮
            G.SmoothingMode = SmoothingMode.HighQuality;
            // The close cross is two 2-pixel diagonals inset by clip / 2 + len / 16 from the close
            // zone. With height 20 they run between x 44 and 56 and y 4 and 16.
            using (Pen p = new Pen(_mouseMoveKey == 2 ? _closeBtnHoverColor : _closeButtonColor, 2))
            {
                p.StartCap = LineCap.Round;
                p.DashCap = DashCap.Triangle;
                G.DrawLine(p, new Point(2 * len + clip / 2 + len / 16, clip / 2 + len / 16), new Point(this.Width - clip / 2 - len / 16, len - clip / 2 - len / 16));
                p.StartCap = LineCap.Triangle;
                p.EndCap = LineCap.Custom;
                G.DrawLine(p, new Point(2 * len + clip / 2 + len / 16, len - clip / 2 - len / 16), new Point(this.Width - clip / 2 - len / 16, clip / 2 + len / 16));
            }

        }
    }
}
