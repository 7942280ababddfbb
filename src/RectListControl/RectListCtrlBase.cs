/*
 * Hit-tests the mouse against RectList, where the first rectangle containing the point wins, and
 * turns moves, presses and clicks into index events. ListState is resized to RectList's length
 * whenever it is read, and a press flips the pressed rectangle's state. MouseEnterKey holds the
 * index under the pointer and resets to -1 when the mouse leaves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PrineLin.ConfigClass;

namespace PrineLin.RectListControl
{
    /// <summary>
    /// Base of controls made of rectangles the caller puts in RectList: it keeps one state per
    /// rectangle and reports the mouse entering, pressing and clicking them.
    /// </summary>
    public abstract class RectListCtrlBase : JalbetorControlBase
    {
        /// <summary>
        /// Receives the rectangle's index in RectList, or -1 where a handler is raised for a miss.
        /// </summary>
        public delegate void RectEventHandler(int rectIndex);

        public event RectEventHandler eventRectEnter;
        public event RectEventHandler eventRectDown;
        public event RectEventHandler eventRectClick;

        private readonly List<bool> _listState = new List<bool>();

        public List<Rectangle> RectList { get; } = new List<Rectangle>();

        /// <summary>
        /// 每个矩形的状态，长度随RectList
        /// </summary>
        public List<bool> ListState
        {
            get
            {
                while (_listState.Count < RectList.Count) _listState.Add(false);
                if (_listState.Count > RectList.Count) _listState.RemoveRange(RectList.Count, _listState.Count - RectList.Count);
                return _listState;
            }
        }

        public int MouseEnterKey { get; private set; } = -1;

        /// <summary>
        /// Returns the first match in list order, or -1, so overlapping rectangles resolve to the
        /// earlier one.
        /// </summary>
        private int IndexAt(Point p) => RectList.FindIndex(r => r.Contains(p));

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int i = IndexAt(e.Location);
            if (i != MouseEnterKey)
            {
                MouseEnterKey = i;
                // The enter event fires only for a rectangle; moving onto empty space just resets
                // the key.
                if (i != -1) eventRectEnter?.Invoke(i);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int i = IndexAt(e.Location);
            // The state is toggled before the event, so handlers see the new value.
            if (i != -1) ListState[i] = !ListState[i];
            // This event fires even for a miss, with -1, unlike the click event.
            eventRectDown?.Invoke(i);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            int i = IndexAt(e.Location);
            if (i != -1) eventRectClick?.Invoke(i);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MouseEnterKey = -1;
        }
    }
}
