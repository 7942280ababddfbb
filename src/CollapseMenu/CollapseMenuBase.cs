/*
 * Base control that keeps the root and child item list, the row geometry and the vertical scroll
 * bar in step, and turns mouse input into row keys and click events; drawing is left to
 * subclasses. Rows are numbered in one sequence, each root followed by its children when it is not
 * folded, and FirstItem, MouseMoveKey, MouseDownKey and ChooseKey all use that numbering.
 * Assigning MenuRect recounts rows, places the scroll bar and repaints; TitleHeight, ItemHight and
 * resizing all go through it. A click counts only when the row keys from the last move and the
 * last press are equal; it then toggles a root's fold state and raises item or fold events.
 */
using System;
using System.Windows.Forms;
using PrineLin.ConfigClass;
using PrineLin.ListView;
using System.Drawing;
using System.ComponentModel;

namespace PrineLin.CollapseMenu
{
    /// <summary>
    /// Makes eventItemClicked the event the designer wires up by default.
    /// </summary>
    [System.ComponentModel.DefaultEvent("eventItemClicked")]
    public abstract class CollapseMenuBase : UserControl
    {
        public CollapseMenuBase()
        {
            SetStyles();
            BackColor = System.Drawing.Color.FromArgb(44, 44, 44);
            // The scroll bar is created before MenuRect is assigned, because every MenuRect
            // assignment reaches calculateItemSum and initVBar, which use it.
            _VBar = new PrineLin.ListView.ScrollBar();
            _VBar.UseRound = true;
            _VBar.Width = 15;
            _VBar.Top = MenuRect.Y;
            _VBar.Left = Width - 15;
            _VBar.Height = MenuRect.Height;
            Controls.Add(_VBar);
            _VBar.ValueChanged += new EventHandler<ScrollValueEventArgs>(_VBar_ValueChanged);
            _VBar.BackColor = Color.Transparent;
            // _items must exist before MenuRect is assigned below, because the setter counts rows
            // through calculateItemSum.
            _items = new MiracleList<RootItem>();
            eventStateChanged += new FoldStateChangedEventHandler(CollapseMenuBase_eventStateChanged);
            // The menu area starts under the title and is one pixel smaller in each direction: a
            // 200 by 300 control with a title of 50 gives (0, 50, 199, 249).
            MenuRect = new Rectangle(0, _titleHeight, Width - 1, Height - _titleHeight - 1);
            ForeColor = Color.White;
        }
        /// <summary>
        /// The sender is the clicked RootItem or ChildItem, and the key is 1-based: "2" for the
        /// second root, "2_3" for the third child of the second root.
        /// </summary>
        public event ItemClickedEventHandler eventItemClicked;
        public event ItemClickedEventHandlerWithText eventItemClickedWithText;
        /// <summary>
        /// Raised with the 0-based root index when a root that has children is clicked; the control
        /// subscribes to it itself to recount rows.
        /// </summary>
        public event FoldStateChangedEventHandler eventStateChanged;
        public delegate void ItemClickedEventHandler(object sender, string clickedItem);
        public delegate void ItemClickedEventHandlerWithText(object sender, string clickedItem, string text);
        public delegate void FoldStateChangedEventHandler(object sender, int index);
        private MiracleList<RootItem> _items;
        private Color _hoverColor = Color.DimGray; //鼠标停留项的高亮颜色
        private int _itemHeight = 40;//某一项选项的高度
        private int _mouseMoveKey = -1; //鼠标移动项的键
        private int _mouseDownKey = -1; //鼠标点击项的键
        private int _chooseKey = -1;   //选定项的键
        /// <summary>
        /// Height of the title band; clicks and moves at or above it do not map to rows.
        /// </summary>
        private int _titleHeight = 50;
        private Rectangle _menuRect;
        /// <summary>
        /// 选中项背景颜色
        /// </summary>
        public Color ChooseBackColor { get; set; } = Color.Black;
        /// <summary>
        /// 选中项的标题框背景
        /// </summary>
        public Color ChooseHeaderColor { get; set; } = Color.DodgerBlue;

        /// <summary>
        /// 菜单项目集合
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MiracleList<RootItem> Items
        {
            // The getter returns the live list, so adding items to it directly does not recount
            // rows; the Add methods below do.
            get { return _items; }
            set { _items = value; }
        }

