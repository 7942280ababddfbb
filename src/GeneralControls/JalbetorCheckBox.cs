/*
 * Draws a check box as three nested squares as tall as the control, with its text in the space to
 * the right, and toggles the state on each click. A click flips Checked and then raises
 * eventCheckedStateChanged with the new value, while setting Checked in code only repaints.
 * Hovering changes the colour of the middle square, and a disabled control gets a grey wash over
 * the box.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Design;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using PrineLin.ConfigClass;

namespace PrineLin.GeneralControls
{
    /// <summary>
    /// eventCheckedStateChanged
    /// </summary>
    [ToolboxBitmap(typeof(CheckBox))]
    [DefaultEvent("eventCheckedStateChanged")]
    public class JalbetorCheckBox : JalbetorControlBase
    {
        /// <summary>
        /// Handlers receive the control and its state after the toggle.
        /// </summary>
        public delegate void CheckedStateChangedEventHandler(JalbetorCheckBox sender,bool isChecked);

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public event CheckedStateChangedEventHandler eventCheckedStateChanged;
        #region 属性
        /// <summary>
        /// No property sets this, so the outer square's border is always black.
        /// </summary>
        private Color _outerBoderColor = Color.Black;
        private Color _outerFillColor = Color.White;
        private Color _innerFillColor = Color.Black;
        private Color _checkedColor = Color.Green;
        private bool _useGradient = true;
        /// <summary>
        /// New controls start checked.
        /// </summary>
        private bool _checked = true;
        private string _checkText = "JalbetorCheckBox";
        private Color _focusedBoderColor = Color.DodgerBlue;
        /// <summary>
        /// This is set by MouseEnter and MouseLeave. While it is true the middle square is filled
        /// with FocusedBoderColor, so the highlight follows the pointer rather than keyboard focus.
        /// </summary>
        bool isMouseEnter = false;
        [Category("自定义/JalbetorCheckBox")]
        public Color FocusedBoderColor
        {
            get { return _focusedBoderColor; }
            set
            { _focusedBoderColor = value;
            this.Invalidate();
            }
        }
        [Category("自定义/JalbetorCheckBox")]
        public Color OuterFillColor
        {
            get { return _outerFillColor; }
            set
            {
                _outerFillColor = value;
                this.Invalidate();
            }
        }

        [Category("自定义/JalbetorCheckBox")]
        public Color InnerFillColor
        {
            get { return _innerFillColor; }
            set
            {
                _innerFillColor = value;
                this.Invalidate();
            }
        }

        [Category("自定义/JalbetorCheckBox")]
        public bool UseGradient
        {
            get { return _useGradient; }
            set
            {
                _useGradient = value;
                this.Invalidate();
            }
        }

        [Category("自定义/JalbetorCheckBox")]
        public Color CheckedColor
        {
            get { return _checkedColor; }
            set { _checkedColor = value; this.Invalidate(); }
        }

        [Category("自定义/JalbetorCheckBox")]
        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; this.Invalidate(); }
        }

        [Category("自定义/JalbetorCheckBox")]
        public string CheckText
        {
            get { return _checkText; }
            set { _checkText = value; this.Invalidate(); }
        }
        #endregion

        #region 重写

        protected override void InitControl()
        {
            base.InitControl();
            this.BackColor = Color.Transparent;
            this.Size = new Size(135, 25);
            this.Font = new Font("宋体", 11);
        }

       
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            isMouseEnter = true;
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            isMouseEnter = false;
            this.Invalidate();
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Assigning through the property repaints before the event fires, so handlers see the
            // new look.
            Checked = Checked ? false : true;
            if (eventCheckedStateChanged != null) eventCheckedStateChanged(this, _checked);
        }
        protected override void DrawControl(System.Drawing.Graphics G)
        {
            // All squares scale with Height. At the default height 25 they are the outer square
            // (0,0,24,24), the middle fill (3,3,19,19), the check fill (6,6,12,12) and the black
            // frame around it (5,5,14,14).
            Rectangle innnerCheckRect = new Rectangle(6, 6, this.Height - 13, this.Height - 13);
            Rectangle outerRect = new Rectangle(0, 0, this.Height - 1, this.Height - 1);
            if (_useGradient)
            {
                // The 90-degree gradient runs from top to bottom, from OuterFillColor to a shade
                // 30 percent darker.
                using (LinearGradientBrush brush = new LinearGradientBrush(outerRect, _outerFillColor, ControlPaint.Dark(_outerFillColor, 0.3f), 90f))
                {
                    G.FillRectangle(brush, outerRect);
                }
            }
            else
            {
                using (SolidBrush brush = new SolidBrush(_outerFillColor))
                {
                    G.FillRectangle(brush, outerRect);
                }
            }
            using (Pen pen = new Pen(_outerBoderColor))
            {
                G.DrawRectangle(pen, outerRect);
            }

            using (SolidBrush brush = new SolidBrush(isMouseEnter ? _focusedBoderColor : _innerFillColor))
            {
                G.FillRectangle(brush, new Rectangle(3, 3, this.Height - 6, this.Height - 6));
            }
            if (_checked)
            {
                using (SolidBrush brush = new SolidBrush(_checkedColor))
                {
                    if (_useGradient)
                    {
                        G.FillRectangle(brush, innnerCheckRect);
                        // The check is filled solid, then edged with a 2-pixel pen that shades
                        // from a lighter CheckedColor at the top to CheckedColor at the bottom. At
                        // height 25 that edge is drawn on (7,7,11,11).
                        using (LinearGradientBrush gBrush = new LinearGradientBrush(new PointF(innnerCheckRect.X + 1, innnerCheckRect.Y - 1), new PointF(innnerCheckRect.X + 1, innnerCheckRect.Y + innnerCheckRect.Height + 3), ControlPaint.Light(_checkedColor), _checkedColor))
                        {
                            using (Pen pen = new Pen(gBrush, 2))
                            {
                                G.DrawRectangle(pen, new Rectangle(innnerCheckRect.X + 1, innnerCheckRect.Y + 1, innnerCheckRect.Width - 1, innnerCheckRect.Height - 1));
                            }
                        }
                    }
                    else
                    {
                        // Without the gradient edge the fill is one pixel larger each way,
                        // (6,6,13,13) at height 25.
                        G.FillRectangle(brush, new RectangleF(innnerCheckRect.X, innnerCheckRect.Y, innnerCheckRect.Width + 1, innnerCheckRect.Height + 1));
                    }
                }
                using (Pen p = new Pen(Color.Black))
                {
                    G.DrawRectangle(p, new Rectangle(innnerCheckRect.X - 1, innnerCheckRect.Y - 1, innnerCheckRect.Width + 2, innnerCheckRect.Height + 2));
                }
            }
            if (!this.Enabled)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(150, Color.DimGray)))
                {
                    // The alpha-150 wash covers only the Height-wide box, not the text.
                    G.FillRectangle(brush, new RectangleF(0, 0, this.Height, this.Height - 1));
                }
            }
            using (StringFormat strFormat = new StringFormat())
            {
                strFormat.Alignment = StringAlignment.Near;
                strFormat.LineAlignment = StringAlignment.Center;
                using (SolidBrush brush = new SolidBrush(this.ForeColor))
                {
                    // The text area starts at x = Height and fills the rest of the width, so at
                    // the default size it is 110 pixels from x 25. It is vertically centred
                    // between y 3 and the bottom.
                    G.DrawString(_checkText, this.Font, brush, new Rectangle(this.Height, 3, this.Width - this.Height, this.Height - 3), strFormat);
                }
            }
        }
        #endregion
    }
}
