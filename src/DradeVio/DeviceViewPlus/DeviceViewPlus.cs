/*
 * Shows a set of device items as an owner-drawn grid of fixed-size cards, with its own vertical
 * and horizontal scroll bars, hover highlighting, single or multiple selection and a colour scheme
 * for each device status. Each change to the item list (add, change, remove, clear) recomputes the
 * scroll bars and asks for a repaint. During painting, SetItemsRect turns the current scroll
 * offsets into a screen rectangle for every item from the top visible row on, then each card is
 * drawn. The mouse handlers hit-test against those same stored rectangles to track the hovered and
 * pressed index. OnMouseClick compares the two indexes to decide on selection changes and events,
 * so hit testing depends on the rectangles from the last paint.
 */
using PrineLin.ConfigClass;
using PrineLin.ListView;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ScrollBar = PrineLin.ListView.ScrollBar;
using ScrollOrientation = PrineLin.ListView.ScrollOrientation;

namespace PrineLin.DradeVio.DeviceViewPlus
{
    /// <summary>
    /// Paints itself through the DrawControl and InitControl overrides, and hosts two scroll bars
    /// as child controls.
    /// </summary>
    public class DeviceViewPlus : JalbetorControlBase
    {
        #region Variables

        /// <summary>
        /// Thickness in pixels of both scroll bars. It is also the gap kept at each end of a bar
        /// and the extra scroll range added while the vertical bar shows.
        /// </summary>
        private const int _scrollBar = 15;
        /// <summary>
        /// Changed only by left clicks and by clearing the list, so it can differ from the items'
        /// own Selected flags after other changes.
        /// </summary>
        private List<DeviceViewItem> _selectedItems = new List<DeviceViewItem>();
        /// <summary>
        /// Replaced through the Items setter, which moves the list's event handlers to the new list
        /// so the hooks made in the constructor keep working.
        /// </summary>
        private MiracleList<DeviceViewItem> _items;
        private ScrollBar _hsBar = new ScrollBar();
        private ScrollBar _vsBar = new ScrollBar();
        /// <summary>
        /// Gap in pixels between neighbouring cards, both across and down. Zero is allowed and
        /// negative values throw.
        /// </summary>
        private int _itemSplit = 5;
        /// <summary>
        /// Card size in pixels. Each step of the grid is this size plus _itemSplit, so 220 + 5 =
        /// 225 across and 300 + 5 = 305 down with the defaults.
        /// </summary>
        private int _itemWidth = 220;
        private int _itemHeight = 300;
        private Image _lockIcon;
        /// <summary>
        /// Index of the card under the cursor, or -1 for none. DrawControl compares it with each
        /// index to draw the hover frame.
        /// </summary>
        private int _mouseMoveKey = -1;
        /// <summary>
        /// Index of the card under the last mouse press, or -1. A click counts only when it equals
        /// the hover index.
        /// </summary>
        private int _mouseDownKey = -1;
        /// <summary>
        /// Used in single-select mode so that a click on another card can switch the earlier one
        /// off.
        /// </summary>
        private DeviceViewItem _lastSelectItem = null;
        /// <summary>
        /// When true and item 0 has status Create, item 0 is drawn as a "+" tile that cannot be
        /// selected and raises CreateItemClicked.
        /// </summary>
        private bool _showCreateItem = true;
        /// <summary>
        /// Picks between the toggle-list behaviour and the one-at-a-time behaviour in OnMouseClick.
        /// </summary>
        private bool _multipleSelect = false;
        private Color _hoverColor = Color.DarkOrange;
        private Color _selectedColor = Color.DodgerBlue;
        private Color _scrollBarBackColor;
        private Color _scrollBarSliderColorNormalColor = Color.DimGray;
        private Color _scrollBarSliderColorHoverColor = Color.DodgerBlue;
        private bool _showScrollBarRound = false;
        private bool _showSelectedDottedLine = false;
        private bool _showIndex = true;
        private Color _itemBackColor = Color.DimGray;
        #endregion

        #region Events

        /// <summary>
        /// 点击项
        /// </summary>
        public event Action<DeviceViewItem, int> ItemClicked;

        /// <summary>
        /// 点击创建项
        /// </summary>
        public event Action CreateItemClicked;

        /// <summary>
        /// 右键点击项
        /// </summary>
        public event Action<DeviceViewItem, int> ItemRightMouseClicked;
        #endregion

        #region Properies

        #region Browsable(true)

        /// <summary>
        /// 索引字体
        /// </summary>
        [Description("索引字体")]
        [Category("Font Properties")]
        public Font IndexFont { get; set; } = new Font("宋体", 42, FontStyle.Bold);

        /// <summary>
        /// 数字字体
        /// </summary>
        [Description("数字字体")]
        [Category("Font Properties")]
        public Font NumFont { get; set; } = new Font("宋体", 9, FontStyle.Bold);

        /// <summary>
        /// 标题字体
        /// </summary>
        [Description("标题字体")]
        [Category("Font Properties")]
        public Font TitleFont { get; set; } = new Font("宋体", 12);

