/*
 * Paints only a draggable slider, sized and placed from Minimum, Maximum, ViewSize and Value.
 * Changing any range property re-applies Value through its clamping setter, so Value stays in
 * range after the range shrinks. A press on the slider records where it was grabbed, pointer moves
 * then map back to a value, and a release ends the drag. Dragging, hovering and idle each pick one
 * of three colours, and ValueChanged fires only when the clamped value actually changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PrineLin.ConfigClass;

namespace PrineLin.ListView
{
    /// <summary>
    /// The library's painted scroll bar. Value runs from Minimum to Maximum - ViewSize, ViewSize
    /// being the visible share of the range; the slider's length is the track's length times
    /// ViewSize / (Maximum - Minimum).
    /// </summary>
    public class ScrollBar : JalbetorControlBase
    {
        private ScrollOrientation _scrollOrientation = ScrollOrientation.Vertical;
        private int _minimum = 0;
        private int _maximum = 100;
        private int _viewSize = 10;
        private int _value = 0;
        private Color _normalColor = Color.DimGray;
        private Color _hoverColor = Color.Gray;
        private Color _activeColor = Color.DodgerBlue;
        private bool _useRound = false;
        /// <summary>
        /// True while the pointer is over the slider and no drag is active.
        /// </summary>
        private bool _hover;
        /// <summary>
        /// During a drag, the grab point's offset from the slider's leading edge; -1 when not
        /// dragging.
        /// </summary>
        private int _dragOffset = -1;

        public event EventHandler<ScrollValueEventArgs> ValueChanged;

        public ScrollBar()
        {
            Size = new Size(15, 100);
        }

        public ScrollOrientation ScrollOrientation { get => _scrollOrientation; set { _scrollOrientation = value; Invalidate(); } }
        /// <summary>
        /// Re-setting Value clamps it into the new range; if the clamped value is unchanged, the
        /// setter returns early and no event fires.
        /// </summary>
        public int Minimum { get => _minimum; set { _minimum = value; Value = _value; Invalidate(); } }
        public int Maximum { get => _maximum; set { _maximum = value; Value = _value; Invalidate(); } }
        public int ViewSize { get => _viewSize; set { _viewSize = value; Value = _value; Invalidate(); } }
        public Color NormalColor { get => _normalColor; set { _normalColor = value; Invalidate(); } }
        public Color HoverColor { get => _hoverColor; set { _hoverColor = value; Invalidate(); } }
        public Color ActiveColor { get => _activeColor; set { _activeColor = value; Invalidate(); } }
        public bool UseRound { get => _useRound; set { _useRound = value; Invalidate(); } }

        /// <summary>
        /// 当前值，限定在Minimum与Maximum - ViewSize之间
        /// </summary>
        public int Value
        {
            get => _value;
            set
            {
                // Example: with range 0..100 and ViewSize 10, MaxValue is 90, so setting 95 stores
                // 90 and setting -5 stores 0.
                int v = Math.Max(_minimum, Math.Min(value, MaxValue));
                // An unchanged value returns early, so redundant sets neither repaint nor raise
                // ValueChanged.
                if (v == _value) return;
                _value = v;
                Invalidate();
                ValueChanged?.Invoke(this, new ScrollValueEventArgs(v));
            }
        }

        /// <summary>
        /// Never below Minimum, so a ViewSize at least as large as the range pins Value at Minimum.
        /// </summary>
        private int MaxValue => Math.Max(_minimum, _maximum - _viewSize);
        private bool Vertical => _scrollOrientation == ScrollOrientation.Vertical;
        private int TrackLength => Vertical ? Height : Width;

        private int SliderLength
        {
            get
            {
                int range = _maximum - _minimum;
                // When the whole range is visible, or the range is empty, the slider fills the
                // track.
                if (range <= 0 || _viewSize >= range) return TrackLength;
                // The slider is at least 10 px long and at most the track. A track of 100 with
                // view 10 over range 100 gives 10 px; view 5 would give 5, raised to 10. The
                // product is computed in long.
                return Math.Min(TrackLength, Math.Max(10, (int)((long)TrackLength * _viewSize / range)));
            }
        }

        private Rectangle SliderRect
        {
            get
            {
                int span = MaxValue - _minimum;
                // Maps Value's share of its span onto the free track: track 100, slider 10 and
                // value 45 of 0..90 give pos 90 * 45 / 90 = 45.
                int pos = span <= 0 ? 0 : (int)((long)(TrackLength - SliderLength) * (_value - _minimum) / span);
                return Vertical ? new Rectangle(0, pos, Width, SliderLength) : new Rectangle(pos, 0, SliderLength, Height);
            }
        }

        protected override void DrawControl(Graphics G)
        {
            Rectangle r = SliderRect;
            // Shrinks the slider by 2 px per side to leave a margin; if that leaves nothing,
            // nothing is drawn.
            r.Inflate(-2, -2);
            if (r.Width <= 0 || r.Height <= 0) return;
            // Dragging outranks hover, and hover outranks the normal colour.
            Color c = _dragOffset >= 0 ? _activeColor : _hover ? _hoverColor : _normalColor;
            G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            if (_useRound)
                G.FillRoundRect(r, c, Math.Min(r.Width, r.Height) / 2);
            else
                using (var b = new SolidBrush(c)) G.FillRectangle(b, r);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Rectangle r = SliderRect;
            // Only a left press on the slider starts a drag; presses elsewhere on the track do
            // nothing.
            if (e.Button == MouseButtons.Left && r.Contains(e.Location))
            {
                // The grab point is remembered so the slider's edge does not jump to the pointer.
                _dragOffset = Vertical ? e.Y - r.Y : e.X - r.X;
                Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragOffset >= 0)
            {
                int free = TrackLength - SliderLength;
                int pos = (Vertical ? e.Y : e.X) - _dragOffset;
                if (free > 0)
                    Value = _minimum + (int)Math.Round((double)pos * (MaxValue - _minimum) / free);
            }
            else if (_hover != SliderRect.Contains(e.Location))
            {
                _hover = !_hover;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Any button release ends a drag.
            _dragOffset = -1;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _hover = false;
            Invalidate();
        }
    }

    /// <summary>
    /// Carries the new, already clamped value raised by ValueChanged.
    /// </summary>
    public class ScrollValueEventArgs : EventArgs
    {
        public ScrollValueEventArgs(int value)
        {
            Value = value;
        }

        public int Value { get; }
    }
}
