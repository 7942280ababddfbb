/*
 * Paints a bottom-docked status bar with a caption, an optional underline and a resize grip at its
 * right end, and lets a left-button drag on that grip resize the form that contains the bar. Each
 * property setter stores its value and invalidates, so the next call to DrawControl, which
 * overrides the base's drawing hook, repaints with the new value. OnResize rebuilds the grip's hit
 * region for the current size, and OnMouseMove tests the pointer against it. OnLoad looks up the
 * containing form. That form is both the window whose maximized state hides the grip and the
 * window that receives the resize command.
 */
using PrineLin.ConfigClass;
using PrineLin.Images;
using PrineLin.SkinForm;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PrineLin.SimpleForm
{
    public class JalbetorStatusBar : JalbetorControlBase
    {
        private Color _sizeChangeBarColor = Color.Orange;
        private string _text = "mriaStatusBar";
        private Color _underLineColor = Color.DeepSkyBlue;
        private int _underLineHeight = 5;
        private bool _showSizeChangeBar = true;
        private Region _dragRegion = null;//右下角大小可拖动区域
        private bool _showUnderLine = false;
        private TextAligns _textAlign = TextAligns.Left;
        public enum TextAligns
        {
            Left = 0,
            Center = 1
        }

        /// <summary>
        /// Set from FindForm in OnLoad. The resize command is sent to this form's handle, and its
        /// WindowState turns the grip's behaviour and drawing off while it is maximized.
        /// </summary>
        private Form mainDialog;

        public TextAligns TextAlign
        {
            get => _textAlign;
            set
            {
                _textAlign = value;
                Invalidate();
            }
        }

        public bool ShowUnderLine
        {
            get => _showUnderLine;
            set
            {
                _showUnderLine = value;
                Invalidate();
            }
        }

        public Color UnderLineColor
        {
            get { return _underLineColor; }
            set
            {
                _underLineColor = value;
                Invalidate();
            }
        }
        public int UnderLineHeight
        {
            get { return _underLineHeight; }
            set
            {
                // Values outside 0..Height are ignored and the current height is kept. For
                // example, with Height 30, setting 40 leaves the height at 5, while setting 0 is
                // accepted. The control repaints in either case.
                _underLineHeight = value >= 0 && value <= Height ? value : UnderLineHeight;
                Invalidate();
            }
        }

        public bool ShowSizeChangeBar
        {
            get { return _showSizeChangeBar; }
            set
            {
                _showSizeChangeBar = value;
                Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public override string Text
        {
            get => _text;
            set
            {
                _text = value;
                Invalidate();
            }
        }

        public Color SizeChangeBarColor
        {
            get => _sizeChangeBarColor;
            set
            {
                _sizeChangeBarColor = value;
                // Only the Height-by-Height square at the right end, where the grip image is
                // drawn, is repainted; on a 400×30 bar that is x 370 to 400.
                Invalidate(new Rectangle(Width - Height, 0, Height, Height));
            }
        }

        public JalbetorStatusBar()
        {
            // The bar docks to the bottom and starts 30 pixels high. It is made non-selectable so
            // that clicking it does not move focus to it.
            Dock = DockStyle.Bottom;
            Height = 30;
            BackColor = Color.DimGray;
            SetStyle(ControlStyles.Selectable, false);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The region is derived from Width and Height, so it has to be rebuilt on every
            // resize. The previous region is disposed first so that its handle is released.
            _dragRegion?.Dispose();
            GraphicsPath path = new GraphicsPath();
            // The first edge runs from the bottom edge, two thirds of Height left of the right
            // side, up to the right side at one third of Height. With Height 30 that is from
            // (Width-20, 30) to (Width, 10).
            path.AddLine(Width - 2 * Height / 3, Height, Width, Height / 3);
            path.AddLine(Width, Height / 3, Width, Height);
            path.AddLine(Width, Height, Width - -2 * Height / 3, Height);
            _dragRegion = new Region(path);
            path.Dispose();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Grip handling applies only while the form is not maximized and the grip is shown;
            // otherwise the cursor is left untouched.
            if (mainDialog.WindowState != FormWindowState.Maximized && _showSizeChangeBar)
            {
                // A cheap bounding test comes before the region test. With Height 30, it passes
                // only for x > Width-20 and y > 10.
                if (e.X > Width - 2 * Height / 3 && e.Y > Height / 3)
                {
                    if (_dragRegion != null && _dragRegion.IsVisible(e.X, e.Y))
                    {
                        if (Cursor != Cursors.SizeNWSE)
                            Cursor = Cursors.SizeNWSE;
                        if (e.Button == MouseButtons.Left)
                        {
                            if (e.Button == MouseButtons.Left)
                            {
                                // Releasing mouse capture and then sending WM_SYSCOMMAND with the
                                // bottom-right code to the containing form hands the drag to the
                                // system. The system then resizes the whole form, not just this
                                // control.
                                APIHelper.ReleaseCapture();
                                APIHelper.SendMessage(mainDialog.Handle, APIHelper.WM_SYSCOMMAND, APIHelper.WMSZ_BOTTOMRIGHT, 0);
                            }
                        }

                    }
                    else
                    {
                        // Outside the triangle, and below in the else branch outside the bounding
                        // box, the cursor is set back to the default.
                        if (Cursor != Cursors.Default)
                            Cursor = Cursors.Default;
                    }
                }
                else
                {
                    if (Cursor != Cursors.Default)
                        Cursor = Cursors.Default;
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            mainDialog = FindForm();
        }


        protected override void DrawControl(Graphics G)
        {
            if (_showUnderLine)
            {
                using (Pen p = new Pen(_underLineColor, _underLineHeight))
                {
                    // A pen strokes centred on its line, so the line is raised by half the pen
                    // width, rounded up for odd widths, to keep the stroke inside the bottom edge.
                    // A width of 5 puts the line at Height-3, covering Height-5.5 to Height-0.5; a
                    // width of 4 puts it at Height-2.
                    G.DrawLine(p, 0, Height - (_underLineHeight % 2 == 0 ? _underLineHeight / 2 : _underLineHeight / 2 + 1)
                        , Width, Height - (_underLineHeight % 2 == 0 ? _underLineHeight / 2 : _underLineHeight / 2 + 1));
                }
            }
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(Width - 2 * Height / 3, Height, Width, Height / 3);
                path.AddLine(Width, Height / 3, Width, Height);
                path.AddLine(Width, Height, Width - -2 * Height / 3, Height);
                using (SolidBrush b = new SolidBrush(_sizeChangeBarColor))
                {
                    b.Color = ForeColor;

                    // The measured size is used for centring. Left alignment starts at x 0. Center
                    // alignment uses x = (Width - Height/12)/2 - textWidth/2; for example, Width
                    // 400 and Height 30 give 199 minus half the text width.
                    var size = G.MeasureString(_text, Font);
                    // Without an underline the text is centred vertically. With one, its top sits
                    // Font.Height plus the underline height above the bottom, so it clears the
                    // line.
                    if (!_showUnderLine)
                        G.DrawString(_text, Font, b, _textAlign == TextAligns.Left
                            ? 0 : (Width - Height / 12) / 2 - size.Width / 2, Height / 2 - size.Height / 2);
                    else
                        G.DrawString(_text, Font, b, _textAlign == TextAligns.Left
                            ? 0 : (Width - Height / 12) / 2 - size.Width / 2, Height - Font.Height - _underLineHeight);
                }
                if (_showSizeChangeBar)
                {
                    // Before OnLoad, mainDialog is null and the comparison yields true, so the
                    // grip is drawn.
                    if (mainDialog?.WindowState != FormWindowState.Maximized)
                    {
                        // The grip image fills a square inset by Height/8 on each side. Height 30
                        // gives x Width-27, y 3 and a size of 23×23, using integer division (30/4
                        // = 7).
                        G.DrawImage(IMGS.angle.SetColor(_sizeChangeBarColor), new Rectangle(Width - Height + Height / 8, Height / 8, Height - Height / 4, Height - Height / 4));
                    }
                }
            }
        }
    }
}
