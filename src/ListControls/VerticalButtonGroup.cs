/*
 * Draws a column of buttons stacked top to bottom, one for each item in the inherited Items list,
 * and tracks which one is hovered and which one is pressed. SetItemRegion lays out each item's
 * rectangle from ButtonHeight and Space. DrawControl paints the items using those rectangles
 * together with the MouseMoveKey and MouseDownKey indexes that the mouse handlers set. Changing
 * ButtonHeight recomputes the layout and repaints.
 */
using PrineLin.ConfigClass;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PrineLin.ListControls
{
    public class VerticalButtonGroup : ButtonGroupBase
    {

        private int _buttonHeight = 30;
        public int ButtonHeight
        {
            get { return _buttonHeight; }
            // The layout must be recomputed before the repaint, because DrawControl reads each
            // item's Rect.
            set
            {
                _buttonHeight = value;
                SetItemRegion();
                this.Invalidate();
            }
        }

        public VerticalButtonGroup()
        {
            InitControl();
        }

        private void InitControl()
        {
            this.Size = new Size(80, 200);
        }

        /// <summary>
        /// 设置Items.Rect的范围
        /// </summary>
        protected override void SetItemRegion()
        {
            // Items run downward from y 0, with Space between neighbours. With ButtonHeight 30 and
            // Space 5, items start at y 0, 35 and 70. The width is Width - 1 so the right edge of
            // each rectangle stays inside the control.
            int H = 0;
            for (int i = 0; i < Items.Count; i++)
            {
                if (i > 0)
                {
                    H += Space;
                }
                Items[i].Rect = new Rectangle(0, H, this.Width - 1, _buttonHeight);
                H += _buttonHeight;
            }
        }


        protected override void DrawControl(Graphics G)
        {
            // Tracks the color last used to fill the current button, so the gradient and border
            // steps below shade from whatever fill was actually applied.
            Color solidbrushColor = this.FillColor;
            foreach (ButtonGroupItem item in Items)//按照自定的信息绘制按键
            {
                // Enabled, hovered buttons use FocusedColor. All others, including disabled ones,
                // use the control's FillColor.
                using (SolidBrush s = new SolidBrush(item.Enabled ? (MouseMoveKey == Items.IndexOf(item) ? item.FocusedColor : FillColor) : this.FillColor))
                {
                    //背景填充
                    solidbrushColor = s.Color;
                    G.FillRectangle(s, item.Rect);
                }
                if (UseGradientFill)
                {
                    // Overlays a vertical gradient from the fill color to a darker shade.
                    // SetSigmaBellShape(0.5f) puts the darkest point at mid-height, so the button
                    // is lighter at top and bottom.
                    using (LinearGradientBrush l = new LinearGradientBrush(
                                                new PointF(item.Rect.X, item.Rect.Y), new PointF(item.Rect.X, item.Rect.Y + item.Rect.Height),
                                                solidbrushColor, System.Windows.Forms.ControlPaint.Dark(solidbrushColor, 0.5f)))
                    {
                        l.SetSigmaBellShape(0.5f);
                        G.FillRectangle(l, item.Rect);
                    }
                }
                using (SolidBrush s = new SolidBrush(item.ClickColor))
                {
                    //鼠标点击填充
                    if (MouseDownKey == Items.IndexOf(item) && item.Enabled)
                    {
                        // The pressed fill covers the earlier fill, and solidbrushColor switches
                        // to ClickColor so the second gradient and the border use it.
                        solidbrushColor = s.Color;
                        G.FillRectangle(s, item.Rect);
                    }
                }
                if (UseGradientFill && MouseDownKey == Items.IndexOf(item) && item.Enabled)
                {
                    using (LinearGradientBrush l = new LinearGradientBrush(
                               new PointF(item.Rect.X, item.Rect.Y), new PointF(item.Rect.X, item.Rect.Y + item.Rect.Height),
                               solidbrushColor, System.Windows.Forms.ControlPaint.Dark(solidbrushColor, 0.5f)))
                    {
                        l.SetSigmaBellShape(0.5f);
                        G.FillRectangle(l, item.Rect);
                    }
                }
                if (UseGradientBorder)
                {
                    using (LinearGradientBrush l = new LinearGradientBrush(
                               new PointF(item.Rect.X, item.Rect.Y), new PointF(item.Rect.X, item.Rect.Y + item.Rect.Height),
                               System.Windows.Forms.ControlPaint.Light(solidbrushColor, 0.8f), solidbrushColor))
                    {
                        using (Pen p = new Pen(l))
                        {
                            // Inset by one pixel on the left, top and right, so this light-to-base
                            // gradient border sits inside the solid border drawn next.
                            G.DrawRectangle(p, new Rectangle(item.Rect.X + 1, item.Rect.Y + 1, item.Rect.Width - 2, item.Rect.Height - 1));
                        }
                    }
                }
                using (Pen p = new Pen(BorderColor))
                {
                    //绘制按钮的边框
                    G.DrawRectangle(p, item.Rect);
                }
                using (StringFormat f = new StringFormat())
                {
                    //绘制按钮的文字
                    f.Alignment = TextAlign;
                    f.LineAlignment = StringAlignment.Center;
                    using (SolidBrush s = new SolidBrush(item.TextColor))
                    {

                        if (item.Icon == null)
                        {
                            if (UseTextBorder)
                            {
                                G.DrawTextBorder(item.Text, item.Font, item.TextColor, item.TextBorderColor, item.Rect, f);
                            }
                            else
                            {
                                G.DrawString(item.Text, item.Font, s, item.Rect, f);
                            }
                        }
                        else   //带图标的按钮绘制
                        {
                            // The icon is a square of side ButtonHeight - ButtonHeight / 4 with a
                            // ButtonHeight / 8 margin. With height 30, integer division gives a
                            // 23-pixel icon at x + 3, y + 4, and the text area then starts 30
                            // pixels from the left edge.
                            G.DrawIcon(item.Icon, new Rectangle(item.Rect.X + _buttonHeight / 8, item.Rect.Y + _buttonHeight / 8 + 1, _buttonHeight - _buttonHeight / 4, _buttonHeight - _buttonHeight / 4));
                            if (UseTextBorder)
                            {
                                G.DrawTextBorder(item.Text, item.Font, item.TextColor, item.TextBorderColor, new Rectangle(_buttonHeight + item.Rect.X, item.Rect.Y, item.Rect.Width - _buttonHeight, item.Rect.Height), f);
                            }
                            else
                            {
                                G.DrawString(item.Text, item.Font, s, new Rectangle(_buttonHeight + item.Rect.X, item.Rect.Y, item.Rect.Width - _buttonHeight, item.Rect.Height), f);
                            }
                        }
                        if (!item.Enabled)//将禁用按钮设置成透明的浅灰色
                        {
                            // Dims disabled buttons by painting FillColor at alpha 150 over the
                            // fill and text. The one-pixel border stays visible on the top and
                            // left.
                            using (SolidBrush disabledBrush = new SolidBrush(Color.FromArgb(150, FillColor)))
                            {
                                G.FillRectangle(disabledBrush, new RectangleF(item.Rect.X + 1, item.Rect.Y + 1, item.Rect.Width - 1, item.Rect.Height - 1));
                            }
                        }
                    }
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            for (int i = 0; i < Items.Count; i++)
            {
                ButtonGroupItem Btn = Items[i];
                // Only Y is tested, and the bounds are strict, so a pointer on an item's top row
                // or in a Space gap matches no item and gives -1. With items at y 0 and 35 of
                // height 30, y 32 gives -1 and y 40 gives 1.
                if (e.Y > Btn.Rect.Y && e.Y < Btn.Rect.Y + Btn.Rect.Height)
                {
                    MouseMoveKey = i;
                    return;
                }
            }
            MouseMoveKey = -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button selects. Any other button, or a press outside every item,
            // resets MouseDownKey to -1.
            if (e.Button == MouseButtons.Left)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    ButtonGroupItem Btn = Items[i];
                    if (e.Y > Btn.Rect.Y && e.Y < Btn.Rect.Y + Btn.Rect.Height)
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
