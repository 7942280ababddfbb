using PrineLin.ConfigClass;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TextAligns = PrineLin.ConfigClass.Enums.TextAligns;

namespace PrineLin.ContainerControls
{
    [System.ComponentModel.DesignerCategory("JalbetorPanel"), System.ComponentModel.Designer(typeof(ButtonFoldPanelDesigner))]
    [ToolboxBitmap(typeof(System.Windows.Forms.Panel))]
    public class ButtonFoldPanel : JalbetorControlBase
    {
        #region propertyOFDesign
        private ButtonStyles _buttonStyle = ButtonStyles.Light;
        /// <summary>
        /// 获取或设置控件样式
        /// </summary>
        public ButtonStyles ButtonStyle { get => _buttonStyle; set { _buttonStyle = value; Invalidate(); } }
        private ButtonFoldPanel _ownerPanel;
        /// <summary>
        /// 要锚定的另一个控件
        /// </summary>
#if DEBUG
        [System.ComponentModel.Description("要锚定的另一个控件")]
#endif
        public ButtonFoldPanel AnchorOther
        {
            get => _ownerPanel;
            set
            {
                if (_ownerPanel != null)
                {
                    _ownerPanel.Move -= _ownerPanel_Move;
                    _ownerPanel.SizeChanged -= _ownerPanel_SizeChanged;
                }
                _ownerPanel = (value == this ||value?.AnchorOther==this) ? null : value;
                InitEvent();
            }
        }
        /// <summary>
        /// 距离锚定控件的高度
        /// </summary>
#if DEBUG
        [System.ComponentModel.Description("距离锚定控件的高度")]
#endif

