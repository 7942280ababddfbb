/*
 * Draws a group box: a rounded body filled with PanelFillColor and, overlapping its top edge, a
 * rounded title tab that carries the Title text. The body starts at half the title height, so the
 * tab straddles the body's top border. An inner panel, kept by InitPanel inside the rounded
 * corners and below the tab, holds the child controls and takes the body's fill color on every
 * paint. Several setters reject out-of-range values by keeping the old one, and the designer class
 * lets the inner panel take controls at design time.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using PrineLin.ConfigClass;

namespace PrineLin.ContainerControls
{
    [ToolboxBitmap(typeof(Panel))]
    [DesignerCategory("JalbetorPanel")]
    [Designer(typeof(JalbetorGroupPanelDesigner))]
    public class JalbetorGroupPanel : JalbetorControlBase
    {
        /// <summary>
        /// Container for child controls; InitPanel repositions it whenever it or this control
        /// moves, resizes or loads.
        /// </summary>
        internal InnerPanel panel;

        public enum TitleAligns
        {
            Left,
            Center
        }
        public enum TitleBorderStyles
        {
            Shadow,
            None,
            Line
        }

        /// <summary>
        /// Height of the title tab; the body begins at half of it and the inner panel just below
        /// it.
        /// </summary>
        private int _titleHeight = 30;
        private int _titleWidth = 150;
        private int _panelRadius = 5, _tileRadius = 5;
        private Color _panelFillColor = Color.Gray;
        private Color _titleFillColor = Color.FromArgb(255, 128, 55);
        private Color _titleShadowColor = Color.Red;
        private TitleBorderStyles _titleBorderStyle = TitleBorderStyles.None;
        private string _title = "JalbetorGroupPanel";

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public InnerPanel ChildPanel
        {
            get
            {
                return panel;
            }
        }

        private TitleAligns _titleAlign;
        private StringAlignment _textAlign;
        private bool _usePanelBorder = true;
        private bool _useGradient;

        public bool UsePanelBorder
        {
            get
            {
                return _usePanelBorder;
            }
            set
            {
                _usePanelBorder = value;
                this.Invalidate();
            }
        }
        public bool UseGradient
        {
            get
            {
                return _useGradient;
            }
            set
            {
                _useGradient = value;
                Invalidate();
            }
        }

        public TitleAligns TitleAlign
        {
            get
            {
                return _titleAlign;
            }
            set
            {
                _titleAlign = value;
                Invalidate();
            }
        }
        public int TitleHeight
        {
            get
            {
                return _titleHeight;
            }
            set
            {
                // Negative values are ignored and the old height is kept.
                _titleHeight = value >= 0 ? value : _titleHeight;
                InitPanel();
                this.Invalidate();
            }
        }
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                this.Invalidate();
            }
        }
        public StringAlignment TextAlign
        {
            get
            {
                return _textAlign;
            }
            set
            {
                _textAlign = value;
                this.Invalidate();
            }
        }
        public TitleBorderStyles TitleBorderStyle
        {
            get
            {
                return _titleBorderStyle;
            }
            set
            {
                _titleBorderStyle = value;
                base.Invalidate();
            }
        }
        public Color TitleShadowColor
        {
            get
            {
                return _titleShadowColor;
            }
            set
            {
                _titleShadowColor = value;
                base.Invalidate();
            }
        }
        public int TitleRadius
        {
            get
            {
                return _tileRadius;
            }
            set
            {
                // Accepted only from 0 to half the current title height, otherwise ignored: with a
                // title height of 30 the limit is 15.
                _tileRadius = value >= 0 && value <= _titleHeight / 2 ? value : _tileRadius;
                this.Invalidate();
            }
        }
        public int PanelRadius
        {
            get
            {
                return _panelRadius;
            }
            set
            {
                // Accepted only from 0 to 25; the inner panel is laid out again because its inset
                // depends on this radius.
                _panelRadius = value >= 0 && value <= 25 ? value : _panelRadius;
                InitPanel();
                this.Invalidate();
            }
        }
        public Color PanelFillColor
        {
            get
            {
                return _panelFillColor;
            }
            set
            {
                this._panelFillColor = value;
                this.Invalidate();
            }
        }
        public Color TitleFillColor
        {
            get
            {
                return _titleFillColor;
            }
            set
            {
                this._titleFillColor = value;
                this.Invalidate();
            }
        }
        public int TitleWidth
        {
            get
            {
                return _titleWidth;
            }
            set
            {
                // Accepted only when above 50 and below Width - PanelRadius - 1, measured at the
                // moment of setting: at width 200 and radius 5 that is 51 to 193. Other values are
                // ignored.
                _titleWidth = value < this.Width - _panelRadius - 1 && value > 50 ? value : _titleWidth;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Every layout trigger (moves and resizes of the inner panel, resizes of this control, and
        /// Load) goes through InitPanel, so the inner panel is always put back in place.
        /// </summary>
        protected override void InitControl()
        {
            base.InitControl();
            this.Size = new Size(200, 150);
            this.ForeColor = Color.Black;

            panel = new InnerPanel();
            panel.Name = "panel";
            Controls.Add(panel);
            panel.Move += new System.EventHandler(Panel_SizeChanged);
            panel.SizeChanged += new System.EventHandler(Panel_SizeChanged);
            this.SizeChanged += new System.EventHandler(Panel_SizeChanged);
            this.Load += new EventHandler(Panel_SizeChanged);
            this.BackColor = Color.Transparent;
        }

        private void Panel_SizeChanged(object sender, System.EventArgs e)
        {
            InitPanel();
        }
        /// <summary>
        /// With the defaults 200 x 150, title 30 and radius 5 (integer halves): top 29 + 2 = 31,
        /// left 2 + 1 = 3, width 193, height 116.
        /// </summary>
        private void InitPanel()
        {
            panel.Parent = this;
            panel.Top = _titleHeight - 1 + _panelRadius / 2;
            panel.Left = _panelRadius / 2 + 1;
            panel.Width = this.Width - _panelRadius - 2;
            panel.Height = this.Height - _titleHeight - _panelRadius + 1;
        }

        protected override void DrawControl(Graphics G)
        {
            // The inner panel takes the body color on each paint so it blends into the rounded
            // fill.
            panel.BackColor = _panelFillColor;

            G.SmoothingMode = SmoothingMode.HighQuality;

            // The body rectangle starts at half the title height: 150 high with a title of 30
            // gives Y 15 and height 134.
            Rectangle panelRect = new Rectangle(0, _titleHeight / 2, this.Width - 1, Height - _titleHeight / 2 - 1);
            // Left places the tab PanelRadius + 10 pixels from the left (15 by default); Center
            // puts it at Width/2 - TitleWidth/2 - 3, which is 22 for width 200 and a tab width of
            // 150.
            Rectangle titleRect = new Rectangle(this._panelRadius + 10, 0, this._titleWidth, this._titleHeight - 2);
            //设置左右对齐
            switch (_titleAlign)
            {
                case TitleAligns.Left:
                    titleRect = new Rectangle(this._panelRadius + 10, 0, this._titleWidth, this._titleHeight - 2);
                    break;
                case TitleAligns.Center:
                    titleRect = new Rectangle((Width / 2) - (_titleWidth / 2) - 3, 0, this._titleWidth, this._titleHeight - 2);
                    break;
            }
            // The visible tab is this rectangle, 3 pixels right of and below titleRect and 3
            // pixels smaller; titleRect itself sets the shadow rings and the gradient's endpoints.
            Rectangle titleRectShadow = new Rectangle(titleRect.X + 3, titleRect.Y + 3, titleRect.Width - 3, titleRect.Height - 3);
            //绘制矩形框
            SolidBrush panelBrush = new SolidBrush(_panelFillColor);
            // The body is filled first, so the border, shadow and tab are drawn over it.
            G.FillRoundRect(panelRect, panelBrush, this._panelRadius);
            panelBrush.Dispose();
            //绘制边框
            if (this._usePanelBorder)
            {
                // The body border borrows the title fill color and is 2 pixels wide.
                Pen panelPen = new Pen(this._titleFillColor, 2f);
                G.DrawRoundRect(panelRect, panelPen, this._panelRadius);
                panelPen.Dispose();
            }
            // Shadow style draws three 3-pixel rings, each one pixel further in and 2 pixels
            // narrower than the last, at alpha 0, 28 and 56 of TitleShadowColor, with a corner
            // radius of TitleRadius + 2.
            Color shadowColor = Color.FromArgb(0, _titleShadowColor);
            if (this._titleBorderStyle == TitleBorderStyles.Shadow)
            {
                Pen shadowPen = new Pen(shadowColor, 3f);
                for (int i = 0; i < 3; i++)
                {
                    shadowPen.Color = Color.FromArgb(28 * i, shadowColor);
                    G.DrawRoundRect(new Rectangle(titleRect.X + i + 1, titleRect.Y + i + 1, titleRect.Width - 2 * i - 1 + 2, titleRect.Height - 2 * i - 1 + 2), shadowPen, _tileRadius + 2);
                }
                shadowPen.Dispose();
            }
            else if (this._titleBorderStyle == TitleBorderStyles.Line)
            {
                // Line style outlines the visible tab in TitleShadowColor, 2 pixels wide; None
                // draws no outline.
                Pen titleBorderLinePen = new Pen(_titleShadowColor, 2f);
                G.DrawRoundRect(titleRectShadow, titleBorderLinePen, _tileRadius);
                titleBorderLinePen.Dispose();
            }
            if (!this._useGradient)
            {
                SolidBrush titleBrush = new SolidBrush(_titleFillColor);
                G.FillRoundRect(titleRectShadow, titleBrush, _tileRadius);
                titleBrush.Dispose();
            }
            else
            {
                // The gradient runs from TitleFillColor lightened by 0.9 at the tab's top to the
                // plain color at titleRect.Height, which is the tab's bottom because titleRect.Y
                // is 0.
                LinearGradientBrush titleNewBrush = new LinearGradientBrush(
                    new PointF(titleRect.X, titleRect.Y),
                    new PointF(titleRect.X, titleRect.Height),
                    ControlPaint.Light(_titleFillColor, 0.9f), _titleFillColor);
                G.FillRoundRect(titleRectShadow, titleNewBrush, _tileRadius);
                titleNewBrush.Dispose();
            }
            // Text uses ForeColor and stays inside the visible tab minus TitleRadius on each side,
            // clearing the rounded corners; TextAlign sets its horizontal place within the tab,
            // while TitleAlign positioned the tab itself.
            SolidBrush textBrush = new SolidBrush(ForeColor);
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = _textAlign;
            stringFormat.LineAlignment = StringAlignment.Center;
            G.DrawString(_title, this.Font, textBrush, new Rectangle(titleRectShadow.X + _tileRadius, titleRectShadow.Y, titleRectShadow.Width - 2 * _tileRadius, titleRectShadow.Height), stringFormat);
            stringFormat.Dispose();
            textBrush.Dispose();
        }
    }

    /// <summary>
    /// Exposes the inner panel under the name panel so controls can be dropped into it in the
    /// designer.
    /// </summary>
    internal class JalbetorGroupPanelDesigner : System.Windows.Forms.Design.ControlDesigner
    {
        private JalbetorGroupPanel container;
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            container = (JalbetorGroupPanel)component;
            EnableDesignMode(container.ChildPanel, "panel");
        }
    }
}
