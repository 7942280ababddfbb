/*
 * Draws a tab strip whose tabs start after a reserved left margin and sit edge to edge, with the
 * selected tab opening downward into a horizontal line. Tabs live in a MiracleList whose add,
 * remove, change and clear events set each item's Parent, keep SelectedPage in range and trigger a
 * repaint. Layout is recomputed on every paint using the current Graphics, and the mouse handlers
 * hit test against the stored rectangles, so clicks resolve only after at least one paint. A left
 * click selects a tab when press and release fall on the same tab, which raises
 * eventSelectedPageChanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Security.Permissions;
using PrineLin.ConfigClass;

namespace PrineLin.ListControls
{
    [DefaultEvent("eventSelectedPageChanged")]
    [ToolboxBitmap(typeof(TabControl))]
    public class MultipleTab : UserControl
    {
        /// <summary>
        /// Raised with the newly selected item and its index whenever SelectedPage accepts a value,
        /// even when the index is unchanged.
        /// </summary>
        public event SelectedPageChangedEventHandler eventSelectedPageChanged;

        private MiracleList<MultipleTabItem> _items;
        private StringAlignment _horizontalTextAlignment = StringAlignment.Center;
        private StringAlignment _verticalTextAlignment = StringAlignment.Center;
        /// <summary>
        /// Pixels left empty before the first tab. A pointer left of this margin clears the hover.
        /// </summary>
        private int _reserve = 50;
        /// <summary>
        /// Padding added to each tab's text width. Half of it sits between the tab's left edge and
        /// an icon.
        /// </summary>
        private int _space = 20;
        /// <summary>
        /// Index of the hovered tab, or -1 for none.
        /// </summary>
        private int _mouseMoveKey = -1;
        /// <summary>
        /// Index of the tab under the last left press, or -1 before any press.
        /// </summary>
        private int _mouseDownKey = -1;
        private int _selectedPage = 0;
        private int _mouseMoveX = 0;
        private Color _borderColor = Color.FromArgb(100, 100, 100);
        private Color _fillColor = Color.FromArgb(55, 55, 55);
        private bool _useGradientFill = true;
        private bool _textBorder = false;

        public MultipleTab()
        {
            _items = new MiracleList<MultipleTabItem>();
            // The handlers are attached to this list only. The Items setter moves them when the
            // list is replaced.
            _items.eventItemAddOrRemove += new MiracleList<MultipleTabItem>.ItemAddOrRemoveEventHandler(_items_eventItemAddOrRemove);
            _items.eventItemChanged += new MiracleList<MultipleTabItem>.ItemChangedEventHandler(_items_eventItemChanged);
            _items.eventItemAdd += new MiracleList<MultipleTabItem>.ItemAddEventHandler(_items_eventItemAdd);
            _items.eventItemsClear += new MiracleList<MultipleTabItem>.ItemsClearEventHandler(_items_eventItemsClear);
            this.Size = new Size(200, 30);
            InitControl();
            this.BackColor = Color.Transparent;
        }

        private void _items_eventItemsClear()
        {
            // Set directly: the setter ignores 0 while the list is empty.
            this._selectedPage = 0;
            this.Invalidate();
        }

        private void _items_eventItemAdd(MultipleTabItem item)
        {
            // Each added tab gets this control as its Parent.
            item.Parent = this;
            this.Invalidate();
        }

        private void _items_eventItemChanged(int index)
        {
            this.Invalidate();
        }

        /// <summary>
        /// When the list becomes empty, the setter rejects -1, so _selectedPage keeps its old
        /// value. DrawControl returns before using that value while no tabs exist. Example: with
        /// three tabs and page 2 selected, removing one tab clamps the selection to page 1.
        /// </summary>
        private void _items_eventItemAddOrRemove()
        {
            // A removal may leave the selected page past the last tab.
            if (_selectedPage >= _items.Count)
                SelectedPage = _items.Count - 1;
            this.Invalidate();
        }

        public MultipleTabItem this[int index]
        {
            get
            {
                return _items[index];
            }
            set
            {
                _items[index] = value;
            }
        }

        public bool UseGradientFill
        {
            get
            {
                return _useGradientFill;
            }
            set
            {
                _useGradientFill = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Last pointer x. Storing it also clears the hover when the pointer is left of Reserve or
        /// right of the last tab's right edge, where no tab lies under it.
        /// </summary>
        private int MouseMoveX
        {
            get
            {
                return _mouseMoveX;
            }
            set
            {
                _mouseMoveX = value;
                if (_items.Count != 0)
                {
                    if (value < _reserve || value > (_items[_items.Count - 1].Rect.X + _items[_items.Count - 1].Rect.Width))
                        MouseMoveKey = -1;
                }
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
                _borderColor = value;
                this.Invalidate();
            }
        }

        public Color FillColor
        {
            get
            {
                return _fillColor;
            }
            set
            {
                _fillColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The setter does not repaint, so a change shows on the next paint.
        /// </summary>
        public bool UseTextBorder
        {
            get
            {
                return _textBorder;
            }
            set
            {
                _textBorder = value;
            }
        }

        private int MouseMoveKey
        {
            get
            {
                return _mouseMoveKey;
            }
            set
            {
                _mouseMoveKey = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The setter does not repaint, so a press alone changes nothing on screen.
        /// </summary>
        private int MouseDownKey
        {
            get
            {
                return _mouseDownKey;
            }
            set
            {
                _mouseDownKey = value;
            }
        }

        public int SelectedPage
        {
            get
            {
                return _selectedPage;
            }
            set
            {
                // Out-of-range values, including any value while the list is empty, are ignored
                // and raise no event.
                if (value >= 0 && value < _items.Count)
                {
                    _selectedPage = value;

                    // The handler runs before the repaint is requested, and it already sees the
                    // new index through SelectedPage.
                    if (eventSelectedPageChanged != null)
                        eventSelectedPageChanged(_items[value], value);
                    this.Invalidate();
                }
            }
        }

        public StringAlignment HorizontalTextAlignment
        {
            get
            {
                return _horizontalTextAlignment;
            }
            set
            {
                _horizontalTextAlignment = value;
                this.Invalidate();
            }
        }

        public StringAlignment VerticalTextAlignment
        {
            get
            {
                return _verticalTextAlignment;
            }
            set
            {
                _verticalTextAlignment = value;
                this.Invalidate();
            }
        }

        public int Space
        {
            get
            {
                return _space;
            }
            set
            {
                _space = (value >= 0) ? value : _space;
                this.Invalidate();
            }
        }

        public int Reserve
        {
            get { return _reserve; }
            set
            {
                _reserve = (value >= 0) ? value : _reserve;
                this.Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MiracleList<MultipleTabItem> Items
        {
            get { return _items; }
            // Replacing the list moves the event handlers attached in the constructor to the new
            // list, whose items are adopted, and selects its first page.
            set
            {
                _items.HandEventsTo(value);
                _items = value;
                foreach (MultipleTabItem item in _items)
                    item.Parent = this;
                _items_eventItemsClear();
            }
        }

        public delegate void SelectedPageChangedEventHandler(MultipleTabItem sender, int pageIndex);

        private void InitControl()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Lays tabs out from x = Reserve with no gap between them. Each width is the measured text
        /// width truncated, plus 1, plus Space, plus Height for an icon. With text 40.3 px wide,
        /// Space 20 and Height 30, a tab with an icon is 91 wide, and the next tab starts 91 px
        /// later.
        /// </summary>
        private void SetItemRegion(Graphics G)
        {
            int x = _reserve;
            for (int i = 0; i < _items.Count; i++)
            {
                int width = (int)GraphicsHelper.GetTextSize(G, _items[i].Text, this.Font).Width + 1 + _space;
                width += (_items[i].Icon == null) ? 0 : this.Height;
                // Each tab is Height - 1 tall from y 0. Borders are later drawn one pixel taller,
                // so their bottom edge falls just outside the client area.
                _items[i].Rect = new Rectangle(x, 0, width, this.Height - 1);
                x += width;
            }
        }

        private void DrawControl(Graphics G)
        {
            // Nothing is drawn before the window handle exists.
            if (!this.Created)
                return;
            if (_items.Count == 0)
            {
                // With no tabs, a hint message and a border in the inverse of BackColor are drawn
                // instead. The Transparent BackColor set in the constructor has RGB 255,255,255,
                // which gives a black border. Returning here also keeps the closing line from
                // indexing an empty list.
                using (Pen borderLine = new Pen(Color.FromArgb(255 - this.BackColor.R, 255 - this.BackColor.G, 255 - this.BackColor.B)))
                {
                    G.DrawRectangle(borderLine, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
                    using (StringFormat textFormat = new StringFormat())
                    {
                        textFormat.Alignment = StringAlignment.Center;
                        textFormat.LineAlignment = StringAlignment.Center;
                        G.DrawString("You need to add some items.", this.Font, Brushes.DodgerBlue, new Rectangle(0, 0, this.Width - 1, this.Height - 1), textFormat);
                    }
                }

                return;
            }
            // Recomputed on every paint because the tab widths depend on text measured with this
            // Graphics.
            SetItemRegion(G);

            foreach (MultipleTabItem iItem in _items)
            {
                using (StringFormat textFormat = new StringFormat())
                {
                    // The hovered tab gets a translucent fill at alpha 100 of FillColor and an
                    // outline that is open at the bottom.
                    if (_mouseMoveKey == _items.IndexOf(iItem))
                    {
                        using (SolidBrush fillingBrush = new SolidBrush(Color.FromArgb(100, _fillColor)))
                        {
                            G.FillRectangle(fillingBrush, iItem.Rect);
                        }
                        using (Pen borderPen = new Pen(_borderColor))
                        {
                            G.DrawRectangle(borderPen, new Rectangle(iItem.Rect.X, iItem.Rect.Y, iItem.Rect.Width, iItem.Rect.Height + 1));
                        }
                    }

                    if (_selectedPage == _items.IndexOf(iItem))
                    {
                        // The selected tab gets a vertical gradient from FillColor to BackColor
                        // when UseGradientFill is on, otherwise a flat FillColor. The fill is
                        // inset one pixel at the left and top so the border stays visible.
                        using (LinearGradientBrush fillingBrush = new LinearGradientBrush(new PointF(0, 0), new PointF(0, this.Height), _fillColor, (_useGradientFill ? this.BackColor : _fillColor)))
                        {
                            fillingBrush.SetSigmaBellShape(1f, 1f);
                            G.FillRectangle(fillingBrush, new RectangleF(iItem.Rect.X + 1, iItem.Rect.Y + 1, iItem.Rect.Width - 1, iItem.Rect.Height));
                        }

                        using (Pen borderPen = new Pen(_borderColor))
                        {
                            G.DrawRectangle(borderPen, new Rectangle(iItem.Rect.X, iItem.Rect.Y, iItem.Rect.Width, iItem.Rect.Height + 1));
                        }
                    }

                    //Draw Text and Icon
                    textFormat.Alignment = _horizontalTextAlignment;
                    textFormat.LineAlignment = _verticalTextAlignment;
                    // The icon is a square three quarters of the height, placed Space/2 + Height/8
                    // from the tab's left. The text box starts Space/2 + Height in and is Space +
                    // Height narrower than the tab. At Height 30 and Space 20, the icon is 23 px
                    // square at x + 13, and the text box starts at x + 40 with a width of the text
                    // width plus 1.
                    if (iItem.Icon != null)
                    {
                        //Draw Icon
                        G.DrawIcon(iItem.Icon, new Rectangle(iItem.Rect.X + _space / 2 + Height / 8, Height / 8, Height - Height / 4, Height - Height / 4));
                        //Draw Text
                        if (_items.IndexOf(iItem) == _selectedPage)
                        {
                            // The selected tab's text uses TextFocusColor and the others use
                            // TextColor. The outlined variant always uses a black outline.
                            if (_textBorder)
                            {
                                G.DrawTextBorder(iItem.Text, this.Font, iItem.TextFocusColor, Color.Black, new Rectangle(_space / 2 + Height + iItem.Rect.X, iItem.Rect.Y, iItem.Rect.Width - Height - _space, iItem.Rect.Height), textFormat);
                            }
                            else
                            {
                                using (SolidBrush textBrush = new SolidBrush(iItem.TextFocusColor))
                                {
                                    G.DrawString(iItem.Text, this.Font, textBrush, new Rectangle(_space / 2 + Height + iItem.Rect.X, iItem.Rect.Y, iItem.Rect.Width - Height - _space, iItem.Rect.Height), textFormat);
                                }
                            }
                        }
                        else
                        {
                            if (_textBorder)
                            {
                                G.DrawTextBorder(iItem.Text, this.Font, iItem.TextColor, Color.Black, new Rectangle(_space / 2 + Height + iItem.Rect.X, iItem.Rect.Y, iItem.Rect.Width - Height - _space, iItem.Rect.Height), textFormat);
                            }
                            else
                            {
                                using (SolidBrush textBrush = new SolidBrush(iItem.TextColor))
                                {
                                    G.DrawString(iItem.Text, this.Font, textBrush, new Rectangle(_space / 2 + Height + iItem.Rect.X, iItem.Rect.Y, iItem.Rect.Width - Height - _space, iItem.Rect.Height), textFormat);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (_items.IndexOf(iItem) == _selectedPage)
                        {
                            if (_textBorder)
                            {
                                G.DrawTextBorder(iItem.Text, this.Font, iItem.TextFocusColor, Color.Black, iItem.Rect, textFormat);
                            }
                            else
                            {
                                using (SolidBrush textBrush = new SolidBrush(iItem.TextFocusColor))
                                {
                                    G.DrawString(iItem.Text, this.Font, textBrush, iItem.Rect, textFormat);
                                }
                            }
                        }
                        else
                        {
                            if (_textBorder)
                            {
                                G.DrawTextBorder(iItem.Text, this.Font, iItem.TextColor, Color.Black, iItem.Rect, textFormat);
                            }
                            else
                            {
                                using (SolidBrush textBrush = new SolidBrush(iItem.TextColor))
                                {
                                    G.DrawString(iItem.Text, this.Font, textBrush, iItem.Rect, textFormat);
                                }
                            }
                        }
                    }
                }
            }

            // A two-pixel line runs along the bottom, broken under the selected tab so that tab
            // appears joined to the area below.
            using (Pen borderPen = new Pen(_borderColor, 2f))
            {
                G.DrawLine(borderPen, new Point(0, this.Height - 1), new Point(_items[_selectedPage].Rect.X, this.Height - 1));
                G.DrawLine(borderPen, new Point(_items[_selectedPage].Rect.X + _items[_selectedPage].Rect.Width, this.Height - 1), new Point(this.Width, this.Height - 1));
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics G = e.Graphics;
            DrawControl(G);
        }

        /// <summary>
        /// Records the last tab whose left edge is left of the press. Tabs run left to right, so
        /// this is the tab under the pointer, or the last tab for a press beyond all tabs. A press
        /// left of Reserve matches no tab and keeps the previous value.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                foreach (MultipleTabItem iItem in _items)
                {
                    if (e.X > iItem.Rect.X && _mouseDownKey != _items.IndexOf(iItem))
                    {
                        MouseDownKey = _items.IndexOf(iItem);
                    }
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Set first so that a pointer outside all tabs has its hover cleared even when the
            // loop below finds nothing.
            MouseMoveX = e.X;
            foreach (MultipleTabItem iItem in _items)
            {
                if (e.X > iItem.Rect.X && e.X < (iItem.Rect.X + iItem.Rect.Width))
                {
                    // Assigns only when the tab changes, since the setter repaints. The return
                    // skips base.OnMouseMove, so MouseMove subscribers are notified only while no
                    // tab is under the pointer.
                    if (_mouseMoveKey != _items.IndexOf(iItem))
                        MouseMoveKey = _items.IndexOf(iItem);
                    return;
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            MouseMoveKey = -1;
            base.OnMouseLeave(e);
        }
        /// <summary>
        /// A click selects the pressed tab only if the pointer is still over that tab on release
        /// and it is not already selected. Pressing tab 2 and releasing over tab 1 leaves
        /// MouseMoveKey at 1 and MouseDownKey at 2, so nothing changes. A press beyond the last tab
        /// also fails, because the hover there is -1.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (_items.Count != 0 && e.Button == MouseButtons.Left && _mouseMoveKey == _mouseDownKey && _mouseDownKey != -1 && _mouseDownKey != _selectedPage)
            {
                SelectedPage = _mouseDownKey;
            }
        }
    }
}