        public int AnchorOtherHeight { get; set; } = 3;
        /// <summary>
        /// 标题栏的高度
        /// </summary>
        private int _panelHeaderHeight = 30;
#if DEBUG
        [System.ComponentModel.Description("标题栏的高度")]
#endif
        public int HeaderHeight { get => _panelHeaderHeight; set { _panelHeaderHeight = (value >= 20 ? value : 25); InitPanel(); OnResize(null); Invalidate(); } }
        /// <summary>
        /// 标题
        /// </summary>
        private string _title = "panel title";
#if DEBUG
        [System.ComponentModel.Description("标题")]
#endif
        public String Title { get => _title; set { _title = value; Invalidate(); } }
        /// <summary>
        /// 鼠标移动标志  0：鼠标位于icon上  1位于标题栏
        /// </summary>
        private int _mouseMoveKey = -1;
        /// <summary>
        /// 鼠标移动到标题栏位置颜色
        /// </summary>
        private Color _hoverColor = Color.Orange;
#if DEBUG
        [System.ComponentModel.Description("鼠标移动到标题栏位置颜色")]
#endif
        public Color HoverColor { get => _hoverColor; set { _hoverColor = value; } }
        /// <summary>
        /// icon颜色
        /// </summary>
        private Color _controlColor = Color.Black;
        /// <summary>
        /// 绘制背景框边线颜色
        /// </summary>
        private Color _lineColor = Color.Gray;
        /// <summary>
        /// 控件高度
        /// </summary>
        private int _controlHeight = 50;
        /// <summary>
        /// 鼠标按下键值
        /// </summary>
        private int MouseDownKey { get; set; } = -1;
        /// <summary>
        /// 标题栏背景颜色
        /// </summary>
        private Color _headerBackColor = Color.Gray;
#if DEBUG
        [System.ComponentModel.Description("标题栏背景颜色")]
#endif
        public Color HeaderBackColor { get => _headerBackColor; set { _headerBackColor = value; Invalidate(); } }
        /// <summary>
        /// 内部panel面板背景颜色
        /// </summary>
#if DEBUG
        [System.ComponentModel.Description("内部panel面板背景颜色")]
#endif
        public Color InnerPanelBackColor { get => panel.BackColor; set => panel.BackColor = value; }
        /// <summary>
        /// 控件折叠和展开状态 closed or open
        /// </summary>
        private States _state = States.Open;
        /// <summary>
        /// 从展开到折叠的过程中，是否闭合其他ButtonFoldPanel控件
        /// </summary>
#if DEBUG
        [System.ComponentModel.Description("从展开到折叠的过程中，是否闭合其他ButtonFoldPanel控件")]
#endif
        public bool CloseOtherButtonFoldPanel { get; set; }
        /// <summary>
        /// 圆角半径
        /// </summary>
        private int _radius = 5;
        /// <summary>
        /// 文字显示位置
        /// </summary>
#if DEBUG
        [System.ComponentModel.Description("文字显示位置")]
#endif
        public TextAligns TextAlign { get => _textAlign; set { _textAlign = value; Invalidate(); } }
        /// <summary>
        /// 获取或设置控件的圆角半径
        /// </summary>
#if DEBUG
        [System.ComponentModel.Description("获取或设置控件的圆角半径")]
#endif
        public int Radius
        {
            get => _radius;
            set
            {
                _radius = (value < 0 || value >= _panelHeaderHeight / 2) ? 5 : value;
                Invalidate();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// 左上角图标在标题栏的位置
        /// </summary>
        private Rectangle circleRect { get; set; }
        /// <summary>
        /// 需要刷新的区域
        /// </summary>
        private Rectangle InvalidateRect { get; set; }
        private TextAligns _textAlign;
        [System.ComponentModel.Browsable(false)]
        public int ControlHeight { get => _controlHeight; set { _controlHeight = value; } }
        /// <summary>
        /// 鼠标移动指示
        /// </summary>
        private int MouseMovekey
        {
            get => _mouseMoveKey;
            set { _mouseMoveKey = value; Cursor = (value == 0 ? Cursors.Hand : Cursors.Default); Invalidate(); }
        }
        /// <summary>
        /// 折叠状态
        /// </summary>
        public States State
        {
            get => _state;
            set
            {
                if (Dock == DockStyle.Fill) return;
                _state = value;
                Invalidate(circleRect);
                Height = value == States.Open ? ControlHeight : _panelHeaderHeight;
                if (value == States.Open && CloseOtherButtonFoldPanel && Parent != null)
                {
                    foreach (Control control in Parent.Controls)
                    {
                        if (control is ButtonFoldPanel && control != this)
                            (control as ButtonFoldPanel).State = States.Close;
                    }
                }
            }
        }

        #endregion
        #region COntrols
#if DEBUG
        [System.ComponentModel.Description("内部panel面板")]
#endif
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.Browsable(false)]
        public InnerPanel ChildPanel { get => panel; }
        InnerPanel panel;
        #endregion

        #region 方法
        public ButtonFoldPanel() : base()
        {
            circleRect = new Rectangle(0, (_panelHeaderHeight - Font.Height) / 2, Font.Height, Font.Height);
            panel = new InnerPanel();
            panel.Name = "panel";
            panel.BackColor = Color.Transparent;
            panel.Move += new EventHandler(Panel_Move);
            panel.SizeChanged += new EventHandler(Panel_Move);
            Controls.Add(panel);
            InitPanel();
            panel.BackColor = Color.Silver;
        }
        /// <summary>
        /// 组件位置改变方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Panel_Move(object sender, EventArgs e)
        {
            InitPanel();
        }
        /// <summary>
        /// 订阅锚定控件的位置和尺寸变化事件
        /// </summary>
        private void InitEvent()
        {
            if (_ownerPanel != null)
            {
                _ownerPanel.Move -= _ownerPanel_Move;
                _ownerPanel.SizeChanged -= _ownerPanel_SizeChanged;
                _ownerPanel.Move += _ownerPanel_Move;
                _ownerPanel.SizeChanged += _ownerPanel_SizeChanged;
            }
        }
        private void _ownerPanel_SizeChanged(object sender, EventArgs e)
        {
            this.Location = new Point(AnchorOther.Location.X, AnchorOther.Location.Y + AnchorOther.Height + AnchorOtherHeight);
        }

        private void _ownerPanel_Move(object sender, EventArgs e)
        {
            this.Location = new Point(AnchorOther.Location.X, AnchorOther.Location.Y + AnchorOther.Height + AnchorOtherHeight);
        }
        /// <summary>
        /// 获取或设置控件样式
        /// </summary>
        public enum ButtonStyles
        {
            Light, Dark
        }
        /// <summary>
        /// 控件折叠状态
        /// </summary>
        public enum States
        {
            /// <summary>
            /// 折叠状态
            /// </summary>
            Close = 0,

            // 展开状态
            Open = 1
        }
        protected override void DrawControl(Graphics G)
        {
            G.SmoothingMode = SmoothingMode.HighQuality;
            G.InterpolationMode = InterpolationMode.HighQualityBicubic;
            G.CompositingQuality = CompositingQuality.HighQuality;
            G.SetClip(new Rectangle(InvalidateRect.X,InvalidateRect.Y,InvalidateRect.Width+1,InvalidateRect.Height+1));
            using (SolidBrush brush = new SolidBrush(_headerBackColor))
            {
                if (_state == States.Open)
                {
                    Rectangle rect = new Rectangle(InvalidateRect.X, InvalidateRect.Y, InvalidateRect.Width, InvalidateRect.Height + _radius);
                    //填充额外矩形区域
                    G.FillRoundRect(rect, brush, _radius);
                    G.FillRoundRect(rect, brush, _radius);
                }
                else
                {
                    G.FillRoundRect(InvalidateRect, brush, _radius);
                    G.FillRoundRect(InvalidateRect, brush, _radius);
                }
            }
            //绘制指示图标
            using (SolidBrush brush = new SolidBrush(_controlColor))
            {
                if (_state == States.Open)
                {
                    if (_mouseMoveKey != 0)
                        G.DrawImage(_buttonStyle == ButtonStyles.Light ? (PrineLin.ListView.ScrollIcons.arrow_up_normal) : PrineLin.ListView.ScrollIcons.arrow2_up_normal, circleRect);
                    else
                        G.DrawImage(_buttonStyle == ButtonStyles.Light ? (PrineLin.ListView.ScrollIcons.arrow_up_active) : PrineLin.ListView.ScrollIcons.arrow2_up_active, circleRect);
                }
                else
                {
                    if (_mouseMoveKey != 0)
                        G.DrawImage(_buttonStyle == ButtonStyles.Light ? (PrineLin.ListView.ScrollIcons.arrow_down_normal) : PrineLin.ListView.ScrollIcons.arrow2_down_normal, circleRect);
                    else
                        G.DrawImage(_buttonStyle == ButtonStyles.Light ? (PrineLin.ListView.ScrollIcons.arrow_down_active) : PrineLin.ListView.ScrollIcons.arrow2_down_active, circleRect);
                }
            }
            var strsize = GraphicsHelper.MeasureString(_title, Font);
            using (SolidBrush brush = new SolidBrush(_mouseMoveKey == 1 ? _hoverColor : ForeColor))
            {
                switch (_textAlign)
                {
                    case TextAligns.Left:
                        G.DrawString(_title, Font, brush, _panelHeaderHeight, _panelHeaderHeight / 2 - strsize.Height / 2);
                        break;
                    case TextAligns.Center:
                        G.DrawString(_title, Font, brush, Width / 2 - strsize.Width / 2, _panelHeaderHeight / 2 - strsize.Height / 2);
                        break;
                    case TextAligns.Right:
                        G.DrawString(_title, Font, brush, Width - strsize.Width, _panelHeaderHeight / 2 - strsize.Height / 2);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        #region 重载控件事件
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            BackColor = Color.Transparent;
            OnResize(null);
            circleRect = new Rectangle(_panelHeaderHeight / 16, _panelHeaderHeight / 16, _panelHeaderHeight - _panelHeaderHeight / 8, _panelHeaderHeight - _panelHeaderHeight / 8);
            Invalidate();
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            InvalidateRect = new Rectangle(0, 0,Width-1, _panelHeaderHeight-1);
            circleRect = new Rectangle(_panelHeaderHeight / 16, _panelHeaderHeight / 16, _panelHeaderHeight - _panelHeaderHeight / 8, _panelHeaderHeight - _panelHeaderHeight / 8);
            InitPanel();
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (this.Height > _panelHeaderHeight && _state == States.Open) { ControlHeight = Height; }
        }
        private void InitPanel()
        {
            panel.Parent = this;
            panel.Top = _panelHeaderHeight;
            panel.Left = 0;
            panel.Width = Width;
            panel.Height = Height - _panelHeaderHeight;
        }
        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            if (AnchorOther != null)
            {
                this.Location = new Point(AnchorOther.Location.X, AnchorOther.Location.Y + AnchorOther.Height + AnchorOtherHeight);
                this.Parent = AnchorOther.Parent;
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            //位于指示图标
            if (e.X > circleRect.X && e.Y > circleRect.Y && e.X < circleRect.Width && e.Y < circleRect.Height)
            {
                if (_mouseMoveKey != 0) MouseMovekey = 0;
                return;
            }
            //位于标题栏
            if (e.X > circleRect.X + 2 + circleRect.Width && e.X < Width && e.Y > 0 && e.Y < _panelHeaderHeight)
            {
                if (_mouseMoveKey != 1) MouseMovekey = 1;
            }
            else
            {
                if (_mouseMoveKey != -1) MouseMovekey = -1;
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MouseMovekey = -1;
            MouseDownKey = -1;
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            //位于指示图标
            if (e.X > circleRect.X && e.Y > circleRect.Y && e.X < circleRect.Width && e.Y < circleRect.Height)
            {
                if (MouseDownKey != 0) MouseDownKey = 0;
                return;
            }
            //位于标题栏
            if (e.X > circleRect.X + 2 + circleRect.Width && e.X < Width && e.Y > 0 && e.Y < _panelHeaderHeight)
            {
                if (MouseDownKey != 1) MouseDownKey = 1;
            }
            else
            {
                if (MouseDownKey != -1) MouseDownKey = -1;
            }
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left && _mouseMoveKey == MouseDownKey && _mouseMoveKey == 0)
                State = (_state == States.Open) ? States.Close : States.Open;
        }
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (_mouseMoveKey == MouseDownKey && _mouseMoveKey == 1)
                State = (_state == States.Open) ? States.Close : States.Open;
        }
        #endregion 重载事件
    }
}
