/*
 * Turns a borderless Windows Forms window into one that paints all of its own frame. It draws a
 * header band with icon, custom image and title (optionally over a trapezoid title block), a
 * slanted control strip holding close, maximize and minimize glyphs in the top-right corner, and a
 * status bar with text and rounded badges taken from States. OnResize rebuilds the three button
 * hit boxes, and OnMouseMove (hover, tips, repaint), OnMouseClick (window actions) and OnPaint
 * (glyph placement) all read them. Padding keeps docked children clear of the header, status bar
 * and one-pixel side borders, and is reapplied whenever either bar's height or the form's size
 * changes. Pressing the header outside the control strip hands off to APIHelper.MoveControl.
 * Resizing comes from WndProc's answers on 5-pixel edge bands, or from the corner size grip when
 * ShowSizeBar is on.
 */
using PrineLin.ConfigClass;
using PrineLin.ControlDesigner;
using PrineLin.MessageTip;
using PrineLin.SkinForm;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PrineLin.DradeVio
{
    public class KMForm : Form
    {
        #region 枚举
        /// <summary>
        /// Only Left uses the point-positioned title drawing in OnPaint; any other value, Center
        /// included, centres the text across the whole header band.
        /// </summary>
        public enum TextAligns
        {
            Left = 1,
            Center = 2
        }
        #endregion
        public delegate void CloseButtonClickedEventHandler(KMForm sender);
        /// <summary>
        /// Raised by a left click on the close glyph while ControlBox is on; once anything
        /// subscribes, OnMouseClick no longer calls Close, so the handlers decide whether the form
        /// closes.
        /// </summary>
        public event CloseButtonClickedEventHandler eventCloseButtonClicked;

        #region 字段
        /// <summary>
        /// Badges painted right to left in the status bar. The constructor attaches repaint
        /// handlers to this list, and the States setter carries them over to any replacement list.
        /// </summary>
        private MiracleList<KMFormState> _states;

        private Color _borderColor = Color.FromArgb(33, 33, 33);
        private string _statusText = "";
        private int _headerHeight = 70;
        private int _statusBarHeight = 20;
        private bool _controlBox = true;
        private bool _minimizeBox = true;
        private bool _maximizeBox = true;
        /// <summary>
        /// Width and height of the trapezoid title block and of the gradient rectangles in OnPaint;
        /// their setters don't invalidate, so a change shows at the next repaint.
        /// </summary>
        private int _titleBlockWidth = 300;
        private int _titleBlockHeight = 30;
        private bool _showSizeBar;
        /// <summary>
        /// Which control glyph is under the mouse: -1 none, 0 close, 1 maximize, 2 minimize.
        /// OnMouseMove compares against it so it repaints and shows a tip only when the value
        /// changes, and OnPaint reads it to pick hover colours.
        /// </summary>
        private int _mouseHover = -1;
        private Font _titleFont = new Font("宋体", 9);
        private Font _statusTextFont = new Font("宋体", 9);
        private Color _splitColor = Color.FromArgb(77, 77, 77);
        private bool _showSplitLine = true;
        private bool _showBlockTitleTextBorder = false;
        private bool _showTitleBlock;
        private bool _showTitleBlockBorder;
        private Color _controlButtonColor = Color.White;
        private Color _statusForeColor = Color.White;
        private Color _titleForeColor = Color.White;
        private StringAlignment _verticalTextAlign = StringAlignment.Center;
        private Color _controlButtonHoverColor = Color.Orange;
        private Color _edgeColor = Color.SteelBlue;
        private TextAligns _textAlign = TextAligns.Left;
        private CustomImageProperty _customImageProperty = new CustomImageProperty();
        private Image _customImage;
        /// <summary>
        /// Corner radius for both the fill and the outline of every status badge; the setter
        /// doesn't repaint.
        /// </summary>
        private int _stateRiadus = 3;
        #endregion

        #region 绘制的图形
        /// <summary>
        /// Hit boxes for close, maximize and minimize: 25 pixels square, 3 pixels from the top.
        /// They are assigned only in OnResize, so they stay empty rectangles until it first runs.
        /// </summary>
        Rectangle rect_CloseBase;
        Rectangle rect_MaxBase;
        Rectangle rect_MinBase;
        /// <summary>
        /// Standard WM_NCHITTEST results that WndProc returns for the edge bands, so the system
        /// runs its own border resize there.
        /// </summary>
        const int HTLEFT = 10;
        const int HTRIGHT = 11;
        const int HTTOP = 12;
        const int HTTOPLEFT = 13;
        const int HTTOPRIGHT = 14;
        const int HTBOTTOM = 15;
        const int HTBOTTOMLEFT = 16;
        const int HTBOTTOMRIGHT = 17;
        #endregion
        #region 属性

        /// <summary>
        /// 是否使用边框大小调整功能
        /// </summary>
        public bool UseSizeChange
        {
            // When false, WndProc leaves every hit-test result exactly as the base form produced
            // it.
            get; set;
        } = true;

        [Description("状态集合")]
        [Category("SyvozaProperties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MiracleList<KMFormState> States
        {
            // Replacing the list hands the add, remove and clear handlers attached in the
            // constructor on to the new list, whose badges are adopted.
            get => _states;
            set
            {
                _states.HandEventsTo(value);
                _states = value;
                foreach (KMFormState s in _states)
                    s.Parent = this;
                Invalidate(new Rectangle(0, Height - _statusBarHeight, Width, _statusBarHeight));
            }
        }

        /// <summary>
        /// Reads and writes go straight to the current States list, so index rules and any add
        /// events are that list's.
        /// </summary>
        public KMFormState this[int index]
        {
            get => _states[index];
            set => _states[index] = value;
        }

        [Category("SyvozaProperties")]
        [Editor(typeof(JalbetorClassUITypeEditor), typeof(UITypeEditor))]
        [Description("自定义标题图片设置")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CustomImageProperty CustomImageProperty
        {
            // Offset and Size of this object form the rectangle CustomImage is drawn into;
            // replacing it doesn't repaint.
            get => _customImageProperty;
            set => _customImageProperty = value;
        }

        [Category("SyvozaProperties")]
        [Description("自定义标题图片")]
        public Image CustomImage
        {
            get => _customImage;
            set
            {
                // Null turns the custom image off, because OnPaint draws it only when set; the
                // whole form is repainted.
                _customImage = value;
                Invalidate();
            }
        }

        [Description("标题对其方式")]
        [Category("SyvozaProperties")]
        public TextAligns TextAlign
        {
            get => _textAlign;
            set
            {
                _textAlign = value;
                Invalidate(new Rectangle(0, 0, Width, _headerHeight));
            }
        }
        [Description("标题纵向对其方式")]
        [Category("SyvozaProperties")]
        public StringAlignment VerticalTextAlign
        {
            get => _verticalTextAlign;
            set
            {
                _verticalTextAlign = value;
                Invalidate(new Rectangle(0, 0, Width, _headerHeight));
            }
        }

        [Description("是否显示标题块")]
        [Category("SyvozaProperties")]
        public bool ShowTitleBlock
        {
            get => _showTitleBlock;
            set
            {
                _showTitleBlock = value;
                Invalidate(new Rectangle(0, 0, Width, _headerHeight));
            }
        }

        [Description("状态模块的圆角")]
        [Category("SyvozaProperties")]
        public int StateRiadus
        {
            get => _stateRiadus;
            set => _stateRiadus = value;
        }
        [Description("是否显示标题块")]
        [Category("SyvozaProperties")]
        public bool ShowTitleBlockBorder
        {
            get => _showTitleBlockBorder;
            set
            {
                _showTitleBlockBorder = value;
                Invalidate(new Rectangle(0, 0, Width, _headerHeight));
            }
        }

        [Description("在显示标题块儿的时候，是否显示文字描边")]
        [Category("SyvozaProperties")]
        public bool ShowBlockTitleTextBorder
        {
            get => _showBlockTitleTextBorder;
            set
            {
                _showBlockTitleTextBorder = value;
                Invalidate(new Rectangle(0, 0, Width, _headerHeight));
            }
        }

        [Description("标题块宽度")]
        [Category("SyvozaProperties")]
        public int TitleBlockWidth
        {
            get => _titleBlockWidth;
            set => _titleBlockWidth = value;
        }
        [Description("标题块高度")]
        [Category("SyvozaProperties")]
        public int TitleBlockHeight
        {
            get => _titleBlockHeight;
            set => _titleBlockHeight = value;
        }

        [Category("SyvozaProperties")]
        [Description("是否显示控制按钮提示")]
        public bool ShowControlButtonTip
        {
            // When true, each time the mouse enters a control glyph a MsgTip is shown once, not on
            // every move inside it.
            get; set;
        } = false;

        [Category("SyvozaProperties")]
        [Description("标题字体")]
        public Font TitleFont
        {
            get => _titleFont;
            set
            {
                _titleFont = value;
                Invalidate(new Rectangle(0, 0, Width, _headerHeight));
            }
        }

        [Category("SyvozaProperties")]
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
        [Category("SyvozaProperties")]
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
        [Category("SyvozaProperties")]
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
        [Category("SyvozaProperties")]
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
        [Category("SyvozaProperties")]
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
        [Category("SyvozaProperties")]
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
        [Category("SyvozaProperties")]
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
        [Category("SyvozaProperties")]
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

        [Category("SyvozaProperties")]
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

        [Category("SyvozaProperties")]
        [Description("标题栏高度")]
        public int HeaderHeight
        {
            get => _headerHeight;
            set
            {
                _headerHeight = value;
                // Top padding is the header plus one for the border line, the sides get one each,
                // and the bottom gets the status bar height. Defaults 70 and 20 give Padding(1,
                // 71, 1, 20).
                this.Padding = new Padding(1, _headerHeight + 1, 1, _statusBarHeight);
                Invalidate();
            }
        }
        [Category("SyvozaProperties")]
        public override string Text
        {
            get => base.Text;
            set
            {
                base.Text = value;
                // Only the header band shows the text, so only it is repainted.
                Invalidate(new Rectangle(0, 0, Width, _headerHeight));
            }
        }
        [Category("SyvozaProperties")]
        [Description("是否显示尺寸改变按钮")]
        public bool ShowSizeBar
        {
            get => _showSizeBar;
            set
            {
                _showSizeBar = value;
                // Repaints just the bottom-right square, one status bar height on each side, where
                // the grip dots sit.
                Invalidate(new Rectangle(Width - _statusBarHeight, Height - _statusBarHeight, _statusBarHeight, _statusBarHeight));
            }
        }
        [Category("SyvozaProperties")]
        [Description("是否显示关闭按钮")]
        public bool ControlBox
        {
            get => _controlBox;
            set
            {
                _controlBox = value;
                // Repaints the button strip, as the hover code does.
                Invalidate(new Rectangle(Width - 91, 1, 90, 35));
            }
        }
        [Category("SyvozaProperties")]
        [Description("是否显示最大化按钮")]
        public bool MaximizeBox
        {
            get => _maximizeBox;
            set
            {
                _maximizeBox = value;
                Invalidate(new Rectangle(Width - 91, 1, 90, 35));
            }
        }
        [Category("SyvozaProperties")]
        [Description("是否显示最小化按钮")]
        public bool MinimizeBox
        {
            get => _minimizeBox;
            set
            {
                _minimizeBox = value;
                Invalidate(new Rectangle(Width - 91, 1, 90, 35));
            }
        }
        [Category("SyvozaProperties")]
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
        [Category("SyvozaProperties")]
        [Description("状态栏高度")]
        public int StatusBarHeight
        {
            get => _statusBarHeight;
            set
            {
                _statusBarHeight = value;
                // Same padding formula as HeaderHeight, so the two setters and OnResize stay in
                // step.
                this.Padding = new Padding(1, _headerHeight + 1, 1, _statusBarHeight);
                Invalidate();
            }
        }
        #endregion

        public KMForm()
        {
            // The list and its handlers are set up first, so any badge added afterwards is adopted
            // and repaints the status strip.
            _states = new MiracleList<KMFormState>();
            _states.eventItemAdd += (s) =>
            {
                // The new badge takes this form as its Parent before the strip is repainted.
                s.Parent = this;
                Invalidate(new Rectangle(0, Height - _statusBarHeight, Width, _statusBarHeight));
            };
            _states.eventItemRemove += () =>
            {
                // Adding, removing or clearing badges repaints only the status strip.
                Invalidate(new Rectangle(0, Height - _statusBarHeight, Width, _statusBarHeight));
            };
            _states.eventItemsClear += () =>
            {
                Invalidate(new Rectangle(0, Height - _statusBarHeight, Width, _statusBarHeight));
            };
            MinimumSize = new Size(100, 100);
            ForeColor = Color.Black;

            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.None;
            // UserPaint lets OnPaint draw everything. ResizeRedraw repaints the whole form on each
            // resize, which the chrome needs because it is anchored to the right and bottom edges.
            // Double buffering avoids flicker from the many layers.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            // Same padding rule as the HeaderHeight and StatusBarHeight setters, applied once for
            // the default heights.
            Padding = new Padding(1, _headerHeight + 1, 1, _statusBarHeight);
        }
        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                cp.Style |= 0x00020000; //WS_MAXIMIZEBOX

                return cp;
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after base loading, when the window handle exists.
            APIHelper.SetShadowWithForm(Handle);
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Buttons sit 5 pixels apart from the right edge leftward. With Width 800: close
            // (770,3), maximize (740,3), minimize (710,3), each 25 square; the 90-wide repaint
            // strip from Width - 91 covers all three.
            rect_CloseBase = new Rectangle(Width - 25 - 5, 3, 25, 25);
            rect_MaxBase = new Rectangle(Width - 25 - 25 - 10, 3, 25, 25);
            rect_MinBase = new Rectangle(Width - 25 - 25 - 25 - 15, 3, 25, 25);
            // Reapplied on every resize so the padding always matches the current bar heights.
            Padding = new Padding(1, _headerHeight + 1, 1, _statusBarHeight);
            // Hover is cleared without its own repaint because ResizeRedraw already repaints the
            // whole form.
            if (_mouseHover != -1)
            {
                _mouseHover = -1;
            }
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left)
            {
                // Temporary regions built from the shared hit boxes; they are disposed once the
                // click is handled.
                Region CloseRegion = new Region(rect_CloseBase);
                Region MaxRegion = new Region(rect_MaxBase);
                Region MinRegion = new Region(rect_MinBase);
                if (CloseRegion.IsVisible(e.X, e.Y) && _controlBox)
                {
                    // A disabled button falls through to the next test and then to nothing, so
                    // clicks on grey glyphs are ignored.
                    if (eventCloseButtonClicked == null)
                    {
                        Close();
                    }
                    else
                    {
                        eventCloseButtonClicked(this);
                    }
                }
                else if (MaxRegion.IsVisible(e.X, e.Y) && _maximizeBox)
                {
                    // Maximize toggles between Maximized and Normal; any other state also goes to
                    // Maximized.
                    WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
                }
                else if (MinRegion.IsVisible(e.X, e.Y) && _minimizeBox)
                {
                    WindowState = FormWindowState.Minimized;
                }
                CloseRegion.Dispose();
                MaxRegion.Dispose();
                MinRegion.Dispose();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _mouseHover = -1;
            // Clears hover and repaints the button strip, so no glyph stays highlighted after the
            // mouse leaves the form.
            Invalidate(new Rectangle(Width - 91, 1, 90, 35));
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Bottom-right triangle with 15-pixel legs; a point is inside when x + y ≥ Width +
            // Height - 15. For an 800×600 form that is 1385, so (795,598) is inside and (786,586)
            // is not.
            GraphicsPath ResizeArea = new GraphicsPath();
            ResizeArea.AddLines(new PointF[] { new PointF(Width - 15, Height), new PointF(Width, Height), new PointF(Width, Height - 15) });
            using Region ResizeRegion = new Region(ResizeArea);
            ResizeArea.Dispose();
            Region Close = new Region(rect_CloseBase);
            Region Max = new Region(rect_MaxBase);
            Region Min = new Region(rect_MinBase);
            // Close is tested first, then maximize, then minimize. The hover index and repaint
            // change even for disabled buttons, though OnPaint keeps those grey.
            if (Close.IsVisible(e.X, e.Y))
            {
                if (_mouseHover != 0)
                {
                    _mouseHover = 0;
                    Invalidate(new Rectangle(Width - 91, 1, 90, 35));
                    if (ShowControlButtonTip)
                    {
                        MsgTip.Show("退出软件", TipStyle.Orange, -1);
                    }
                }
            }
            else if (Max.IsVisible(e.X, e.Y))
            {
                if (_mouseHover != 1)
                {
                    _mouseHover = 1;
                    Invalidate(new Rectangle(Width - 91, 1, 90, 35));
                    if (ShowControlButtonTip)
                    {
                        // The tip text follows the current window state, so it reads as maximize
                        // when Normal and restore otherwise.
                        MsgTip.Show(WindowState == FormWindowState.Normal ? "最大化" : "恢复尺寸", null, -1);
                    }
                }
            }
            else if (Min.IsVisible(e.X, e.Y))
            {
                if (_mouseHover != 2)
                {
                    _mouseHover = 2;
                    Invalidate(new Rectangle(Width - 91, 1, 90, 35));
                    if (ShowControlButtonTip)
                    {
                        MsgTip.Show("最小化", null, -1);
                    }
                }
            }
            else
            {
                if (_mouseHover != -1)
                {
                    _mouseHover = -1;
                    Invalidate(new Rectangle(Width - 91, 1, 90, 35));
                }
            }

            // A left-button drag inside the header band hands the window handle to
            // APIHelper.MoveControl, except over the control strip, so pressing on the buttons
            // doesn't start a drag.
            if (e.Button == MouseButtons.Left && e.Y < _headerHeight)
            {
                GraphicsPath ControlPath = CreateControlPath();
                Region r = new Region(ControlPath);
                if (!r.IsVisible(e.X, e.Y))
                {
                    APIHelper.MoveControl(Handle);
                }
                r.Dispose();
                ControlPath.Dispose();
            }
            Close.Dispose();
            Max.Dispose();
            Min.Dispose();


            //尺寸改变的部分
            if (WindowState != FormWindowState.Maximized && _showSizeBar)
            {
                // The cheap 15-pixel box test runs first; inside it, only the triangle shows the
                // diagonal cursor, and the rest of the box resets to Default.
                if (e.X > Width - 15 && e.Y > Height - 15)
                {
                    if (ResizeRegion != null && ResizeRegion.IsVisible(e.X, e.Y))
                    {
                        if (Cursor != Cursors.SizeNWSE)
                        {
                            Cursor = Cursors.SizeNWSE;
                        }
                        // Capture is released so the system can take the mouse for its size loop.
                        if (e.Button == MouseButtons.Left && e.Button == MouseButtons.Left)
                        {
                            APIHelper.ReleaseCapture();
                            // Sends WM_SYSCOMMAND with APIHelper's bottom-right constant to the
                            // form's own handle, after capture was released above.
                            APIHelper.SendMessage(Handle, APIHelper.WM_SYSCOMMAND, APIHelper.WMSZ_BOTTOMRIGHT, 0);
                        }
                    }
                    else
                    {
                        if (Cursor != Cursors.Default)
                        {
                            Cursor = Cursors.Default;
                        }
                    }
                }
                else
                {
                    if (Cursor != Cursors.Default)
                    {
                        Cursor = Cursors.Default;
                    }
                }
            }
        }


        /// <summary>
        /// Quadrilateral from (Width-110,0) down to (Width-95,30), along to (Width,30) and up to
        /// the top-right corner, giving the strip its slanted left edge. Callers own and dispose
        /// the returned path.
        /// </summary>
        private GraphicsPath CreateControlPath()
        {
            GraphicsPath ControlPath = new GraphicsPath();
            ControlPath.AddLines(new Point[] { new Point(Width - 110, 0), new Point(Width - 95, 30), new Point(Width, 30), new Point(Width, 0) });
            ControlPath.CloseAllFigures();
            return ControlPath;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // Any left double click in the header toggles, including one over the control strip;
            // the Normal check means any other state goes back to Normal.
            if (e.Button == MouseButtons.Left && e.Y < _headerHeight && MaximizeBox)
            {
                WindowState = WindowState == FormWindowState.Normal ? FormWindowState.Maximized : FormWindowState.Normal;
            }
        }

        private GraphicsPath CreateTitlePath()
        {
            // Centred horizontally; the bottom edge is inset by X on both sides. With block 300×30
            // on an 800-wide form: X = 20, corners (250,0), (270,30), (530,30), (550,0).
            Rectangle RectangleTitle = new Rectangle(Width / 2 - _titleBlockWidth / 2, 0, _titleBlockWidth, _titleBlockHeight);
            GraphicsPath TitlePath = new GraphicsPath();
            int X = _titleBlockHeight - _titleBlockHeight / 3; //让梯形刚好是正梯形。
            TitlePath.AddPolygon(new Point[]{
                   new Point(RectangleTitle.X, RectangleTitle.Y),new Point(RectangleTitle.X+X, RectangleTitle.Y + RectangleTitle.Height),
                    new Point(RectangleTitle.X+RectangleTitle.Width - X,RectangleTitle.Y+RectangleTitle.Height),
                    new Point(RectangleTitle.X + RectangleTitle.Width,RectangleTitle.Y)
                });
            return TitlePath;
        }

        protected override void WndProc(ref Message m)
        {
            // The base handler runs first, so any result set below overwrites its answer.
            base.WndProc(ref m);
            if (this.UseSizeChange)
            {
                // 0x84 is WM_NCHITTEST; edges are reported only in the Normal state, so a
                // maximized or minimized window keeps the base result.
                if (m.Msg == 0x84 && WindowState == FormWindowState.Normal && this.UseSizeChange)
                {
                    // The point comes from the current cursor position converted to client
                    // coordinates, not from the message parameters.
                    Point vPoint = new Point(MousePosition.X, MousePosition.Y);
                    vPoint = PointToClient(vPoint);
                    // Corners are tested inside the left and right bands first. With client height
                    // 600, (3,598) gives HTBOTTOMLEFT and (3,300) gives HTLEFT. Interior points
                    // keep the base result.
                    if (vPoint.X <= 5)
                    {
                        if (vPoint.Y <= 5)
                            m.Result = (IntPtr)HTTOPLEFT;
                        else if (vPoint.Y >= ClientSize.Height - 5)
                            m.Result = (IntPtr)HTBOTTOMLEFT;
                        else m.Result = (IntPtr)HTLEFT;
                    }
                    else if (vPoint.X >= ClientSize.Width - 5)
                    {
                        if (vPoint.Y <= 5)
                            m.Result = (IntPtr)HTTOPRIGHT;
                        else if (vPoint.Y >= ClientSize.Height - 5)
                            m.Result = (IntPtr)HTBOTTOMRIGHT;
                        else m.Result = (IntPtr)HTRIGHT;
                    }
                    else if (vPoint.Y <= 5)
                        m.Result = (IntPtr)HTTOP;
                    else if (vPoint.Y >= ClientSize.Height - 5)
                        m.Result = (IntPtr)HTBOTTOM;
                }
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Nothing is painted before the handle exists.
            if (!Created)
                return;

            // Head covers the header band and Control the status bar; both are reused below for
            // the split lines and the title layout.
            Rectangle Head = new Rectangle(0, 0, Width - 1, _headerHeight);
            Rectangle Control = new Rectangle(0, Height - _statusBarHeight, Width, _statusBarHeight);
            using (SolidBrush sb = new SolidBrush(_edgeColor))
            {
                //背景
                e.Graphics.FillRectangle(sb, Head);
                e.Graphics.FillRectangle(sb, new Rectangle(0, Height - _statusBarHeight, Width - 1, _statusBarHeight));
                if (_showSplitLine)
                {
                    using (Pen p = new Pen(_splitColor))
                    {
                        e.Graphics.DrawRectangle(p, Control);
                        e.Graphics.DrawRectangle(p, Head);//分割线
                    }
                }
                using (Pen edgePen = new Pen(sb))
                {
                    e.Graphics.DrawRectangle(edgePen, new Rectangle(0, 0, Width - 1, Height - 1));//边框
                }
            }
            //图标
            if (ShowIcon)
            {
                // Square icon inset 5 pixels, so with header 70 it is 60×60 and ends at x = 65,
                // before the left-aligned title, which starts at x = HeaderHeight.
                e.Graphics.DrawIcon(Icon, new Rectangle(5, 5, _headerHeight - 10, _headerHeight - 10));
            }

            //绘制自定义图片
            if (this._customImage != null)
            {
                // Drawn after the backgrounds and icon, so it can cover them but lies under the
                // title, badges and control strip.
                e.Graphics.DrawImage(this._customImage, new Rectangle(_customImageProperty.Offset, _customImageProperty.Size));
            }

            // Antialiasing applies to the grip dots, title block, text, badges and strip; it is
            // reset before the control glyphs are drawn.
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;//抗锯齿
            //尺寸改变的部分
            if (WindowState != FormWindowState.Maximized && _showSizeBar)
            {
                //三个点儿
                using (SolidBrush sb = new SolidBrush(TitleForeColor))
                {
                    // Six 3-pixel dots on 5-pixel steps form a staircase triangle inside the grip
                    // area that OnMouseMove tests.
                    e.Graphics.FillEllipse(sb, new RectangleF(Width - 6, Height - 6, 3, 3));
                    e.Graphics.FillEllipse(sb, new RectangleF(Width - 11, Height - 6, 3, 3));
                    e.Graphics.FillEllipse(sb, new RectangleF(Width - 16, Height - 6, 3, 3));
                    e.Graphics.FillEllipse(sb, new RectangleF(Width - 6, Height - 11, 3, 3));
                    e.Graphics.FillEllipse(sb, new RectangleF(Width - 6, Height - 16, 3, 3));
                    e.Graphics.FillEllipse(sb, new RectangleF(Width - 11, Height - 11, 3, 3));
                }
            }
            using (SolidBrush sb = new SolidBrush(_statusForeColor))
            {
                using (StringFormat sf = new StringFormat() { LineAlignment = StringAlignment.Far })
                {
                    // Bottom-aligned in the status bar and 17 pixels short of the right edge;
                    // badges drawn later paint over it where they overlap.
                    e.Graphics.DrawString(_statusText, _statusTextFont, sb, new Rectangle(1, Height - _statusBarHeight, Width - 17, _statusBarHeight), sf);
                }
            }
            if (_showTitleBlock)
            {
                using (Pen p = new Pen(ControlPaint.Dark(EdgeColor, 0.1f)))
                {
                    // A vertical gradient from a lighter edge colour at the top to the edge colour
                    // at the bottom, one pixel taller than the block.
                    using (LinearGradientBrush b = new LinearGradientBrush(new Rectangle(Width / 2 - _titleBlockWidth / 2, 0, _titleBlockWidth, _titleBlockHeight + 1), ControlPaint.Light(EdgeColor), EdgeColor, 90))
                    {
                        using (GraphicsPath RectangleTitlePath = CreateTitlePath())
                        {
                            e.Graphics.FillPath(b, RectangleTitlePath);
                            if (_showTitleBlockBorder)
                            {
                                e.Graphics.DrawPath(p, RectangleTitlePath);
                            }
                        }
                    }
                }
            }
            #region 标题文本
            using (SolidBrush sb = new SolidBrush(_titleForeColor))
            {
                // Left alignment places the text by point: x is HeaderHeight when the icon shows,
                // else 2; y depends on the vertical choice.
                if (_textAlign == TextAligns.Left)
                {
                    switch (_verticalTextAlign)
                    {
                        case StringAlignment.Near:
                            e.Graphics.DrawString(Text, _titleFont, sb, new Point(ShowIcon ? _headerHeight : 2, 2));
                            break;
                        case StringAlignment.Center:
                            // With header 70 and a 12-pixel font, y = 35 - 6 = 29.
                            e.Graphics.DrawString(Text, _titleFont, sb, new Point(ShowIcon ? _headerHeight : 2, _headerHeight / 2 - _titleFont.Height / 2));
                            break;
                        case StringAlignment.Far:
                            e.Graphics.DrawString(Text, _titleFont, sb, new Point(ShowIcon ? _headerHeight : 2, _headerHeight - _titleFont.Height - 2));
                            break;
                    }
                }
                else
                {
                    // Centred text is laid out in the header band inset by one pixel at the top,
                    // using VerticalTextAlign as the line alignment.
                    using (StringFormat sf = new StringFormat() { LineAlignment = _verticalTextAlign, Alignment = StringAlignment.Center })
                    {
                        if (!_showBlockTitleTextBorder)
                        {
                            // The white-to-silver gradient spans the title block rectangle even
                            // when no block is shown.
                            using (LinearGradientBrush b = new LinearGradientBrush(new Rectangle(Width / 2 - _titleBlockWidth / 2, 0, _titleBlockWidth, _titleBlockHeight + 1), Color.White, Color.Silver, 90))
                            {
                                b.SetSigmaBellShape(0.5f);
                                b.SetBlendTriangularShape(0.5f);
                                e.Graphics.DrawString(Text, _titleFont, b,
                                                      new Rectangle(Head.X, Head.Y + 1, Head.Width, Head.Height - 1), sf);
                            }
                        }
                        else
                        {
                            // Outlined text in the title colour, with a darker version of it for
                            // the outline.
                            e.Graphics.DrawTextBorder(Text, _titleFont, sb.Color, ControlPaint.Dark(sb.Color),
                                                      new Rectangle(Head.X, Head.Y + 1, Head.Width, Head.Height - 1), sf);
                        }
                    }

                }
            }
            #endregion
            #region 状态块
            // Badges are laid out from the right edge leftward; X is the used width. Example:
            // status bar 20 with ShowSizeBar gives X = 25, and a 40×12 label gets rect (Width-71,
            // Height-16, 46, 12).
            int X = 5;
            if (_showSizeBar)
            {
                X += _statusBarHeight;
            }
            using (SolidBrush sb = new SolidBrush(_statusForeColor))
            {
                using (StringFormat sf = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    for (int i = 0; i < _states.Count; i++)
                    {
                        var s = _states[i];
                        // Hidden badges and badges with null or empty text take no space.
                        if (!s.ShowState)
                        {
                            continue;
                        }
                        if (string.IsNullOrEmpty(s.StateText))
                        {
                            continue;
                        }
                        var sz = e.Graphics.MeasureString(s.StateText, _statusTextFont);
                        Rectangle rect = new Rectangle(Width - (int)sz.Width - X - 6, Height - _statusBarHeight + (int)(_statusBarHeight - sz.Height) / 2, (int)sz.Width + 6, (int)sz.Height);
                        e.Graphics.FillRoundRect(rect, s.FillColor, _stateRiadus);
                        e.Graphics.DrawRoundRect(rect, s.BorderColor, _stateRiadus);
                        e.Graphics.DrawString(s.StateText, _statusTextFont, sb, new Point(rect.X + rect.Width / 2 - (int)(sz.Width / 2), rect.Y + rect.Height / 2 - (int)(sz.Height / 2)));
                        // Adds the badge width plus a 5-pixel gap; in the example X becomes 76 for
                        // the next badge.
                        X += 5 + rect.Width;
                    }
                }
            }
            #endregion
            // Painted after the title and badges, so the strip covers anything reaching the
            // corner: a dark fill, a light 2-pixel outline, then a 1-pixel dark outline over it.
            using (GraphicsPath cp = CreateControlPath())
            {
                using (SolidBrush sb = new SolidBrush(ControlPaint.Dark(_edgeColor, 0.2f)))
                    e.Graphics.FillPath(sb, cp);
                using (Pen p = new Pen(ControlPaint.Light(_edgeColor, 0.2f), 2))
                    e.Graphics.DrawPath(p, cp);
                using (Pen p = new Pen(ControlPaint.Dark(_edgeColor)))
                    e.Graphics.DrawPath(p, cp);

            }

            #region 控制按钮
            // Default smoothing keeps the thin glyph lines crisp.
            e.Graphics.SmoothingMode = SmoothingMode.Default;
            // Each glyph box is the middle third of its hit box, minus one pixel: close
            // (770,3,25,25) gives (778,11,8,8).
            Rectangle CloseRect = new Rectangle(rect_CloseBase.X + rect_CloseBase.Width / 3, rect_CloseBase.Y + rect_CloseBase.Height / 3, rect_CloseBase.Width - 2 * rect_CloseBase.Width / 3 - 1, rect_CloseBase.Height - 2 * rect_CloseBase.Height / 3 - 1),
                         MaxRect = new Rectangle(rect_MaxBase.X + rect_MaxBase.Width / 3, rect_MaxBase.Y + rect_MaxBase.Height / 3, rect_MaxBase.Width - 2 * rect_MaxBase.Width / 3 - 1, rect_MaxBase.Height - 2 * rect_MaxBase.Height / 3 - 1),
                         MinRect = new Rectangle(rect_MinBase.X + rect_MinBase.Width / 3, rect_MinBase.Y + rect_MinBase.Height / 3, rect_MinBase.Width - 2 * rect_MinBase.Width / 3 - 1, rect_MinBase.Height - 2 * rect_MinBase.Height / 3 - 1);
            using (Pen p = new Pen(_controlButtonColor, 2))
            {
                if (_controlBox)
                {
                    e.Graphics.SmoothingMode = SmoothingMode.None;
                    // Close turns red on hover, whatever ControlButtonHoverColor is, and is grey
                    // when disabled.
                    e.Graphics.DrawClose(CloseRect, _mouseHover == 0 ? Color.Red : _controlButtonColor, 2);
                }
                else
                {
                    e.Graphics.SmoothingMode = SmoothingMode.None;
                    e.Graphics.DrawClose(CloseRect, Color.Gray, 2);
                }
                if (_maximizeBox)
                {
                    p.Color = _mouseHover == 1 ? _controlButtonHoverColor : _controlButtonColor;
                    if (WindowState == FormWindowState.Normal)
                    {
                        // Normal state shows a single square, widened to 9×9.
                        MaxRect.Width += 1;
                        MaxRect.Height += 1;
                        e.Graphics.DrawRectangle(p, MaxRect);
                    }
                    else if (WindowState == FormWindowState.Maximized)
                    {
                        // Maximized shows two overlapping 6×6 squares: back at (751,11), front at
                        // (748,14) for a hit box at (740,3). The fill blanks the back square's
                        // lines under the front one, using the strip colour.
                        e.Graphics.DrawRectangle(p, new Rectangle(rect_MaxBase.X + rect_MaxBase.Width / 2 - 1, rect_MaxBase.Y + rect_MaxBase.Height / 4 + 2, rect_MaxBase.Width / 4, rect_MaxBase.Height / 4));
                        using (SolidBrush sb = new SolidBrush(ControlPaint.Dark(_edgeColor, 0.2f)))
                        {
                            e.Graphics.FillRectangle(sb, new Rectangle((int)(rect_MaxBase.X + rect_MaxBase.Width / 3.5 + 1), rect_MaxBase.Y + rect_MaxBase.Height / 2 - 1, rect_MaxBase.Width / 4, rect_MaxBase.Height / 4));
                        }
                        e.Graphics.DrawRectangle(p, new Rectangle((int)(rect_MaxBase.X + rect_MaxBase.Width / 3.5 + 1), rect_MaxBase.Y + rect_MaxBase.Height / 2 - 1, rect_MaxBase.Width / 4, rect_MaxBase.Height / 4));
                    }
                    // Pen colour is reset so the minimize glyph starts from the normal colour.
                    p.Color = _controlButtonColor;
                }
                else
                {
                    p.Color = Color.Gray;
                    if (WindowState == FormWindowState.Normal)
                    {
                        MaxRect.Width += 1;
                        MaxRect.Height += 1;
                        e.Graphics.DrawRectangle(p, MaxRect);
                    }
                    else if (WindowState == FormWindowState.Maximized)
                    {
                        e.Graphics.DrawRectangle(p, new Rectangle(rect_MaxBase.X + rect_MaxBase.Width / 2 - 1, rect_MaxBase.Y + rect_MaxBase.Height / 4 + 2, rect_MaxBase.Width / 4, rect_MaxBase.Height / 4));
                        using (SolidBrush sb = new SolidBrush(ControlPaint.Dark(_edgeColor, 0.2f)))
                        {
                            e.Graphics.FillRectangle(sb, new Rectangle((int)(rect_MaxBase.X + rect_MaxBase.Width / 3.5 + 1), rect_MaxBase.Y + rect_MaxBase.Height / 2 - 1, rect_MaxBase.Width / 4, rect_MaxBase.Height / 4));
                        }
                        e.Graphics.DrawRectangle(p, new Rectangle((int)(rect_MaxBase.X + rect_MaxBase.Width / 3.5 + 1), rect_MaxBase.Y + rect_MaxBase.Height / 2 - 1, rect_MaxBase.Width / 4, rect_MaxBase.Height / 4));
                    }
                    p.Color = _controlButtonColor;
                }
                if (_minimizeBox)
                {
                    p.Color = _mouseHover == 2 ? _controlButtonHoverColor : _controlButtonColor;
                    // A 3-pixel bar widened 2 pixels on each side and drawn 3 above the glyph
                    // bottom: for (718,11,8,8) it runs from (716,16) to (728,16).
                    p.Width = 3;
                    e.Graphics.DrawLine(p, MinRect.X - 2, MinRect.Y + MinRect.Height - 3, MinRect.X + MinRect.Width + 2, MinRect.Height + MinRect.Y - 3);
                }
                else
                {
                    p.Color = Color.Gray;
                    p.Width = 3;
                    e.Graphics.DrawLine(p, MinRect.X - 2, MinRect.Y + MinRect.Height - 3, MinRect.X + MinRect.Width + 2, MinRect.Height + MinRect.Y - 3);
                }
            }
            #endregion

            using (Pen p = new Pen(_borderColor))
            {
                // Drawn last so the one-pixel border sits above every earlier layer, the
                // edge-coloured outline included.
                e.Graphics.DrawRectangle(p, new Rectangle(0, 0, Width - 1, Height - 1));//边框
            }
        }
    }
}
