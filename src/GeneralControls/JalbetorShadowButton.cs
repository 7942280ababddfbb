/*
 * A push button that draws itself from four prebuilt bitmaps, one each for the normal, hover,
 * pressed and disabled looks. DrawButton rebuilds all four whenever the control loads, resizes or
 * any appearance property is set. Each property setter stores its value and then calls DrawButton.
 * The mouse and enabled-state handlers only swap BackgroundImage between the cached bitmaps, so an
 * interaction never repaints anything. DrawControl is left empty because all visible output comes
 * from BackgroundImage.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using PrineLin.ConfigClass;
using PrineLin.DataControls;

namespace PrineLin.GeneralControls;

[ToolboxBitmap(typeof(Button))]
[DefaultEvent("Click")]
public class JalbetorShadowButton : JalbetorControlBase
{
    private Color _shadowColor = Color.Black;

    private int _shadowWidth = 5;

    private int _radius = 3;

    private Color _fillColor = Color.FromArgb(0, 120, 215);

    /// <summary>
    /// Normal look: shown while the button is enabled and the pointer is neither over it nor
    /// pressing it.
    /// </summary>
    private Bitmap BK1;

    /// <summary>
    /// Hover look, drawn with a lighter fill than the normal one.
    /// </summary>
    private Bitmap BK2;

    /// <summary>
    /// Pressed look, drawn with a fill darkened by a very small amount.
    /// </summary>
    private Bitmap BK3;

    /// <summary>
    /// Disabled look: the normal face with a translucent gray layer painted over everything.
    /// </summary>
    private Bitmap BK4;

    /// <summary>
    /// Holds the caption that is drawn into the bitmaps. The Text property reads and writes this
    /// field, not base.Text.
    /// </summary>
    private string _text = "";

    /// <summary>
    /// By default the caption is centered both horizontally and vertically inside the rectangle it
    /// is drawn into.
    /// </summary>
    private StringFormat? _stringFormat = new(StringFormatFlags.DisplayFormatControl)
    {
        Alignment = StringAlignment.Center,
        LineAlignment = StringAlignment.Center
    };

    private Color _foreColor = Color.White;

    private bool _useGradient = true;

    private Color _borderColor = Color.FromArgb(77, 77, 77);

    private Icon? _icon;

    private bool _showBorder;

    /// <summary>
    /// When an icon is set, it is drawn at the left of the face with the caption to its right. If
    /// Text is empty, the icon is drawn near the horizontal center instead.
    /// </summary>
    public Icon Icon
    {
        get { return _icon; }
        set
        {
            _icon = value;
            DrawButton();
        }
    }

    public Color BorderColor
    {
        get { return _borderColor; }
        set
        {
            _borderColor = value;
            DrawButton();
        }
    }

    public bool ShowBorder
    {
        get { return _showBorder; }
        set
        {
            _showBorder = value;
            DrawButton();
        }
    }

    /// <summary>
    /// A negative value is ignored and the old width kept, but the button is still redrawn. The
    /// width sets how far the face is inset, because faceRect starts at ShadowWidth - 1.
    /// </summary>
    public int ShadowWidth
    {
        get { return _shadowWidth; }
        set
        {
            _shadowWidth = (value < 0) ? _shadowWidth : value;
            DrawButton();
        }
    }

    public bool UseGradient
    {
        get { return _useGradient; }
        set
        {
            _useGradient = value;
            DrawButton();
        }
    }

    public Color ShadowColor
    {
        get { return _shadowColor; }
        set
        {
            _shadowColor = value;
            DrawButton();
        }
    }

    /// <summary>
    /// A negative value is ignored and the old radius kept. A larger radius also raises the minimum
    /// size below which DrawButton does nothing.
    /// </summary>
    public int Radius
    {
        get { return _radius; }
        set
        {
            _radius = (value < 0) ? _radius : value;
            DrawButton();
        }
    }

    public Color FillColor
    {
        get { return _fillColor; }
        set
        {
            _fillColor = value;
            DrawButton();
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    public override string Text
    {
        get { return _text; }
        set
        {
            _text = value;
            DrawButton();
        }
    }

    public override Font Font
    {
        get { return base.Font; }
        set
        {
            base.Font = value;
            DrawButton();
        }
    }

    /// <summary>
    /// The setter accepts null, and the resulting format is passed directly to every DrawString
    /// call in DrawButton.
    /// </summary>
    [Editor(typeof(JalbetorSimpleUITypeEditor), typeof(UITypeEditor))]
    public StringFormat? StringFormat
    {
        get { return _stringFormat; }
        set
        {
            _stringFormat = value;
            DrawButton();
        }
    }

    /// <summary>
    /// The caption uses this color in all four looks. In the disabled look, the gray layer is
    /// painted over the caption afterwards.
    /// </summary>
    [Browsable(true)]
    public Color ButtonForeColor
    {
        get { return _foreColor; }
        set
        {
            _foreColor = value;
            DrawButton();
        }
    }

    /// <summary>
    /// The bitmaps are built on Load and rebuilt on every size change, so the background always
    /// matches the current Width and Height.
    /// </summary>
    public JalbetorShadowButton()
    {
        Size = new Size(80, 42);
        Load += JalbetorShadowButton_Load;
        SizeChanged += JalbetorShadowButton_SizeChanged;
        BackColor = Color.Transparent;
    }

    /// <summary>
    /// Left empty because the face is never painted here. The control shows one of the prebuilt
    /// bitmaps through BackgroundImage.
    /// </summary>
    protected override void DrawControl(Graphics G)
    {
    }

    /// <summary>
    /// On release, the code checks whether the pointer is still over the control. If it is, the
    /// hover look is shown; if not, the normal look. Without this check, releasing outside the
    /// button would leave the pressed look showing.
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        if (!IsDisposed)
        {
            if (Enabled)
            {
                if (RectangleToScreen(ClientRectangle).Contains(Control.MousePosition))
                    BackgroundImage = BK2;
                else
                    BackgroundImage = BK1;
            }
            else
                BackgroundImage = BK4;
        }
    }

    /// <summary>
    /// The disabled look is kept whenever Enabled is false, whatever the mouse does.
    /// </summary>
    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        BackgroundImage = Enabled ? BK1 : BK4;
    }

    protected override void OnEnabledChanged(EventArgs e)
    {
        base.OnEnabledChanged(e);
        BackgroundImage = Enabled ? BK1 : BK4;
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        // A press shows the pressed look only while the button is enabled.
        BackgroundImage = Enabled ? BK3 : BK4;
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);
        BackgroundImage = Enabled ? BK2 : BK4;
    }

    private void JalbetorShadowButton_Load(object sender, EventArgs e)
    {
        DrawButton();
    }

    private void JalbetorShadowButton_SizeChanged(object sender, EventArgs e)
    {
        DrawButton();
    }

    /// <summary>
    /// Rebuilds all four bitmaps in a fixed order: normal, hover, pressed, disabled. Each one goes
    /// through the same steps: fill the face, draw the caption and icon, then the optional border.
    /// Only the fill colors differ between them, and the disabled one also gets the gray layer. At
    /// the end, the method picks the normal or disabled bitmap according to Enabled.
    /// </summary>
    protected virtual void DrawButton()
    {
        // This guard rejects sizes too small for the rounded corners. With Radius 3, both Width
        // and Height must exceed 8. When it returns early, the previous bitmaps stay in use
        // unchanged.
        if (Width <= _radius * 2 + 2 || Height <= _radius * 2 + 2)
            return;
        // The old bitmaps are disposed before they are replaced, so repeated redraws do not pile
        // up GDI bitmaps.
        BK1?.Dispose();
        BK2?.Dispose();
        BK3?.Dispose();
        BK4?.Dispose();
        // The path is reduced by four radii in each dimension. For an 80×42 button with Radius 3,
        // it is 68×30, and all four bitmaps start from it with the same color and radius.
        using (var shadowPath = GraphicsExtensions.GetRoundRect(new Rectangle(0, 0, Width - 4 * _radius, Height - 4 * _radius), _radius))
        {
            BK1 = GraphicsHelper.Create(shadowPath, _shadowColor, _radius);
            BK2 = GraphicsHelper.Create(shadowPath, _shadowColor, _radius);
            BK3 = GraphicsHelper.Create(shadowPath, _shadowColor, _radius);
            BK4 = GraphicsHelper.Create(shadowPath, _shadowColor, _radius);
        }

        // The face is inset by ShadowWidth on each side and enlarged by one pixel. For 80×42 with
        // ShadowWidth 5, this gives X=4, Y=4, width 71 and height 33.
        var faceRect = new Rectangle(_shadowWidth - 1, _shadowWidth - 1, Width - 2 * _shadowWidth + 1, Height - 2 * _shadowWidth + 1);

        Graphics graphics = Graphics.FromImage(BK1);
        graphics.SmoothingMode = SmoothingMode.HighQuality;
        if (!_useGradient)
        {
            using (var fillBrush = new SolidBrush(_fillColor))
            {
                graphics.FillRoundRect(faceRect, fillBrush, _radius);
            }
        }
        else
        {
            // The gradient runs vertically from a lighter tint at the top to FillColor at the
            // bottom. Both points use faceRect.Y as their X, so only the Y direction matters.
            using (var gradientBrush = new LinearGradientBrush(new Point(faceRect.Y, faceRect.Y - 1), new PointF(faceRect.Y, faceRect.Height + faceRect.Y + 1), ControlPaint.Light(_fillColor), _fillColor))
            {
                graphics.FillRoundRect(faceRect, gradientBrush, _radius);
            }
        }

        using (var textBrush = new SolidBrush(_foreColor))
        {
            // This branch picks between three layouts. With no icon, the caption fills the whole
            // face. With an icon and text, the icon sits left and the text right. With only an
            // icon, the icon is centered.
            if (_icon == null)
            {
                graphics.DrawString(_text, Font, textBrush, faceRect, _stringFormat);
            }
            else if (_text != "")
            {
                // The icon is a square inset by ShadowWidth plus Height/16, with side Height -
                // 2×ShadowWidth - Height/8. For height 42 and ShadowWidth 5, it sits at (7,7) with
                // a side of 27.
                graphics.DrawIcon(_icon, new Rectangle(_shadowWidth + Height / 16, _shadowWidth + Height / 16, Height - _shadowWidth * 2 - Height / 8, Height - _shadowWidth * 2 - Height / 8));
                // The text box starts just right of the icon and is narrowed by Height. For 80×42
                // with ShadowWidth 5, it starts at X=36 and is 29 wide.
                graphics.DrawString(_text, Font, textBrush, new Rectangle(faceRect.X + Height - Height / 8 - _shadowWidth, faceRect.Y, faceRect.Width - Height, faceRect.Height), _stringFormat);
            }
            else
            {
                // The icon is shifted by Width/2 - Height/2 to sit near the center. For 80×42 with
                // ShadowWidth 5, it spans X 26 to 53.
                graphics.DrawIcon(_icon, new Rectangle(_shadowWidth + Height / 16 + Width / 2 - Height / 2, _shadowWidth + Height / 16, Height - _shadowWidth * 2 - Height / 8, Height - _shadowWidth * 2 - Height / 8));
            }
        }

        // The border is drawn last, with a 2-pixel pen, so it lies over the edge of the fill.
        if (_showBorder)
        {
            using (var borderPen = new Pen(_borderColor, 2f))
            {
                graphics.DrawRoundRect(faceRect, borderPen, _radius);
            }
        }

        // Each step disposes the Graphics of the step before it.
        graphics.Dispose();
        // Hover look: a solid fill lightened by 0.3, or a gradient from a lightened tint down to a
        // fill lightened by 0.2.
        graphics = Graphics.FromImage(BK2);
        graphics.SmoothingMode = SmoothingMode.HighQuality;
        if (!_useGradient)
        {
            using (var fillBrush = new SolidBrush(ControlPaint.Light(_fillColor, 0.3f)))
            {
                graphics.FillRoundRect(faceRect, fillBrush, _radius);
            }
        }
        else
        {
            using (var gradientBrush = new LinearGradientBrush(new Point(faceRect.Y, faceRect.Y - 1), new PointF(faceRect.Y, faceRect.Height + faceRect.Y + 1), ControlPaint.Light(ControlPaint.Light(_fillColor, 0.1f)), ControlPaint.Light(_fillColor, 0.2f)))
            {
                graphics.FillRoundRect(faceRect, gradientBrush, _radius);
            }
        }

        using (var textBrush = new SolidBrush(_foreColor))
        {
            if (_icon == null)
            {
                graphics.DrawString(_text, Font, textBrush, faceRect, _stringFormat);
            }
            else if (_text != "")
            {
                graphics.DrawIcon(_icon, new Rectangle(_shadowWidth + Height / 16, _shadowWidth + Height / 16, Height - _shadowWidth * 2 - Height / 8, Height - _shadowWidth * 2 - Height / 8));
                graphics.DrawString(_text, Font, textBrush, new Rectangle(faceRect.X + Height - Height / 8 - _shadowWidth, faceRect.Y, faceRect.Width - Height, faceRect.Height), _stringFormat);
            }
            else
            {
                graphics.DrawIcon(_icon, new Rectangle(_shadowWidth + Height / 16 + Width / 2 - Height / 2, _shadowWidth + Height / 16, Height - _shadowWidth * 2 - Height / 8, Height - _shadowWidth * 2 - Height / 8));
            }
        }

        if (_showBorder)
        {
            using (var borderPen = new Pen(_borderColor, 2f))
            {
                graphics.DrawRoundRect(faceRect, borderPen, _radius);
            }
        }

        graphics.Dispose();
        // Pressed look: the fill is darkened by only 0.01, so it differs very little from the base
        // color.
        graphics = Graphics.FromImage(BK3);
        graphics.SmoothingMode = SmoothingMode.HighQuality;
        if (!_useGradient)
        {
            using (var fillBrush = new SolidBrush(ControlPaint.Dark(_fillColor, 0.01f)))
            {
                graphics.FillRoundRect(faceRect, fillBrush, _radius);
            }
        }
        else
        {
            using (var gradientBrush = new LinearGradientBrush(new Point(faceRect.Y, faceRect.Y - 1), new PointF(faceRect.Y, faceRect.Height + faceRect.Y + 1), ControlPaint.Light(ControlPaint.Dark(_fillColor, 0.01f)), ControlPaint.Dark(_fillColor, 0.01f)))
            {
                graphics.FillRoundRect(faceRect, gradientBrush, _radius);
            }
        }

        using (var textBrush = new SolidBrush(_foreColor))
        {
            if (_icon == null)
            {
                graphics.DrawString(_text, Font, textBrush, faceRect, _stringFormat);
            }
            else if (_text != "")
            {
                graphics.DrawIcon(_icon, new Rectangle(_shadowWidth + Height / 16, _shadowWidth + Height / 16, Height - _shadowWidth * 2 - Height / 8, Height - _shadowWidth * 2 - Height / 8));
                graphics.DrawString(_text, Font, textBrush, new Rectangle(faceRect.X + Height - Height / 8 - _shadowWidth, faceRect.Y, faceRect.Width - Height, faceRect.Height), _stringFormat);
            }
            else
            {
                graphics.DrawIcon(_icon, new Rectangle(_shadowWidth + Height / 16 + Width / 2 - Height / 2, _shadowWidth + Height / 16, Height - _shadowWidth * 2 - Height / 8, Height - _shadowWidth * 2 - Height / 8));
            }
        }

        if (_showBorder)
        {
            using (var borderPen = new Pen(_borderColor, 2f))
            {
                graphics.DrawRoundRect(faceRect, borderPen, _radius);
            }
        }

        graphics.Dispose();
        // Disabled look: it starts out identical to the normal look before the gray layer is
        // added.
        graphics = Graphics.FromImage(BK4);
        graphics.SmoothingMode = SmoothingMode.HighQuality;
        if (!_useGradient)
        {
            using (var fillBrush = new SolidBrush(_fillColor))
            {
                graphics.FillRoundRect(faceRect, fillBrush, _radius);
            }
        }
        else
        {
            using (var gradientBrush = new LinearGradientBrush(new Point(faceRect.Y, faceRect.Y - 1), new PointF(faceRect.Y, faceRect.Height + faceRect.Y + 1), ControlPaint.Light(_fillColor), _fillColor))
            {
                graphics.FillRoundRect(faceRect, gradientBrush, _radius);
            }
        }

        using (var textBrush = new SolidBrush(_foreColor))
        {
            if (_icon == null)
            {
                graphics.DrawString(_text, Font, textBrush, faceRect, _stringFormat);
            }
            else if (_text != "")
            {
                graphics.DrawIcon(_icon, new Rectangle(_shadowWidth + Height / 16, _shadowWidth + Height / 16, Height - _shadowWidth * 2 - Height / 8, Height - _shadowWidth * 2 - Height / 8));
                graphics.DrawString(_text, Font, textBrush, new Rectangle(faceRect.X + Height - Height / 8 - _shadowWidth, faceRect.Y, faceRect.Width - Height, faceRect.Height), _stringFormat);
            }
            else
            {
                graphics.DrawIcon(_icon, new Rectangle(_shadowWidth + Height / 16 + Width / 2 - Height / 2, _shadowWidth + Height / 16, Height - _shadowWidth * 2 - Height / 8, Height - _shadowWidth * 2 - Height / 8));
            }
        }

        if (_showBorder)
        {
            using (var borderPen = new Pen(_borderColor, 2f))
            {
                graphics.DrawRoundRect(faceRect, borderPen, _radius);
            }
        }

        // The layer is painted after the caption and border, so both of them are dimmed. Alpha 180
        // out of 255 leaves the face faintly visible.
        using (var grayBrush = new SolidBrush(Color.FromArgb(180, Color.Gray)))
        {
            graphics.FillRoundRect(faceRect, grayBrush, _radius);
        }

        graphics.Dispose();
        // The bitmap shown is chosen by Enabled, so a redraw while the mouse is over or pressing
        // the button resets it to the idle look.
        if (Enabled)
            BackgroundImage = BK1;
        else
            BackgroundImage = BK4;
    }
}
