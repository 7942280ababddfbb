/*
 * Draws a container panel with a fading shadow rim, a filled title header and an optional border,
 * and keeps child controls inside that frame. Each appearance setter stores its value and calls
 * Invalidate so the next paint uses it. ShadowWidth and HeaderHeight also rebuild Padding, as
 * OnLoad does, so the layout area starts below the header and inside the shadow. DrawControl
 * paints the shadow rings first, then the header and border over them, then the title.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using PrineLin.ConfigClass;
using static PrineLin.ConfigClass.Enums;

namespace PrineLin.ContainerControls
{
    [DesignerCategory("JalbetorPanel")]
    [Designer(typeof (ParentControlDesigner))]
    public class ShadowPanel : JalbetorControlBase
    {
        /// <summary>
        /// Vertical placement of the title within the header, mapped to StringFormat.LineAlignment
        /// in DrawControl.
        /// </summary>
        public enum VTextAligns
        {
            Top,
            Center,
            Bottom
        };

        /// <summary>
        /// Shadow thickness in pixels; one ring is drawn per pixel, and this width sets the inset
        /// of the header, border and text.
        /// </summary>
        private int _shodowWidth = 6;
        private Color _shadowColor = Color.Black;
        private Color _borderColor = Color.DimGray;

        private bool _useBorder = true;
        private int _headerHeight = 25;
        private Color _headerColor = Color.Gray;
        private string _title = "title";
        private TextAligns _textAligns = TextAligns.Center;
        private VTextAligns _vTextAlign = VTextAligns.Center;

        public VTextAligns VTextAlign
        {
            get { return _vTextAlign; }
            set
            {
                _vTextAlign = value;
                Invalidate();
            }
        }

        public Color HeaderColor
        {
            get { return _headerColor; }
            set
            {
                _headerColor = value;
                Invalidate();
            }
        }

        public int HeaderHeight
        {
            get { return _headerHeight; }
            set
            {
                _headerHeight = value;
                // Top padding adds the header height to the shadow width, e.g. 6 + 25 = 31, so
                // children start below the header.
                Padding = new Padding(_shodowWidth, _shodowWidth + _headerHeight, _shodowWidth, _shodowWidth);
                Invalidate();
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                Invalidate();
            }
        }

        public bool UseBorder
        {
            get { return _useBorder; }
            set
            {
                _useBorder = value;
                Invalidate();
            }
        }

        public int ShadowWidth
        {
            get { return _shodowWidth; }
            set
            {
                // Values outside 0 to 15 are ignored and the old width is kept, though Padding is
                // still rebuilt and a repaint requested.
                _shodowWidth = value >= 0 && value <= 15 ? value : _shodowWidth;
                Padding = new Padding(_shodowWidth, _shodowWidth + _headerHeight, _shodowWidth, _shodowWidth);
                Invalidate();
            }
        }

        public TextAligns TextAligns
        {
            get { return _textAligns; }
            set
            {
                _textAligns = value;
                Invalidate();
            }
        }

        public Color ShadowColor
        {
            get { return _shadowColor; }
            set
            {
                _shadowColor = value;
                Invalidate();
            }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        public ShadowPanel()
        {
            // Lets the panel act as a container; the ParentControlDesigner attribute lets controls
            // be dropped onto it in the designer.
            SetStyle(ControlStyles.ContainerControl, true);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Applies padding from the field defaults, since the setters only do this when a
            // property is assigned.
            Padding = new Padding(_shodowWidth, _shodowWidth + _headerHeight, _shodowWidth, _shodowWidth);
        }

        protected override void DrawControl(Graphics G)
        {
            G.SmoothingMode = SmoothingMode.AntiAlias;

            var p = new Pen(_shadowColor, 3);

            // At width 0 the loop body never runs, so the integer division below never divides by
            // zero.
            for (int i = 0; i < _shodowWidth; i++)
            {
                // Alpha rises inward by 42 / width per ring, using integer division: width 6 gives
                // steps of 7, so alphas 0, 7, ... 35, with the outermost ring fully transparent.
                p.Color = Color.FromArgb(42/_shodowWidth*i, _shadowColor);
                // Ring i is inset i pixels on every side, and its corner radius shrinks from twice
                // the width toward width + 1, e.g. 12 down to 7 for width 6.
                G.DrawRoundRect(new Rectangle(i, i, Width - 2*i - 1, Height - 2*i - 1), p, _shodowWidth*2 - i);
            }

            using (var _background = new SolidBrush(_headerColor))
            {
                using (var format = new StringFormat())
                {
                    // The header and border rectangles both start one pixel outside the shadow
                    // inset and are one pixel wider, so the border line lies on the header's outer
                    // edge.
                    G.FillRectangle(_background, new Rectangle(_shodowWidth - 1, _shodowWidth - 1, Width - _shodowWidth*2 + 1,
                                                               _headerHeight + 1));
                    // The same brush is reused for the title text once the header is filled.
                    _background.Color = ForeColor;

                    switch (_textAligns)
                    {
                        case TextAligns.Left:
                            format.Alignment = StringAlignment.Near;
                            break;
                        case TextAligns.Center:
                            format.Alignment = StringAlignment.Center;
                            break;
                        case TextAligns.Right:
                            format.Alignment = StringAlignment.Far;
                            break;
                    }

                    switch (_vTextAlign)
                    {
                        case VTextAligns.Top:
                            format.LineAlignment = StringAlignment.Near;
                            break;
                        case VTextAligns.Center:
                            format.LineAlignment = StringAlignment.Center;
                            break;
                        case VTextAligns.Bottom:
                            format.LineAlignment = StringAlignment.Far;
                            break;
                    }

                    // The shadow pen is narrowed and recoloured for the one-pixel border.
                    p.Width = 1;
                    p.Color = _borderColor;
                    if (_useBorder)
                    {
                        G.DrawRectangle(p,
                                        new Rectangle(_shodowWidth - 1, _shodowWidth - 1, Width - _shodowWidth*2 + 1,
                                                      Height - _shodowWidth*2 + 1));
                    }
                    // A header height of zero or less draws no title; the text rectangle is
                    // exactly the header area inside the shadow.
                    if (_headerHeight > 0)
                    {
                        G.DrawString(_title, Font, _background,
                                     new Rectangle(_shodowWidth, _shodowWidth, Width - _shodowWidth*2, _headerHeight), format);
                    }
                }
            }
            // The pen is created outside a using block, so it is released here.
            p.Dispose();
        }
    }
}