        /// <summary>
        /// 元素集合
        /// </summary>
        [Description("元素集合")]
        [Category("View Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual MiracleList<DeviceViewItem> Items
        {
            get { return _items; }
            set
            {
                // The list's handlers move to the new list, whose items are adopted.
                _items.HandEventsTo(value);
                _items = value;
                foreach (DeviceViewItem s in _items)
                    s.Parent = this;
                // The number of rows can change with the new list, so the scroll ranges are
                // recomputed before the repaint.
                ShowOrHideBar();
                Invalidate();
            }
        }

        /// <summary>
        /// 选中的元素集合
        /// </summary>
        [Description("选中的元素集合")]
        [Category("View Properties")]
        [ReadOnly(true)]
        public List<DeviceViewItem> SelectedItems { get { return _selectedItems; } }
        #endregion

        #region Browsable(false)
        /// <summary>
        /// 索引
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public DeviceViewItem this[int index]
        {
            get { return _items[index]; }
            set { _items[index] = value; }
        }
        #endregion

        #region ReadOnly(true)

        /// <summary>
        /// 上一个选中的元素
        /// </summary>
        [Description("上一个选中的元素")]
        [Category("View Properties")]
        public DeviceViewItem LastSelectItem { get { return _lastSelectItem; } }
        #endregion

        #region 其他属性

        /// <summary>
        /// 是否显示创建页，只有项类型为Create时，并且为第一项才生效
        /// </summary>
        [Description("是否显示创建页，只有项类型为Create时，并且为第一项才生效")]
        [Category("View Properties")]
        public bool ShowCreateItem { get { return _showCreateItem; } set { _showCreateItem = value; Invalidate(); } }

        /// <summary>
        /// 间隔距离
        /// </summary>
        [Description("间隔距离")]
        [Category("View Properties")]
        public int ItemSplit { get { return _itemSplit; } set { if (value >= 0) { _itemSplit = value; ShowOrHideBar(); Invalidate(); } else { throw new Exception("too small"); } } }

        /// <summary>
        /// 是否允许多选
        /// </summary>
        [Description("是否允许多选")]
        [Category("View Properties")]
        public bool MultipleSelect { get { return _multipleSelect; } set { _multipleSelect = value; } }

        /// <summary>
        /// 元素宽度
        /// </summary>
        [Description("元素宽度")]
        [Category("View Properties")]
        public int ItemWidth { get { return _itemWidth; } set { if (value >= 50) { _itemWidth = value; ShowOrHideBar(); Invalidate(); } else { throw new Exception("too small"); } } }

        /// <summary>
        /// 元素高度
        /// </summary>
        [Description("元素高度")]
        [Category("View Properties")]
        public int ItemHeight { get { return _itemHeight; } set { if (value >= 50) { _itemHeight = value; ShowOrHideBar(); Invalidate(); } else { throw new Exception("too small"); } } }

        /// <summary>
        /// 管控图标
        /// </summary>
        [Description("管控图标")]
        [Category("View Properties")]
        public Image LockIcon { get { return _lockIcon; } set { _lockIcon = value; } }
        #endregion

        #region Styles Properties

        /// <summary>
        /// 悬浮颜色
        /// </summary>
        [Description("悬浮颜色")]
        [Category("Styles Properties")]
        public Color HoverColor { get { return _hoverColor; } set { _hoverColor = value; Invalidate(); } }

        /// <summary>
        /// 元素背景颜色
        /// </summary>
        [Description("元素背景颜色")]
        [Category("Styles Properties")]
        public Color ItemBackColor { get { return _itemBackColor; } set { _itemBackColor = value; Invalidate(); } }

        /// <summary>
        /// 选中时是否显示虚线
        /// </summary>
        [Description("选中时是否显示虚线")]
        [Category("Styles Properties")]
        public bool ShowSelectedDottedLine { get { return _showSelectedDottedLine; } set { _showSelectedDottedLine = value; Invalidate(); } }

        /// <summary>
        /// 选中颜色
        /// </summary>
        [Description("选中颜色")]
        [Category("Styles Properties")]
        public Color SelectColor { get { return _selectedColor; } set { _selectedColor = value; Invalidate(); } }

        /// <summary>
        /// 滚动条背景色
        /// </summary>
        [Description("滚动条背景色")]
        [Category("ScrollBar Properties")]
        public Color ScrollBarBackColor { get { return _scrollBarBackColor; } set { _hsBar.BackColor = _vsBar.BackColor = _scrollBarBackColor = value; } }

        /// <summary>
        /// 滚动条一般颜色
        /// </summary>
        [Description("滚动条一般颜色")]
        [Category("ScrollBar Properties")]
        public Color ScrollBarSliderColorNormalColor { get { return _scrollBarSliderColorNormalColor; } set { _hsBar.NormalColor = _vsBar.NormalColor = _scrollBarSliderColorNormalColor = value; } }

        /// <summary>
        /// 滚动条激活颜色
        /// </summary>
        [Description("滚动条激活颜色")]
        [Category("ScrollBar Properties")]
        public Color ScrollBarSliderColorHoverColor { get { return _scrollBarSliderColorHoverColor; } set { _hsBar.ActiveColor = _hsBar.HoverColor = _scrollBarSliderColorHoverColor = _scrollBarSliderColorHoverColor = _vsBar.HoverColor = _vsBar.ActiveColor = value; } }

        /// <summary>
        /// 滚动条是否使用圆角风格
        /// </summary>
        [Description("滚动条是否使用圆角风格")]
        [Category("ScrollBar Properties")]
        public bool ShowScrollBarRound { get { return _showScrollBarRound; } set { _vsBar.UseRound = _hsBar.UseRound = _showScrollBarRound = value; } }

        /// <summary>
        /// 是否显示索引
        /// </summary>
        [Description("是否显示索引")]
        [Category("Styles Properties")]
        public bool ShowIndex { get { return _showIndex; } set { _showIndex = value; Invalidate(); } }

        /// <summary>
        /// 鼠标移动下的项索引
        /// </summary>
        private int MouseMoveKey
        {
            set
            {
                // The repaint happens only when the hover moves to a different card, so moving the
                // mouse within one card does not redraw the control.
                if (_mouseMoveKey != value)
                {
                    _mouseMoveKey = value;
                    Invalidate();
                }
            }
            get { return _mouseMoveKey; }
        }

        /// <summary>
        /// 鼠标按下时的项索引
        /// </summary>
        private int MouseDownKey
        {
            set
            {
                // Unlike MouseMoveKey, a change here does not repaint, because a press alone
                // changes nothing on screen.
                if (_mouseDownKey != value)
                {
                    _mouseDownKey = value;
                }
            }
            get { return _mouseDownKey; }
        }

        /// <summary>
        /// 自定义激活文本
        /// </summary>
        public string CustomTitle { get; set; } = "未激活";

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// 构造方法
        /// </summary>
        public DeviceViewPlus()
        {
            // Each list event keeps the scroll bars and the picture in step with the contents. An
            // added item is also given this control as its Parent.
            _items = new MiracleList<DeviceViewItem>();
            _items.eventItemAdd += delegate (DeviceViewItem s) { s.Parent = this; ShowOrHideBar(); Invalidate(); };
            _items.eventItemChanged += s => { Invalidate(); };
            // On clear, the selection state is dropped as well. Both bars are hidden explicitly
            // after ShowOrHideBar, because with one empty row that method can still decide the
            // content needs a bar.
            _items.eventItemsClear += delegate () { ShowOrHideBar(); Invalidate(); _selectedItems.Clear(); _lastSelectItem = null; _vsBar.Hide(); _hsBar.Hide(); };
            _items.eventItemRemove += delegate () { ShowOrHideBar(); Invalidate(); };
        }
        #endregion

        #region Methods

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void InitControl()
        {
            // Each bar runs along one edge inside the padding. It is 30 px shorter than that edge
            // so that _scrollBar pixels stay free at both ends, and it starts _scrollBar pixels in
            // from the corner.
            _vsBar.ScrollOrientation = ScrollOrientation.Vertical;
            _hsBar.ScrollOrientation = ScrollOrientation.Horizontal;
            Rectangle r = GetValidRect();
            _vsBar.Width = _scrollBar;
            _vsBar.Height = r.Height - 30;
            _hsBar.Width = r.Width - 30;
            _hsBar.Height = _scrollBar;
            // The vertical bar hugs the right padding edge and the horizontal bar hugs the bottom
            // padding edge. OnResize repeats this same geometry.
            _vsBar.Location = new Point(Width - Padding.Right - _scrollBar, r.Y + _scrollBar);
            _hsBar.Location = new Point(r.X + _scrollBar, Height - Padding.Bottom - _scrollBar);
            // A scroll only needs a repaint. The new offset is read from the bars' Value when
            // SetItemsRect runs during that paint.
            _hsBar.ValueChanged += _hsBar_ValueChanged;
            _vsBar.ValueChanged += _vsBar_ValueChanged;
            Controls.Add(_vsBar);
            Controls.Add(_hsBar);
        }
        // 垂直滚动条值改变
        private void _vsBar_ValueChanged(object sender, ScrollValueEventArgs e)
        {
            Invalidate();
        }
        // 水平滚动条值改变
        private void _hsBar_ValueChanged(object sender, ScrollValueEventArgs e)
        {
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Same sizing and placement as in InitControl, followed by a fresh decision about
            // which bars are needed for the new size.
            Rectangle r = GetValidRect();
            _vsBar.Width = _scrollBar;
            _vsBar.Height = r.Height - 30;
            _hsBar.Width = r.Width - 30;
            _hsBar.Height = _scrollBar;
            _vsBar.Location = new Point(Width - Padding.Right - _scrollBar, r.Y + _scrollBar);
            _hsBar.Location = new Point(r.X + _scrollBar, Height - Padding.Bottom - _scrollBar);
            ShowOrHideBar();
            Invalidate();
        }

        // 显示或隐藏滚动条
        private void ShowOrHideBar()
        {
            // Total content height with no gap after the last row. Three rows of 300 with a gap of
            // 5 give 3 * 305 - 5 = 910.
            int conHeight = GetItemsActualRows() * (_itemHeight + _itemSplit) - _itemSplit;
            int viewHeight = GetValidRect().Height;
            if (viewHeight > conHeight)
            {
                _vsBar.Hide();
                // Resetting to the minimum scrolls the view back to the top, so no old offset is
                // left hiding rows once the bar disappears.
                _vsBar.Value = _vsBar.Minimum;
            }
            else
            {
                // This adds up to conHeight plus the top and bottom padding. ViewSize is the
                // visible height, so the slider length reflects how much of the content is in
                // view.
                _vsBar.Maximum = conHeight - viewHeight + Padding.Top + Padding.Bottom + viewHeight;
                _vsBar.ViewSize = viewHeight;
                _vsBar.Show();
            }

            // Content width uses the column count from GetCanShowColumns. That count can include
            // one partly visible extra column, so the content can be wider than the view, and the
            // horizontal bar then appears.
            int conWidth = GetCanShowColumns() * (_itemWidth + _itemSplit) - _itemSplit;
            int viewWidth = GetValidRect().Width;
            // When the vertical bar shows, its strip is taken out of the width that is available
            // for cards before comparing.
            if ((_vsBar.Visible ? (viewWidth - _scrollBar) : viewWidth) > conWidth)
            {
                _hsBar.Hide();
                _hsBar.Value = _hsBar.Minimum;
            }
            else
            {
                // Built the same way as the vertical range: content width plus left and right
                // padding. ViewSize is the visible width.
                _hsBar.Maximum = conWidth - viewWidth + Padding.Left + Padding.Right + viewWidth;
                _hsBar.ViewSize = viewWidth;
                _hsBar.Show();
            }

            // Fewer items than columns means everything sits in one row that already fits, so the
            // horizontal bar is removed whatever the width test above decided.
            if (GetCanShowColumns() > _items.Count)
            {
                _hsBar.Hide();
                _hsBar.Value = _hsBar.Minimum;
            }

            // While the vertical bar is visible, both ranges grow by one bar thickness so the last
            // row and column can scroll clear of the bar strips.
            if (_vsBar.Visible)
                _hsBar.Maximum += _scrollBar;
            if (_vsBar.Visible)
                _vsBar.Maximum += _scrollBar;
        }
        protected override void OnMouseMove(MouseEventArgs e) // 鼠标移动时
        {
            base.OnMouseMove(e);
            GetItemsActualRows();
            int col = GetCanShowColumns();
            int bottom = GetValidRect().Bottom;
            // First item of the topmost row the scroll offset reaches: rows scrolled past times
            // the column count. With Value 610, a step of 305 and 4 columns, the scan starts at
            // item 8.
            int j = _vsBar.Value / (_itemHeight + _itemSplit) * col;
            Region region = new Region();
            // Uses the Rect values stored by SetItemsRect in the last paint, so the scan begins at
            // the same first row that was laid out.
            for (int i = j; i < _items.Count; i++)
            {
                region?.Dispose();
                // Items below the valid rectangle cannot be under the cursor. Because items are
                // laid out in rows, the scan can stop at the first such item.
                if (_items[i].Rect.Y > bottom)
                {
                    break;
                }
                region = new Region(_items[i].Rect);
                // The first card containing the point wins. Cards do not overlap while _itemSplit
                // is at least zero.
                if (region.IsVisible(e.Location))
                {
                    MouseMoveKey = i;
                    return;
                }
            }
            // The cursor is over a gap, the padding or empty space, so no card is hovered.
            MouseMoveKey = -1;
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Clears the hover frame once the cursor is outside the control.
            MouseMoveKey = -1;
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // In the standard WinForms event order MouseClick comes before MouseUp, so the click
            // handler still sees the pressed index. This reset then readies it for the next press.
            MouseDownKey = -1;
        }
        protected override void OnMouseDown(MouseEventArgs e) // 鼠标按下
        {
            base.OnMouseDown(e);
            GetItemsActualRows();
            int col = GetCanShowColumns();
            int bottom = GetValidRect().Bottom;
            // Same row-based start and hit test as OnMouseMove, but the index is recorded as the
            // pressed card.
            int j = _vsBar.Value / (_itemHeight + _itemSplit) * col;
            Region region = new Region();
            for (int i = j; i < _items.Count; i++)
            {
                region?.Dispose();
                if (_items[i].Rect.Y > bottom)
                {
                    break;
                }
                region = new Region(_items[i].Rect);
                if (region.IsVisible(e.Location))
                {
                    MouseDownKey = i;
                    return;
                }
            }
            MouseDownKey = -1;
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left) // 左键点击事件
            {
                // A click counts only if the button went down and came up over the same card.
                // Pressing on one card and releasing over another does nothing.
                if (_mouseDownKey == _mouseMoveKey && _mouseMoveKey != -1)
                {
                    DeviceViewItem v = _items[_mouseMoveKey];
                    if (_multipleSelect) // 多选启用
                    {
                        // Skips selection for the create tile, meaning index 0 with status Create
                        // while ShowCreateItem is on. Any other card, or that same card with the
                        // option off, is selectable.
                        if (v.StatusType != DeviceViewItem.StatusTypes.Create || _mouseMoveKey != 0 || !_showCreateItem)
                        {
                            // _mouseDownKey equals _mouseMoveKey here, so this toggles v. The list
                            // membership test then keeps _selectedItems matching the new flag.
                            _items[_mouseDownKey].Selected = !v.Selected;
                            if (_selectedItems.Contains(v))
                            {
                                _selectedItems.Remove(v);
                            }
                            else
                            {
                                _selectedItems.Add(v);
                            }
                        }
                    }
                    else // 默认单选
                    {
                        if (v.StatusType != DeviceViewItem.StatusTypes.Create || _mouseMoveKey != 0 || !_showCreateItem)
                        {
                            // Toggling allows a second click on the same card to clear it. Another
                            // card that was selected earlier is switched off, so at most that card
                            // and v change.
                            v.Selected = !v.Selected;
                            if (_lastSelectItem != null && _lastSelectItem != v)
                            {
                                _lastSelectItem.Selected = false;
                            }

                            if (v.Selected)
                            {
                                _lastSelectItem = v;
                            }
                            // The list is rebuilt to hold only v or nothing. _lastSelectItem still
                            // refers to v after v is toggled off, and the next click on another
                            // card simply turns off a card that is already off.
                            _selectedItems.Clear();
                            if (v.Selected)
                            {
                                _selectedItems.Add(v);
                            }
                        }
                    }

                    // Raised for every counted left click, the create tile included and whether or
                    // not the selection changed, before any CreateItemClicked.
                    ItemClicked?.Invoke(v, _mouseDownKey);
                    // Mirrors the selection guard: the create tile raises its own event in
                    // addition to ItemClicked.
                    if (_mouseMoveKey == 0 && v.StatusType == DeviceViewItem.StatusTypes.Create && _showCreateItem) // 点击创建项
                    {
                        CreateItemClicked?.Invoke();
                    }
                }
            }
            else // 右键点击事件
            {
                // Any button other than left reaches this branch. It never changes the selection,
                // and reports the card only if that card is already selected.
                if (_mouseDownKey == _mouseMoveKey && _mouseMoveKey != -1)
                {
                    DeviceViewItem v = _items[_mouseMoveKey];
                    // With ShowCreateItem on, index 0 with status Create never raises the
                    // right-click event. With it off, that card is treated like any other.
                    if (_showCreateItem)
                    {
                        if (v.StatusType != DeviceViewItem.StatusTypes.Create || _mouseMoveKey != 0)
                        {
                            if (v.Selected)
                            {
                                ItemRightMouseClicked?.Invoke(v, _mouseMoveKey);
                            }
                        }
                    }
                    else
                    {
                        if (v.Selected)
                        {
                            ItemRightMouseClicked?.Invoke(v, _mouseMoveKey);
                        }
                    }
                }
            }
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // The wheel scrolls vertically whenever the vertical bar is shown, and scrolls
            // horizontally only when the vertical bar is hidden.
            if (_vsBar.Visible)
            {
                if (e.Delta > 0)
                {
                    if (_vsBar.Value > _vsBar.Minimum)
                    {
                        // One notch moves a quarter of a card height, so 300 / 4 = 75 px with the
                        // defaults. Horizontal steps are a fifth of the card width, 220 / 5 = 44
                        // px.
                        _vsBar.Value -= _itemHeight / 4;
                    }
                }
                else
                {
                    if (_vsBar.Value < _vsBar.Maximum)
                    {
                        _vsBar.Value += _itemHeight / 4;
                    }
                }
            }
            else if (_hsBar.Visible)
            {
                if (e.Delta > 0)
                {
                    if (_hsBar.Value > _hsBar.Minimum)
                    {
                        _hsBar.Value -= _itemWidth / 5;
                    }
                }
                else
                {
                    if (_hsBar.Value < _hsBar.Maximum)
                    {
                        _hsBar.Value += _itemWidth / 5;
                    }
                }
            }
        }
        // 绘制类容
        protected override void DrawControl(Graphics G) // 绘制控件
        {
            // The clip is the padded area minus the strip of each visible bar, so cards scrolled
            // under a bar are not painted over it.
            if (!_vsBar.Visible && !_hsBar.Visible)
            {
                G.Clip = new Region(new Rectangle(Padding.Left, Padding.Top, Width - Padding.Left - Padding.Right, Height - Padding.Top - Padding.Bottom));
            }
            else if (_vsBar.Visible && !_hsBar.Visible)
            {
                G.Clip = new Region(new Rectangle(Padding.Left, Padding.Top, Width - Padding.Left - Padding.Right - _scrollBar, Height - Padding.Top - Padding.Bottom));
            }
            else if (!_vsBar.Visible && _hsBar.Visible)
            {
                G.Clip = new Region(new Rectangle(Padding.Left, Padding.Top, Width - Padding.Left - Padding.Right, Height - Padding.Top - Padding.Bottom - _scrollBar));
            }
            else
                G.Clip = new Region(new Rectangle(Padding.Left, Padding.Top, Width - Padding.Left - Padding.Right - _scrollBar, Height - Padding.Top - Padding.Bottom - _scrollBar));
            G.SmoothingMode = SmoothingMode.None;
            #region 文本元素绘制
            // Must run before the loop: it sets the Rect of every card from the current scroll
            // offsets, and both painting and the mouse hit tests read those Rects.
            SetItemsRect(); // 设置项的矩形
            GetItemsActualRows();
            int col = GetCanShowColumns(); // 列数
            int bottom = GetValidRect().Bottom; // 有效矩形底边
            // Same first visible item as in the mouse handlers, so rows scrolled fully out of view
            // are never painted.
            int j = _vsBar.Value / (_itemHeight + _itemSplit) * col;
            // 预声明字体使用减少开销
            Font titleFont = TitleFont;
            Font indexFont = IndexFont;
            Font numFont = NumFont;
            #region 画笔
            // Pens and brushes are created once per paint, reused for every card, and disposed
            // when the loop ends.
            using (Pen pnHover = new Pen(_hoverColor, 2))
            using (SolidBrush sHover = new SolidBrush(Color.FromArgb(20, _hoverColor)))
            using (SolidBrush sSelected = new SolidBrush(Color.FromArgb(100, _selectedColor)))
            using (Pen pnSelected = new Pen(_selectedColor, 2))
            using (StringFormat sf = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (Pen pnIp1 = new Pen(Color.Green))
            using (SolidBrush sIp1 = new SolidBrush(Color.FromArgb(30, Color.Green)))
            using (SolidBrush sIp2 = new SolidBrush(_itemBackColor))
            #endregion
            {
                for (int i = j; i < _items.Count; i++)
                {
                    // 首先判断是不是有效矩形，如果高度超出有效矩形，就break
                    DeviceViewItem d = _items[i];
                    // Cards are stored row by row, so the first card starting below the valid area
                    // ends the loop for all later ones.
                    if (d.Rect.Y > bottom)
                    {
                        break;
                    }
                    // 绘制内矩形
                    Rectangle inRect = _items[i].Rect;
                    // Filled background inset 9 px on each side, with the selection fill inset 5
                    // px. A 220 x 300 card gives a 202 x 282 face and a 210 x 290 selection area.
                    Rectangle bRect = new Rectangle(inRect.X + 9, inRect.Y + 9, inRect.Width - 18, inRect.Height - 18);
                    Rectangle selectRect = new Rectangle(inRect.X + 5, inRect.Y + 5, inRect.Width - 10, inRect.Height - 10);
                    G.FillRectangle(sIp2, bRect);
                    // 绘制‘+’
                    if (_showCreateItem && d.StatusType == DeviceViewItem.StatusTypes.Create && i == 0)
                    {
                        // Only the create tile gets the large orange "+"; its text block is
                        // skipped further down.
                        G.DrawTextBorder("+", indexFont, Color.Orange, Color.Black, bRect);
                    }
                    // 绘制索引 && 绘制其他文本
                    if (_showIndex)
                    {
                        // When item 0 is the create tile it takes no number, so card 1 shows "1".
                        // Otherwise numbering is i + 1, so card 0 shows "1". The create tile
                        // itself falls into the else branch and gets no number.
                        if (_showCreateItem && i != 0 && _items[0].StatusType == DeviceViewItem.StatusTypes.Create)
                        {
                            G.DrawTextBorder((i + (_showCreateItem ? 0 : 1)).ToString(), indexFont, Color.FromArgb(10, Color.Silver), Color.FromArgb(20, Color.Gray), bRect);
                        }
                        else
                        {
                            if (_showCreateItem && _items[0].StatusType == DeviceViewItem.StatusTypes.Create)
                            {
                                if (i != 0)
                                    G.DrawTextBorder((i + 1).ToString(), indexFont, Color.FromArgb(10, Color.Silver), Color.FromArgb(20, Color.Gray), bRect);
                            }
                            else
                            {
                                G.DrawTextBorder((i + 1).ToString(), indexFont, Color.FromArgb(10, Color.Silver), Color.FromArgb(20, Color.Gray), bRect);
                            }
                        }
                    }
                    // DrawString
                    // ----------------------- 用户设备名称 -------------
                    #region 其他文本
                    if (!(_showCreateItem && _items[0].StatusType == DeviceViewItem.StatusTypes.Create && d.StatusType == DeviceViewItem.StatusTypes.Create))
                    {
                        // 绘制设备状态
                        Rectangle statusRect = new Rectangle(bRect.X, bRect.Y, bRect.Width, 30);
                        // Fixed bands inside the face, measured from its top or bottom. For a face
                        // 282 high: status 0–30, IP 30–90, Location 90–150, Name 162–192, Model
                        // 192–252, SN 252–282.
                        Rectangle device_name = new Rectangle(bRect.X, bRect.Y + bRect.Height - 30, bRect.Width, 30);
                        Rectangle device_sn = new Rectangle(bRect.X, bRect.Y + 30, bRect.Width, 60);
                        Rectangle device_model = new Rectangle(bRect.X, bRect.Y + bRect.Height - 90, bRect.Width, 60);
                        Rectangle device_ip = new Rectangle(bRect.X, bRect.Y + 90, bRect.Width, 60);
                        Rectangle device_location = new Rectangle(bRect.X, bRect.Y + bRect.Height - 120, bRect.Width, 30);
                        // Every status except Create tints the face with a 30-alpha wash and fills
                        // the top and bottom bands in its colour. The top band gets the status
                        // label, and CannotUse shows CustomTitle there.
                        switch (d.StatusType)
                        {
                            case DeviceViewItem.StatusTypes.Normal:
                                sIp1.Color = Color.FromArgb(30, Color.Green);
                                G.FillRectangle(sIp1, bRect); // 设备绘制区域
                                G.FillRectangle(Brushes.Green, statusRect);
                                G.FillRectangle(Brushes.Green, device_name); // 设备名称区域
                                G.DrawTextBorder("在线", titleFont, Color.White, ControlPaint.Dark(Color.Green), statusRect);
                                break;
                            case DeviceViewItem.StatusTypes.Maintenance:
                                sIp1.Color = Color.FromArgb(30, Color.Orange);
                                G.FillRectangle(sIp1, bRect); // 设备绘制区域
                                G.FillRectangle(Brushes.Orange, statusRect);
                                G.FillRectangle(Brushes.Orange, device_name); // 设备名称区域
                                G.DrawTextBorder("维护", titleFont, Color.White, ControlPaint.Dark(Color.Orange), statusRect);
                                break;
                            case DeviceViewItem.StatusTypes.Fault:
                                sIp1.Color = Color.FromArgb(30, Color.DarkRed);
                                G.FillRectangle(sIp1, bRect); // 设备绘制区域
                                G.FillRectangle(Brushes.DarkRed, statusRect);
                                G.FillRectangle(Brushes.DarkRed, device_name); // 设备名称区域
                                G.DrawTextBorder("故障", titleFont, Color.White, ControlPaint.Dark(Color.Red), statusRect);
                                break;
                            case DeviceViewItem.StatusTypes.CannotUse:
                                sIp1.Color = Color.FromArgb(30, Color.Black);
                                G.FillRectangle(sIp1, bRect); // 设备绘制区域
                                G.FillRectangle(Brushes.Black, statusRect);
                                G.FillRectangle(Brushes.Black, device_name); // 设备名称区域
                                G.DrawTextBorder(CustomTitle, titleFont, Color.White, Color.Black, statusRect);
                                break;
                            case DeviceViewItem.StatusTypes.Offline:
                                sIp1.Color = Color.FromArgb(30, Color.Gray);
                                G.FillRectangle(sIp1, bRect); // 设备绘制区域
                                G.FillRectangle(Brushes.Gray, statusRect);
                                G.FillRectangle(Brushes.Gray, device_name); // 设备名称区域
                                G.DrawTextBorder("离线", titleFont, Color.White, ControlPaint.Dark(Color.Gray), statusRect);
                                break;
                            case DeviceViewItem.StatusTypes.Create:
                                break;
                        }
                        // 使用垂直中心格式绘制式文本
                        G.DrawString(d.Model, titleFont, Brushes.White, device_model, sf); // 设备型号
                        // 绘制用户数
                        G.DrawImage(Images.IMGS.user_white, new Rectangle(statusRect.X + 5, statusRect.Y + 5, statusRect.Height - 10, statusRect.Height - 10));
                        // Card fields are placed by the band each rectangle covers, not by its
                        // variable name. SN goes in the bottom band, IP in the band below the
                        // status strip, Location below that, and Name above Model.
                        G.DrawString(d.SN, titleFont, Brushes.White, device_name, sf); // 设备SN
                        G.DrawString(d.IP, titleFont, Brushes.White, device_sn, sf); // 设备IP
                        G.DrawString(d.Location, titleFont, Brushes.White, device_ip, sf); // 设备位置
                        G.DrawString(d.Name, titleFont, Brushes.White, device_location, sf); // 设备名称
                        // 其他个性化控制
                        using (SolidBrush s = new SolidBrush(d.PersonCountError ? Color.Red : Color.White)) // 个性化文字
                        {
                            // The count sits just right of the 20 px user icon, at X + 30 - 6 = X
                            // + 24, and is centred vertically in the 30 px status band. It turns
                            // red when PersonCountError is set.
                            G.DrawString(d.PersonCount.ToString(), numFont, s, new Point(statusRect.X + statusRect.Height - 6, statusRect.Y + statusRect.Height / 2 - numFont.Height / 2));
                        }
                        if (d.SetIO)
                        {
                            // Drawn at the right end of the status band. The default image is used
                            // when LockIcon is null.
                            G.DrawImage(_lockIcon ?? Images.IMGS.link_white, new Rectangle(statusRect.X + statusRect.Width - statusRect.Height + 2, statusRect.Y + 1, statusRect.Height - 4, statusRect.Height - 4));
                        }
                    }
                    #endregion
                    #region 项状态绘制
                    // 如果当前项被选中
                    if (_items[i].Selected)
                    {
                        // Selection is a 100-alpha fill in the selection colour plus corner
                        // brackets, and it is drawn before the hover layer so a hover appears on
                        // top.
                        G.FillRectangle(sSelected, selectRect);
                        if (_showSelectedDottedLine)
                        {
                            // The shared pen is narrowed and dashed only for the outline, then set
                            // back to width 2 and solid, because the corner brackets below reuse
                            // it.
                            pnSelected.Width = 1;
                            pnSelected.DashPattern = new float[] { 1, 1 };
                            G.DrawRectangle(pnSelected, selectRect);
                            pnSelected.DashPattern = new float[] { 1 };
                            pnSelected.Width = 2;
                        }
                        // Eight lines form an L at each corner, each arm a quarter of the card's
                        // width or height: 55 px across and 75 px down for a 220 x 300 card.
                        G.DrawLine(pnSelected, inRect.X, inRect.Y + 1, inRect.X + inRect.Width / 4, inRect.Y + 1);
                        G.DrawLine(pnSelected, inRect.X + 1, inRect.Y, inRect.X + 1, inRect.Y + inRect.Height / 4);
                        G.DrawLine(pnSelected, inRect.X + inRect.Width, inRect.Y + 1, inRect.X + inRect.Width - inRect.Width / 4, inRect.Y + 1);
                        G.DrawLine(pnSelected, inRect.X + inRect.Width - 1, inRect.Y, inRect.X + inRect.Width - 1, inRect.Y + inRect.Height / 4);
                        G.DrawLine(pnSelected, inRect.X + 1, inRect.Y + inRect.Height, inRect.X + 1, inRect.Y + inRect.Height - inRect.Height / 4);
                        G.DrawLine(pnSelected, inRect.X, inRect.Y + inRect.Height - 1, inRect.X + inRect.Width / 4, inRect.Y + inRect.Height - 1);
                        G.DrawLine(pnSelected, inRect.X + inRect.Width - 1, inRect.Y + inRect.Height, inRect.X + inRect.Width - 1, inRect.Y + inRect.Height - inRect.Height / 4);
                        G.DrawLine(pnSelected, inRect.X + inRect.Width, inRect.Y + inRect.Height - 1, inRect.X + inRect.Width - inRect.Width / 4, inRect.Y + inRect.Height - 1);
                    }
                    // 绘制当前被鼠标移动时的项
                    if (i == _mouseMoveKey)
                    {
                        // The hover layer is a faint 20-alpha wash over the whole card with the
                        // same corner brackets in the hover colour.
                        G.FillRectangle(sHover, inRect);
                        G.DrawLine(pnHover, inRect.X, inRect.Y + 1, inRect.X + inRect.Width / 4, inRect.Y + 1);
                        G.DrawLine(pnHover, inRect.X + 1, inRect.Y, inRect.X + 1, inRect.Y + inRect.Height / 4);
                        G.DrawLine(pnHover, inRect.X + inRect.Width, inRect.Y + 1, inRect.X + inRect.Width - inRect.Width / 4, inRect.Y + 1);
                        G.DrawLine(pnHover, inRect.X + inRect.Width - 1, inRect.Y, inRect.X + inRect.Width - 1, inRect.Y + inRect.Height / 4);
                        G.DrawLine(pnHover, inRect.X + 1, inRect.Y + inRect.Height, inRect.X + 1, inRect.Y + inRect.Height - inRect.Height / 4);
                        G.DrawLine(pnHover, inRect.X, inRect.Y + inRect.Height - 1, inRect.X + inRect.Width / 4, inRect.Y + inRect.Height - 1);
                        G.DrawLine(pnHover, inRect.X + inRect.Width - 1, inRect.Y + inRect.Height, inRect.X + inRect.Width - 1, inRect.Y + inRect.Height - inRect.Height / 4);
                        G.DrawLine(pnHover, inRect.X + inRect.Width, inRect.Y + inRect.Height - 1, inRect.X + inRect.Width - inRect.Width / 4, inRect.Y + inRect.Height - 1);
                    }
                    #endregion
                }
            }
            #endregion
        }
        /// <summary>
        /// 获取有效矩形
        /// </summary>
        /// <returns></returns>
        public Rectangle GetValidRect()
        {
            // The area inside the padding.
            return new Rectangle(Padding.Left, Padding.Top, Width - Padding.Left - Padding.Right, Height - Padding.Top - Padding.Bottom);
        }
        /// <summary>
        /// 获取有效列数
        /// </summary>
        /// <returns></returns>
        public int GetCanShowColumns()
        {
            Rectangle rect = GetValidRect();
            // Number of whole grid steps that fit in the padded width. For example 800 / 225 = 3.
            int col = rect.Width / (_itemWidth + ItemSplit);
            int col2 = 0;
            if (col == 0)
            {
                col2 = rect.Width / (_itemWidth + ItemSplit);
            }
            else if (col >= _itemWidth - _itemSplit)
            {
                // Adds a column only when the count already reaches itemWidth minus itemSplit,
                // which needs 215 columns with the default sizes.
                col2 = rect.Width / (_itemWidth + ItemSplit) + 1;
            }
            else
            {
                col2 = rect.Width / (_itemWidth + ItemSplit);
            }
            // At least one column, even in a control narrower than one card, so the divisions in
            // GetItemsActualRows never divide by zero.
            if (col2 == 0)
            {
                col2 = 1;
            }

            // A leftover wider than a quarter card gets one more, partly visible column. At 800
            // px: 800 - 3 * 225 - 5 = 120 > 55, so 4 columns. At 700 px the leftover is 20, so it
            // stays at 3.
            if (rect.Width - col2 * (_itemWidth + _itemSplit) - _itemSplit > _itemWidth / 4)
                col2++;
            return col2;
        }
        /// <summary>
        /// 获取有效行数
        /// </summary>
        /// <returns></returns>
        public int GetCanShowRows()
        {
            Rectangle rect = GetValidRect();
            // Whole rows of grid steps in the padded height, never fewer than one. It does not add
            // the partly visible extra that GetCanShowColumns does, so 600 / 305 gives 1.
            int Row = rect.Height / (_itemHeight + ItemSplit);
            int Row2 = 0;
            if (Row == 0)
            {
                Row2 = rect.Height / (_itemHeight + ItemSplit);
            }
            else if (Row >= _itemHeight - _itemSplit)
            {
                Row2 = rect.Height / (_itemHeight + ItemSplit) + 1;
            }
            else
            {
                Row2 = rect.Height / (_itemHeight + ItemSplit);
            }
            if (Row2 == 0)
            {
                Row2 = 1;
            }
            return Row2;
        }
        /// <summary>
        /// 获取元素实际行数
        /// </summary>
        /// <returns></returns>
        public int GetItemsActualRows()
        {
            int Row = 0;
            int col = GetCanShowColumns();
            // Ceiling of the item count over the column count, but never less than one, so an
            // empty list still reports one row. For example 10 items in 4 columns give 3 rows.
            if (_items.Count <= col)
            {
                Row = 1;
            }
            else
            {
                if (_items.Count % col == 0)
                {
                    Row = _items.Count / col;
                }
                else
                {
                    Row = _items.Count / col + 1;
                }
            }
            return Row;
        }

        public void SetItemsRect() // 设置每一项的矩形
        {
            int row = GetItemsActualRows();
            int col = GetCanShowColumns();
            int bottom = GetValidRect().Bottom;
            // Starts at the first row reached by the vertical offset. Rects of rows above keep
            // older values, which is safe because every reader starts its scan at this same row.
            for (int i = _vsBar.Value / (_itemHeight + _itemSplit); i < row; i++)
            {
                for (int j = 0; j < col; j++)
                {
                    if (i * col + j >= _items.Count)
                    {
                        break;
                    }
                    // Grid position minus scroll offset plus padding. Row 2 with Value 610 and no
                    // top padding gives Y = 2 * 305 - 610 = 0, so that row sits at the top.
                    Rectangle r = new Rectangle(j * (_itemWidth + _itemSplit) + Padding.Left - _hsBar.Value, i * (_itemHeight + _itemSplit) - _vsBar.Value + Padding.Top, _itemWidth, _itemHeight);
                    _items[i * col + j].Rect = r;
                    // The Rect is stored before this test, so the first card below the area also
                    // holds a current Rect, and the loops in painting and hit testing stop on it.
                    // This break ends only the current row; later rows stop at their first card
                    // for the same reason.
                    if (r.Y > bottom)
                    {
                        break;
                    }
                }
            }
        }

        #endregion
    }
}
