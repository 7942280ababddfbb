/*
 * Combines a painted label, an optional icon and a borderless TextBox child into one bordered
 * input field. InitTextBox measures the label with DescriptionFont and places the child to the
 * right of the icon and label. It reruns when the label, its font, the icon, the control's Font or
 * its size changes. Text, PasswordChar and both colours pass through to the child. The child's
 * text changes, Enter key and focus changes come back as eventTextChanged, eventEnterDown and a
 * switch of border colour.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using PrineLin.ConfigClass;
using System.ComponentModel;
using System.Design;

namespace PrineLin.GeneralControls
{
    /// <summary>
    /// eventEnterDown
    /// </summary>
    [DefaultEvent("eventEnterDown")]
    public class LabelTextBox : JalbetorControlBase
    {

        public LabelTextBox()
        {
            
            this.Font = new Font("宋体", 11);
            this.BackColor = Color.White;
            this.GotFocus += new EventHandler(LabelTextBox_GotFocus);
            this.ForeColorChanged += new EventHandler(LabelTextBox_ForeColorChanged);
        }

        void LabelTextBox_ForeColorChanged(object sender, EventArgs e)
        {
            _textBox.ForeColor = this.ForeColor;
        }

        void LabelTextBox_GotFocus(object sender, EventArgs e)
        {
            // Focus goes on to the inner text box; the control keeps its size.
            _textBox.Focus();
        }
        #region 事件
        public delegate void TextChangeEventHandler();
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public event TextChangeEventHandler eventTextChanged;

        public delegate void EnterDownEventHandler();
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public event EnterDownEventHandler eventEnterDown;

        #endregion

        #region 属性
        /// <summary>
        /// This tracks focus of the inner text box, not of this control. DrawControl uses it to
        /// pick FocusedBorderColor.
        /// </summary>
        bool focused = false;
        TextBox _textBox;
        private Font _lableFont = new Font("宋体", 11);
        private string _description = "Description:";
        /// <summary>
        /// InitTextBox measures this, and DrawControl reads its height to centre the label
        /// vertically.
        /// </summary>
        private SizeF _textSize;
        private Color _labelColor = Color.Black;
        private Icon _icon;
        private bool _useTextBorder;
        private Color _borderColor = Color.Black;
        private Color _focusedBorderColor = Color.RoyalBlue;

        [Category("自定义/LabelTextBox")]
        public Color FocusedBorderColor
        {
            get { return _focusedBorderColor; }
            set { _focusedBorderColor = value; }
        }

        [Category("自定义/LabelTextBox")]
        public bool UseTextBorder
        {
            get { return _useTextBorder; }
            set
            {
                _useTextBorder = value;
                this.Invalidate();
            }
        }
        [Category("自定义/LabelTextBox")]
        public Font DescriptionFont
        {
            get { return _lableFont; }
            set
            {
                _lableFont = value;
                InitTextBox();
                this.Invalidate();
            }
        }
        [Category("自定义/LabelTextBox")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                this.Invalidate();
            }
        }
        [Category("自定义/LabelTextBox")]
        public Color DescriptionColor
        {
            get { return _labelColor; }
            set
            {
                _labelColor = value;
                this.Invalidate();
            }
        }
        [Category("自定义/LabelTextBox")]
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                InitTextBox();
                this.Invalidate();
            }
        }

        [Category("自定义/LabelTextBox")]
        public Icon Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                InitTextBox();
                this.Invalidate();
            }
        }

        /// <summary>
        /// The control stores no text of its own, so reads and writes go straight to the inner box.
        /// A write here therefore also raises eventTextChanged through the inner box's TextChanged.
        /// </summary>
        [Category("自定义/LabelTextBox")]
        public override string Text
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value; }
        }

        [Category("自定义/LabelTextBox")]
        public char PasswordChar
        {
            get { return _textBox.PasswordChar; }
            set { _textBox.PasswordChar = value; }
        }
        #endregion

        #region 重写
        protected override void InitControl()
        {
            base.InitControl();
            _textBox = new TextBox();
            _textBox.BorderStyle = BorderStyle.None;
            this.Controls.Add(_textBox);
            _textBox.KeyDown += new KeyEventHandler(_textBox_KeyDown);
            // The child must exist before Size is set, because a size change runs OnResize, which
            // calls InitTextBox and reads _textBox.
            this.Size = new Size(180, 30);
            this.InitTextBox();
            _textBox.TextChanged += new EventHandler(_textBox_TextChanged);
            this.FontChanged += new EventHandler(LabelTextBox_FontChanged);
            this.BackColorChanged += new EventHandler(LabelTextBox_BackColorChanged);
            _textBox.LostFocus += new EventHandler(_textBox_LostFocus);
            _textBox.GotFocus += new EventHandler(_textBox_GotFocus);
           
        }

        void _textBox_GotFocus(object sender, EventArgs e)
        {
            focused = true;
            this.Invalidate();
        }

        void _textBox_LostFocus(object sender, EventArgs e)
        {
            focused = false;
            this.Invalidate();
        }


        void _textBox_TextChanged(object sender, EventArgs e)
        {
            if (eventTextChanged != null)
            {
                eventTextChanged();
            }
        }

        /// <summary>
        /// Only Enter is reported, and the key is not marked handled.
        /// </summary>
        void _textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (eventEnterDown != null) eventEnterDown();
            }
        }

        void LabelTextBox_BackColorChanged(object sender, EventArgs e)
        {
            _textBox.BackColor = this.BackColor;
        }

        /// <summary>
        /// Relayout runs on the control's Font change too, although the label is measured with
        /// DescriptionFont.
        /// </summary>
        void LabelTextBox_FontChanged(object sender, EventArgs e)
        {
            InitTextBox();
        }

        /// <summary>
        /// With an icon, the icon is a square of side DescriptionFont.Height at x 2, the label
        /// starts at that height + 2, and the box follows the label. For example, with width 180,
        /// label width 100 and font height 15, the box is at x 117 with width 180 - 100 - 4 - 15 =
        /// 61. Without the icon it is at x 100 with width 180 - 100 - 2 = 78. Both cases end at x
        /// 178.
        /// </summary>
        private void InitTextBox()
        {
            using (Graphics g = this.CreateGraphics())
            {
                this._textSize = g.MeasureString(this._description, this._lableFont);
            }
            if (this._icon == null)
            {
                // Centring uses integer halves, so height 30 with a box height of 19 gives 15 - 9
                // = 6.
                this._textBox.Location = new Point((int)_textSize.Width, this.Height / 2 - _textBox.Height / 2);
            }
            else
            {
                this._textBox.Location = new Point((int)_textSize.Width + this._lableFont.Height + 2, this.Height / 2 - _textBox.Height / 2);
            }
            this._textBox.Width = _icon == null ? this.Width - (int)this._textSize.Width - 2 : this.Width - (int)this._textSize.Width - 4 - this._lableFont.Height;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            InitTextBox();
        }
        protected override void DrawControl(Graphics G)
        {

            if (_icon != null)
            {
                G.DrawIcon(_icon, new Rectangle(2, this.Height / 2 - _lableFont.Height / 2, this._lableFont.Height, this._lableFont.Height));
            }
            using (SolidBrush brush = new SolidBrush(_labelColor))
            {
                if (!_useTextBorder)
                {
                    G.DrawString(_description, _lableFont, brush, new PointF(_icon == null ? 0 : _lableFont.Height + 2, (this.Height / 2) - (this._textSize.Height / 2.0f)));
                }
                else
                {
                    // In this branch the label's border colour is fixed to black, and BorderColor
                    // styles only the outer rectangle.
                    G.DrawTextBorder(_description, this._lableFont, _labelColor, Color.Black, new PointF(_icon == null ? 0 : _lableFont.Height + 2, this.Height / 2 - (this._textSize.Height / 2.0f)));
                }
                using (Pen pen = new Pen(focused ? this._focusedBorderColor : this._borderColor))
                {
                    // Width - 1 and Height - 1 keep the one-pixel outline on the last column and
                    // row of the client area.
                    G.DrawRectangle(pen, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
                }

            }
        }
        #endregion
    }
}
