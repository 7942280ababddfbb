/*
 * Label that draws its text as an outlined shape. OnPaint turns the string into a GraphicsPath,
 * strokes it with the outline pen and fills it with ForeColor. The text, alignment, colour and
 * width setters each store their value and repaint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PrineLin.GeneralControls
{
    public class JalbetorLabel : UserControl
    {
        private string _text = "JalbetorLabel";
        private Color _outlineColor = Color.Black;
        private float _outlineWidth = 3f;
        private StringAlignment _hTextAlign;
        private StringAlignment _vTextAlign = StringAlignment.Center;
        public StringAlignment HTextAlign
        {
            get => _hTextAlign;
            set
            {
                _hTextAlign = value;
                this.Invalidate();
            }
        }
        public StringAlignment VTextAlign
        {
            get => _vTextAlign;
            set
            {
                _vTextAlign = value;
                this.Invalidate();
            }
        }
        public Color OutlineColor
        {
            get => _outlineColor;
            set
            {
                _outlineColor = value;
                Invalidate();
            }
        }
        public float OutlineWidth
        {
            get => _outlineWidth;
            set
            {
                _outlineWidth = value;
                Invalidate();
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
        public override string Text { get => _text; set { _text = value; Invalidate(); } }
        public JalbetorLabel()
        {
            SetStyle(ControlStyles.ContainerControl |
            ControlStyles.ResizeRedraw |
            ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            ForeColor = Color.Lime;
            OutlineWidth = 3f;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            using GraphicsPath gp = new GraphicsPath();
            using Pen pen = new Pen(_outlineColor, OutlineWidth);
            // Round joins stop wide outlines from forming spikes at sharp glyph corners.
            pen.LineJoin = LineJoin.Round;
            using StringFormat SF = new StringFormat();
            using Brush brush = new SolidBrush(ForeColor);
            SF.LineAlignment = _vTextAlign;
            SF.Alignment = _hTextAlign;
            // Font.Size goes in as the em height in pixel units, so a 9-point font gives 9-pixel
            // glyphs rather than the 12 pixels DrawString uses at 96 DPI. HTextAlign defaults to
            // Near.
            gp.AddString(_text, Font.FontFamily, (int)Font.Style, Font.Size, ClientRectangle, SF);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            // Stroking before filling lets the fill cover the inner half of the pen, so only about
            // half of OutlineWidth (1.5 pixels for 3) shows outside each glyph.
            e.Graphics.DrawPath(pen, gp);
            e.Graphics.FillPath(brush, gp);
            e.Graphics.FillPath(brush, gp);
        }
    }
}
