/*
 * Rounded gradient button that paints itself fully. It copies the parent's background image behind
 * itself, or the grandparent's when the parent's BackColor is Transparent. It then fills a rounded
 * vertical gradient chosen by hover and pressed flags, frames it in the base colour and centres
 * the text. The mouse overrides only track those flags. ClrBase and ButtonStyle set the base
 * colour and derive both fill colours from it by blending toward white with DrawUI.BlendColor.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PrineLin.GeneralControls
{
    public class JalbetorButton : Button
    {
        /// <summary>
        /// These initial values are replaced in the constructor, which derives the fill colours
        /// with the 0.3 and 0.1 ratios.
        /// </summary>
        private Color m_clrBase = DrawUI.BlendColor(Color.Blue, Color.White, 0.5F);
        private Color clrNormalBkg = DrawUI.BlendColor(Color.Blue, Color.White, 0.5F);
        private Color clrDownBkg = DrawUI.BlendColor(Color.Blue, Color.White, 0.1F);
        private bool IsHover = false;
        private bool IsDown = false;
        private Color borderColor = Color.Black;
        private int radius = 3;
        private MyButtonStyle buttonStyle;
        public Color ClrBase
        {
            set
            {
                m_clrBase = value;
                // The normal fill is the base moved 30% toward white and the pressed fill 10%.
                // With the default base (127,127,255), normal is (165,165,255) and pressed is
                // (139,139,255).
                clrNormalBkg = DrawUI.BlendColor(m_clrBase, Color.White, 0.3);
                clrDownBkg = DrawUI.BlendColor(m_clrBase, Color.White, 0.1);
                Invalidate();
            }
            get { return m_clrBase; }
        }
        public int Radius
        {
            get => radius;
            set
            {
                // Zero or negative values are ignored, but a repaint still follows.
                if (value > 0)
                    radius = value;
                this.Invalidate();
            }
        }
        public MyButtonStyle ButtonStyle
        {
            get => buttonStyle; set
            {
                buttonStyle = value;
                // Plain styles use the pure colour and Light styles that colour halfway to white,
                // while an unlisted value keeps the current base. Setting ClrBase later changes
                // the colour without changing this property.
                switch (value)
                {
                    case MyButtonStyle.RedStyle:
                        m_clrBase = Color.Red;
                        break;
                    case MyButtonStyle.GreenStyle:
                        m_clrBase = Color.Green;
                        break;
                    case MyButtonStyle.BlueStyle:
                        m_clrBase = Color.Blue;
                        break;
                    case MyButtonStyle.YellowStyle:
                        m_clrBase = Color.Yellow;
                        break;
                    case MyButtonStyle.LightRedStyle:
                        m_clrBase = DrawUI.BlendColor(Color.Red, Color.White, 0.5F); ;
                        break;
                    case MyButtonStyle.LightGreenStyle:
                        m_clrBase = DrawUI.BlendColor(Color.Green, Color.White, 0.5F);
                        break;
                    case MyButtonStyle.LightBlueStyle:
                        m_clrBase = DrawUI.BlendColor(Color.Blue, Color.White, 0.5F);
                        break;
                    case MyButtonStyle.LightYellowStyle:
                        m_clrBase = DrawUI.BlendColor(Color.Yellow, Color.White, 0.5F);
                        break;
                    case MyButtonStyle.LightVioletStyle:
                        m_clrBase = DrawUI.BlendColor(Color.MediumVioletRed, Color.White, 0.5F);
                        break;
                    case MyButtonStyle.LightMagentaStyle:
                        m_clrBase = DrawUI.BlendColor(Color.Magenta, Color.White, 0.5F);
                        break;
                    default:
                        break;
                }
                clrNormalBkg = DrawUI.BlendColor(m_clrBase, Color.White, 0.3);
                clrDownBkg = DrawUI.BlendColor(m_clrBase, Color.White, 0.1);
                Invalidate();
            }
        }
        public enum MyButtonStyle
        {
            LightBlueStyle,
            LightGreenStyle,
            LightRedStyle,
            LightYellowStyle,
            LightVioletStyle,
            LightMagentaStyle,
            RedStyle,
            GreenStyle,
            BlueStyle,
            YellowStyle
        }
        public JalbetorButton()
        {
            m_clrBase = DrawUI.BlendColor(Color.Blue, Color.White, 0.5F);
            clrNormalBkg = DrawUI.BlendColor(m_clrBase, Color.White, 0.3);
            clrDownBkg = DrawUI.BlendColor(m_clrBase, Color.White, 0.1);
            this.buttonStyle = MyButtonStyle.LightBlueStyle;
            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer lets OnPaint draw
            // everything into one buffer, and ResizeRedraw repaints on every size change.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
            ControlStyles.SupportsTransparentBackColor |
            ControlStyles.AllPaintingInWmPaint |
            ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            IsHover = true;

            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            IsHover = false;

            base.OnMouseLeave(e);
        }
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            // Only the left button counts as pressed.
            if (mevent.Button == MouseButtons.Left)
                IsDown = true;
            base.OnMouseDown(mevent);
        }
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            if (mevent.Button == MouseButtons.Left)
                IsDown = false;
            base.OnMouseUp(mevent);
        }


        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics graphics = pevent.Graphics;
            Rectangle rc = new Rectangle(0, 0, this.Width, this.Height);

            bool bRepainted = false;
            Control ctlParent = null;
            Control ctlGrand = null;
            // Any exception while reading the parent or grandparent is swallowed and leaves
            // bRepainted false, so the plain-colour clear below is used.
            try
            {
                ctlParent = this.Parent;
                if (ctlParent.BackgroundImage != null)
                {
                    // Draw parent's background image
                    graphics.DrawImage(ctlParent.BackgroundImage, rc,
                        new Rectangle(this.Left, this.Top, rc.Width, rc.Height),
                        GraphicsUnit.Pixel);
                    bRepainted = true;
                }
                else if (ctlParent.BackColor == Color.Transparent)
                {
                    ctlGrand = ctlParent.Parent;
                    // For a transparent parent, the offset adds the parent's own position inside
                    // the grandparent.
                    if (ctlGrand.BackgroundImage != null) // Parent is transparent
                    {
                        //Draw grand parent's background image
                        graphics.DrawImage(ctlGrand.BackgroundImage, rc,
                        new Rectangle(ctlParent.Left + this.Left,
                        ctlParent.Top + this.Top, rc.Width, rc.Height),
                        GraphicsUnit.Pixel);
                        bRepainted = true;
                    }
                }
            }
            catch { }

            if (!bRepainted)
            {
                // Draw background; behind a transparent parent it is the grandparent's colour.
                graphics.Clear(ctlGrand != null ? ctlGrand.BackColor : ctlParent.BackColor);
            }

            // Draw button
            if (IsHover)
            {
                // Three states are drawn. Hovered and pressed fades from a lighter pressed colour
                // to the pressed colour. Hovered only fades from the lightest pressed colour to
                // the normal colour. Otherwise the fill runs from the normal colour to a lighter
                // pressed colour. Pressing and then dragging off the button draws the unhovered
                // state.
                if (IsDown)
                {
                    DrawUI.FillRoundRect(graphics, rc,
                        ControlPaint.Light(clrDownBkg), clrDownBkg,
                        radius);

                }
                else
                {
                    DrawUI.FillRoundRect(graphics, rc, ControlPaint.LightLight(clrDownBkg), clrNormalBkg, radius);
                }

            }
            else
            {
                // This overload leaves the clip set to the whole client rectangle, so the frame
                // and text below are not limited to the rounded shape.
                DrawUI.FillRoundRect(graphics, rc, clrNormalBkg, ControlPaint.Light(clrDownBkg), radius);
            }
            // The frame uses the unblended base colour.
            DrawUI.FrameRoundRect(graphics, rc, m_clrBase, radius);
            // Draw text
            DrawUI.DrawText(graphics, this.Text, this.Font, ForeColor, rc);
        }

    }
}
