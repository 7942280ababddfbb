/*
 * Draws a small round button on a borderless form that sits over a given main form and keeps
 * itself placed against one of that form's edges or corners. The constructor paints the idle ball
 * into a bitmap, hooks the main form's Move and SizeChanged events and places the ball; those
 * events, and every change to Position or OffsetXY, re-run initPosition. Mouse enter and leave
 * repaint the ball in the hover or idle fill and pass the bitmap to SetBits. A left-button release
 * on the ball raises eventBtnClicked. Closing the form unhooks the main form's events and frees
 * the bitmap.
 */
using PrineLin.SkinForm;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PrineLin.ToolForm
{
    /// <summary>
    /// 悬浮球窗口
    /// </summary>
    public class SuspendedBallForm : TransparentForm
    {
        /// <summary>
        /// 按钮点击事件
        /// </summary>
        public delegate void ButtonClickEventHandler();

        /// <summary>
        /// 按钮点击事件
        /// </summary>
        public event ButtonClickEventHandler eventBtnClicked;

        /// <summary>
        /// 主窗体
        /// </summary>
        private Form main;

        /// <summary>
        /// 悬浮球背景图片
        /// </summary>
        private Bitmap bmp;

        /// <summary>
        /// 悬浮球初始化位置
        /// </summary>
        [Description("位置")]
        public enum Positions
        {
            /// <summary>
            /// 左边垂直居中
            /// </summary>
            Left,
            /// <summary>
            /// 顶部水平居中
            /// </summary>
            Top,
            /// <summary>
            /// 右边垂直居中
            /// </summary>
            Right,
            /// <summary>
            /// 底部水平居中
            /// </summary>
            Bottom,
            /// <summary>
            /// 左下角
            /// </summary>
            LeftBottom,
            /// <summary>
            /// 右下角
            /// </summary>
            RightBottom
        }

        /// <summary>
        /// 悬浮球初始化位置
        /// </summary>
        private Positions _position;

        /// <summary>
        /// 悬浮球初始化位置
        /// </summary>
        public Positions Position
        {
            get
            {
                return _position;
            }
            set
            {
                // Setting the anchor moves the ball at once, but with UseFollow false initPosition
                // ignores the new value and keeps the current offset instead.
                _position = value; initPosition();
            }
        }

        /// <summary>
        /// 悬浮球初始化XY偏移量
        /// </summary>
        private Point _offsetXY = new Point(0, 0);

        /// <summary>
        /// 悬浮球初始化XY偏移量
        /// </summary>
        public Point OffsetXY
        {
            get { return _offsetXY; }
            set
            {
                // The offset is added after the anchor point is computed, so (0, -10) with
                // Positions.Top puts the ball's top edge 10 pixels above the main form's top edge.
                _offsetXY = value;
                initPosition();
            }
        }

        /// <summary>
        /// 悬浮停靠过程中窗口位置坐标
        /// </summary>
        private int _oldX;

        /// <summary>
        /// 悬浮停靠过程中窗口位置坐标
        /// </summary>
        private int _oldY;

        /// <summary>
        /// 悬浮球获取或设置鼠标悬浮颜色
        /// </summary>
        [Description("悬浮球获取或设置鼠标悬浮颜色")]
        public Color HoverColor { get; set; } = Color.FromArgb(0, 120, 215);

        /// <summary>
        /// 悬浮球获取或设置外线颜色
        /// </summary>
        [Description("悬浮球获取或设置外线颜色")]
        public Color OuterCircleColor { get; set; } = Color.Teal;

        /// <summary>
        /// 悬浮球获取或设置填充颜色
        /// </summary>
        [Description("悬浮球获取或设置填充颜色")]
        public Color InnerFillColor { get; set; } = Color.FromArgb(45, 45, 45);

        /// <summary>
        /// 提示窗对象
        /// </summary>
        private ToolTip tip = new ToolTip();

        /// <summary>
        /// 获取或设置悬浮球是否跟随主窗体移动
        /// </summary>
        [Description("悬浮球获取或设置步是否跟随主窗体移动")]
        public Boolean UseFollow { get; set; } = true;

        /// <summary>
        /// 实例化悬浮球
        /// </summary>
        /// <param name="dlg">主窗体，悬浮球将停靠于此</param>
        public SuspendedBallForm(Form dlg)
        {
            main = dlg;
            ShowInTaskbar = false;
            UseMouseMove = false;
            this.MinimumSize = new Size(20, 20);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            // From here the main form holds a reference to this ball through these handlers until
            // OnFormClosed removes them; dlg must not be null, since its events are hooked here
            // and initPosition reads its location and size.
            dlg.SizeChanged += Dlg_Move;
            dlg.Move += Dlg_Move;
            // At this 30 by 30 size the ellipses below come out as a faint disc 29x29 at (0,0),
            // the fill 19x19 at (5,5), a highlight ring 15x15 at (7,7) and an outer ring 27x27 at
            // (1,1).
            this.Width = 30;
            this.Height = 30;
            bmp?.Dispose();
            bmp = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(bmp);
            g.SmoothingMode = SmoothingMode.HighQuality;
            // The first disc uses alpha 1 rather than 0, so the whole circle under the rings
            // carries a faint non-zero alpha.
            using (SolidBrush sb = new SolidBrush(Color.FromArgb(1, Color.White)))
            {
                g.FillEllipse(sb, 0, 0, this.Width - 1, this.Height - 1);
                sb.Color = InnerFillColor;
                g.FillEllipse(sb, 5, 5, this.Width - 11, this.Height - 11);
                Pen pBrighter = new Pen(ControlPaint.Light(InnerFillColor, 0.5f), 2);
                g.DrawEllipse(pBrighter, 7, 7, this.Width - 15, this.Height - 15);
                Pen outerbeorder = new Pen(OuterCircleColor, 2);
                g.DrawEllipse(outerbeorder, 1, 1, this.Width - 3, this.Height - 3);
                // sb.Color now holds InnerFillColor, so the pen's second pass traces the edge of
                // the fill in a very light tint of that fill colour.
                outerbeorder.Color = ControlPaint.LightLight(sb.Color);
                g.DrawEllipse(outerbeorder, 5, 5, this.Width - 11, this.Height - 11);
                outerbeorder.Dispose();
                pBrighter.Dispose();
            }
            g.Dispose();
            // Colours are read only here and in the mouse enter and leave handlers, so changing
            // InnerFillColor, HoverColor or OuterCircleColor later leaves the drawn ball unchanged
            // until the next enter or leave.
            BackImage = bmp;
            // Position still holds its default, Left, and OffsetXY is (0,0) here, so a new ball
            // starts flush with the main form's left edge and centred vertically.
            initPosition();
        }

        /// <summary>
        /// 处理点击吸顶菜单后截取消息
        /// </summary>
        /// <param name="m">传入windows消息</param>
        protected override void WndProc(ref Message m)
        {
            // 0x0202 is the Win32 WM_LBUTTONUP message, so the event fires when the left button is
            // released over the ball, before the base class handles the same message.
            if (m.Msg == 0x0202)
            {
                eventBtnClicked?.Invoke();
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// 鼠标进入事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Rebuilds the bitmap at the current size with HoverColor in place of InnerFillColor;
            // the old bitmap is disposed first because BackImage is pointed at the new one below.
            bmp?.Dispose();
            bmp = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(bmp);
            g.SmoothingMode = SmoothingMode.HighQuality;
            using (SolidBrush sb = new SolidBrush(Color.FromArgb(1, Color.White)))
            {
                g.FillEllipse(sb, 0, 0, this.Width - 1, this.Height - 1);
                sb.Color = HoverColor;
                g.FillEllipse(sb, 5, 5, this.Width - 11, this.Height - 11);
                Pen pBrighter = new Pen(ControlPaint.Light(HoverColor, 0.5f), 2);
                g.DrawEllipse(pBrighter, 7, 7, this.Width - 15, this.Height - 15);
                Pen outerbeorder = new Pen(OuterCircleColor, 2);
                g.DrawEllipse(outerbeorder, 1, 1, this.Width - 3, this.Height - 3);
                outerbeorder.Color = ControlPaint.LightLight(sb.Color);
                g.DrawEllipse(outerbeorder, 5, 5, this.Width - 11, this.Height - 11);
                outerbeorder.Dispose();
                pBrighter.Dispose();
            }
            g.Dispose();
            BackImage = bmp;
            // Both BackImage and SetBits receive the new bitmap here, whereas the constructor only
            // sets BackImage.
            SetBits(bmp);
        }

        /// <summary>
        /// 鼠标离开事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Same drawing as the constructor, restoring the idle InnerFillColor look after a
            // hover.
            bmp?.Dispose();
            bmp = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(bmp);
            g.SmoothingMode = SmoothingMode.HighQuality;
            using (SolidBrush sb = new SolidBrush(Color.FromArgb(1, Color.White)))
            {
                g.FillEllipse(sb, 0, 0, this.Width - 1, this.Height - 1);
                sb.Color = InnerFillColor;
                g.FillEllipse(sb, 5, 5, this.Width - 11, this.Height - 11);
                Pen pBrighter = new Pen(ControlPaint.Light(InnerFillColor, 0.5f), 2);
                g.DrawEllipse(pBrighter, 7, 7, this.Width - 15, this.Height - 15);
                Pen outerbeorder = new Pen(OuterCircleColor, 2);
                g.DrawEllipse(outerbeorder, 1, 1, this.Width - 3, this.Height - 3);
                outerbeorder.Color = ControlPaint.LightLight(sb.Color);
                g.DrawEllipse(outerbeorder, 5, 5, this.Width - 11, this.Height - 11);
                outerbeorder.Dispose();
                pBrighter.Dispose();
            }
            g.Dispose();
            BackImage = bmp;
            SetBits(bmp);
        }

        /// <summary>
        /// 窗体左上角位置变化事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Records the ball's offset from the main form's top-left corner on every move,
            // including the moves initPosition makes itself; with UseFollow false this offset is
            // what keeps the ball in place relative to the main form.
            _oldX = Location.X - main.Location.X;
            _oldY = Location.Y - main.Location.Y;
        }

        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Unhooking stops a closed ball from being repositioned by later main-form moves and
            // drops the main form's reference to it.
            main.SizeChanged -= Dlg_Move;
            main.Move -= Dlg_Move;
            bmp?.Dispose();
        }

        /// <summary>
        /// 主窗体改变大小或位置事件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void Dlg_Move(object sender, EventArgs e)
        {
            // Both Move and SizeChanged land here; SizeChanged matters for anchors that use the
            // main form's Width or Height, such as Right or Bottom.
            initPosition();
        }

        /// <summary>
        /// 设置对象位置
        /// </summary>
        private void initPosition()
        {
            // With UseFollow true the ball snaps to the chosen anchor plus OffsetXY; with false it
            // keeps the last offset recorded by OnLocationChanged, so it still moves with the main
            // form but Position and OffsetXY are not applied.
            if (UseFollow)
            {
                switch (Position)
                {
                    // Reached only for values outside the enum, in which case Location is left as
                    // it is.
                    default:
                        break;
                    case Positions.Left:
                        Location = new Point(main.Location.X + OffsetXY.X,
                            main.Location.Y + (main.Height / 2) - (Height / 2) + OffsetXY.Y);
                        break;
                    case Positions.Top:
                        Location = new Point(main.Location.X + (main.Width / 2) - (Width / 2) + OffsetXY.X,
                            main.Location.Y + OffsetXY.Y);
                        break;
                    // Example: main form at (100, 50), 400x300, ball 30x30, offset (0, 0) gives X
                    // = 100 + 400 - 30 = 470 and Y = 50 + 150 - 15 = 185, so the ball's right edge
                    // meets the main form's right edge at mid-height.
                    case Positions.Right:
                        Location = new Point(main.Location.X + main.Width - Width + OffsetXY.X,
                            main.Location.Y + main.Height / 2 - (Height / 2) + OffsetXY.Y);
                        break;
                    case Positions.Bottom:
                        Location = new Point(main.Location.X + (main.Width / 2) - (Width / 2) + OffsetXY.X,
                            main.Location.Y + main.Height - Height + OffsetXY.Y);
                        break;
                    case Positions.LeftBottom:
                        Location = new Point(main.Location.X + OffsetXY.X,
                            main.Location.Y + main.Height - Height + OffsetXY.Y);
                        break;
                    // The corner anchors put the ball's edges flush with the main form's edges,
                    // inside its bounds unless OffsetXY pushes it out.
                    case Positions.RightBottom:
                        Location = new Point(main.Location.X + main.Width - Width + OffsetXY.X,
                            main.Location.Y + main.Height - Height + OffsetXY.Y);
                        break;
                }
            }
            else
            {
                Location = new Point(main.Location.X + _oldX, main.Location.Y + _oldY);
            }
        }
    }
}
