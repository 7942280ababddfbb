/*
 * Hosts a borderless WinForms TextBox inside a custom-painted rounded panel, with an optional icon
 * square at the left and a small clear glyph at the right. InitTextBox lays the inner box out
 * between those areas and is rerun whenever size, font, radius, icon or clear-button settings
 * change. Text, TextAlign, PasswordChar, font and colours are forwarded to the inner box, and its
 * TextChanged and Return key presses are raised again as this control's own events. OnMouseMove,
 * OnMouseClick and DrawControl each compute the clear glyph's rectangle with the same formula.
 */
using PrineLin.ConfigClass;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#nullable disable

namespace PrineLin.SimpleForm
{
    public class SimpleTextBox : JalbetorControlBase
    {
        private TextBox _textBox;
        private Color _fillColor = Color.White;
        private int _radius = 3;
        private Color _borderColor = System.Drawing.Color.Gray;
        private bool _showBorder;
        private Icon _icon;
        private string _waterText = "";
        private bool _showClearButton = true;
        private Color _clearButtonColor = System.Drawing.Color.FromArgb(77, 77, 77);
        public delegate void EnterKeyDownEventHandler(SimpleTextBox sender, string text);
        public event EnterKeyDownEventHandler eventEnterKeyDown;
        public delegate void TextChangedEventHandler(SimpleTextBox sender, string text);
        public event TextChangedEventHandler eventTextChanged;
        public delegate void ClearButtonClickedEventHander(SimpleTextBox sender, string text);
        public event ClearButtonClickedEventHander eventClearButtonClicked;
        /// <summary>
        /// Hover state of the clear glyph: 0 while the pointer is over it and -1 otherwise;
        /// DrawControl paints the glyph red whenever it is not -1.
        /// </summary>
        private int MouseKey = -1;

        public SimpleTextBox()
        {
            _textBox = new TextBox();
            _textBox.BorderStyle = BorderStyle.None;
            _textBox.BackColor = _fillColor;
            this.Controls.Add(_textBox);
            // Sizes the outer control from the inner box, adding a radius-wide margin on each side
            // and 8 pixels of extra height.
            this.Size = new System.Drawing.Size(_textBox.Width + _radius * 2, _textBox.Height + 8);
            _textBox.KeyDown += _textBox_KeyDown;
            _textBox.ForeColor = this.ForeColor;
            // Text is overridden to forward to the inner box, so both assignments write the inner
            // TextBox.
            Text = _textBox.Text = "";
            _textBox.TextChanged += _textBox_TextChanged;
            this.ForeColorChanged += SimpleTextBox_ForeColorChanged;
            // The Font setter passes the font to the inner box and relays it out, and InitTextBox
            // then runs once more with the final settings.
            Font = new Font("宋体", 12);
            InitTextBox();
        }

        private void SimpleTextBox_ForeColorChanged(object sender, EventArgs e)
        {
            _textBox.ForeColor = this.ForeColor;
        }

        private void _textBox_TextChanged(object sender, EventArgs e)
        {
            if (eventTextChanged != null)
                eventTextChanged(this, _textBox.Text);
        }