        /// <summary>
        /// 标题栏高度
        /// </summary>
        public int TitleHeight
        {
            get { return _titleHeight; }
            set
            {
                _titleHeight = value;
                // Rebuilds MenuRect from the current size, so the menu area always starts right
                // under the title.
                MenuRect = new Rectangle(0, value, Width - 1, Height - value - 1);
            }
        }
        /// <summary>
        /// 每一项的高度
        /// </summary>
        public int ItemHight
        {
            get { return _itemHeight; }
            // Like TitleHeight, this recomputes the row count and scroll bar through MenuRect.
            set
            {
                _itemHeight = value;
                // ItemHight must not be zero, because calculateItemSum divides MenuRect.Height by
                // it.
                MenuRect = _menuRect;
            }
        }

        /// <summary>
        /// 当前鼠标所在项
        /// </summary>
        protected int MouseMoveKey
        {
            get { return _mouseMoveKey; }
            set
            {
                // Repaints only when the pointer moves to a different row, not on every move
                // inside one row.
                if (value != _mouseMoveKey)
                {
                    _mouseMoveKey = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 鼠标按下的项
        /// </summary>
        protected int MouseDownKey
        {
            get { return _mouseDownKey; }
            set
            {
                // Stored without repainting; it only serves to compare with MouseMoveKey when a
                // click arrives.
                if (value != _mouseDownKey)
                {
                    _mouseDownKey = value;
                }
            }
        }
        /// <summary>
        /// 选中的项
        /// </summary>
        protected int ChooseKey
        {
            get { return _chooseKey; }
            set
            {
                // Repaints on change, so a new selection shows at once.
                if (value != _chooseKey)
                {
                    _chooseKey = value;
                    this.Invalidate();
                }
            }
        }
        //垂直滚动条
        public PrineLin.ListView.ScrollBar _VBar;
        /// <summary>
        /// Index of the top visible row, which is also the scroll bar's value.
        /// </summary>
        private int _firstItem;
        /// <summary>
        /// 当前第一个项目
        /// </summary>
        public int FirstItem
        {
            get { return _firstItem; }
            set
            {
                // Values outside 0 to allSum are ignored, so the previous first row stays; allSum
                // itself is accepted.
                if (value >= 0 && value <= allSum)
                {
                    _firstItem = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 显示区域
        /// </summary>
        protected Rectangle MenuRect
        {
            get { return _menuRect; }
            set
            {
                // The rectangle is stored first because calculateItemSum and initVBar both read
                // it.
                _menuRect = value;
                calculateItemSum();
                initVBar();
                Invalidate();
            }
        }
        /// <summary>
        /// 获取或设置光标悬浮于选项上时高亮的颜色
        /// </summary>
        public Color HoverColor
        {
            get { return _hoverColor; }
            set
            {
                _hoverColor = value;
                // The hover colour is also passed to the scroll bar as its ActiveColor.
                _VBar.ActiveColor = _hoverColor;
                this.Invalidate();
            }
        }

        private void CollapseMenuBase_eventStateChanged(object sender, int index)
        {
            // After a fold change the row total changes, so the scroll range is recalculated
            // before the repaint.
            calculateItemSum();
            _VBar.Value = _VBar.Value;
            Invalidate();
        }

        private void _VBar_ValueChanged(object sender, ScrollValueEventArgs e)
        {
            // Each scroll step moves the view by one row.
            FirstItem = e.Value;
        }

        /// <summary>
        /// 设置控件样式
        /// </summary>
        private void SetStyles()
        {
            // Double-buffered user painting, with a full repaint on resize.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint |
              ControlStyles.OptimizedDoubleBuffer |
              ControlStyles.ResizeRedraw |
              ControlStyles.Selectable |
              ControlStyles.UserPaint | ControlStyles.ContainerControl, true);
        }
        /// <summary>
        /// 当控件大小改变时
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            // Rebuilds the menu area from the new size; the rows are then counted again and the
            // scroll bar is placed again.
            MenuRect = new Rectangle(0, _titleHeight, Width - 1, Height - _titleHeight - 1);
            base.OnSizeChanged(e);
            calculateItemSum();
            initVBar();
        }

        private int _moveX;
        private int _moveY;
        /// <summary>
        /// Total row count from the last calculateItemSum; it is the upper bound for FirstItem.
        /// </summary>
        private int allSum;
        /// <summary>
        /// 初始化垂直滚动条
        /// </summary>
        public void initVBar()
        {
            // Places the scroll bar in the right-most 15 pixels, covering the menu area below the
            // title.
            _VBar.Top = MenuRect.Y;
            _VBar.Left = Width - 15;
            _VBar.Height = MenuRect.Height;
            _VBar.Value = _VBar.Value;
        }

        /// <summary>
        /// 当滚轮时调整垂直滚动条
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Each wheel event moves one row whatever the size of the delta; a positive delta
            // scrolls up.
            if (e.Delta > 0)
                _VBar.Value--;
            else _VBar.Value++;
        }

        /// <summary>
        /// 计算选中项的键，
        /// 设置选中项背景颜色
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left) return;
            // Row under the pointer: with e.Y 135, MenuRect.Y 50, ItemHight 40 and FirstItem 1, j
            // = 85 / 40 + 1 = 3.
            int j = ((e.Y - MenuRect.Y) / _itemHeight) + FirstItem;
            int k = 0;
            // Clicks on the title are ignored here; OnMouseDoubleClick handles the title.
            if (e.Y > _titleHeight)
            {
                // k follows each root's row index in the same way the painter lays out rows.
                for (int i = 0; i < _items.Count; i++)
                {
                    if (j == k)
                    {
                        //鼠标按下的响应
                        if (MouseMoveKey == MouseDownKey)
                        {
                            // Any clicked root has its fold state flipped, and the rows are
                            // counted again before the events fire.
                            _items[i].Folded = !_items[i].Folded;
                            calculateItemSum();
                            ChooseKey = MouseDownKey;
                        }
                    }
                    // A clicked root without children raises the click events; a clicked root with
                    // children raises the fold state event instead.
                    if (_items[i].Items.Count == 0 && j == k && MouseMoveKey == MouseDownKey)
                    {
                        // The key is the 1-based root position.
                        if (eventItemClicked != null) eventItemClicked(_items[i], (i + 1).ToString());
                        if (eventItemClickedWithText != null) eventItemClickedWithText(_items[i], (i + 1).ToString(), _items[i].Text);
                    }
                    else if (j == k && MouseMoveKey == MouseDownKey)
                    {
                        if (eventStateChanged != null) eventStateChanged(_items[i], i);
                    }
                    // Folded is read after the flip above, so the children of a root that has just
                    // been unfolded are walked in the same pass.
                    if (!_items[i].Folded)
                    {
                        for (int r = 0; r < _items[i].Items.Count; r++)
                        {
                            // Child r sits one row after the current k, so k == j - 1 picks it:
                            // with its root at row 4, the first child matches j = 5.
                            if (k == j - 1)
                            {
                                if (MouseMoveKey == MouseDownKey)
                                {
                                    // The key joins the 1-based root and child positions with an
                                    // underscore.
                                    if (eventItemClicked != null) eventItemClicked(_items[i].Items[r], (i + 1).ToString() + "_" + (r + 1).ToString());
                                    if (eventItemClickedWithText != null) eventItemClickedWithText(_items[i].Items[r], (i + 1).ToString() + "_" + (r + 1).ToString(), _items[i].Items[r].Text);
                                    ChooseKey = MouseDownKey;
                                }
                            }
                            k++;
                        }
                    }
                    k++;
                }
            }
        }

        /// <summary>
        /// 双击标题时折叠全部菜单
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // A double-click in the title folds every root and recounts rows without raising
            // eventStateChanged.
            if (_titleHeight > 0 && e.Y < _titleHeight)
            {
                foreach (RootItem item in Items)
                {
                    item.Folded = true;
                }
                calculateItemSum();
                this.Invalidate();
            }
        }
        /// <summary>
        /// 更新项目的高亮显示
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            _moveX = e.X;
            _moveY = e.Y;
            base.OnMouseMove(e);
            // j is incremented before it is compared, so each root and child is checked as its row
            // index plus one.
            int j = 0;
            if (e.Y > _titleHeight)
            {
                for (int i = 0; i < _items.Count; i++)
                {
                    j++;
                    if (FirstItem <= j)
                    {
                        // The same pointer-derived row is assigned on each passing step, so the
                        // result depends only on e.Y and FirstItem once any counted row reaches
                        // FirstItem.
                        MouseMoveKey = ((e.Y - _menuRect.Y) / _itemHeight) + FirstItem;
                    }
                    if (!_items[i].Folded)
                    {
                        for (int r = 0; r < _items[i].Items.Count; r++)
                        {
                            j++;
                            if (FirstItem <= j && j <= allSum)
                            {
                                MouseMoveKey = ((e.Y - _menuRect.Y) / _itemHeight) + FirstItem;
                            }
                        }
                    }
                }
            }
            else
            {
                // A pointer over the title clears the hover highlight.
                MouseMoveKey = -1;
            }
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Works out the pressed row in the same way OnMouseMove works out the hover row, so a
            // click compares two keys computed alike.
            int j = 0;
            if (e.Y > _titleHeight)
            {
                for (int i = 0; i < _items.Count; i++)
                {
                    j++;
                    if (FirstItem <= j)
                    {
                        MouseDownKey = ((e.Y - _menuRect.Y) / _itemHeight) + FirstItem;
                    }
                    if (!_items[i].Folded)
                    {
                        for (int r = 0; r < _items[i].Items.Count; r++)
                        {
                            j++;
                            if (FirstItem <= j && j <= allSum)
                            {
                                MouseDownKey = ((e.Y - _menuRect.Y) / _itemHeight) + FirstItem;
                            }
                        }
                    }
                }
            }
            else
            {
                // A press on the title clears the hover and pressed keys.
                MouseMoveKey = -1;
                MouseDownKey = -1;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Clears the hover so no row stays highlighted after the pointer leaves.
            MouseMoveKey = -1;
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Counts rows again once the control loads, which covers items set before that point.
            calculateItemSum();
            initVBar();
        }
        /// <summary>
        /// 计算屏幕显示子项条目数
        /// </summary>
        /// <returns>可显示的条目数</returns>
        public int calculateViewSize()
        {
            // Rounds up so that a partly visible row counts: a height of 249 with ItemHight 40
            // gives 6 full rows plus 1, so 7.
            int i = 0;
            if (_menuRect.Height % _itemHeight == 0)
            {
                i = _menuRect.Height / _itemHeight;
            }
            else
            {
                i = _menuRect.Height / _itemHeight + 1;
            }
            return i;
        }

