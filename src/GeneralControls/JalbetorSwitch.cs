/*
 * Draws a rounded on/off switch and flips its state on each click. The click handler stores the
 * new state and then raises the state-changed event followed by either the opened or the closed
 * event. Painting draws a rounded track, an optional dark groove and a white knob at the left or
 * right end, with a green dot inside it when on. It adds a glow while the cursor is over the
 * control and a gray overlay when disabled.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using PrineLin.ConfigClass;

namespace PrineLin.GeneralControls
{
    /// <summary>
    /// 开关
    /// </summary>
    [DefaultEvent("eventSwitchStateChanged")]
    public class JalbetorSwitch : JalbetorControlBase
    {
        #region 构造方法
        public JalbetorSwitch()
        {
        }
        #endregion

        #region 事件
        /// <summary>
        /// These events are raised only by a click; assigning IsOpen directly raises none of them.
        /// </summary>
        public event SwitchStateChangedEventHandler eventSwitchStateChanged;
        public delegate void SwitchStateChangedEventHandler(JalbetorSwitch sender, bool isOpend);

        public event SwitchOpenedEventHandler eventSwitchOpend;
        public delegate void SwitchOpenedEventHandler();

        public event SwitchClosedEventHandler eventSwitchColsed;
        public delegate void SwitchClosedEventHandler();
        #endregion

        #region 控件属性
        Color _bKColor = Color.FromArgb(50, 50, 50);
        bool _useGroove = true;
        bool _useShadow = true;
        bool _isOpen = false;
        public bool UseGroove { get => _useGroove; set { _useGroove = value; Invalidate(); } }
        public bool UseShadow { get => _useShadow; set { _useShadow = value; Invalidate(); } }
        public Color BKColor { get => _bKColor; set { _bKColor = value; Invalidate(); } }
        /// <summary>
        /// Setting the state repaints the knob but notifies nobody.
        /// </summary>
        public bool IsOpen { get => _isOpen; set { _isOpen = value; Invalidate(); } }
        #endregion

        #region 初始化
        protected override void InitControl()
        {
            base.InitControl();
            // A transparent back color lets the parent show through around the rounded track.
            BackColor = Color.Transparent;
            Size = new Size(80, 40);
        }
        #endregion

        #region 事件
        bool isMouseEnter = false;
        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            Cursor = Cursors.Hand;
            isMouseEnter = true;
            Invalidate();
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            Cursor = Cursors.Default;
            isMouseEnter = false;
            Invalidate();
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            // The setter invalidates before the handlers run, so handlers already see the new
            // state.
            IsOpen = _isOpen ? false : true;
            eventSwitchStateChanged?.Invoke(this, _isOpen);
            if (_isOpen)
                eventSwitchOpend?.Invoke();
            else
                eventSwitchColsed?.Invoke();
        }
        #endregion

        #region 绘图和动画
        protected override void DrawControl(System.Drawing.Graphics G)
        {
            G.SmoothingMode = SmoothingMode.HighQuality;
            using (SolidBrush backbrush = new SolidBrush(_bKColor))
                G.FillRoundRect(new Rectangle(3, 3, Width - 7, Height - 7), backbrush, Height / 2 - 4);
            if (_useGroove)
                using (SolidBrush gb = new SolidBrush(Color.Black))
                    G.FillRoundRect(new Rectangle(Height / 2, Height / 2 - 3, Width - Height, 6), gb, 3);
            if (_isOpen == false)
                G.FillEllipse(Brushes.White, new RectangleF(6, 6, Height - 12, Height - 13));
            else
            {
                // At 80x40 the off knob sits at x 6 and the on knob at x 45; both are 28x27, so
                // the on knob ends at x 73 inside the track.
                G.FillEllipse(Brushes.White, new RectangleF(Width - Height + 5, 6, Height - 12, Height - 13));
                G.FillEllipse(Brushes.Green, new RectangleF(Width - Height + 5 + 4, 10, Height - 12 - 8, Height - 13 - 8));
            }
            if (isMouseEnter && _useShadow == true)
            {
                // The glow color is the inverse of the track color, for example (205, 205, 205)
                // for the default (50, 50, 50); the outer alpha of 0 is only a base that the loop
                // overrides.
                Color color = Color.FromArgb(0, Color.FromArgb(150, 255 - _bKColor.R, 255 - _bKColor.G, 255 - _bKColor.B));
                using (Pen p = new Pen(color, 3))
                    for (int i = 0; i < 4; i++)
                    {
                        // Four nested outlines with alphas 0, 14, 28 and 42 grow stronger toward
                        // the inside, which gives a soft halo.
                        p.Color = Color.FromArgb(14 * i, color);
                        G.DrawRoundRect(new Rectangle(i, i, Width - 2 * i - 1, Height - 2 * i - 1), p, Height / 2 - 5);
                    }
            }
            if (Enabled == false)
            {
                // The disabled overlay covers the same rounded track area in translucent gray and
                // dims everything beneath it.
                using (SolidBrush s = new SolidBrush(Color.FromArgb(150, Color.DimGray)))
                    G.FillRoundRect(new Rectangle(3, 3, Width - 7, Height - 7), s, Height / 2 - 4);
            }
        }
        #endregion
    }
}