        private void _textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key raises eventEnterKeyDown, passing the inner box's current text.
            if (e.KeyCode == Keys.Return)
            {
                if (eventEnterKeyDown != null)
                    eventEnterKeyDown(this, _textBox.Text);
            }
        }
        ~SimpleTextBox()
        {
            if (_textBox != null)
                _textBox.Dispose();
        }
        public Color BorderColor
        {
            set { _borderColor = value; this.Invalidate(); }
            get { return _borderColor; }
        }
        public TextBox InnerTextBox
        {
            get { return _textBox; }
            set { _textBox = value; }
        }
        private bool _showIcon = true;
        public bool ShowIcon
        {
            set { _showIcon = value; InitTextBox(); this.Invalidate(); }
            get { return _showIcon; }
        }
        public bool ShowBorder
        {
            set { _showBorder = value; this.Invalidate(); }
            get { return _showBorder; }
        }
        public Icon Icon
        {
            set { _icon = value; InitTextBox(); this.Invalidate(); }
            get { return _icon; }
        }
        public int Radius
        {
            set { _radius = value; InitTextBox(); this.Invalidate(); }
            get { return _radius; }
        }
        public string WaterText
        {
            // The value is stored and also applied straight to the inner box as a watermark
            // through APIHelper.
            set
            {
                _waterText = value;
                SetWaterText(value);
            }
            get { return _waterText; }
        }
        public Color FillColor
        {
            // The inner box's BackColor is kept equal to the painted fill so that it blends into
            // the rounded panel.
            set { _fillColor = value; _textBox.BackColor = value; this.Invalidate(); }
            get { return _fillColor; }
        }
        public Color ClearButtonColor
        {
            set { _clearButtonColor = value; InitTextBox(); this.Invalidate(); }
            get { return _clearButtonColor; }
        }
        public bool ShowClearButton
        {
            set
            {
                _showClearButton = value; InitTextBox(); this.Invalidate();
            }
            get { return _showClearButton; }
        }
        /// <summary>
        /// Example with Width 200, Height 30, radius 3 and the clear button shown: without an icon
        /// the box sits at x 4 and is 200-6-2 = 192 minus 26 = 166 wide; with an icon it moves to x
        /// 31, past a Height-wide square on the left, and is 200-6-2-30 = 162 minus 26 = 136 wide.
        /// Both branches centre the box vertically.
        /// </summary>
        private void InitTextBox()
        {
            _textBox.Location = new Point(_radius + 1, this.Height / 2 - _textBox.Height / 2);
            _textBox.Width = this.Width - Radius * 2 - 2;
            if (_showClearButton)
            {
                // Leaves room for the clear glyph by taking Height-4 pixels off the width.
                _textBox.Width -= (this.Height - 4);
            }
            if (_icon != null && _showIcon)
            {
                _textBox.Location = new Point(this.Height + 1, this.Height / 2 - _textBox.Height / 2);
                _textBox.Width = this.Width - Radius * 2 - 2 - this.Height;
                if (_showClearButton)
                {
                    _textBox.Width -= (this.Height - 4);
                }
            }
        }
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [System.ComponentModel.Browsable(true)]
        public override System.Drawing.Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                _textBox.Font = value;
                InitTextBox();
            }
        }
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [System.ComponentModel.Browsable(true)]
        public HorizontalAlignment TextAlign
        {
            set { _textBox.TextAlign = value; }
            get { return _textBox.TextAlign; }
        }
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [System.ComponentModel.Browsable(true)]
        public override string Text
        {
            get => _textBox.Text;
            set => _textBox.Text = value;
        }
        public char PasswordChar
        {
            get
            {
                return _textBox.PasswordChar;
            }
            set
            {
                _textBox.PasswordChar = value;
            }
        }
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus is passed on to the inner box so that keyboard input reaches it.
            _textBox.Focus();
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            InitTextBox();
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Glyph rectangle for Width 200 and Height 30: x = 200-30+7+2 = 179, y = 7+2 = 9, and
            // both sides are 15-4 = 11. This hit test runs even while the clear button is hidden.
            Region R = new Region(new Rectangle(this.Width - this.Height + this.Height / 4 + 2, this.Height / 4 + 2, this.Height / 2 - 4, this.Height / 2 - 4));
            if (R.IsVisible(e.X, e.Y))
            {
                // MouseKey changes only when the pointer enters or leaves the glyph, so repaints
                // happen on those transitions and not on every move.
                if (MouseKey != 0)
                {
                    MouseKey = 0;
                    this.Invalidate();
                }
            }
            else
            {
                if (MouseKey != -1)
                {
                    MouseKey = -1;
                    this.Invalidate();
                }
            }
            R.Dispose();
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (_showClearButton)
            {
                Region R = new Region(new Rectangle(this.Width - this.Height + this.Height / 4 + 2, this.Height / 4 + 2, this.Height / 2 - 4, this.Height / 2 - 4));
                if (R.IsVisible(e.X, e.Y))
                {
                    // When a handler is attached it receives the text and the box is not cleared;
                    // with no handler, the text is emptied directly.
                    if (eventClearButtonClicked != null)
                        eventClearButtonClicked(this, _textBox.Text);
                    else
                        Text = "";
                }
                R.Dispose();
            }
        }
        protected override void DrawControl(Graphics G)
        {
            // HighQuality smoothing is for the rounded fill and border; it is set back to None
            // below, before the glyph and icon are drawn.
            G.SmoothingMode = SmoothingMode.HighQuality;
            G.FillRoundRect(_fillColor, 0, 0, this.Width - 1, this.Height - 1, _radius);
            G.FillRoundRect(_fillColor, 0, 0, this.Width - 1, this.Height - 1, _radius);
            if (_showBorder)
            {
                G.DrawRoundRect(new Rectangle(0, 0, this.Width - 1, this.Height - 1), _borderColor, _radius);
            }
            G.SmoothingMode = SmoothingMode.None;
            if (_showClearButton)
            {
                G.DrawClose(new Rectangle(this.Width - (this.Height) + (this.Height / 4) + 2, this.Height / 4 + 2, this.Height / 2 - 4, this.Height / 2 - 4), MouseKey == -1 ? _clearButtonColor : Color.Red);
            }
            if (Icon != null && _showIcon)
            {
                // The icon is turned into a new bitmap on each paint, and the using block disposes
                // it; with Height 30 it is drawn at (3,3) and is 23 by 23.
                using (Bitmap bmp = Icon==null?null: Icon.ToBitmap())
                {
                    G.DrawImage(bmp, new Rectangle(this.Height / 8, this.Height / 8, this.Height - this.Height / 4, this.Height - (this.Height / 4)));
                }

            }
        }
        public void SetWaterText(string maskText)
        {
            // Reading Handle forces the inner TextBox's window handle to be created if it does not
            // exist yet.
            APIHelper.SetWaterMark(_textBox.Handle, maskText);
        }
        public void ClearWaterText()
        {
            // Removes the watermark but leaves _waterText untouched, so WaterText still returns
            // the last value set.
            APIHelper.ClearWaterMark(_textBox.Handle);
        }
    }
}
