using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrineLin.ListView
{
    /// <summary>
    /// Holds the two scroll bars of a ScrollView and the visible part of the content. The caller
    /// gives the content's size; a bar shows only when the content overflows on its axis.
    /// </summary>
    public abstract class ScrollBase : UserControl
    {
        private const int BarSize = 15;
        private const int WheelStep = 40;
        private Size _contentSize;
        protected ScrollBar _vScrollBar = new ScrollBar { ScrollOrientation = ScrollOrientation.Vertical, Visible = false };
        protected ScrollBar _hScrollBar = new ScrollBar { ScrollOrientation = ScrollOrientation.Horizontal, Visible = false };

        protected ScrollBase()
        {
            Controls.Add(_vScrollBar);
            Controls.Add(_hScrollBar);
            _vScrollBar.ValueChanged += (s, e) => Invalidate();
            _hScrollBar.ValueChanged += (s, e) => Invalidate();
        }

        /// <summary>
        /// 内容的大小
        /// </summary>
        public Size ContentSize
        {
            get => _contentSize;
            set { _contentSize = value; LayoutBars(); Invalidate(); }
        }

        /// <summary>
        /// 可见的内容区域：位置为两个滚动条的值，大小为去掉可见滚动条的客户区
        /// </summary>
        protected Rectangle Viewport => new Rectangle(_hScrollBar.Value, _vScrollBar.Value,
            ClientSize.Width - (_vScrollBar.Visible ? BarSize : 0), ClientSize.Height - (_hScrollBar.Visible ? BarSize : 0));

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutBars();
        }

        /// <summary>
        /// Each wheel notch moves the vertical bar one step while it shows; the bar clamps the value.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (_vScrollBar.Visible)
                _vScrollBar.Value -= Math.Sign(e.Delta) * WheelStep;
        }

        private void LayoutBars()
        {
            Size client = ClientSize;
            bool v = _contentSize.Height > client.Height, h = _contentSize.Width > client.Width;
            // A bar that shows takes room from the other axis, which may then overflow too.
            v |= h && _contentSize.Height > client.Height - BarSize;
            h |= v && _contentSize.Width > client.Width - BarSize;
            int viewW = client.Width - (v ? BarSize : 0), viewH = client.Height - (h ? BarSize : 0);
            _vScrollBar.Bounds = new Rectangle(client.Width - BarSize, 0, BarSize, viewH);
            _hScrollBar.Bounds = new Rectangle(0, client.Height - BarSize, viewW, BarSize);
            _vScrollBar.Maximum = _contentSize.Height;
            _vScrollBar.ViewSize = viewH;
            _hScrollBar.Maximum = _contentSize.Width;
            _hScrollBar.ViewSize = viewW;
            _vScrollBar.Visible = v;
            _hScrollBar.Visible = h;
        }
    }
}
