/*
 * A collapsible container: a title strip HeaderHeight pixels tall is painted across the top, and
 * an inner panel below it holds the child controls. Double-clicking the header, or clicking the
 * arrow area at its right end, switches the control's height between the remembered open height
 * and the header height alone. It then raises eventStateChanged, and on open it can close sibling
 * fold panels that also opted in. A panel can be chained under another through AnchorOther,
 * following that panel's moves and size changes with a gap of AnchorOtherHeight. Hovering the
 * control or any descendant present at load time turns on a highlight used for the border, arrow
 * and icon, and the designer classes let the Windows Forms designer drop controls into the inner
 * panel and offer smart-tag actions for docking and folding.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using PrineLin.ConfigClass;

namespace PrineLin.ContainerControls
{
    [ToolboxBitmap(typeof(Panel))]
    [DesignerCategory("JalbetorPanel")]
    [Designer(typeof(JalbetorFoldPanelDesigner))]
    [DefaultEvent("StateChangedEventHander")]
    public class JalbetorFoldPanel : JalbetorControlBase
    {
        /// <summary>
        /// Signature of eventStateChanged; it receives the state the State setter just applied.
        /// </summary>
        public delegate void StateChangedEventHander(States state);

        public JalbetorFoldPanel()
        {
        }

        public enum Modes
        {
            Form,
            Panel
        }

        /// <summary>
        /// Open shows the full remembered height; Close shrinks the control to the header strip
        /// alone.
        /// </summary>
        public enum States
        {
            Open,
            Close
        }

        /// <summary>
        /// Height of the title strip in pixels; it also sets where the inner panel starts (one
        /// pixel above the strip's bottom edge) and how tall a closed panel is.
        /// </summary>
        private int _headerHeight = 30;
        private Color _borderColor = Color.Black;
        private Color _actionColor = Color.DodgerBlue;
        private string _title = "JalbetorFoldPanel";
        private Color _textColor = Color.Black;
        private bool _allowFold = true;
        private bool _useMouseEnterHint = true;
        private bool _useGradientBorder = true;
        private bool _showArrowIcon = true;
        private Color _arrowIconColor = Color.Black;
        /// <summary>
        /// Inner container created in InitControl; InitPanel keeps it pinned below the header and
        /// inset from the sides.
        /// </summary>
        internal InnerPanel panel;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public InnerPanel ChildPanel
        {
            get
            {
                return panel;
            }
        }
        public event StateChangedEventHander eventStateChanged;
        public Color ArrowIconColor
        {
            get
            {
                return _arrowIconColor;
            }
            set
            {
                this._arrowIconColor = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// In DrawContainer this only decides whether the icon is recolored with ActionColor while
        /// the mouse is inside; the title text is drawn the same either way.
        /// </summary>
        [Description("允许鼠标进入的时候改变标题颜色")]
        public bool AllowMouseEnterChangeTitle { get; set; }
        [Description("是否显示方向图标")]
        public bool ShowArrowIcon
        {
            get
            {
                return _showArrowIcon;
            }
            set
            {
                this._showArrowIcon = value;
                this.Invalidate();
            }
        }
        public bool UseFillGradient
        {
            get
            {
                return _useFillGradient;
            }
            set
            {
                this._useFillGradient = value;
                this.Invalidate();

            }
        }
        public bool UseTextBorder
        {
            get
            {
                return _useTextBorder;
            }
            set
            {
                this._useTextBorder = value;
                this.Invalidate();
            }
        }
        public bool UseMouseEnterHint
        {
            get
            {
                return _useMouseEnterHint;
            }
            set
            {
                this._useMouseEnterHint = value;
                this.Invalidate();
            }
        }
        public bool UseGradientBorder
        {
            get
            {
                return _useGradientBorder;
            }
            set
            {
                this._useGradientBorder = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Vertical gap in pixels between the bottom of AnchorOther and the top of this panel.
        /// </summary>
        public int AnchorOtherHeight { get; set; } = 3;

        private bool _useTextBorder;
        private bool _useFillGradient;

        /// <summary>
        /// Panel this one stays positioned under; it is changed only through AnchorOther, so the
        /// Move and SizeChanged handlers move along with it.
        /// </summary>
        private JalbetorFoldPanel _ownerPanel;
        public JalbetorFoldPanel AnchorOther
        {
            get
            {
                return _ownerPanel;
            }
            set
            {
                // Detach from the previous anchor first, so its Move and SizeChanged no longer
                // drag this panel around.
                if (_ownerPanel != null)
                {
                    _ownerPanel.Move -= AnchorOther_Move;
                    _ownerPanel.SizeChanged -= AnchorOther_SizeChanged;
                }
                // Anchoring to itself, or to a panel that is already anchored to this one, is
                // refused and leaves no anchor, so two panels cannot reposition each other back
                // and forth.
                _ownerPanel = (value == this) || (value?.AnchorOther == this) ? null : value;
                InitEvent();
            }
        }
        /// <summary>
        /// Setting this does not repaint: the arrow appears or disappears on the next redraw, while
        /// clicks and double-clicks stop or resume toggling at once.
        /// </summary>
        public bool AllowFold
        {
            get
            {
                return _allowFold;
            }
            set
            {
                _allowFold = value;
            }
        }

        /// <summary>
        /// Starts as Open, the enum's first value.
        /// </summary>
        private States _state;
        public States State
        {
            get
            {
                return _state;
            }
            set
            {
                // The state, and the height with it, only changes when the panel is undocked or
                // docked to the top; under other docking the assignment is ignored, though opening
                // still closes opted-in siblings below. The event fires on every accepted
                // assignment, even when the value equals the current state.
                if (this.Dock == DockStyle.None || this.Dock == DockStyle.Top)
                {
                    this._state = value;
                    ChangeControlHeight();
                    this.eventStateChanged?.Invoke(value);
                }
                if (value == States.Open)
                {
                    // Only a panel that itself has CloseOtherJalbetorFoldPanel set closes others,
                    // and only siblings in the same parent are examined.
                    if (CloseOtherJalbetorFoldPanel && this.Parent != null)
                    {
                        foreach (Control control in this.Parent.Controls)
                        {
                            // A sibling is closed only when it also opted in to
                            // CloseOtherJalbetorFoldPanel. Setting Close on it never recurses,
                            // because only Open walks the siblings.
                            if (control is JalbetorFoldPanel && control != this && (control as JalbetorFoldPanel).CloseOtherJalbetorFoldPanel)
                            {
                                (control as JalbetorFoldPanel).State = States.Close;
                            }                                
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Height to restore when opening; it is captured in OnLoad and in
        /// LYFormContainer_SizeChanged while the panel is open and taller than its header.
        /// </summary>
        private int _recallControlHeight;
        /// <summary>
        /// Last Y of the mouse over the control, recorded in OnMouseMove; the click handlers test
        /// this value rather than the click's own position.
        /// </summary>
        private int _mouseMoveY;
        private Icon _icon;
        public Icon Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                this._icon = value;
                this.Invalidate();
            }
        }
        [Browsable(false)]
        public int RecallControlHeight
        {
            get
            {
                return _recallControlHeight;
            }
            set
            {
                _recallControlHeight = value;
            }
        }

        private Enums.TextAligns _textAlign;
        public Enums.TextAligns TextAlign
        {
            get
            {
                return _textAlign;
            }
            set
            {
                this._textAlign = value;
                this.Invalidate();
            }
        }

        public Color TextColor
        {
            get
            {
                return _textColor;
            }
            set
            {
                this._textColor = value;
                this.Invalidate();
            }
        }
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                // Only the header strip is repainted, because the title is drawn nowhere else.
                this._title = value;
                this.Invalidate(new Rectangle(
                    1,
                    1,
                    this.Width - 1,
                    _headerHeight - 1
                    ));
            }
        }
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                this.Invalidate();
            }
        }
        public int HeaderHeight
        {
            get
            {
                return _headerHeight;
            }
            set
            {
                this._headerHeight = value;
                // The inner panel is laid out again because its top edge follows the header
                // height.
                InitPanel();
                this.Invalidate();
            }
        }
        public Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                this._borderColor = value;
                this.Invalidate();
            }
        }
        public Color ActionColor
        {
            get
            {
                return _actionColor;
            }
            set
            {
                // No repaint here; the new color shows on the next redraw.
                _actionColor = value;
            }
        }
        [Description("展开此容器关闭其它容器")]
        public bool CloseOtherJalbetorFoldPanel { get; set; }
        bool _actionMouseEnter;
        /// <summary>
        /// Hover flag for the whole control, descendants included; each change repaints so the
        /// border, icon and arrow follow it.
        /// </summary>
        bool ActionMouseEnter
        {
            get
            {
                return _actionMouseEnter;
            }
            set
            {
                _actionMouseEnter = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Creates the inner panel and wires the layout handlers. Any move or resize of the inner
        /// panel, and any resize of this control, goes through InitPanel, so the inner panel is
        /// always put back into its fixed slot.
        /// </summary>
        protected override void InitControl()
        {
            this.Size = new Size(100, 150);

            panel = new InnerPanel();
            panel.BackColor = Color.Transparent;
            this.BackColor = Color.Transparent;
            panel.Name = "panel";
            Controls.Add(panel);
            panel.Move += new EventHandler(Panel_Move);
            panel.SizeChanged += new EventHandler(Panel_SizeChanged);
            InitPanel();
            this.SizeChanged += new EventHandler(LYFormContainer_SizeChanged);
        }

        private void Panel_SizeChanged(object sender, EventArgs e)
        {
            InitPanel();
        }

        /// <summary>
        /// Keeps this panel just below its anchor: for an anchor at (10, 20) with height 150 and
        /// the default gap of 3, this panel moves to (10, 173).
        /// </summary>
        private void AnchorOther_SizeChanged(object sender, EventArgs e)
        {
            this.Location = new Point(AnchorOther.Location.X, AnchorOther.Location.Y + AnchorOther.Height + AnchorOtherHeight);
        }
        private void AnchorOther_Move(object sender, EventArgs e)
        {
            this.Location = new Point(AnchorOther.Location.X, AnchorOther.Location.Y + AnchorOther.Height + AnchorOtherHeight);
        }
        /// <summary>
        /// Recursively hooks the hover handlers on every descendant, so hovering a child control
        /// keeps the highlight on; OnLoad hooks the top-level children itself.
        /// </summary>
        private void FindClldren(Control Ctl)
        {
            foreach (Control item in Ctl.Controls)
            {
                item.MouseEnter += new EventHandler(Item_MouseEnter);
                item.MouseLeave += new EventHandler(Item_MouseLeave);
                if (item.HasChildren)
                {
                    FindClldren(item);
                }
            }
        }
        /// <summary>
        /// Removing before adding keeps a single subscription even when the same anchor is assigned
        /// again.
        /// </summary>
        private void InitEvent()
        {
            if(_ownerPanel != null)
            {
                _ownerPanel.Move -= AnchorOther_Move;
                _ownerPanel.SizeChanged -= AnchorOther_SizeChanged;

                _ownerPanel.Move += AnchorOther_Move;
                _ownerPanel.SizeChanged += AnchorOther_SizeChanged;
            }
        }
        /// <summary>
        /// Hooks hover handlers on the direct children and their descendants; controls added after
        /// this point are not hooked. After the base load, an open panel taller than its header
        /// records its current height as the height to reopen to.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            foreach (Control item in Controls)
            {
                if (item.HasChildren)
                {
                    FindClldren(item);
                }
                item.MouseEnter += new EventHandler(Item_MouseEnter);
                item.MouseLeave += new EventHandler(Item_MouseLeave);
            }
            base.OnLoad(e);
            if (Height > _headerHeight && _state == States.Open)
            {
                this._recallControlHeight = Height;
            }
        }
        protected override void DrawControl(Graphics G)
        {
            DrawContainer(G);
        }

        private void Item_MouseEnter(object sender, EventArgs e)
        {
            ActionMouseEnter = true;
        }
        private void Item_MouseLeave(object sender, EventArgs e)
        {
            ActionMouseEnter = false;
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            ActionMouseEnter = true;
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            // Also clears the arrow hover flag, since leaving the control means leaving the arrow
            // area; the repaint comes from the ActionMouseEnter setter.
            ActionMouseEnter = false;
            if (arrowAero)
            {
                arrowAero = false;
            }
            base.OnMouseLeave(e);
        }
        private void Panel_Move(object sender, EventArgs e)
        {
            InitPanel();
        }
        /// <summary>
        /// Places the inner panel in the body area, overlapping the header by one pixel and inset 4
        /// pixels from each side and 3 from the bottom. For 100 x 150 with header 30 this gives top
        /// 29, left 4, width 92, height 117.
        /// </summary>
        private void InitPanel()
        {
            panel.Parent = this;
            panel.Top = _headerHeight - 1;
            panel.Left = 4;
            panel.Width = this.Width - 8;
            panel.Height = this.Height - this._headerHeight - 3;
        }

        /// <summary>
        /// True while the pointer is over the arrow area in the header; it sets the arrow color and
        /// lets a single click toggle.
        /// </summary>
        bool arrowAero;
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            _mouseMoveY = e.Y;
            // The arrow area is the rightmost 28 pixels of the header: for width 100 that is X 73
            // to 99, with Y 1 to HeaderHeight - 1. The control repaints only when the flag
            // actually flips.
            if (e.X > Width - 28 && e.X < Width && e.Y > 0 && e.Y < _headerHeight && ShowArrowIcon)
            {
                if (!arrowAero)
                {
                    arrowAero = true;
                    Invalidate();
                }
            }
            else
            {
                if (arrowAero)
                {
                    arrowAero = false;
                    Invalidate();
                }
            }
        }

        private void ChangeControlHeight()
        {
            // Closed height is exactly the header; open height is the remembered one. Example: a
            // panel open at 150 with header 30 closes to 30, and the following SizeChanged keeps
            // the stored 150 because 30 is not greater than 30, so opening restores 150.
            this.Height = _state == States.Open ? RecallControlHeight : _headerHeight;
            InitPanel();
        }
        //检测尺寸改变
        private void LYFormContainer_SizeChanged(object sender, EventArgs e)
        {
            // Any resize while open, including one by the user or the designer, becomes the new
            // height to reopen to; heights at or below the header are never stored.
            if (this.Height > _headerHeight && _state == States.Open)
            {
                this._recallControlHeight = Height;
            }
            InitPanel();
        }

        /// <summary>
        /// Paints in layers: optional header fill, outer border, arrow, title, icon, and finally
        /// the gradient frame inside the header, so later layers sit on top of earlier ones.
        /// </summary>
        private void DrawContainer(Graphics G)
        {
            // Nothing is drawn until the window handle exists.
            if (!this.Created)
                return;

            if (_useFillGradient)
            {
                // The header fill runs from the back color darkened by half at the top to the
                // plain back color at the header's bottom.
                LinearGradientBrush LB = new LinearGradientBrush(new PointF(0, 0), new PointF(0, _headerHeight), ControlPaint.Dark(this.BackColor, 0.5f), this.BackColor);
                G.FillRectangle(LB, new Rectangle(0, 0, this.Width - 1, _headerHeight));
                LB.Dispose();
            }
            // The border uses ActionColor only when the hover hint is enabled and the pointer is
            // inside; otherwise it uses BorderColor.
            Pen P = new Pen(_useMouseEnterHint ? ActionMouseEnter ? _actionColor : _borderColor : _borderColor);
            //绘制矩形边框
            G.DrawRectangle(P, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
            P.Dispose();

            StringFormat SF = new StringFormat();
            SF.LineAlignment = StringAlignment.Center;
            // Text is always centered vertically; TextAlign picks the horizontal placement, and
            // values not listed keep the StringFormat default of Near.
            switch (_textAlign)
            {
                case Enums.TextAligns.Left:
                    SF.Alignment = StringAlignment.Near;
                    break;
                case Enums.TextAligns.Center:
                    SF.Alignment = StringAlignment.Center;
                    break;
                case Enums.TextAligns.Right:
                    SF.Alignment = StringAlignment.Far;
                    break;
            }
            #region 折叠箭头
            // The arrow is drawn only when folding is allowed. In the open state the bitmap is
            // rotated 180 degrees and flipped on X first, so it faces the other way than when
            // closed. It sits 18 pixels from the right edge, its top 3 pixels above the header's
            // middle.
            if (ShowArrowIcon && AllowFold)
            {
                Bitmap arrow = ListView.ScrollIcons.scrollbar_arrow_standard;
                if (_state == States.Open)
                {
                    arrow.RotateFlip(RotateFlipType.Rotate180FlipX);
                }
                G.DrawImage(arrow.SetColor(arrowAero ? _actionColor : _arrowIconColor), Width - 18, _headerHeight / 2 - 3);
                arrow.Dispose();
            }
            #endregion
            //绘制文本
            Rectangle R = new Rectangle(
                _icon == null ? 4 : _headerHeight,
                2,
                (_icon == null ? this.Width - 9 : this.Width - _headerHeight) - (ShowArrowIcon ? 18 : 0),
                _headerHeight - 4
                );
            // The text rectangle above starts 4 pixels in, or HeaderHeight pixels in when an icon
            // takes the left square, and loses 18 pixels on the right for the arrow. With width
            // 100, header 30, no icon and the arrow shown: x 4, y 2, width 73, height 26.
            SolidBrush SB = new SolidBrush(_textColor);
            if (_useTextBorder)
            {
                G.DrawTextBorder(
                _title,
                Font,
                _textColor,
                ControlPaint.Dark(_textColor),
                R, SF
            );
            }
            else
            {
                G.DrawString(_title, this.Font, SB, R, SF);
            } 
            SB.Dispose();
            SF.Dispose();
            // The icon fills a square inset by an eighth of the header: a header of 30 gives an
            // inset of 3 and a side of 23 (30 - 30/4 with integer division).
            if (_icon != null)
            {
                G.DrawIcon(
                    AllowMouseEnterChangeTitle
                    ? (ActionMouseEnter ? _icon.ChangeColor(ActionColor) : _icon)
                    : _icon,
                    new Rectangle(_headerHeight / 8, _headerHeight / 8, _headerHeight - _headerHeight / 4, _headerHeight - _headerHeight / 4)
                    );
            }
            // A one-pixel frame just inside the header, shading from the back color lightened by
            // half at the top to the plain back color at HeaderHeight.
            if (_useGradientBorder)
            {
                LinearGradientBrush gradientBrush = new LinearGradientBrush(
                    new PointF(0, 0),
                    new PointF(0, this.HeaderHeight),
                    ControlPaint.Light(this.BackColor, 0.5f),
                    this.BackColor);
                Pen gradientPen = new Pen(gradientBrush, 1);
                G.DrawRectangle(gradientPen, new Rectangle(1, 1, this.Width - 3, this.HeaderHeight - 3));
                gradientBrush.Dispose();
                gradientPen.Dispose();
            }
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // Double-clicking anywhere in the header with the left button toggles the state as
            // long as folding is allowed; the header test uses the Y from the last mouse move.
            if (_mouseMoveY <= _headerHeight && _allowFold && e.Button == MouseButtons.Left)
            {
                this.State = _state == States.Open ? States.Close : States.Open;
            }
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // A single left click toggles only while the pointer is in the arrow area, which
            // OnMouseMove tracks in arrowAero.
            if (arrowAero && ShowArrowIcon && e.Button == MouseButtons.Left && _mouseMoveY <= _headerHeight && _allowFold)
            {
                this.State = _state == States.Open ? States.Close : States.Open;
            }
        }
        /// <summary>
        /// Besides laying out the inner panel again, an anchored panel snaps back under its anchor
        /// whenever it moves and takes the anchor's parent, so it cannot be dragged away while
        /// AnchorOther is set.
        /// </summary>
        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            InitPanel();
            if(AnchorOther != null)
            {
                Location = new Point(AnchorOther.Location.X, AnchorOther.Location.Y + AnchorOther.Height + AnchorOtherHeight);
                Parent = AnchorOther.Parent;
            }
        }
        /// <summary>
        /// Removes the hover handlers that OnLoad added, reaching descendants through
        /// DisposeClldren.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            foreach (Control item in Controls)
            {
                if (item.HasChildren)
                {
                    DisposeClldren(item);
                }
                item.MouseEnter -= new EventHandler(Item_MouseEnter);
                item.MouseLeave -= new EventHandler(Item_MouseLeave);
            }
        }
        private void DisposeClldren(Control Ctl)
        {
            foreach (Control item in Ctl.Controls)
            {
                item.MouseEnter -= new EventHandler(Item_MouseEnter);
                item.MouseLeave -= new EventHandler(Item_MouseLeave);
                if (item.HasChildren)
                {
                    DisposeClldren(item);
                }
            }
        }
    }

    /// <summary>
    /// Designer that exposes the inner panel under the name panel so controls can be dropped into
    /// it at design time, and supplies the smart-tag action list.
    /// </summary>
    internal class JalbetorFoldPanelDesigner : System.Windows.Forms.Design.ControlDesigner
    {
        private JalbetorFoldPanel container;
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            container = (JalbetorFoldPanel)component;
            EnableDesignMode(container.ChildPanel, "panel");
        }

        private DesignerActionListCollection lists = new DesignerActionListCollection();
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The collection is rebuilt on every request, so the action list is always created
                // for the current component.
                lists.Clear();
                lists.Add(new MiracFoldContainerDesignerActionList(this.Component));
                return lists;
            }
        }
    }

    /// <summary>
    /// Smart-tag actions that toggle filling the parent and toggle folding, with labels chosen by
    /// the current Dock and State.
    /// </summary>
    class MiracFoldContainerDesignerActionList : DesignerActionList
    {
        private JalbetorFoldPanel _Container;
        private DesignerActionUIService designerActionUISvc = null;
        public MiracFoldContainerDesignerActionList(IComponent Contrl)
            : base(Contrl)
        {
            _Container = Contrl as JalbetorFoldPanel;
            // Cache a reference to DesignerActionUIService, so the
            // DesignerActionList can be refreshed.
            this.designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
        }
        /// <summary>
        /// Toggles only between Fill and None; any other Dock value is left as it is, and
        /// GetSortedActionItems then offers no dock item. Refresh rebuilds the smart tag so its
        /// labels follow the new value.
        /// </summary>
        public void ChangeDock()
        {
            if (_Container == null)
                return;
            if (_Container.Dock == DockStyle.Fill)
            {
                _Container.Dock = DockStyle.None;
            }
            else if (_Container.Dock == DockStyle.None)
            {
                _Container.Dock = DockStyle.Fill;
            }
            this.designerActionUISvc.Refresh(this.Component);
        }
        /// <summary>
        /// Goes through the State setter, so it takes effect only when Dock is None or Top.
        /// </summary>
        public void ChangeState()
        {
            if (_Container == null)
                return;
            if (_Container.State == JalbetorFoldPanel.States.Open)
            {
                _Container.State = JalbetorFoldPanel.States.Close;
            }
            else
            {
                _Container.State = JalbetorFoldPanel.States.Open;
            }
            this.designerActionUISvc.Refresh(this.Component);
        }
        /// <summary>
        /// A dock item appears only for None or Fill, and exactly one state item always appears,
        /// labeled by the current state.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection actionItems = new DesignerActionItemCollection();
            if (_Container.Dock == DockStyle.None)
            {
                actionItems.Add(new DesignerActionMethodItem(this, "ChangeDock", "在父容器中停靠"));
            }
            if (_Container.Dock == DockStyle.Fill)
            {
                actionItems.Add(new DesignerActionMethodItem(this, "ChangeDock", "取消在父容器中停靠"));
            }
            if (_Container.State == JalbetorFoldPanel.States.Close)
            {
                actionItems.Add(new DesignerActionMethodItem(this, "ChangeState", "展开容器"));
            }
            if (_Container.State == JalbetorFoldPanel.States.Open)
            {
                actionItems.Add(new DesignerActionMethodItem(this, "ChangeState", "折叠容器"));
            }
            return actionItems;
        }
    }
}
