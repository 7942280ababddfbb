/*
 * Draws a vertical list of MenuListItem rows, each ItemHeight tall with Space between them,
 * scrolled by an embedded 10 px scroll bar that shows only when the rows are taller than the
 * control. Layout runs on resize and at the start of every paint, so item changes take effect at
 * the next paint. Mouse positions are mapped back to a row index, allowing for the scroll offset
 * and the gaps. That index tracks the hovered row and is passed to eventItemClick on left clicks.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PrineLin.ConfigClass;
using ScrollBar = PrineLin.ListView.ScrollBar;

namespace PrineLin.SkinForm
{
    /// <summary>
    /// 下拉菜单列表：第i行画在i*(ItemHeight+Space)减去滚动偏移处，行多于可见时显示右侧滚动条
    /// </summary>
    public class MenuList : JalbetorControlBase
    {
        public delegate void ItemClickEventHandler(int index, MenuListItem sender);

        public event ItemClickEventHandler eventItemClick;

        /// <summary>
        /// Child scroll bar whose Value is the scroll offset in pixels while it shows.
        /// </summary>
        public ScrollBar _vBar;

        private MiracleList<MenuListItem> _items = new MiracleList<MenuListItem>();
        private Enums.TextAligns _textAlign = Enums.TextAligns.Left;
        private Color _hoverColor = Color.DodgerBlue;
        private Color _normalColor = Color.White;
        private int _radius;
        private int _itemHeight = 25;
        private int _space = 2;
        /// <summary>
        /// Row under the pointer, or -1; it is painted in HoverColor.
        /// </summary>
        private int _hoverIndex = -1;

        public MenuList()
        {
            _vBar = new ScrollBar { Width = 10, Visible = false };
            _vBar.ValueChanged += (s, e) => Invalidate();
            Controls.Add(_vBar);
        }

        /// <summary>
        /// Replacing the list repaints; the bar is resized at the next paint.
        /// </summary>
        public MiracleList<MenuListItem> Items { get => _items; set { _items = value; Invalidate(); } }
        public Enums.TextAligns TextAlign { get => _textAlign; set { _textAlign = value; Invalidate(); } }
        public Color HoverColor { get => _hoverColor; set { _hoverColor = value; Invalidate(); } }
        public Color NormalColor { get => _normalColor; set { _normalColor = value; Invalidate(); } }
        public int Radius { get => _radius; set { _radius = value; Invalidate(); } }
        public int ItemHeight { get => _itemHeight; set { _itemHeight = value; Invalidate(); } }
        public int Space { get => _space; set { _space = value; Invalidate(); } }

        /// <summary>
        /// Distance from one row's top to the next.
        /// </summary>
        private int Step => _itemHeight + _space;

        /// <summary>
        /// Sizes the bar to the rows; it shows only when they overflow the control.
        /// </summary>
        private void LayoutBar()
        {
            // The last row has no gap after it: 5 rows of 25 with space 2 give 5 * 27 - 2 = 133
            // px. An empty list gives -2, which is clamped to 0 below.
            int total = _items.Count * Step - _space;
            bool show = total > Height;
            _vBar.Bounds = new Rectangle(Width - _vBar.Width, 0, _vBar.Width, Height);
            _vBar.Maximum = Math.Max(total, 0);
            // With Maximum set to the total and ViewSize to Height, Value runs from 0 to total -
            // Height, the largest offset that still shows the last row.
            _vBar.ViewSize = Height;
            // Visibility is assigned only when it differs.
            if (_vBar.Visible != show) _vBar.Visible = show;
        }

        private int IndexAt(int y)
        {
            // Converts to content coordinates; the offset counts only while the bar shows.
            int pos = y + (_vBar.Visible ? _vBar.Value : 0);
            int i = pos / Step;
            // Points in the gap after a row hit nothing: with Step 27 and ItemHeight 25, pos 30 is
            // row 1, but pos 52 gives 52 % 27 = 25 and returns -1.
            return pos >= 0 && i < _items.Count && pos % Step < _itemHeight ? i : -1;
        }

        protected override void DrawControl(Graphics G)
        {
            LayoutBar();
            G.SmoothingMode = SmoothingMode.HighQuality;
            int offset = _vBar.Visible ? _vBar.Value : 0;
            int width = Width - (_vBar.Visible ? _vBar.Width : 0);
            using (var format = new StringFormat { LineAlignment = StringAlignment.Center })
            using (var textBrush = new SolidBrush(ForeColor))
            {
                // Maps the three alignments to StringFormat; any value other than Left and Center
                // aligns far.
                format.Alignment = _textAlign == Enums.TextAligns.Left ? StringAlignment.Near : _textAlign == Enums.TextAligns.Center ? StringAlignment.Center : StringAlignment.Far;
                for (int i = 0; i < _items.Count; i++)
                {
                    // Rows are placed in content space and shifted up by the scroll offset.
                    var rect = new Rectangle(0, i * Step - offset, width, _itemHeight);
                    // Rows entirely above or below the control are skipped.
                    if (rect.Bottom < 0 || rect.Y > Height) continue;
                    G.FillRoundRect(rect, i == _hoverIndex ? _hoverColor : _normalColor, _radius);
                    // The text is inset 4 px on each side within its row.
                    G.DrawString(_items[i].Text, Font, textBrush, new Rectangle(rect.X + 4, rect.Y, rect.Width - 8, rect.Height), format);
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutBar();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int i = IndexAt(e.Y);
            if (i != _hoverIndex) { _hoverIndex = i; Invalidate(); }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _hoverIndex = -1;
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // One notch scrolls one row, clamped by the bar; when the rows fit, MaxValue is 0, so
            // the offset stays at 0.
            _vBar.Value -= Math.Sign(e.Delta) * Step;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int i = IndexAt(e.Y);
            // The handler may dispose this menu, so nothing of it is touched after the event.
            if (e.Button == MouseButtons.Left && i >= 0)
                eventItemClick?.Invoke(i, _items[i]);
        }
    }
}
