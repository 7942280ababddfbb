/*
 * A custom-drawn button that raises eventTrigger repeatedly while held. Mouse-down starts a Timer
 * at Interval milliseconds, each tick fires the event with the current time, and mouse-up stops
 * it. Mouse enter, leave, down and up set a state through a property that repaints. DrawControl
 * derives its fill colours from that state. Drawing builds a rounded path from Radius and fills it
 * with a vertical gradient shaped by Style. It may add an inner gradient border, then outlines the
 * path and draws either the icon or centred text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using PrineLin.ConfigClass;

namespace PrineLin.GeneralControls
{
    /// <summary>
    /// 触发式按钮
    /// </summary>
    [ToolboxBitmap(typeof(Button))]
    [DefaultEvent("eventTrigger")]
    public class JalbetorTriggerButton:JalbetorControlBase
    {
        #region ==========Private==========
        /// <summary>
        /// Base colour from which every state colour is derived with ControlPaint.
        /// </summary>
        private Color _bKColor = Color.FromArgb(64, 66, 59);
        private string _text = "TriggerBtn";
        private Color _textColor = Color.White;
        private MouseStates _mouseState = MouseStates.None;
        private Color _borderColor = Color.Black;
        private enum MouseStates
        {
            Down,
            Up,
            Hover,
            None
        }
        private Styles _style = Styles.None;
        /// <summary>
        /// Milliseconds between repeats; copied into the timer by InitControl.
        /// </summary>
        private int _interval = 100;
        private Icon _icon;
        private int _radius;
        private bool _useGradientBorder;
        /// <summary>
        /// Created in InitControl, which the constructor calls, and released in Dispose.
        /// </summary>
        private Timer _timer;
        #endregion

        #region ==========Public==========
        /// <summary>
        /// 构造函数
        /// </summary>
        public JalbetorTriggerButton():base()
        {
            InitControl();

            BackColor = Color.Transparent;
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~JalbetorTriggerButton()
        {
            _timer.Dispose();
            base.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            // The timer is released only on explicit disposal, not from the finalizer path.
            if (disposing)
                _timer.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// 是否使用渐变边框
        /// </summary>
        public bool UseGradientBorder
        {
            get { return _useGradientBorder; }
            set { _useGradientBorder = value; Invalidate(); }
        }

        /// <summary>
        /// 内部填充样式
        /// </summary>
        public Styles Style { get { return _style; } set { _style = value; Invalidate(); } }

        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color BorderColor { get { return _borderColor; } set { _borderColor = value; Invalidate(); } }

        /// <summary>
        /// 切角
        /// </summary>
        public int Radius { get { return _radius; } set { _radius = value >= 0 ? value : 0; Invalidate(); } }

        /// <summary>
        /// 上浮延时，可以制造不规则按下，增加趣味性
        /// </summary>
        public int Interval 
        { 
            get { return _interval; }
            set 
            {
                // Values below one, which the timer refuses, are ignored and the previous interval
                // stays in effect.
                if (value > 0)
                {
                    _interval = value;
                    // Covers a set made before InitControl has created the timer; the stored value
                    // is copied in there.
                    if (_timer != null)
                    {
                        _timer.Interval = value;
                    }
                }
            }
        }

        /// <summary>
        /// 文本颜色
        /// </summary>
        public override Color ForeColor{ get { return _textColor; } set { _textColor = value; Invalidate(); } }

        /// <summary>
        /// 文本颜色
        /// </summary>
        public Color TextColor { get { return _textColor; } set { _textColor = value; Invalidate(); } }

        /// <summary>
        /// 按钮文本
        /// </summary>
        public string ButtonText { get { return _text; } set { _text = value; Invalidate(); } }

        /// <summary>
        /// 图片
        /// </summary>
        public Icon Icon { get { return _icon; } set { _icon = value; Invalidate(); } }

        /// <summary>
        /// 背景色
        /// </summary>
        public Color BKColor { get { return _bKColor; } set { _bKColor = value; Invalidate(); } }

        /// <summary>
        /// 事件
        /// </summary>
        public event TriggerEventHander eventTrigger;
        /// <summary>
        /// Receives the button and the moment the tick fired.
        /// </summary>
        public delegate void TriggerEventHander(object sender,DateTime time);
        #endregion

        #region ==========Private==========
        /// <summary>
        /// Each state change forces a repaint, so the fill always matches the mouse.
        /// </summary>
        private MouseStates MouseState { get { return _mouseState; } set { _mouseState = value; Invalidate(); } }
        #endregion

        #region ==========Protected Override==========
        protected override void InitControl()
        {
            Size = new Size(50, 50);

            // UserPaint with double buffering lets DrawControl do all drawing, and ResizeRedraw
            // repaints fully on resize.
            SetStyle(ControlStyles.UserPaint | 
                ControlStyles.ResizeRedraw | 
                ControlStyles.OptimizedDoubleBuffer,true);
            _timer = new Timer();
            _timer.Tick += new EventHandler(_timer_Tick);
            _timer.Interval = _interval;
        }

        #region ==========Events Handle==========
        /// <summary>
        /// Runs once per tick between mouse-down and mouse-up; the first event comes only after one
        /// Interval. Holding for 350 ms at Interval 100 yields about three events.
        /// </summary>
        void _timer_Tick(object sender, EventArgs e)
        {
            // With no subscribers the ticks do nothing.
            if (eventTrigger != null)
                eventTrigger(this,DateTime.Now);
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            MouseState = MouseStates.Hover;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            MouseState = MouseStates.None;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            MouseState = MouseStates.Down;
            _timer.Start();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            MouseState = MouseStates.Up;
            // Release stops the repeats; the Up state is painted the same as Hover.
            _timer.Stop();
            base.OnMouseUp(e);
        }
        #endregion

        #region ==========Paint Control==========
        /// <summary>
        /// 绘图程序
        /// </summary>
        /// <param name="G"></param>
        protected override void DrawControl(Graphics G)
        {
            // If control haven't been created , stop drawing process
            if (Created == false)
            {
                // Nothing is drawn until the window handle exists.
                return;
            }

            G.SmoothingMode = SmoothingMode.HighQuality;

            // Calculate correct values for paint area.
            var rec = new Rectangle(0, 0, Width-1, Height-1);

            // Paint ractangle area,draw it.
            using (var path = rec.GetRoundRect(_radius))
            {
                // Top-to-bottom gradient from the state colour to either the base colour (None) or
                // a darker state colour. Example: None while pressed runs from Dark(base, 0.1) to
                // base.
                using (var BKBrush = new LinearGradientBrush(new PointF(0, 0), new PointF(0, Height),
                GetStateColor(_mouseState), _style == Styles.None ? _bKColor : ControlPaint.Dark(GetStateColor(_mouseState))))
                {
                    switch (_style)
                    {
                        case Styles.Campaniform:
                            // Bell shape centred at mid-height puts the darker end colour in the
                            // middle and the lighter colour at top and bottom.
                            BKBrush.SetSigmaBellShape(0.5f, 1f);
                            break;
                        case Styles.Linear:
                            break;
                        case Styles.None:// 无样式
                            break;
                    }
                    G.FillPath(BKBrush, path);
                }
                // With no style, the gradient is covered by a solid fill of the state colour, so
                // the button looks flat.
                if (_style == Styles.None)
                {
                    using (var brush = new SolidBrush(GetStateColor(_mouseState)))
                    {
                        G.FillPath(brush, path);
                    }
                }

                #region ==========绘制内部渐变边框==========
                if (_useGradientBorder)
                {
                    // The inner border sits one pixel inside the outer outline and uses the same
                    // radius.
                    using (var BorderPath = new Rectangle(1, 1, Width - 3, Height - 3).GetRoundRect(_radius))
                    {
                        // Runs from a very light tint of the base colour to the base colour,
                        // independent of mouse state.
                        using (var BorderBrush = new LinearGradientBrush(new Point(0, 0), new Point(0, Height),
                    ControlPaint.LightLight(_bKColor), _bKColor))
                        {
                            using (var BorderPen = new Pen(BorderBrush))
                            {
                                G.DrawPath(BorderPen, BorderPath);
                            }
                        }
                    }
                }
                #endregion

                // The outer outline is drawn last so it lies on top of the fills and the inner
                // border.
                using (var pen = new Pen(_borderColor))
                {
                    G.DrawPath(pen, path);
                }
            }
            // An icon, when set, replaces the text entirely.
            if (_icon == null)
            {
                using (var sFormat = new StringFormat())
                {
                    sFormat.Alignment = StringAlignment.Center;
                    sFormat.LineAlignment = StringAlignment.Center;

                    using (var tBrush = new SolidBrush(_textColor))
                    {
                        // Text is centred in the full paint rectangle using the control's Font.
                        G.DrawString(_text, Font, tBrush, rec, sFormat);
                    }
                }
            }
            else
            {
                // The icon gets an eighth-size margin on each side: a 50 by 50 button draws it at
                // (6, 6, 38, 38).
                G.DrawIcon(_icon, new Rectangle(Width/8, Height/8, Width - Width/4, Height - Height/4));
            }
        }
        #endregion

        /// <summary>
        /// 自动计算颜色相对于状态应有的值。
        /// </summary>
        /// <param name="state">MouseState</param>
        /// <returns></returns>
        private Color GetStateColor(MouseStates state)
        {
            // The colour comes from the _mouseState field; every caller here passes that same
            // field.
            switch (_mouseState)
            {
                case MouseStates.Down:
                    // Pressing darkens the base colour slightly, while Up and Hover lighten it by
                    // half.
                    return ControlPaint.Dark(_bKColor,0.1f);
                case MouseStates.Up:
                    return ControlPaint.Light(_bKColor,0.5f);
                case MouseStates.Hover:
                    return ControlPaint.Light(_bKColor,0.5f);
                case MouseStates.None:
                    return _bKColor;
                default:
                    return _bKColor;
            }
        }
        #endregion

        #region ==========ENUM==========
        /// <summary>
        /// 样式
        /// </summary>
        public enum Styles
        {
            /// <summary>
            /// Linear is a plain two-colour gradient, Campaniform a bell-shaped one, and None a
            /// flat fill.
            /// </summary>
            Linear,
            Campaniform,
            None
        }
        #endregion
    }
}
