/*
 * A custom-drawn check box. It paints a rounded square, a two-stroke tick when checked, and a
 * caption to the right of the box. A left click flips Checked, which raises eventStateChanged and
 * then repaints. Every property setter stores its field and calls Invalidate, so each change shows
 * on the next paint through the DrawControl override.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrineLin.GeneralControls
{
    /// <summary>
    /// Makes the designer pick eventStateChanged as the default event when the control is
    /// double-clicked.
    /// </summary>
    [DefaultEvent("eventStateChanged")]
    public class CheBox : PrineLin.ConfigClass.JalbetorControlBase
    {
        /// <summary>
        /// Raised by the Checked setter on every assignment, even when the value is unchanged.
        /// </summary>
        public event StateChangedEventHander eventStateChanged;
        /// <summary>
        /// Chooses the caption's vertical position in DrawControl: Center puts the font height in
        /// the middle of the control, and Bottom lines the font's bottom up with the control's
        /// bottom.
        /// </summary>
        public enum TextLocations
        {
            Center,
            Bottom
        }
        public delegate void StateChangedEventHander(CheBox sender, bool isChecked);
        //==========================================================================
        private Color _fillColor=Color.OrangeRed;
        private int _radius=3;
        private Color _borderColor=Color.Black;
        private Color _checkedColor=Color.White;
        private bool _checked;
        /// <summary>
        /// The constructor replaces this initial text through the Text setter.
        /// </summary>
        private string _text= "CheckBox";
        private int _textOffset=0;
        private TextLocations _textLocation=TextLocations.Bottom;
        //==========================================================================
        public CheBox()
        {
            this.BackColor = Color.Transparent;
            this.Font = new Font("宋体", 12);
            // With a height of 25 the box is a 24 by 24 square, and the caption starts at x = 25
            // plus TextOffset.
            this.Size = new Size(125, 25);
            Text = "checkBox";
        }
        //==========================================================================
        public Color BorderColor
        {
            get => _borderColor;
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }
        //==========================================================================
        public int TextOffset
        {
            get => _textOffset;
            set
            {
                _textOffset = value;
                Invalidate();
            }
        }
        //==========================================================================
        public TextLocations TextLocation
        {
            get => _textLocation;
            set
            {
                _textLocation = value;
                Invalidate();
            }
        }
        //==========================================================================
        public Color FillColor
        {
            get => _fillColor;
            set
            {
                _fillColor = value;
                Invalidate();
            }
        }
        //==========================================================================
        [Browsable(true)]
        public int Radius
        {
            get => _radius;
            set
            {
                // Values outside 0 to Height/2 are ignored and the old radius is kept. With Height
                // 25 the limit is 12 by integer division, so 13 is rejected. The range is checked
                // against the current Height, so set the size before the radius.
                _radius = value >= 0 && value <= this.Height / 2 ? value : _radius;
                Invalidate();
            }
        }
        //==========================================================================
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get => _text;
            set
            {
                _text = value;
                Invalidate();
            }
        }
        //==========================================================================
        public Color CheckColor
        {
            get => _checkedColor;
            set
            {
                _checkedColor = value;
                Invalidate();
            }
        }
        //==========================================================================
        public bool Checked
        {
            get => _checked;
            set
            {
                _checked = value;
                // Handlers run before the repaint and already see the new value.
                if (eventStateChanged != null)
                    eventStateChanged.Invoke(this, value);
                Invalidate();
            }
        }
        //==========================================================================
        protected override void DrawControl(Graphics G)
        {
            // The box is a square with a side of Height - 1, so the 1-pixel border stays inside
            // the control. The control's width does not affect the box.
            var rectangle = new Rectangle(0, 0, this.Height - 1, this.Height - 1);            //激活矩形
            G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // The fill goes first so that the border is drawn on top of it.
            PrineLin.ConfigClass.GraphicsExtensions.FillRoundRect(G, rectangle, _fillColor, _radius);
            using(Pen p=new Pen(_borderColor,1))
            PrineLin.ConfigClass.GraphicsExtensions.DrawRoundRect(G, rectangle, p, _radius);
            if (Checked)
            {
                using(Pen p=new Pen(_checkedColor,3))
                {
                    // With Height 25 the square's side is 24. The first stroke runs from (4,10) to
                    // (10,18), and the next runs from (10,16) to (20,6).
                    G.DrawLine(p, rectangle.X + rectangle.Width / 5, rectangle.Y + rectangle.Height / 3 + 2, rectangle.X + rectangle.Width / 3 + 2, rectangle.Y + rectangle.Height - rectangle.Height / 3 + 2);
                    G.DrawLine(p, rectangle.X + rectangle.Width / 3 + 2, rectangle.Y + rectangle.Height - rectangle.Height / 3, rectangle.X + rectangle.Width - rectangle.Width / 5, rectangle.Y + rectangle.Height / 5 + 2);
                }
            }
            using (SolidBrush sB = new SolidBrush(this.ForeColor))
                G.DrawString(_text, this.Font, sB, new Point(this.Height + _textOffset, _textLocation == TextLocations.Center ? this.Height / 2 - this.Font.Height / 2 : this.Height - this.Font.Height));
        }
        //==========================================================================
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // MouseClick subscribers are called before the state flips, so they still see the old
            // Checked value.
            base.OnMouseClick(e);
            // Right and middle clicks raise MouseClick but leave the state as it is.
            if (e.Button == MouseButtons.Left)
                this.Checked = !_checked;
        }
        //==========================================================================
    }
}
