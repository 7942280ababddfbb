/*
 * Draws a borderless window entirely by itself: title bar with icon, title and close, maximize and
 * minimize glyphs, a status bar holding text plus rounded badges, a resize grip and an outer
 * border. Property setters store a value and invalidate just the strip it affects, and OnPaint
 * reads every field back to redraw. OnPaint and the mouse handlers each compute the same button
 * rectangles from Width and the header height, and share _mouseHover to pick hover colors. WndProc
 * reports 5-pixel edge bands as sizing zones. Each SDFormState badge repaints its Parent form's
 * status bar when changed, and the form sets that Parent when a badge joins its list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PrineLin.ConfigClass;

#pragma warning disable
namespace PrineLin.StandardForm
{
    /// <summary>
    /// 用于代替标准 <see cref="Form"/>
    /// </summary>
    public class SDForm : Form
    {
        #region 变量

        /// <summary>
        /// Badges shown in the status bar in list order; OnPaint skips any item whose ShowState is
        /// false or whose StateText is null or empty.
        /// </summary>
        private ConfigClass.MiracleList<SDFormState> _states;

        /// <summary>
        /// Drives both the dotted grip drawn in the bottom-right corner and the drag-to-resize
        /// handling in OnMouseMove, and narrows the status text rectangle by 17 pixels.
        /// </summary>
        private bool _showSizeBar;

        /// <summary>
        /// 边框颜色
        /// </summary>
        private Color _borderColor = Color.FromArgb(33, 33, 33);

        /// <summary>
        /// Drawn across the status bar using the two StringAlignment fields below; with their Far
        /// defaults it sits at the bottom-right.
        /// </summary>
        private string _statusText = "";

        /// <summary>
        /// 标题栏高度
        /// </summary>
        private int _headerHeight = 30;

        /// <summary>
        /// 状态栏高度
        /// </summary>
        private int _statusBarHeight = 20;

        /// <summary>
        /// 是否显示关闭按钮
        /// </summary>
        private bool _controlBox = true;

        /// <summary>
        /// 状态模块的圆角
        /// </summary>
        private int _stateRiadus = 3;

        /// <summary>
        /// 是否显示最小化按钮
        /// </summary>
        private bool _minimizeBox = true;

        /// <summary>
        /// 是否显示最大化按钮
        /// </summary>
        private bool _maximizeBox = true;

        /// <summary>
        /// -1:没有
        /// 0:关闭按钮
        /// 1:最大化按钮
        /// 2:最小化按钮
        /// </summary>
        private int _mouseHover = -1;

        /// <summary>
        /// Its Height is used to center a left-aligned title vertically in the header.
        /// </summary>
        private Font _titleFont = new Font("宋体", 9F);

        private Font _statusTextFont = new Font("宋体", 9F);

        /// <summary>
        /// Outlines the header and status bar rectangles, only while _showSplitLine is true.
        /// </summary>
        private Color _splitColor = Color.FromArgb(77, 77, 77);

        private bool _showSplitLine = true;

        private Color _controlButtonColor = Color.White;

        private Color _statusForeColor = Color.White;

        private Color _titleForeColor = Color.White;

        private Color _controlButtonHoverColor = Color.DodgerBlue;

        /// <summary>
        /// Fills the header and status bar backgrounds and also masks the overlap of the two
        /// squares in the maximized-state glyph.
        /// </summary>
        private Color _edgeColor = Color.FromArgb(33, 33, 33);

        private TextAligns _textAlign = TextAligns.Left;

        private StateAligns _stateAlign = StateAligns.Left;

        /// <summary>
        /// Far horizontally and vertically places status text at the right and bottom of the bar.
        /// </summary>
        private StringAlignment _hStatusTextAlign = StringAlignment.Far;

        private StringAlignment _vStatusTextAlign = StringAlignment.Far;

        #endregion 变量

        /// <summary>
        /// 构造
        /// </summary>
        public SDForm()
        {
            _states = new ConfigClass.MiracleList<SDFormState>();
            // Setting Parent on every added item lets a later change to that item repaint the
            // status bar of this form. Every change repaints the status bar; Parent is never
            // cleared here.
            _states.eventItemAdd += (s) => { s.Parent = this; Invalidate(new Rectangle(0, Height - _statusBarHeight, Width, _statusBarHeight)); };
            _states.eventItemRemove += () => { Invalidate(new Rectangle(0, Height - _statusBarHeight, Width, _statusBarHeight)); };
            _states.eventItemsClear += () => { Invalidate(new Rectangle(0, Height - _statusBarHeight, Width, _statusBarHeight)); };

            // With no system border every visible piece of chrome comes from OnPaint; ResizeRedraw
            // matters because button positions depend on Width, and double buffering keeps the
            // full repaint from flickering.
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.None;
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            // Keeps docked children off the painted chrome: 1 pixel on each side for the border,
            // the header plus its 1-pixel line at the top, the status bar at the bottom; defaults
            // give Padding(1, 31, 1, 20).
            Padding = new Padding(1, _headerHeight + 1, 1, _statusBarHeight);
            BackColor = Color.FromArgb(64, 64, 64);
        }

        /// <summary>
        /// 状态栏文本的垂直对齐方式
        /// </summary>
        public StringAlignment VStatusTextAlign { get => _vStatusTextAlign; set => _vStatusTextAlign = value; }

        /// <summary>
        /// 状态栏文本的水平对齐方式
        /// </summary>
        public StringAlignment HStatusTextAlign { get => _hStatusTextAlign; set => _hStatusTextAlign = value; }

        /// <summary>
        /// Reads and writes go straight to the underlying list by position.
        /// </summary>
        public SDFormState this[int index]
        {
            get => _states[index];
            set => _states[index] = value;
        }

        /// <summary>
        /// Content visibility makes the designer serialize the badges inside the list instead of
        /// assigning a new list object.
        /// </summary>
        [Description("状态集合"), Category("StateProperties"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ConfigClass.MiracleList<SDFormState> States
        {
            // Replacing the list hands the handlers attached in the constructor on to the new list,
            // whose badges are adopted.
            get => _states;
            set
            {
                // Must run before _states is overwritten, because afterwards the old list with the
                // constructor's handlers is no longer reachable here.
                _states.HandEventsTo(value);
                _states = value;
                foreach (SDFormState s in _states)
                    s.Parent = this;
                Invalidate(new Rectangle(0, Height - _statusBarHeight, Width, _statusBarHeight));
            }
        }

        /// <summary>
        /// Only stored; no invalidation happens, so a new radius appears on the next repaint of the
        /// status bar.
        /// </summary>
        [Description("状态模块的圆角"), Category("StateProperties")]
        public int StateRiadus
        {
            get => _stateRiadus;
            set => _stateRiadus = value;
        }

        [Description("标题对其方式")]
        public TextAligns TextAlign
        {
            get => _textAlign;
            set
            {
                _textAlign = value;
                this.Invalidate(new Rectangle(0, 0, Width, _headerHeight));
            }
        }

        [Description("状态对其方式")]
        public StateAligns StateAlign
        {
            get => _stateAlign;
            set
            {
                _stateAlign = value;
                Invalidate(new Rectangle(0, Height - _statusBarHeight, Width, _statusBarHeight));
            }
        }

        [Description("标题字体")]
        public Font TitleFont
        {
            get => _titleFont;
            set
            {
                _titleFont = value;
                this.Invalidate(new Rectangle(0, 0, Width, _headerHeight));
            }
        }

        /// <summary>
        /// The border is drawn around all four edges, so the whole form is repainted.
        /// </summary>
        [Description("边框颜色")]
        public Color BorderColor
        {
            get => _borderColor;
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Colors the close cross when not hovered and the maximize and minimize glyphs when not
        /// hovered.
        /// </summary>
        [Description("控制按钮颜色")]
        public Color ControlButtonColor
        {
            get => _controlButtonColor;
            set
            {
                _controlButtonColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Applies to the maximize and minimize glyphs only; OnPaint draws a hovered close cross in
        /// red regardless of this value.
        /// </summary>
        [Description("控制按钮鼠标悬浮颜色")]
        public Color ControlButtonHoverColor
        {
            get => _controlButtonHoverColor;
            set
            {
                _controlButtonHoverColor = value;
                Invalidate();
            }
        }

        [Description("状态栏文本字体")]
        public Font StatusTextFont
        {
            get => _statusTextFont;
            set
            {
                _statusTextFont = value;
                Invalidate(new Rectangle(0, Height - _statusBarHeight, Width, _statusBarHeight));
            }
        }

        /// <summary>
        /// Used for both bars' backgrounds and the outer outline, so the whole form is repainted.
        /// </summary>
        [Description("边栏背景颜色")]
        public Color EdgeColor
        {
            get => _edgeColor;
            set
            {
                _edgeColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Besides the title, OnPaint also colors the resize grip dots with this value, while this
        /// setter repaints only the header strip.
        /// </summary>
        [Description("标题文本颜色")]
        public Color TitleForeColor
        {
            get => _titleForeColor;
            set
            {
                _titleForeColor = value;
                Invalidate(new Rectangle(0, 0, Width, _headerHeight));
            }
        }

        [Description("分割线颜色")]
        public Color SplitColor
        {
            get => _splitColor;
            set
            {
                _splitColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Also serves as the starting color of the badge brush, which each badge then overrides
        /// with its own ForeColor.
        /// </summary>
        [Description("状态栏文本颜色")]
        public Color StatusForeColor
        {
            get => _statusForeColor;
            set
            {
                _statusForeColor = value;
                Invalidate(new Rectangle(0, Height - _statusBarHeight, Width, _statusBarHeight));
            }
        }

        /// <summary>
        /// 状态栏的文本
        /// </summary>
        [Description("状态栏文本")]
        public string StatusText
        {
            get => _statusText;
            set
            {
                _statusText = value;
                Invalidate(new Rectangle(0, Height - _statusBarHeight, Width, _statusBarHeight));
            }
        }

        /// <summary>
        /// 标题栏高度
        /// </summary>
        [Description("标题栏高度")]
        public int HeaderHeight
        {
            // All button geometry scales with the header height, so Padding is rebuilt and the
            // whole form repainted; e.g. 40 gives Padding(1, 41, 1, StatusBarHeight).
            get => _headerHeight;
            set
            {
                _headerHeight = value;
                Padding = new Padding(1, _headerHeight + 1, 1, _statusBarHeight);
                Invalidate();
            }
        }

        /// <summary>
        /// The title is painted by OnPaint, so after base.Text changes the header strip has to be
        /// invalidated for the new text to appear.
        /// </summary>
        public override string Text
        {
            get => base.Text;
            set
            {
                base.Text = value;
                Invalidate(new Rectangle(0, 0, Width, _headerHeight));
            }
        }

        /// <summary>
        /// 是否可以改变尺寸
        /// </summary>
        public bool UseSizeChange { get; set; } = true;

        /// <summary>
        /// 是否在窗体的右下角显示一个小按钮,用于改变窗体的尺寸
        /// </summary>
        [Description("是否显示尺寸改变按钮")]
        public bool ShowSizeBar
        {
            // Only the bottom-right square with side StatusBarHeight is repainted, 20 by 20 at
            // defaults, which covers the 15-pixel grip.
            get => _showSizeBar;
            set
            {
                _showSizeBar = value;
                Invalidate(new Rectangle(Width - _statusBarHeight, Height - _statusBarHeight, _statusBarHeight, _statusBarHeight));
            }
        }

        /// <summary>
        /// 是否显示那个关闭按钮
        /// </summary>
        [Description("是否显示关闭按钮")]
        public bool ControlBox
        {
            // Buttons occupy fixed header-sized squares from the right: close at Width - h,
            // maximize at Width - 2h, minimize at Width - 3h; hiding one leaves its slot empty
            // instead of shifting the others.
            get => _controlBox;
            set
            {
                _controlBox = value;
                Invalidate(new Rectangle(Width - _headerHeight, 0, _headerHeight, _headerHeight));
            }
        }

        /// <summary>
        /// 是否显示最大化按钮
        /// </summary>
        [Description("是否显示最大化按钮")]
        public bool MaximizeBox
        {
            // With h = 30 and Width 800 this repaints x 740 to 770.
            get => _maximizeBox;
            set
            {
                _maximizeBox = value;
                Invalidate(new Rectangle(Width - _headerHeight * 2, 0, _headerHeight, _headerHeight));
            }
        }

        /// <summary>
        /// 是否显示最小化按钮
        /// </summary>
        [Description("是否显示最小化按钮")]
        public bool MinimizeBox
        {
            // With h = 30 and Width 800 this repaints x 710 to 740.
            get => _minimizeBox;
            set
            {
                _minimizeBox = value;
                Invalidate(new Rectangle(Width - _headerHeight * 3, 0, _headerHeight, _headerHeight));
            }
        }

        /// <summary>
        /// 是否显示分割线
        /// </summary>
        [Description("是否显示分割线")]
        public bool ShowSplitLine
        {
            get => _showSplitLine;
            set
            {
                _showSplitLine = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 状态栏高度
        /// </summary>
        [Description("状态栏高度")]
        public int StatusBarHeight
        {
            // Changes where the status bar starts, so Padding is rebuilt and the whole form
            // repainted.
            get => _statusBarHeight;
            set
            {
                _statusBarHeight = value;
                Padding = new Padding(1, _headerHeight + 1, 1, _statusBarHeight);
                Invalidate();
            }
        }

        /// <summary>
        /// When at least one handler is attached, the close button raises this event instead of
        /// closing, leaving the handler to close the form if it wants.
        /// </summary>
        public event CloseButtonClickedEventHandler eventCloseButtonClicked;

        /// <summary>
        /// 标题文本的对齐方式
        /// </summary>
        public enum TextAligns
        {
            /// <summary>
            /// 靠左
            /// </summary>
            Left = 1,

            /// <summary>
            /// 居中
            /// </summary>
            Center = 2,
        }

        /// <summary>
        /// 状态模块的对齐方式
        /// </summary>
        public enum StateAligns
        {
            /// <summary>
            /// 靠左
            /// </summary>
            Left = 1,

            /// <summary>
            /// 靠右
            /// </summary>
            Right = 2,
        }

        /// <summary>
        /// 事件
        /// </summary>
        /// <param name="sender"></param>
        public delegate void CloseButtonClickedEventHandler(SDForm sender);

        /// <summary>
        /// The handle is passed on only after base.OnLoad, once Load handlers have run.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            ConfigClass.APIHelper.SetShadowWithForm(Handle);
        }

        /// <summary>
        /// Reapplies the title and status bar insets after every size change.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Padding = new Padding(1, _headerHeight + 1, 1, _statusBarHeight);
        }

        /// <summary>
        /// Hit areas are only the 10x10 glyph squares centered vertically and inset (h - 10) / 2
        /// from the slot edge; with h = 30 and Width 800 the close square is x 770..780, y 10..20,
        /// so a click elsewhere in the 30-pixel slot is ignored. The regions are rebuilt per click
        /// and disposed at the end.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            //right
            Region closeRegion = new Region(new Rectangle(Width - 10 - (HeaderHeight - 10) / 2, (HeaderHeight - 10) / 2, 10, 10));
            //right,那么减去10之后，再减去hh*1
            Region maxRegion = new Region(new Rectangle(Width - 10 - HeaderHeight - (HeaderHeight - 10) / 2, (HeaderHeight - 10) / 2, 10, 10));
            //right,那么减去10之后，再减去hh*2
            Region minRegion = new Region(new Rectangle(Width - 10 - HeaderHeight * 2 - (HeaderHeight - 10) / 2, (HeaderHeight - 10) / 2, 10, 10));
            // The hit test comes first, but a hidden button still does not react because its flag
            // is also checked.
            if (closeRegion.IsVisible(e.X, e.Y) && _controlBox)
            {
                //关闭按钮被点击
                if (eventCloseButtonClicked != null)
                {
                    eventCloseButtonClicked?.Invoke(this);
                }
                else
                {
                    Close();
                }
            }
            else if (maxRegion.IsVisible(e.X, e.Y) && _maximizeBox)
            {
                // Cleared before the window state changes so the next paint does not draw the
                // button in its hover color.
                _mouseHover = -1;
                //最大化按钮被单击
                WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            }
            else if (minRegion.IsVisible(e.X, e.Y) && _minimizeBox)
            {
                _mouseHover = -1;
                //最小化
                WindowState = FormWindowState.Minimized;
            }

            closeRegion.Dispose();
            maxRegion.Dispose();
            minRegion.Dispose();
        }

        /// <summary>
        /// Builds a right triangle with vertices (Width-15, Height), (Width, Height) and (Width,
        /// Height-15) as the grip zone; at 800x600 the point (795, 595) lies inside because 795 +
        /// 595 is at least 1385.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            GraphicsPath gp = new GraphicsPath();
            gp.AddLines(new Point[]
            {
                new Point(Width-15,Height),
                new Point(Width,Height),
                new Point(Width,Height-15),
            });
            using Region resizeRegion = new Region(gp);
            gp.Dispose();
            //判断区域
            Region closeRegion = new Region(new Rectangle(Width - 10 - (HeaderHeight - 10) / 2, (HeaderHeight - 10) / 2, 10, 10));
            //right,那么减去10之后，再减去hh*1
            Region maxRegion = new Region(new Rectangle(Width - 10 - HeaderHeight - (HeaderHeight - 10) / 2, (HeaderHeight - 10) / 2, 10, 10));
            //right,那么减去10之后，再减去hh*2
            Region minRegion = new Region(new Rectangle(Width - 10 - HeaderHeight * 2 - (HeaderHeight - 10) / 2, (HeaderHeight - 10) / 2, 10, 10));
            {
                // Each branch invalidates only when the hovered button changes, so ordinary
                // movement over the same glyph causes no repaint.
                if (closeRegion.IsVisible(e.X, e.Y))
                {
                    //关闭按钮
                    if (_mouseHover != 0)
                    {
                        _mouseHover = 0;
                        // Repaints the slot inset by 2 pixels, which contains the centered 10x10
                        // glyph.
                        Invalidate(new Rectangle(Width - HeaderHeight, 2, _headerHeight - 4, HeaderHeight - 4));
                    }
                }
                else if (maxRegion.IsVisible(e.X, e.Y))
                {
                    //最大化按钮
                    if (_mouseHover != 1)
                    {
                        _mouseHover = 1;
                        Invalidate(new Rectangle(Width - HeaderHeight * 2, 2, _headerHeight - 4, HeaderHeight - 4));
                    }
                }
                else if (minRegion.IsVisible(e.X, e.Y))
                {
                    //最小化
                    if (_mouseHover != 2)
                    {
                        _mouseHover = 2;
                        Invalidate(new Rectangle(Width - HeaderHeight * 3, 2, _headerHeight - 4, HeaderHeight - 4));
                    }
                }
                else
                {
                    if (_mouseHover != -1)
                    {
                        _mouseHover = -1;
                        // Leaving every glyph repaints the whole header, which clears whichever
                        // button was highlighted.
                        Invalidate(new Rectangle(0, 0, Width, _headerHeight));
                    }
                }
            }
            //判断左键
            if (e.Button == MouseButtons.Left)
            {
                //判断Y
                if (e.Y < _headerHeight)
                {
                    // Dragging starts only left of all three button slots; with Width 800 and h =
                    // 30 that means X below 710.
                    if (e.X < Width - _headerHeight * 3)
                    {
                        // A left-drag in the title bar outside the three button squares moves the
                        // window, whichever buttons are enabled.
                        if (!maxRegion.IsVisible(e.X, e.Y) && !minRegion.IsVisible(e.X, e.Y) && !closeRegion.IsVisible(e.X, e.Y))
                        {
                            ConfigClass.APIHelper.MoveControl(Handle);
                        }
                    }
                }
            }
            // Disposed here, before the early returns below; resizeRegion is disposed by its using
            // declaration on every exit path.
            closeRegion.Dispose();
            maxRegion.Dispose();
            minRegion.Dispose();
            //以上为窗体移动
            if (WindowState != FormWindowState.Maximized && _showSizeBar)
            {
                // A cheap 15x15 square test before the exact triangle test.
                if (e.X > Width - 15 && e.Y > Height - 15)
                {
                    {
                        if (resizeRegion != null && resizeRegion.IsVisible(e.X, e.Y))
                        {
                            // Assigned only on change so repeated moves do not reset the cursor
                            // each time.
                            if (Cursor != Cursors.SizeNWSE)
                            {
                                Cursor = Cursors.SizeNWSE;
                            }
                            if (e.Button == MouseButtons.Left)
                            {
                                if (e.Button == MouseButtons.Left)
                                {
                                    APIHelper.ReleaseCapture();

                                    // Sends WM_SYSCOMMAND with the bottom-right sizing code.
                                    // ReleaseCapture must come first, otherwise the form keeps
                                    // the mouse capture and Windows cannot start its sizing loop.
                                    APIHelper.SendMessage(Handle, APIHelper.WM_SYSCOMMAND, APIHelper.WMSZ_BOTTOMRIGHT, 0);
                                }

                                return;
                            }
                        }
                        else if (Cursor != Cursors.Default)
                        {
                            // Inside the square but on the upper-left side of the diagonal, the
                            // normal cursor is restored.
                            Cursor = Cursors.Default;
                            return;
                        }
                    }
                }
                else if (Cursor != Cursors.Default)
                {
                    // Outside the grip square the cursor goes back to default; when maximized or
                    // with the grip hidden, this method leaves the cursor as it is.
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// A left double click anywhere in the header, including over the buttons, toggles between
        /// Normal and Maximized, but only while the maximize button is shown.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button == MouseButtons.Left)
            {
                //判断Y
                if (e.Y < _headerHeight)
                {
                    if (MaximizeBox)
                    {
                        WindowState = WindowState == FormWindowState.Normal ? FormWindowState.Maximized : FormWindowState.Normal;
                    }
                }
            }
        }

        /// <summary>
        /// Painting order matters: backgrounds and outlines first, then icon, buttons, grip, status
        /// text, badges and title, and the border last so it covers the outer pixel of everything
        /// else.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Skips painting before the window handle exists.
            if (!Created)
            {
                return;
            }
            // Width - 1 because DrawRectangle covers Width + 1 pixels, which keeps the header
            // outline inside the form.
            Rectangle headerRect = new Rectangle(0, 0, Width - 1, _headerHeight);
            Rectangle statusRect = new Rectangle(0, Height - _statusBarHeight, Width, _statusBarHeight);
            using (SolidBrush sb = new SolidBrush(_edgeColor))
            {
                //第一个双缓冲，清空上次绘制，应该用标题栏的颜色（侧面也是这样的）
                e.Graphics.FillRectangle(sb, headerRect);
                e.Graphics.FillRectangle(sb, new Rectangle(0, Height - _statusBarHeight, Width - 1, _statusBarHeight));
                if (_showSplitLine)
                {
                    using (Pen destDet = new Pen(_splitColor))
                    {
                        e.Graphics.DrawRectangle(destDet, statusRect);
                        e.Graphics.DrawRectangle(destDet, headerRect);
                    }
                }
                using (Pen p = new Pen(sb))
                {
                    //绘制窗体边界
                    e.Graphics.DrawRectangle(p, new Rectangle(0, 0, Width - 1, Height - 1));
                }
            }
            //绘制图标
            if (ShowIcon)
            {
                // The icon takes a square inset 5 pixels from the corner; h = 30 gives 20x20 at
                // (5, 5).
                e.Graphics.DrawIcon(Icon, new Rectangle(5, 5, _headerHeight - 10, _headerHeight - 10));
            }
            e.Graphics.SmoothingMode = SmoothingMode.Default;//禁用抗锯齿，以达到较好的效果
            using (Pen controlPen = new Pen(_controlButtonColor, 2))
            {
                //绘制关闭按钮的叉
                if (_controlBox)
                {
                    // The same 10x10 rectangle as the click and hover tests, so the clickable area
                    // matches the drawn cross.
                    e.Graphics.DrawClose(new Rectangle(Width - 10 - (HeaderHeight - 10) / 2, (HeaderHeight - 10) / 2, 10, 10), _mouseHover == 0 ? Color.Red : _controlButtonColor, 2);
                }
                if (_maximizeBox)
                {
                    //根据状态绘制框
                    controlPen.Color = _mouseHover == 1 ? _controlButtonHoverColor : _controlButtonColor;
                    Rectangle maximizerect = new Rectangle(Width - _headerHeight * 2, 0, _headerHeight, _headerHeight);
                    if (WindowState == FormWindowState.Normal)
                    {
                        // The middle third of the slot: with h = 30 this is a 10x10 square 10
                        // pixels in from the slot's left and top.
                        Rectangle imageRect = new Rectangle(maximizerect.X + maximizerect.Width / 3, maximizerect.Y + maximizerect.Height / 3, maximizerect.Width - 2 * maximizerect.Width / 3, maximizerect.Height - 2 * maximizerect.Height / 3);
                        e.Graphics.DrawRectangle(controlPen, imageRect);
                    }
                    else
                    {
                        // Maximized state draws two overlapping quarter-size squares; with h = 30
                        // the rear one is 7x7 at slot offset (14, 9).
                        e.Graphics.DrawRectangle(controlPen, new Rectangle(maximizerect.X + (maximizerect.Width / 2 - 1), maximizerect.Y + (maximizerect.Height / 4 + 2), maximizerect.Width / 4, maximizerect.Height / 4));
                        //画最大化
                        using (SolidBrush sb = new SolidBrush(_edgeColor))
                        {
                            // The front square at slot offset (9, 14), since 30 / 3.5 + 1
                            // truncates to 9, is filled with the edge color first to hide the rear
                            // square's lines behind it, then outlined with the same rectangle.
                            e.Graphics.FillRectangle(sb, new Rectangle((int)(maximizerect.X + maximizerect.Width / 3.5 + 1), maximizerect.Y + maximizerect.Height / 2 - 1, maximizerect.Width / 4, maximizerect.Height / 4));
                        }
                        e.Graphics.DrawRectangle(controlPen, new Rectangle((int)(maximizerect.X + maximizerect.Width / 3.5 + 1), maximizerect.Y + maximizerect.Height / 2 - 1, maximizerect.Width / 4, maximizerect.Height / 4));
                    }
                }
                if (_minimizeBox)
                {
                    //根据状态绘制最小化
                    controlPen.Color = _mouseHover == 2 ? _controlButtonHoverColor : _controlButtonColor;
                    // Widened only after the close and maximize glyphs are done, so just the
                    // minimize bar is thicker.
                    controlPen.Width = 3;
                    Rectangle minRect = new Rectangle(Width - _headerHeight * 3, 0, _headerHeight, _headerHeight);
                    Rectangle imageRect = new Rectangle(minRect.X + minRect.Width / 3, minRect.Y + minRect.Height / 3, minRect.Width - 2 * minRect.Width / 3, minRect.Height - 2 * minRect.Height / 3);
                    // A horizontal bar 3 pixels above the bottom of the middle third, extended 2
                    // pixels each way; with h = 30 it runs from slot x 8 to 22 at y 17.
                    e.Graphics.DrawLine(controlPen, imageRect.X - 2, imageRect.Y + imageRect.Height - 3, imageRect.X + imageRect.Width + 2, imageRect.Height + imageRect.Y - 3);
                }
            }
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;//开启抗锯齿,要不边沿不平滑
            //绘制调节尺寸的小东西(如果最大化了,就没必要显示调节尺寸的东西了)
            if (WindowState != FormWindowState.Maximized && _showSizeBar)
            {
                using (SolidBrush sb = new SolidBrush(TitleForeColor))
                {
                    // Six 3-pixel dots forming a stepped triangle: three along the bottom row, two
                    // more up the right column and one on the diagonal.
                    e.Graphics.FillEllipse(sb, new RectangleF(Width - 5, Height - 5, 3, 3));
                    e.Graphics.FillEllipse(sb, new RectangleF(Width - 10, Height - 5, 3, 3));
                    e.Graphics.FillEllipse(sb, new RectangleF(Width - 15, Height - 5, 3, 3));

                    e.Graphics.FillEllipse(sb, new RectangleF(Width - 5, Height - 10, 3, 3));
                    e.Graphics.FillEllipse(sb, new RectangleF(Width - 5, Height - 15, 3, 3));
                    e.Graphics.FillEllipse(sb, new RectangleF(Width - 10, Height - 10, 3, 3));
                }
            }

            using (SolidBrush sb = new SolidBrush(_statusForeColor))
            {
                using (StringFormat sf = new StringFormat() { LineAlignment = _vStatusTextAlign, Alignment = _hStatusTextAlign })
                {
                    // Starts at x = 1 and loses 17 pixels of width while the grip is shown, so
                    // right-aligned text stays clear of the dots.
                    e.Graphics.DrawString(_statusText, _statusTextFont, sb, new Rectangle(1, Height - _statusBarHeight, Width - (_showSizeBar ? 17 : 0), _statusBarHeight), sf);
                }
            }

            // Running offset for badges, measured from the left edge for Left alignment and from
            // the right edge for Right alignment; the extra 17 only clears the grip when badges
            // grow from the right.
            int textLeft = 5;
            if (_showSizeBar && _stateAlign == StateAligns.Right)
            {
                textLeft += _showSizeBar ? 17 : 0;
            }
            using (SolidBrush sb = new SolidBrush(_statusForeColor))
            using (StringFormat sf = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                for (int i = 0; i < _states.Count; i++)
                {
                    SDFormState item = _states[i];
                    if (item.ShowState && !string.IsNullOrEmpty(item.StateText))
                    {
                        // Each badge is the measured text plus 6 pixels of width, as tall as the
                        // text and centered vertically; in a 20-pixel bar with 12-pixel-high text
                        // it starts 4 pixels below the bar's top.
                        SizeF sizeF = e.Graphics.MeasureString(item.StateText, _statusTextFont);
                        Rectangle sRect;
                        if (_stateAlign == StateAligns.Right)
                        {
                            // Right alignment places the badge's right edge at Width - textLeft;
                            // with textLeft 5 and text 40 wide, x = Width - 51 and width 46, so
                            // the first listed badge is the rightmost.
                            sRect = new Rectangle(Width - (int)sizeF.Width - textLeft - 6, Height - _statusBarHeight + (int)((_statusBarHeight - sizeF.Height) / 2), (int)sizeF.Width + 6, (int)sizeF.Height);
                        }
                        else
                        {
                            sRect = new Rectangle(textLeft, Height - _statusBarHeight + (int)((_statusBarHeight - sizeF.Height) / 2), (int)sizeF.Width + 6, (int)sizeF.Height);
                        }

                        // Both fill and outline use StateRiadus as the corner radius.
                        e.Graphics.FillRoundRect(sRect, item.FillColor, _stateRiadus);
                        e.Graphics.DrawRoundRect(sRect, item.BorderColor, _stateRiadus, 1);
                        // The one brush is recolored per badge instead of creating a new brush
                        // each time.
                        sb.Color = item.ForeColor;
                        // Centers the text by subtracting half its measured size from the badge
                        // center, which leaves about 3 pixels on each side.
                        e.Graphics.DrawString(item.StateText, _statusTextFont, sb, new Point(sRect.X + sRect.Width / 2 - (int)(sizeF.Width / 2), sRect.Y + sRect.Height / 2 - (int)(sizeF.Height / 2)));

                        // Advances past the badge plus a 5-pixel gap; a 46-pixel badge moves
                        // textLeft from 5 to 56.
                        textLeft += 5 + sRect.Width;
                    }
                }
            }

            using (SolidBrush sb = new SolidBrush(_titleForeColor))
            {
                if (_textAlign == TextAligns.Left)
                {
                    // Left-aligned titles start at x = h after a shown icon, which ends at h - 5,
                    // or at x = 2 without one; with h = 30 and a 12-pixel font the text starts at
                    // y = 9.
                    e.Graphics.DrawString(Text, _titleFont, sb, new Point(ShowIcon ? _headerHeight : 2, _headerHeight / 2 - _titleFont.Height / 2));
                }
                else
                {
                    using (StringFormat sf = new StringFormat() { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center })
                    {
                        e.Graphics.DrawString(Text, _titleFont, sb, headerRect, sf);
                    }
                }
            }

            // Drawn last with BorderColor, overwriting the edge-color outline drawn earlier and
            // any content reaching the outer pixel.
            using (Pen sp = new Pen(_borderColor))
            {
                e.Graphics.DrawRectangle(sp, new Rectangle(0, 0, Width - 1, Height - 1));
            }
        }

        /// <summary>
        /// The base procedure runs first so m.Result already holds its default answer; this method
        /// only overrides it for points in the 5-pixel bands along the edges.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            //处理窗体的拖拽变化
            //消息为 WM_NCHITTEST(0x0084，132)
            //拖拽大小
            if (UseSizeChange)
            {
                if (m.Msg == 132 && WindowState != FormWindowState.Maximized && UseSizeChange)
                {
                    // The current cursor position is converted to client coordinates; with
                    // ClientSize 800x600, client point (798, 3) yields HTTOPRIGHT.
                    Point point = new Point((Control.MousePosition.X), (Control.MousePosition.Y));
                    point = this.PointToClient(point);//获取本窗体相对坐标
                    if (point.X <= 5)
                    {
                        //判断点击坐标
                        if (point.Y <= 5)
                        {
                            // Returning a hit-test code makes Windows run its own resize loop
                            // for that edge or corner.
                            m.Result = (IntPtr)HTTOPLEFT;
                        }
                        else if (point.Y >= ClientSize.Height - 5)
                        {
                            m.Result = (IntPtr)HTBOTTOMLEFT;
                        }
                        else
                        {
                            m.Result = (IntPtr)HTLEFT;
                        }
                    }
                    else if (point.X >= ClientSize.Width - 5)
                    {
                        //判断点击坐标
                        if (point.Y <= 5)
                        {
                            m.Result = (IntPtr)HTTOPRIGHT;
                        }
                        else if (point.Y >= ClientSize.Height - 5)
                        {
                            m.Result = (IntPtr)HTBOTTOMRIGHT;
                        }
                        else
                        {
                            m.Result = (IntPtr)HTRIGHT;
                        }
                    }
                    else
                    {
                        // Between the left and right bands only the top and bottom edges
                        // are reported. A point in the middle keeps whatever the base window
                        // procedure returned.
                        if (point.Y <= 5)
                        {
                            m.Result = (IntPtr)HTTOP;
                        }
                        else if (point.Y >= ClientSize.Height - 5)
                        {
                            m.Result = (IntPtr)HTBOTTOM;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 重载窗体创建参数
        /// </summary>
        protected override CreateParams CreateParams
        {
            // Adds WS_MINIMIZEBOX to the window style, which lets the borderless window be
            // minimized from the taskbar.
            get
            {
                CreateParams p = base.CreateParams;
                p.Style |= 0x00020000;
                return p;
            }
        }

        /// <summary>
        /// Standard Win32 hit-test codes returned from WndProc for the edges and corners.
        /// </summary>
        private const int HTLEFT = 10;

        private const int HTRIGHT = 11;

        private const int HTTOP = 12;

        private const int HTTOPLEFT = 13;

        private const int HTTOPRIGHT = 14;

        private const int HTBOTTOM = 15;

        private const int HTBOTTOMLEFT = 16;

        private const int HTBOTTOMRIGHT = 17;
    }

    /// <summary>
    /// One status bar badge: text, fill, outline and text colors plus visibility; every setter
    /// repaints the Parent form's status bar when a Parent is set, otherwise only stores the value.
    /// </summary>
    public class SDFormState
    {
        #region 变量

        /// <summary>
        /// False by default, so a new badge stays hidden until ShowState is set.
        /// </summary>
        private bool _showState;

        private string _stateText = "";

        private Color _fillColor = Color.FromArgb(77, 77, 77);

        private Color _borderColor = Color.FromArgb(55, 55, 55);

        private Color _foreColor = Color.White;

        #endregion 变量

        #region 方法

        public bool ShowState
        {
            get => _showState;
            set
            {
                _showState = value;
                // Parent stays null until the item is added to a form's list or that list is
                // assigned through States.
                if (Parent != null)
                {
                    Parent.Invalidate(new Rectangle(0, Parent.Height - Parent.StatusBarHeight, Parent.Width, Parent.StatusBarHeight));
                }
            }
        }

        /// <summary>
        /// Stored only; nothing in the form's drawing or input handling reads it.
        /// </summary>
        [Description("标签"), DisplayName("标签")]
        public string Tag
        {
            get;
            set;
        }

        public string StateText
        {
            get => _stateText;
            set
            {
                _stateText = value;
                if (Parent != null)
                {
                    Parent.Invalidate(new Rectangle(0, Parent.Height - Parent.StatusBarHeight, Parent.Width, Parent.StatusBarHeight));
                }
            }
        }

        public Color FillColor
        {
            get => _fillColor;
            set
            {
                _fillColor = value;
                if (Parent != null)
                {
                    Parent.Invalidate(new Rectangle(0, Parent.Height - Parent.StatusBarHeight, Parent.Width, Parent.StatusBarHeight));
                }
            }
        }

        public Color ForeColor
        {
            get => _foreColor;
            set
            {
                _foreColor = value;
                if (Parent != null)
                {
                    Parent.Invalidate(new Rectangle(0, Parent.Height - Parent.StatusBarHeight, Parent.Width, Parent.StatusBarHeight));
                }
            }
        }

        public Color BorderColor
        {
            get => _borderColor;
            set
            {
                _borderColor = value;
                if (Parent != null)
                {
                    Parent.Invalidate(new Rectangle(0, Parent.Height - Parent.StatusBarHeight, Parent.Width, Parent.StatusBarHeight));
                }
            }
        }

        /// <summary>
        /// Assigned by SDForm when the badge joins its list; the public setter lets any code point
        /// the badge at another form.
        /// </summary>
        public SDForm Parent
        {
            get; set;
        }

        /// <summary>
        /// Empty text yields the placeholder "StateItem"; null text does not equal "" and is
        /// returned as null.
        /// </summary>
        public override string ToString()
        {
            return _stateText == "" ? "StateItem" : _stateText;
        }

        #endregion 方法
    }
}
