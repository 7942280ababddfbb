/*
 * Implements a WinForms container that docks to one edge of its parent and paints a 7-pixel split
 * bar on its inner edge, with a 60-pixel trapezoid button centered in the bar. InitControlRect
 * derives the bar rectangle, the button rectangle and a matching Padding from Dock and the current
 * size. It runs on Dock changes, on load and on every resize, and OnPaint, the mouse handlers and
 * BtnPath all read those rectangles. The mouse handlers track hover and press in two small integer
 * states, and clicking the button flips State, which shrinks the control to the bar or restores
 * the size that OnResize remembered. Pressing the bar elsewhere while open hands the drag to
 * Windows through WM_SYSCOMMAND, so the user can resize the control from that edge.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using PrineLin.ConfigClass;
using PrineLin.ListView;

namespace PrineLin.ContainerControls
{
    /// <summary>
    /// Edge-docked container that can be collapsed/expanded and resized by dragging its split bar.
    /// </summary>
    [Designer(typeof(PrineLin.ControlDesigner.LayoutPanelDesigner))]
    [DesignerCategory("JalbetorPanel")]
    public class EdgeLayout : UserControl
    {
        #region > EdgeLayout.Consts

        /// <summary>
        /// Win32 system-command message; the four values below are sent as its wParam.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x112;
        /// <summary>
        /// Each value is SC_SIZE (0xF000) plus a WMSZ edge code (left 1, right 2, top 3, bottom 6),
        /// so WM_SYSCOMMAND carrying it starts the system sizing drag from that edge.
        /// </summary>
        public const int WMSZ_LEFT = 61441;
        public const int WMSZ_RIGHT = 61442;
        public const int WMSZ_TOP = 61443;
        public const int WMSZ_BOTTOM = 61446;

        /// <summary>
        /// Parent captured in OnLoad; OnResize clamps against its size only after that, and a later
        /// change of parent is not picked up.
        /// </summary>
        private Control _ctrl = null;
        /// <summary>
        /// Backing field of State; OnResize reads it to decide whether the current size should be
        /// remembered.
        /// </summary>
        private Status _state = Status.Open;
        /// <summary>
        /// The split bar strip in client coordinates, rebuilt by InitControlRect; OnPaint clips to
        /// it and the hit tests use it.
        /// </summary>
        private Rectangle _controlRect = new Rectangle();
        /// <summary>
        /// The toggle button inside the bar: 60 by 7 pixels for Top/Bottom docking, 7 by 60 for
        /// Left/Right.
        /// </summary>
        private Rectangle _buttonRect = new Rectangle();

        #endregion

        #region > EdgeLayout.Functions

        /// <summary>
        /// Releases the mouse capture WinForms takes on mouse down; OnMouseDown calls it before
        /// handing the drag to Windows.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// OnMouseDown uses it to send the sizing system command to this control's own handle.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        #endregion

        #region > EdgeLayout.Props

        /// <summary>
        /// The bar is filled with the split color, or the hover color while it is pressed for a
        /// drag; the button uses its own color, or the hover color while the pointer is over it.
        /// </summary>
        private Color _splitColor = Color.DimGray;
        private Color _hoverColor = Color.Orange;
        private Color _flodButtonColor = Color.Black;
        private Color _arrowColor = Color.Silver;
        /// <summary>
        /// _useGradient overlays gradients on the bar and button; _useGradientFlat picks the
        /// gradient direction and, for the bar, starts it from BackColor.
        /// </summary>
        private bool _useGradient = true;
        private bool _useGradientFlat = true;
        /// <summary>
        /// Added to the parent's size to get the largest allowed size in OnResize; with a parent
        /// 800 wide and an offset of (-100, 0), the width is capped at 700.
        /// </summary>
        public Size MaxSizeOffset { get; set; } = new Size(0, 0);
        /// <summary>
        /// When false, pressing the bar no longer starts a resize drag, but the button still
        /// toggles.
        /// </summary>
        public bool UseSplitSizeChange { get; set; } = true;

        #endregion

        public EdgeLayout()
        {
            // UserPaint with AllPaintingInWmPaint and double buffering makes OnPaint do all
            // drawing in one buffered pass; ResizeRedraw repaints the whole control on resize,
            // which is needed because the bar moves with the size.
            this.SetStyle(ControlStyles.ContainerControl | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            // Selectable lets the control take focus.
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        #region > EdgeLayout.Props.Color

        // > Properties:Brush

        /// <summary>Rendering style of container header.</summary>
        public bool UseGradientFlat
        {
            get { return _useGradientFlat; }
            // Each appearance setter stores the value and invalidates, so the next paint uses it.
            set
            {
                _useGradientFlat = value;
                this.Invalidate();
            }
        }
        /// <summary>Rendering style of container header.</summary>
        public bool UseGradient
        {
            get { return _useGradient; }
            set
            {
                _useGradient = value;
                this.Invalidate();
            }
        }



        // > Properties:Color

        /// <summary>Arrow icon color.</summary>
        public Color ArrowColor
        {
            get { return _arrowColor; }
            set
            {
                _arrowColor = value;
                this.Invalidate();
            }
        }

        /// <summary>Expanding/Collapsing button foreground color.</summary>
        public Color FlodButtonColor
        {
            get { return _flodButtonColor; }
            set
            {
                _flodButtonColor = value;
                this.Invalidate();
            }
        }

        /// <summary> Expanding/Collapsing button foreground color (Mouse Enter). </summary>
        public Color HoverColor
        {
            get { return _hoverColor; }
            set
            {
                _hoverColor = value;
                this.Invalidate();
            }
        }

        #endregion



        #region > EdgeLayout.Props.Status

        /// <summary>Width of the split bar that holds the toggle button.</summary>
        [Browsable(false)]
        public int ButtonSize => 7;

        /// <summary>Get or set the open/close state.</summary>
        public Status State
        {
            get { return _state; }
            set
            {
                // The state is stored before resizing, so the OnResize that this assignment
                // triggers already sees Close and does not overwrite the remembered size with 7.
                _state = value;
                // Close shrinks the control to the 7-pixel bar thickness, and Open restores the
                // size OnResize last remembered; with Fill or None docking only the state changes.
                switch (Dock)
                {
                    case DockStyle.Top:
                        this.Height = (value == Status.Close ? 7 : this.RecallHeight);
                        break;
                    case DockStyle.Bottom:
                        this.Height = (value == Status.Close ? 7 : this.RecallHeight);
                        break;
                    case DockStyle.Left:
                        this.Width = (value == Status.Close ? 7 : this.RecallWidth);
                        break;
                    case DockStyle.Right:
                        this.Width = (value == Status.Close ? 7 : this.RecallWidth);
                        break;
                }
            }
        }

        /// <summary>
        /// Last width seen by OnResize while open, docked Left or Right and wider than 7; State
        /// restores it when reopening. It stays 0 until such a resize happens.
        /// </summary>
        [Browsable(false)]
        /// <summary>Recall the width of the container.</summary>
        public int RecallWidth { get; set; } = 0;
        /// <summary>
        /// Height counterpart of RecallWidth, recorded for Top/Bottom docking.
        /// </summary>
        [Browsable(false)]
        /// <summary>Recall the height of the container.</summary>
        public int RecallHeight { get; set; } = 0;

        #endregion



        /// <summary>The color of the border between expanding/collapsing container.</summary>
        public Color SplitColor
        {
            get { return _splitColor; }
            set
            {
                _splitColor = value;
                this.Invalidate();
            }
        }

        /// <summary>Docking style of the component.</summary>
        public override DockStyle Dock
        {
            get { return base.Dock; }
            set
            {
                // The rectangles and Padding depend on which edge holds the bar, so they are
                // rebuilt right after the dock changes.
                base.Dock = value;
                this.InitControlRect();
            }
        }

        #region > EdgeLayout.MouseStatus

        /// <summary>
        /// Hover state: -1 when the pointer is outside the bar, 0 when it is over the bar but not
        /// the button, 1 when it is over the button.
        /// </summary>
        private int _mouseMoveKey = -1;
        private int MouseMoveKey
        {
            get { return _mouseMoveKey; }
            set
            {
                _mouseMoveKey = value;
                // The hand cursor shows only over the button; any other value, including 0 on the
                // bar, shows the default cursor.
                if (value == 1)
                {
                    this.Cursor = Cursors.Hand;
                }
                else
                {
                    this.Cursor = Cursors.Default;
                }
                // Repaints so the hover colors follow the pointer.
                this.Invalidate();
            }
        }

        /// <summary>
        /// Press state: -1 for none, 0 for a press on the bar while open (bar turns the hover color
        /// and the drag is armed), 1 for a press on the button (arrow color inverts and the click
        /// toggle is armed).
        /// </summary>
        private int _mouseDownKey = -1;
        private int MouseDownKey
        {
            get { return _mouseDownKey; }
            set
            {
                _mouseDownKey = value;
                this.Invalidate();
            }
        }

        /// <summary>Container expanding/collapsing button position .</summary>
        private Rectangle ButtonRect
        {
            get { return _buttonRect; }
            set
            {
                _buttonRect = value;
                // Invalidates only the new button area; the ControlRect setter invalidates
                // nothing.
                this.Invalidate(value);
            }
        }

        /// <summary>Container position.</summary>
        private Rectangle ControlRect
        {
            get { return _controlRect; }
            set
            {
                _controlRect = value;
            }
        }

        #endregion

        #region > EdgeLayout.Overrides

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Nothing is drawn before the window handle exists.
            if (!this.Created)
            {
                return;
            }

            Graphics G = e.Graphics;

            // Fill and None give the bar no edge, so only a hint text is drawn and painting stops
            // there.
            if (this.Dock == DockStyle.Fill || this.Dock == DockStyle.None)
            {
                using (StringFormat strFormat = new StringFormat())
                {
                    strFormat.Alignment = StringAlignment.Center;
                    strFormat.LineAlignment = StringAlignment.Center;
                    using (SolidBrush strBrush = new SolidBrush(this.ForeColor))
                    {
                        G.DrawString("If u want to use this control,u must change its 'Dock' properties.", this.Font, strBrush, this.ClientRectangle, strFormat);
                        return;
                    }
                }
            }

            // All following drawing is clipped to the bar strip, so the rest of the client area
            // keeps the base background.
            G.SetClip(this.ControlRect);

            // The bar takes the hover color while it is pressed for a drag (MouseDownKey 0).
            using (SolidBrush brush = new SolidBrush(this.MouseDownKey == 0 ? this._hoverColor : this._splitColor))
            {
                G.FillRectangle(brush, this.ControlRect);
                using (Pen customPen = new Pen(brush))
                {
                    G.DrawRectangle(customPen, this.ControlRect);
                }
            }

            ///渐变
            if (this._useGradient)
            {
                // The gradient runs from a start color to ControlPaint.Light of the bar color at
                // 50%. Flat mode starts from BackColor and runs along the bar (90 degrees for
                // Left/Right, 180 for Top/Bottom); otherwise it starts from the bar color and runs
                // across the 7-pixel thickness. The triangular blend at 0.5 puts the light color
                // in the middle and the start color at both ends.
                using (LinearGradientBrush backBrush = new LinearGradientBrush(this.ControlRect, this._useGradientFlat ? this.BackColor : this.MouseDownKey == 0 ? this._hoverColor : this._splitColor, ControlPaint.Light(this.MouseDownKey == 0 ? this._hoverColor : this._splitColor, 0.5f),
                                    (this._useGradientFlat ? 
                                       (this.Dock == DockStyle.Left || this.Dock == DockStyle.Right ? 90 : 180) :
                                       (this.Dock == DockStyle.Left || this.Dock == DockStyle.Right ? 180 : 90)
                                    )))
                {
                    backBrush.SetBlendTriangularShape(0.5f);
                    G.FillRectangle(backBrush, this.ControlRect);
                }
            }

            // The button path is filled and outlined with the hover color while the pointer is
            // over it, and with the button color otherwise.
            using (SolidBrush brush = new SolidBrush(this.MouseMoveKey == 1 ? this._hoverColor : this._flodButtonColor))
            {
                using (GraphicsPath btnPath = this.BtnPath(this.ButtonRect))
                {
                    G.FillPath(brush, btnPath);
                    using (Pen customPen = new Pen(brush))
                    {
                        G.DrawPath(customPen, btnPath);
                    }
                }
            }
            if (this._useGradient)
            {
                // Uses the same direction rule as the bar gradient, blending from the button color
                // to a 30% darker shade; the sigma bell shape centered at 0.5 gathers the darker
                // shade around the middle.
                using (LinearGradientBrush brush = new LinearGradientBrush(this.ButtonRect, this.MouseMoveKey == 1 ? this._hoverColor : this._flodButtonColor, ControlPaint.Dark(this.MouseMoveKey == 1 ? this._hoverColor : this._flodButtonColor, 0.3f),
                         (this._useGradientFlat ?
                            (this.Dock == DockStyle.Left || this.Dock == DockStyle.Right ? 90 : 180) :
                            (this.Dock == DockStyle.Left || this.Dock == DockStyle.Right ? 180 : 90) // Default
                         )))
                {
                    brush.SetSigmaBellShape(0.5f, 0.5f);
                    using (GraphicsPath btnPath = this.BtnPath(this.ButtonRect))
                    {
                        G.FillPath(brush, btnPath);
                    }
                }
            }

            // The half-pixel offset is set only for the arrow image, after all shapes are drawn.
            G.PixelOffsetMode = PixelOffsetMode.Half;
            this.DrawArrowIcon(G);

        }

        private void DrawArrowIcon(Graphics G)
        {
            // The arrow bitmap is tinted, rotated for edge and state, drawn, and disposed at the
            // end of this method.
            Bitmap img = ScrollIcons.scrollbar_arrow_standard;
            // While the button is pressed, the arrow takes the RGB inverse of the hover color; for
            // example, orange (255, 165, 0) becomes (0, 90, 255).
            img.SetColor((this.MouseDownKey == 1 ? Color.FromArgb(255 - this._hoverColor.R, 255 - this._hoverColor.G, 255 - this._hoverColor.B) : this._arrowColor));
            // The rotation depends on both edge and state, so the arrow flips whenever State
            // toggles; Rotate180FlipX amounts to a plain vertical flip.
            switch (this.Dock)
            {
                case DockStyle.Top:
                    if (this._state == Status.Open)
                    {
                        img.RotateFlip(RotateFlipType.Rotate180FlipX);
                    }
                    // The image sits at the bar's midpoint, shifted back a few pixels, and 1 pixel
                    // in from the bar's edge.
                    G.DrawImage(img, (this.ControlRect.X + (this.ControlRect.Width / 2) - 4), (this.ControlRect.Y + 1));
                    break;
                case DockStyle.Bottom:
                    if (this._state == Status.Close)
                    {
                        img.RotateFlip(RotateFlipType.Rotate180FlipX);
                    }
                    G.DrawImage(img, (this.ControlRect.X + (this.ControlRect.Width / 2) - 3), (this.ControlRect.Y + 1));
                    break;
                case DockStyle.Left:
                    if (this._state == Status.Close)
                    {
                        img.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    }
                    else
                    {
                        img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    }
                    G.DrawImage(img, (this.ControlRect.X + 1), (this.ControlRect.Y + (this.ControlRect.Height / 2) - 4));
                    break;
                case DockStyle.Right:
                    if (this._state == Status.Open)
                    {
                        img.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    }
                    else
                    {
                        img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    }
                    G.DrawImage(img, (this.ControlRect.X + 1), (this.ControlRect.Y + (this.ControlRect.Height / 2) - 4));
                    break;
            }
            img.Dispose();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The rectangles are rebuilt once the control is loaded, and the parent is captured
            // here for size clamping.
            this.InitControlRect();
            this._ctrl = this.Parent;
        }

        protected override void OnResize(EventArgs e)
        {
            // The rectangles are rebuilt first, so painting and hit tests follow the new size.
            this.InitControlRect();

            if (this._state == Status.Open)
            {
                // Here | binds tighter than &&, so the test reads Height > 7 and docked Top or
                // Bottom. Sizes of 7 or less are never remembered, so closing cannot overwrite the
                // open size.
                if ((this.Height > 7 && this.Dock == DockStyle.Top | this.Dock == DockStyle.Bottom))
                {
                    this.RecallHeight = this.Height;
                }
                if ((this.Width > 7 && this.Dock == DockStyle.Left | this.Dock == DockStyle.Right))
                {
                    this.RecallWidth = this.Width;
                }
            }

            // Assigning Width or Height raises Resize again, so this method re-enters with the
            // capped size and, while open, records that size as the one to remember.
            if (this._ctrl != null)
            {
                if (this.Width > this._ctrl.Width + this.MaxSizeOffset.Width)
                {
                    this.Width = this._ctrl.Width + this.MaxSizeOffset.Width;
                }
                if (this.Height > this._ctrl.Height + this.MaxSizeOffset.Height)
                {
                    this.Height = this._ctrl.Height + this.MaxSizeOffset.Height;
                }
            }
            // The base handler runs last, after the rectangles and any clamp.
            base.OnResize(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Strict comparisons make the bar's outermost pixels count as outside. The outer test
            // decides between bar and outside, and the inner test between button and the rest of
            // the bar.
            if ((e.X > this.ControlRect.X & e.X < (this.ControlRect.X + this.ControlRect.Width)) && (e.Y > this.ControlRect.Y & e.Y < (this.ControlRect.Y + this.ControlRect.Height)))
            {
                // 按钮位置判断
                if ((e.X > this.ButtonRect.X && e.X < (this.ButtonRect.X + this.ButtonRect.Width)) && (e.Y > this.ButtonRect.Y && e.Y < (this.ButtonRect.Y + this.ButtonRect.Height)))
                {
                    // 按钮
                    if (this.MouseMoveKey != 1)
                    {
                        // The state is assigned only on change, since each assignment resets the
                        // cursor and invalidates.
                        this.MouseMoveKey = 1;
                    }
                    return;
                }
                else
                {
                    // 不是按钮
                    if (this.MouseMoveKey != 0)
                    {
                        this.MouseMoveKey = 0;
                    }
                    return;
                }
            }
            // 外部
            if (this.MouseMoveKey != -1)
            {
                this.MouseMoveKey = -1;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A press on the bar outside the button counts only while open; when closed,
            // MouseDownKey keeps its previous value.
            if ((e.X > this.ControlRect.X && e.X < (this.ControlRect.X + this.ControlRect.Width)) && (e.Y > this.ControlRect.Y & e.Y < (this.ControlRect.Y + this.ControlRect.Height)))
            {
                if ((e.X > this.ButtonRect.X && e.X < (this.ButtonRect.X + this.ButtonRect.Width)) && (e.Y > this.ButtonRect.Y && e.Y < (this.ButtonRect.Y + this.ButtonRect.Height)))
                {
                    // 按钮
                    if (this.MouseDownKey != 1)
                    {
                        this.MouseDownKey = 1;
                    }
                }
                else
                {
                    if (this.MouseDownKey != 0 && this._state == Status.Open)
                    {
                        this.MouseDownKey = 0;
                    }
                }
            }
            else
            {
                if (this.MouseDownKey != -1)
                {
                    this.MouseDownKey = -1;
                }
            }

            // Drag container size

            if (e.Button == MouseButtons.Left && this._mouseDownKey == 0 && this.UseSplitSizeChange && this._state == Status.Open) //鼠标左键在控件上按下按下
            {
                // The drag needs the left button, a press on the bar but not the button, resizing
                // enabled, and the open state. Capture is released so the system sizing loop can
                // track the mouse.
                ReleaseCapture();
                if (this.Dock == DockStyle.Left || this.Dock == DockStyle.Right)
                {
                    this.Cursor = Cursors.VSplit;
                }
                else if (this.Dock == DockStyle.Top || this.Dock == DockStyle.Bottom)
                {
                    this.Cursor = Cursors.HSplit;
                }

                // Each dock asks Windows to size from the edge that holds the bar: Right drags the
                // left edge, Bottom the top, Top the bottom, Left the right.
                if (this.Dock == DockStyle.Right)
                {
                    SendMessage(this.Handle, EdgeLayout.WM_SYSCOMMAND, WMSZ_LEFT, 0);
                }
                else if (this.Dock == DockStyle.Bottom)
                {
                    SendMessage(this.Handle, EdgeLayout.WM_SYSCOMMAND, WMSZ_TOP, 0);
                }
                else if (this.Dock == DockStyle.Top)
                {
                    SendMessage(this.Handle, EdgeLayout.WM_SYSCOMMAND, WMSZ_BOTTOM, 0);
                }
                else if (this.Dock == DockStyle.Left)
                {
                    SendMessage(this.Handle, EdgeLayout.WM_SYSCOMMAND, WMSZ_RIGHT, 0);
                }
                // SendMessage returns only after the message is handled; the press state and
                // cursor are then reset, so the bar does not keep the pressed color.
                this.MouseDownKey = -1;
                this.Cursor = Cursors.Default;
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // The control toggles only when the pointer is over the button and the press started
            // on it. WinForms raises MouseClick before MouseUp, so MouseDownKey is still 1 here.
            if (this.MouseMoveKey == 1 && this.MouseDownKey == 1)
            {
                if (e.Button == MouseButtons.Left)
                {
                    this.State = (this._state == Status.Close ? Status.Open : Status.Close);
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Any release ends the press state, wherever the press began.
            this.MouseDownKey = -1;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Clears the hover state and restores the default cursor when the pointer leaves.
            this.MouseMoveKey = -1;
        }

        # endregion



        /// <summary> Get the rendering path of the button </summary>
        private GraphicsPath BtnPath(Rectangle btnRect)
        {
            // The caller owns and disposes the returned path. Each case builds a trapezoid whose
            // slanted sides cut in 7 pixels, equal to the bar thickness, and which side is wide
            // flips with State. Fill and None leave the path empty.
            GraphicsPath _graphics = new GraphicsPath();
            switch (this.Dock)
            {
                case DockStyle.Top:
                    // For a Top dock 400 wide and closed to 7 high, ButtonRect is (170, 0, 60, 7),
                    // giving (170,0), (230,0), (223,7), (177,7), wide at the top.
                    if (_state == Status.Close)
                    {
                        _graphics.AddLines(new PointF[]{
                            new PointF(btnRect.X, btnRect.Y),
                            new PointF(btnRect.X + btnRect.Width, btnRect.Y),
                            new PointF(btnRect.X + btnRect.Width - 7, btnRect.Y + btnRect.Height),
                            new PointF(btnRect.X + 7, btnRect.Y + btnRect.Height)});
                    }
                    else
                    {
                        // For a Top dock open at 400 by 200, ButtonRect is (170, 193, 60, 7),
                        // giving (177,193), (223,193), (230,200), (170,200), wide at the bottom.
                        _graphics.AddLines(new PointF[]{
                            new PointF(btnRect.X + 7, btnRect.Y),
                            new PointF(btnRect.X + btnRect.Width - 7, btnRect.Y),
                            new PointF(btnRect.X + btnRect.Width, btnRect.Y + btnRect.Height),
                            new PointF(btnRect.X, btnRect.Y + btnRect.Height)});
                    }
                    break;
                case DockStyle.Bottom:
                    if (_state == Status.Close)
                    {
                        _graphics.AddLines(new PointF[]{
                            new PointF(btnRect.X + 7, btnRect.Y),
                            new PointF(btnRect.X + btnRect.Width - 7, btnRect.Y),
                            new PointF(btnRect.X + btnRect.Width, btnRect.Y + btnRect.Height),
                            new PointF(btnRect.X, btnRect.Y + btnRect.Height)});
                    }
                    else
                    {
                        _graphics.AddLines(new PointF[]{
                            new PointF(btnRect.X, btnRect.Y),
                            new PointF(btnRect.X + btnRect.Width, btnRect.Y),
                            new PointF(btnRect.X + btnRect.Width - 7, btnRect.Y + btnRect.Height),
                            new PointF(btnRect.X + 7, btnRect.Y + btnRect.Height)});
                    }
                    break;
                case DockStyle.Left:
                    if (_state == Status.Close)
                    {
                        _graphics.AddLines(new PointF[]{
                            new PointF(btnRect.X, btnRect.Y),
                            new PointF(btnRect.X + btnRect.Width, btnRect.Y + 7),
                            new PointF(btnRect.X + btnRect.Width, btnRect.Y + btnRect.Height - 7),
                            new PointF(btnRect.X, btnRect.Y + btnRect.Height)});
                    }
                    else
                    {
                        _graphics.AddLines(new PointF[]{
                            new PointF(btnRect.X, btnRect.Y + 7),
                            new PointF(btnRect.X + btnRect.Width, btnRect.Y),
                            new PointF(btnRect.X + btnRect.Width, btnRect.Y + btnRect.Height),
                            new PointF(btnRect.X, btnRect.Y + btnRect.Height - 7)});
                    }
                    break;
                case DockStyle.Right:
                    if (_state == Status.Close)
                    {
                        _graphics.AddLines(new PointF[]{
                            new PointF(btnRect.X, btnRect.Y + 7),
                            new PointF(btnRect.X + btnRect.Width,  btnRect.Y),
                            new PointF(btnRect.X + btnRect.Width, btnRect.Y + btnRect.Height),
                            new PointF(btnRect.X, btnRect.Y + btnRect.Height - 7)});
                    }
                    else
                    {
                        _graphics.AddLines(new PointF[]{
                            new PointF( btnRect.X, btnRect.Y),
                            new PointF( btnRect.X + btnRect.Width, btnRect.Y + 7),
                            new PointF( btnRect.X + btnRect.Width, btnRect.Y + btnRect.Height - 7),
                            new PointF( btnRect.X, btnRect.Y + btnRect.Height)});
                    }
                    break;
            }

            // Joins the last point back to the first.
            _graphics.CloseFigure();
            return _graphics;
        }

        /// <summary>Initialization of collapsed/expanded status and container location.</summary>
        private void InitControlRect()
        {
            // The bar is 7 pixels thick on the edge facing the parent's interior, and Padding
            // reserves the same 7 pixels so docked children stay off it. The button is 60 long,
            // centered by subtracting 30 from the midpoint.
            switch (this.Dock)
            {
                case DockStyle.Top:
                    this.ControlRect = new Rectangle(0, (this.Height - 7), this.Width, 7);
                    // For widths under 60, the button's X goes negative and part of it falls
                    // outside the control.
                    this.ButtonRect = new Rectangle(((this.Width / 2) - 30), (this.Height - 7), 60, 7);
                    this.Padding = new Padding(0, 0, 0, 7);
                    break;

                case DockStyle.Bottom:
                    this.ControlRect = new Rectangle(0, 0, this.Width, 7);
                    this.ButtonRect = new Rectangle(((this.Width / 2) - 30), 0, 60, 7);
                    this.Padding = new Padding(0, 7, 0, 0);
                    break;

                case DockStyle.Left:
                    // For a Left dock at 200 by 400, the bar is (193, 0, 7, 400) and the button is
                    // (193, 170, 7, 60).
                    this.ControlRect = new Rectangle((this.Width - 7), 0, 7, this.Height);
                    this.ButtonRect = new Rectangle((this.Width - 7), ((this.Height / 2) - 30), 7, 60);
                    this.Padding = new Padding(0, 0, 7, 0);
                    break;

                case DockStyle.Right:
                    this.ControlRect = new Rectangle(0, 0, 7, this.Height);
                    this.ButtonRect = new Rectangle(0, ((this.Height / 2) - 30), 7, 60);
                    this.Padding = new Padding(7, 0, 0, 0);
                    break;

                // Without an edge, no rectangles are set and only the padding is cleared.
                case DockStyle.None:
                    this.Padding = new Padding(0, 0, 0, 0);
                    break;

                case DockStyle.Fill:
                    this.Padding = new Padding(0, 0, 0, 0);
                    break;
            }
        }

        /// <summary>Open/Close status.</summary>
        public enum Status
        {
            /// <summary>
            /// Close makes State shrink the control to the bar thickness, while Open restores the
            /// remembered size.
            /// </summary>
            Open = 0,
            Close = 1
        }
    }
}
