/*
 * Draws a horizontal menu whose items sit left to right in fixed-width slots separated by a gap,
 * all as tall as the control. Changes to the item list or to the width and gap re-run the layout,
 * which writes each item's Rect. The mouse handlers find the item under the pointer from X alone
 * and keep hovered and pressed indexes, with -1 meaning none. A left click raises eventItemClicked
 * and selects the item only when the hovered and pressed items are the same enabled item.
 * DrawControl then paints each item's selection shape, text or image and text, and a dim overlay
 * on disabled items.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using PrineLin.ConfigClass;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Windows.Forms.VisualStyles;
using System.ComponentModel;
using System.Drawing.Design;

namespace PrineLin.DradeVio.Menu
{
    [ToolboxBitmapAttribute(typeof(TabControl))]
    [DefaultEvent("eventSelectedItemChanged")]
    public class NegotiateMenu : JalbetorControlBase
    {
        int _itemWidth = 100;
        int _splitWidth = 5;
        Color _itemSelectedColor = Color.DodgerBlue;
        /// <summary>
        /// Index of the item under the pointer, or -1 when the pointer is over a gap, past the last
        /// item or outside the control.
        /// </summary>
        int _mouseMoveKey = -1;
        /// <summary>
        /// Index of the item pressed by the last mouse-down, reset to -1 on mouse-up.
        /// </summary>
        int _mouseDownKey = -1;
        Color _hoverColor = Color.White;
        MiracleList<NegotiateItem> _items = new MiracleList<NegotiateItem>();
        SelectedStyles _selectedStyle = SelectedStyles.Parallelogram;
        Color _selectedBorderColor = Color.DodgerBlue;
        /// <summary>
        /// Recoloured copy of the hovered item's image; the previous copy is disposed before each
        /// replacement, so only one is held.
        /// </summary>
        Bitmap _tempImage;

        /// <summary>
        /// The click event fires before the selection changes, so its handlers still see the old
        /// SelectedIndex.
        /// </summary>
        public event Action<NegotiateItem,int> eventItemClicked;
        public event Action<NegotiateItem,int> eventSelectedItemChanged;
        public event Action<NegotiateItem,int> eventMouseEnterChanged;

        /// <summary>
        /// Starts at 0 even when there are no items; the drawing loop simply finds no item with
        /// that index.
        /// </summary>
        int _selectedIndex = 0;

        /// <summary>
        /// 获取菜单项集合
        /// </summary>
        [Category("SyvozaProperties")]
        [Description("菜单项")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MiracleList<NegotiateItem> Items
        {
            get => _items;
            set
            {
                // The list's handlers move to the new list, whose items are adopted and laid out.
                _items.HandEventsTo(value);
                _items=value;
                foreach (NegotiateItem x in _items)
                    x.Parent=this;
                CalculateItemRect();
            }
        }

        /// <summary>
        /// The setter replaces the list entry but neither sets the new item's Parent nor lays it
        /// out here.
        /// </summary>
        public NegotiateItem this[int index]
        {
            get=> _items[index];
            set
            {
                Items[index] = value;
            }
        }

        public NegotiateMenu()
        {
            // Every add, remove or clear re-lays out all items, since each item's X depends on its
            // position. The list is made with the field, as the base constructor's size change
            // already lays the items out.
            _items.eventItemAdd+=(x) =>
            {
                x.Parent=this;
                CalculateItemRect();
            };
            _items.eventItemRemove+=() =>
            {
                CalculateItemRect();
            };
            // A replaced entry only repaints, because it does not change any slot position.
            _items.eventItemChanged+=(x) =>
            {
                Invalidate();
            };
            _items.eventItemsClear+=() =>
            {
                CalculateItemRect();
            };
        }

        /// <summary>
        /// Setting Width and Height here goes through OnResize, which lays the items out again to
        /// the new size.
        /// </summary>
        protected override void InitControl()
        {
            base.InitControl();
            ForeColor = Color.White;
            Width = 200;
            Height = 40;
        }

        /// <summary>
        /// Each item gets a slot of ItemWidth by the full control Height, placed one ItemWidth plus
        /// SplitWidth after the previous one: with 100 and 5, items start at X 0, 105 and 210.
        /// Items past the control's width are still given rectangles, just off-screen.
        /// </summary>
        private void CalculateItemRect()
        {
            int startX = 0;
            for (int i = 0; i < _items.Count; i++)
            {
                _items[i].Rect = new Rectangle(startX, 0, _itemWidth, Height);
                startX += _itemWidth + _splitWidth;
            }
            Invalidate();
        }
        /// <summary>
        /// 获取或设置菜单锁,值为ture的时候,菜单将不能被选中
        /// </summary>
        [Category("SyvozaProperties")]
        [Description("菜单锁,值为ture的时候,菜单将不能被选中")]
        public bool MenuSelectLock { get; set; }
        /// <summary>
        /// 获取或设置选中的风格
        /// </summary>
        [Category("SyvozaProperties")]
        [Description("选中的风格")]
        public SelectedStyles SeletedStyle
        {
            get => _selectedStyle;
            set
            {
                _selectedStyle=value;
                Invalidate();
            }
        }
        /// <summary>
        /// 选中项的边框颜色
        /// </summary>
        [Category("SyvozaProperties")]
        [Description("选中项的边框颜色")]
        public Color SelectedBorderColor
        {
            get => _selectedBorderColor;
            set
            {
                _selectedBorderColor=value;
                Invalidate();
            }
        }
        /// <summary>
        /// 获取或设置鼠标出现在上方时图标和文字的颜色
        /// </summary>
        [Category("SyvozaProperties")]
        [Description("鼠标出现在上方的颜色，这里指图标和文字")]
        public Color HoverColor
        {
            get => _hoverColor;
            set
            {
                // This setter does not invalidate, so the new colour appears at the next repaint;
                // the hover image is recoloured only when it is next drawn.
                _hoverColor=value;
            }
        }
        /// <summary>
        /// 获取或设置当前选择项的索引
        /// </summary>
        [Category("SyvozaProperties")]
        [Description("当前选择项的索引")]
        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                // While the lock is on, any assignment clears the selection to -1 instead of being
                // ignored, and raises no event and no repaint.
                if (!MenuSelectLock)
                {
                    // Valid values run from -1 to Count-1; with 3 items, 3 or -2 are dropped
                    // silently and the selection stays as it was.
                    if (value > _items.Count - 1 || value < -1)
                        return;
                    if (_selectedIndex != value)
                    {
                        _selectedIndex = value;
                        Invalidate();
                        // Clearing the selection to -1 repaints but raises no change event, since
                        // there is no item to pass.
                        if (eventSelectedItemChanged != null&&value!=-1)
                            eventSelectedItemChanged.Invoke(_items[value], value);
                    }
                }
                else
                    _selectedIndex = -1;
            }
        }

        /// <summary>
        /// Only a real change repaints; the enter event fires when the pointer reaches an item, not
        /// when it leaves to a gap.
        /// </summary>
        int MouseMoveKey
        {
            get => _mouseMoveKey;
            set
            {
                if (_mouseMoveKey != value)
                {
                    _mouseMoveKey=value;
                    Invalidate();
                    if (eventMouseEnterChanged != null&&value!=-1)
                        eventMouseEnterChanged.Invoke(_items[value], value);
                }
            }
        }

        /// <summary>
        /// Unlike the hover key, a change here raises no event, only a repaint.
        /// </summary>
        int MouseDownKey
        {
            get => _mouseDownKey;
            set
            {
                if (_mouseDownKey!=value)
                {
                    _mouseDownKey=value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 获取或设置菜单项宽度
        /// </summary>
        [Category("SyvozaProperties")]
        [Description("菜单项的宽度")]
        public int ItemWidth
        {
            // The mouse handlers use this width directly for hit tests, so layout and hit testing
            // always agree.
            get => _itemWidth;
            set
            {
                _itemWidth = value;
                CalculateItemRect();
            }
        }
        /// <summary>
        /// 获取或设置选择项填充颜色
        /// </summary>
        [Category("SyvozaProperties")]
        [Description("选中项填充颜色")]
        public Color ItemSelectedColor
        {
            get => _itemSelectedColor;
            set
            {
                _itemSelectedColor = value;
                Invalidate();
            }
        }
        /// <summary>
        /// 获取或设置菜单项间距
        /// </summary>
        [Category("SyvozaProperties")]
        [Description("菜单项的间距")]
        public int SplitWidth
        {
            get => _splitWidth;
            set
            {
                _splitWidth = value;
                CalculateItemRect();
            }
        }

        /// <summary>
        /// Builds a parallelogram leaning right: the top edge is shifted right by 9 and the bottom
        /// edge left by 9. For a rect at X 105, width 100, height 40, the top runs from 114 to 205
        /// and the bottom from 105 to 196 at y 39. The Height-1 keeps the bottom edge inside the
        /// control.
        /// </summary>
        private GraphicsPath CreatePath(Rectangle rect)
        {
            GraphicsPath path = new GraphicsPath();
            int offset = 9;
            path.AddPolygon(new Point[]
{
new Point(rect.X+offset,rect.Y),
new Point(rect.X+rect.Width,rect.Y),
new Point(rect.X+rect.Width-offset,rect.Y+rect.Height-1),
new Point(rect.X,rect.Y+rect.Height-1)
});
            return path;
        }

        /// <summary>
        /// Builds a trapezium that is 9 narrower on each side at the top than at the bottom: for
        /// rect 0, 0, 100, 40 the top runs from 9 to 91 and the bottom from 0 to 100 at y 39.
        /// </summary>
        private GraphicsPath CreatePath_Trapezium(Rectangle rect)
        {
            GraphicsPath path = new GraphicsPath();
            int offset = 9;
            path.AddPolygon(new Point[]
{
new Point(rect.X+offset,rect.Y),
new Point(rect.X+rect.Width-offset,rect.Y),
new Point(rect.X+rect.Width,rect.Y+rect.Height-1),
new Point(rect.X,rect.Y+rect.Height-1)
});
            return path;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // The item must be the one both pressed and now hovered, so pressing on one item and
            // releasing over another selects nothing.
            if (e.Button == MouseButtons.Left && MouseMoveKey == MouseDownKey && MouseMoveKey != -1)
            {
                if (eventItemClicked != null&&_items[MouseMoveKey].Enabled)
                    eventItemClicked?.Invoke(_items[MouseMoveKey], MouseMoveKey);
                // A disabled item neither raises the click event nor becomes selected.
                if (_items[MouseMoveKey].Enabled)
                    SelectedIndex = _mouseMoveKey;
            }
            base.OnMouseClick(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Hit test mirrors the layout: with 100 and 5, X 207 gives slot 1 and remainder 2, so
            // item 1; remainder above ItemWidth falls in the gap and clears the hover, as does
            // the empty area after the last item.
            int temp = e.X % (ItemWidth + SplitWidth);
            int key = e.X / (ItemWidth + SplitWidth);
            if ((temp - ItemWidth) > 0)
                MouseMoveKey = -1;
            else if (key<_items.Count)
                MouseMoveKey = key;
            else
                MouseMoveKey = -1;
            // When the hovered item changes, the MouseMoveKey setter repaints and may raise
            // eventMouseEnterChanged.
            base.OnMouseMove(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Recomputes rectangles so every item takes the new control height.
            CalculateItemRect();
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Uses the same slot and gap test as OnMouseMove, so a click counts only when both
            // land on the same slot.
            int temp = e.X % (ItemWidth + SplitWidth);
            int key = e.X / (ItemWidth + SplitWidth);
            if ((temp - ItemWidth) > 0)
                MouseDownKey = -1;
            else if (key<_items.Count)
                MouseDownKey = key;
            else
                MouseDownKey = -1;
            base.OnMouseDown(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Clearing the hover when the pointer leaves stops an item from staying highlighted.
            MouseMoveKey = -1;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Clearing the pressed key means a later click needs a fresh press on the item.
            MouseDownKey = -1;
        }

        /// <summary>
        /// For each item in order: refresh the hover image if it is hovered, draw the selection
        /// shape if it is selected and enabled, draw its text or its image with text, then dim it
        /// if it is disabled.
        /// </summary>
        protected override void DrawControl(Graphics G)
        {
                G.SmoothingMode = SmoothingMode.HighQuality;
                using (SolidBrush sb = new SolidBrush(_itemSelectedColor))
                {
                    for (int i = 0; i<_items.Count; i++)
                    {
                        NegotiateItem item = _items[i];
                        if (i==_mouseMoveKey&&_items[i].Image!=null)
                        {
                            _tempImage?.Dispose();
                            // The clone is recoloured with the hover colour through SetColor_p, so
                            // the item's own image is left unchanged.
                            _tempImage=(item.Image.Clone() as Bitmap).SetColor_p(_hoverColor);
                        }
                        // The brush is reset for each item because the text and disabled-overlay
                        // steps below change its colour.
                        sb.Color= _itemSelectedColor;
                        // A selected but disabled item gets no selection shape and shows only the
                        // grey overlay.
                        if (i==_selectedIndex&&item.Enabled)
                        {
                            switch (_selectedStyle)
                            {
                                case SelectedStyles.Rect:
                                G.FillRectangle(sb, item.Rect);
                                using (Pen pen=new Pen(_selectedBorderColor)) {G.DrawRectangle(pen, item.Rect); }
                                    break;
                                case SelectedStyles.Parallelogram:
                                    using (GraphicsPath path = CreatePath(_items[i].Rect))
                                    {
                                        G.FillPath(sb, path);
                                        using (Pen pen=new Pen(_selectedBorderColor))
                                        {
                                            G.DrawPath(pen, path);
                                        }
                                    }
                                    break;
                                case SelectedStyles.Trapezium:
                                    using (GraphicsPath path = CreatePath_Trapezium(_items[i].Rect))
                                    {
                                        G.FillPath(sb, path);
                                        using (Pen pen=new Pen(_selectedBorderColor))
                                        {
                                            G.DrawPath(pen, path);
                                        }
                                    }
                                    break;
                            }
                        }
                        // Text uses the hover colour only for an enabled hovered item; every other
                        // item uses ForeColor.
                        sb.Color=item.Enabled?(_mouseMoveKey==i?_hoverColor:ForeColor) :ForeColor;
                        if (_items[i].Image==null)
                            using (StringFormat sf=new StringFormat() { Alignment=StringAlignment.Center,LineAlignment=StringAlignment.Center })
                            G.DrawString(_items[i].Text, Font, sb, _items[i].Rect, sf);
                        else
                        {
                            SizeF textSize=G.MeasureString(_items[i].Text, Font);
                            // The image is a square of Height*3/4 inset by Height/8, and the image
                            // plus text are centred as one group Height+textWidth wide. With Rect
                            // 0, 0, 100, 40 and text 30 wide, the group starts at 50-35=15, the
                            // image sits at X 20, Y 5 with size 30, and the text starts at X 55.
                            G.DrawImage(item.Enabled ?(i==_mouseMoveKey? _tempImage:item.Image):item.Image, new Rectangle(item.Rect.X+item.Rect.Width/2-(int)(item.Rect.Height+textSize.Width)/2+item.Rect.Height/8, item.Rect.Height / 8, item.Rect.Height-item.Rect.Height/4, item.Rect.Height-item.Rect.Height / 4));
                            G.DrawString(item.Text, Font, sb, new Point(item.Rect.X+item.Rect.Width/2-(int)(item.Rect.Height+textSize.Width)/2+item.Rect.Height,item.Rect.Height/2-(int)textSize.Height/2));
                        }
                        // The overlay always uses the parallelogram path, whatever the selection
                        // style, drawn in translucent dim grey over the item.
                        if (!item.Enabled)
                            using (GraphicsPath path = CreatePath(_items[i].Rect))
                            {
                                sb.Color = Color.FromArgb(50, Color.DimGray);
                                G.FillPath(sb, path);
                            }

                    }
                }
        }

        /// <summary>
        /// Shape drawn behind the selected item; the default is Parallelogram.
        /// </summary>
        public enum SelectedStyles
        {
            /// <summary>
            /// 普通矩形
            /// </summary>
            Rect,
            /// <summary>
            /// 平行四边形
            /// </summary>
            Parallelogram,
            /// <summary>
            /// 梯形
            /// </summary>
            Trapezium
        }
    }
}