        /// <summary>
        /// 计算总的条目数
        /// </summary>
        /// <returns> 总的条目数</returns>
        public int calculateItemSum()
        {
            // Each root adds one row, plus one row per child when it is not folded.
            int i = 0;
            foreach (RootItem r in _items)
            {
                if (!r.Folded)
                {
                    foreach (ChildItem c in r.Items)
                    {
                        i++;
                    }
                }
                i++;
            }
            // ViewSize is the visible row count rounded up; with a total of 10, a height of 249
            // and ItemHight 40, ViewSize is 7 and Maximum is 10 + 6 + 1 = 17.
            if (_menuRect.Height % _itemHeight == 0)
            {
                _VBar.ViewSize = _menuRect.Height / _itemHeight;
                _VBar.Maximum = i + _menuRect.Height / _itemHeight;
            }
            else
            {
                _VBar.ViewSize = _menuRect.Height / _itemHeight + 1;
                _VBar.Maximum = i + _menuRect.Height / _itemHeight + 1;
            }
            allSum = i;
            // Taking away the full rows leaves Maximum at the total, plus one when a row is partly
            // visible: 17 - 6 = 11 in the example, and 10 for a height of 240.
            _VBar.Maximum = _VBar.Maximum - _menuRect.Height / _itemHeight;
            // When every row fits, the view goes back to the top and the scroll bar is hidden.
            if (i < _VBar.ViewSize)
            {
                _VBar.Value = 0;
                FirstItem = 0;
                this._VBar.Hide();
            }
            else
            {
                this._VBar.Show();
            }
            // A value left outside the new range is reset to the Minimum.
            if (this._VBar.Value > _VBar.Maximum || this._VBar.Value < _VBar.Minimum)
            {
                this._VBar.Value = _VBar.Minimum;
            }
            return i;
        }

        /// <summary>
        /// 添加根节点
        /// </summary>
        /// <param name="text">文本</param>
        public void Add(string text)
        {
            // Wraps the text in a new root, then counts rows and places the scroll bar again.
            Items.Add(new RootItem(text));
            calculateItemSum();
            initVBar();
        }
        /// <summary>
        /// 添加根节点
        /// </summary>
        /// <param name="item">RootItem</param>
        public void Add(RootItem item)
        {
            // Same as Add(string), but for a root that is already built, children included.
            Items.Add(item);
            calculateItemSum();
            initVBar();
        }

    }
}
