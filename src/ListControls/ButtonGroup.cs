/*
 * Draws a row of rounded buttons for a ButtonGroupBase, laid out side by side, with each button
 * sized from its text, the text padding and an optional icon. SetItemRegion stores each button's
 * rectangle in its item. DrawControl and the mouse handlers read those stored rectangles, so the
 * layout must be current before painting or hit testing. The mouse handlers record the hovered and
 * pressed indexes in MouseMoveKey and MouseDownKey, which DrawControl uses to lighten the hovered
 * button and darken the pressed one.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using PrineLin.ConfigClass;

namespace PrineLin.ListControls
{
    [ToolboxBitmap(typeof(Button))]
    public class ButtonGroup : ButtonGroupBase
    {
        /// <summary>
        /// Corner radius passed to every rounded fill and outline. It changes no layout, so a
        /// change only needs a repaint.
        /// </summary>
        private int _radius;
        public int Radius
        {
            get { return _radius; }
            set
            {
                // A negative value is ignored and the old radius kept, but the control is still
                // invalidated.
                _radius = (value >= 0) ? value : _radius;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Horizontal padding added to each button's text width. Half of it also sets the gap
        /// before an icon and before the text beside it.
        /// </summary>
        private int _textSpace = 15;
        public int TextSpace
        {
            get { return _textSpace; }
            set
            {
                _textSpace = value;
                // Button widths depend on this padding, so the rectangles are recomputed before
                // the repaint.
                SetItemRegion();
                this.Invalidate();
            }
        }

        public ButtonGroup()
        {
            InitControl();
        }

        private void InitControl()
        {
            this.Size = new Size(200, 30);
        }
        /// <summary>
        /// Lays buttons out left to right from x = 0. Each width is the measured text width
        /// truncated, plus 1, plus TextSpace, plus one control height for a square icon slot. With
        /// text 40.6 px wide, TextSpace 15 and Height 30, a plain button is 56 wide and one with an
        /// icon is 86. The next button starts Space pixels after it.
        /// </summary>
        protected override void SetItemRegion()
        {
            int x = 0;
            for (int i = 0; i < Items.Count; i++)
            {
                SizeF strSize = GraphicsHelper.MeasureString(Items[i].Text, Items[i].Font, 0, null);
                int width = (int)strSize.Width + 1 + _textSpace;
                width += (Items[i].Icon == null) ? 0 : this.Height;
                // Height - 1 keeps the bottom outline row inside the client area.
                Items[i].Rect = new Rectangle(x, 0, width, this.Height - 1);
                x += width + Space;
            }
        }

        /// <summary>
        /// Paints each button in layers: base fill, optional gradient, pressed overlay and its
        /// gradient, outline, optional inner gradient border, then text or icon with text, and
        /// finally a translucent veil over disabled items. filledColor carries the colour of the
        /// latest solid fill into the gradient that follows it.
        /// </summary>
        protected override void DrawControl(Graphics G)
        {
            G.SmoothingMode = SmoothingMode.HighQuality;
            Color filledColor = Color.Empty;
            G.TextRenderingHint = TextRenderingHint.SystemDefault;
            foreach (ButtonGroupItem gItem in Items)
            {
                // Rectangles grow left to right, so once one starts past the right edge all later
                // ones do too, and painting stops there.
                if (gItem.Rect.X > this.Width)
                    return;
                // A hovered enabled button gets its back colour lightened by half. Disabled or
                // unhovered buttons keep their back colour.
                using (SolidBrush filedBrush = new SolidBrush((Items[Items.IndexOf(gItem)].Enabled ? ((MouseMoveKey == Items.IndexOf(gItem)) ? ControlPaint.Light(gItem.BackColor, 0.5f) : gItem.BackColor) : gItem.BackColor)))
                {
                    filledColor = filedBrush.Color;
                    G.FillRoundRect(gItem.Rect, filedBrush, _radius);
                }
                if (UseGradientFill)
                {
                    using (LinearGradientBrush fillingBrush = new LinearGradientBrush(new PointF(0, 0), new PointF(0, this.Height), filledColor, ControlPaint.Dark(filledColor, 0.4f)))
                    {
                        fillingBrush.SetSigmaBellShape(0.5f, 1f);
                        G.FillRoundRect(gItem.Rect, fillingBrush, _radius);
                    }
                }


                // A pressed enabled button is refilled slightly darker over the base fill, and
                // filledColor switches to that shade for the pressed gradient.
                using (SolidBrush enableBrush = new SolidBrush(ControlPaint.Dark(gItem.BackColor, 0.1f)))
                {
                    if (MouseDownKey == Items.IndexOf(gItem) && Items[Items.IndexOf(gItem)].Enabled)
                    {
                        filledColor = enableBrush.Color;
                        G.FillRoundRect(gItem.Rect, enableBrush, _radius);
                    }
                }

                if (UseGradientFill && MouseDownKey == Items.IndexOf(gItem) && Items[Items.IndexOf(gItem)].Enabled)
                {
                    using (LinearGradientBrush fillingBrush = new LinearGradientBrush(new PointF(0, 0), new PointF(0, this.Height), filledColor, ControlPaint.Dark(filledColor, 0.5f)))
                    {
                        fillingBrush.SetSigmaBellShape(0.5f, 1f);
                        G.FillRoundRect(gItem.Rect, fillingBrush, _radius);
                    }
                }


                using (Pen outLinePen = new Pen(BorderColor))
                {
                    G.DrawRoundRect(gItem.Rect, outLinePen, _radius);
                }



                if (UseGradientBorder)
                {
                    // Inner border inset by one pixel, fading from a lightened fill colour at the
                    // top to the fill colour at the bottom.
                    using (LinearGradientBrush outLineBrush = new LinearGradientBrush(new PointF(0, 0), new PointF(0, this.Height - 1), ControlPaint.Light(filledColor, 1.0f), filledColor))
                    {
                        using (Pen outLinePen = new Pen(outLineBrush))
                        {
                            G.DrawRoundRect(new Rectangle(gItem.Rect.X + 1, gItem.Rect.Y + 1, gItem.Rect.Width - 2, gItem.Rect.Height - 2), outLinePen, _radius);
                        }
                    }
                }

                using (StringFormat textFormat = new StringFormat())
                {
                    textFormat.Alignment = TextAlign;
                    textFormat.LineAlignment = StringAlignment.Center;
                    using (SolidBrush textBrush = new SolidBrush(gItem.TextColor))
                    {
                        int textKey = Items.IndexOf(gItem);
                        if (gItem.Icon == null)
                        {
                            // This rectangle is two pixels shorter than the button, so with
                            // vertical centring the text rises by one pixel. At Height 30 the
                            // button is 29 tall and this rectangle is 27.
                            Rectangle textRect = new Rectangle(gItem.Rect.X, gItem.Rect.Y, gItem.Rect.Width, gItem.Rect.Height - 2);
                            if (UseTextBorder)
                            {
                                // Only a hovered, unpressed, enabled button uses the shortened
                                // rectangle. Every other state centres its text in the full
                                // button.
                                if (!(MouseMoveKey == textKey && MouseDownKey != textKey && Items[textKey].Enabled))
                                {
                                    G.DrawTextBorder(gItem.Text, gItem.Font, gItem.TextColor, gItem.TextBorderColor, gItem.Rect, textFormat);
                                }
                                else
                                {
                                    G.DrawTextBorder(gItem.Text, gItem.Font, gItem.TextColor, gItem.TextBorderColor, textRect, textFormat);
                                }
                            }
                            else
                            {
                                if (!(MouseMoveKey == textKey && MouseDownKey != textKey && Items[textKey].Enabled))
                                {
                                    G.DrawString(gItem.Text, gItem.Font, textBrush, gItem.Rect, textFormat);
                                }
                                else
                                {
                                    G.DrawString(gItem.Text, gItem.Font, textBrush, textRect, textFormat);
                                }
                            }

                        }
                        else
                        {
                            // The icon is a square three quarters of the control height, placed
                            // TextSpace/2 + Height/8 from the button's left. At Height 30 and
                            // TextSpace 15 it is 23 px square at x + 10, y 3, and the text starts
                            // at x + 37, after the icon slot.
                            G.DrawIcon(gItem.Icon, new Rectangle(gItem.Rect.X + _textSpace / 2 + Height / 8, (Height - 1) / 8, Height - Height / 4, Height - Height / 4));
                            if (UseTextBorder)
                            {
                                if (!(MouseMoveKey == textKey && MouseDownKey != textKey && Items[textKey].Enabled))
                                {
                                    G.DrawTextBorder(gItem.Text, gItem.Font, gItem.TextColor, gItem.TextBorderColor, new Rectangle(_textSpace / 2 + Height + gItem.Rect.X, gItem.Rect.Y, gItem.Rect.Width - Height - _textSpace / 2, gItem.Rect.Height), textFormat);
                                }
                                else
                                {

                                    G.DrawTextBorder(gItem.Text, gItem.Font, gItem.TextColor, gItem.TextBorderColor, new Rectangle(_textSpace / 2 + Height + gItem.Rect.X, gItem.Rect.Y, gItem.Rect.Width - Height - _textSpace / 2, gItem.Rect.Height - 2), textFormat);
                                }
                            }
                            else
                            {
                                if (!(MouseMoveKey == textKey && MouseDownKey != textKey && Items[textKey].Enabled))
                                {
                                    G.DrawString(gItem.Text, gItem.Font, textBrush, new Rectangle(_textSpace / 2 + Height + gItem.Rect.X, gItem.Rect.Y, gItem.Rect.Width - Height - _textSpace / 2, gItem.Rect.Height), textFormat);
                                }
                                else
                                {
                                    G.DrawString(gItem.Text, gItem.Font, textBrush, new Rectangle(_textSpace / 2 + Height + gItem.Rect.X, gItem.Rect.Y, gItem.Rect.Width - Height - _textSpace / 2, gItem.Rect.Height - 2), textFormat);
                                }
                            }
                        }

                        if (!gItem.Enabled)
                        {
                            // Alpha 150 over the button's own back colour dims a disabled button.
                            // It is painted last so it covers both text and icon.
                            using (SolidBrush enableBrush = new SolidBrush(Color.FromArgb(150, gItem.BackColor)))
                            {
                                G.FillRoundRect(new Rectangle(gItem.Rect.X + 1, gItem.Rect.Y + 1, gItem.Rect.Width - 1, gItem.Rect.Height - 1), enableBrush, _radius);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hit testing uses only the x coordinate, with strict bounds. A pointer on a button's edge
        /// pixel or in a Space gap sets MouseMoveKey to -1.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            for (int i = 0; i < Items.Count; i++)
            {
                ButtonGroupItem gItem = Items[i];
                if (e.X > gItem.Rect.X && e.X < (gItem.Rect.X + gItem.Rect.Width))
                {
                    MouseMoveKey = i;
                    return;
                }
            }
            MouseMoveKey = -1;
        }
        /// <summary>
        /// Only a left press inside a button records that button's index. Any other mouse button,
        /// or a press between buttons, resets MouseDownKey to -1.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    ButtonGroupItem gItem = Items[i];
                    if (e.X > gItem.Rect.X && e.X < (gItem.Rect.X + gItem.Rect.Width))
                    {
                        MouseDownKey = i;
                        return;
                    }
                }
            }
            MouseDownKey = -1;
        }
    }
}
