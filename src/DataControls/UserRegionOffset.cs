/*
 * Holds the four pixel margins between the control's edges and its plot area, and raises
 * eventUserRegionChanged after any one of them is set. A subscriber rebuilds its geometry once per
 * assignment.
 */
using System;

namespace PrineLin.DataControls
{
    [Serializable]
    public class UserRegionOffset
    {
        public delegate void UserRegionOffsetChangedHandler();
        public event UserRegionOffsetChangedHandler eventUserRegionChanged;
        public UserRegionOffset() { }
        /// <summary>
        /// The margins are assigned through the properties, but a new instance has no subscribers
        /// yet, so the constructor raises nothing.
        /// </summary>
        public UserRegionOffset(int top, int bottom, int left, int right)
        {
            Top = top;
            Bottom = bottom;
            Left = left;
            Right = right;
        }
        /// <summary>
        /// Returns a fixed label whatever the margins are.
        /// </summary>
        public override string ToString()
        {
            return "曲线区域偏移";
        }
        /// <summary>
        /// These defaults apply only through the parameterless constructor.
        /// </summary>
        int _top = 40;
        int _bottom = 40;
        int _left = 80;
        int _right = 80;
        public int Top
        {
            get { return _top; }
            // Raised even when the value has not changed, so every assignment triggers a rebuild
            // and repaint in the subscriber.
            set
            {
                _top = value;
                if (eventUserRegionChanged != null)
                {
                    eventUserRegionChanged();
                }
            }
        }
        public int Bottom
        {
            get { return _bottom; }
            set
            {
                _bottom = value;
                if (eventUserRegionChanged != null)
                {
                    eventUserRegionChanged();
                }
            }
        }
        public int Left
        {
            get { return _left; }
            set
            {
                _left = value;
                if (eventUserRegionChanged != null)
                {
                    eventUserRegionChanged();
                }
            }
        }
        public int Right
        {
            get { return _right; }
            set
            {
                _right = value;
                if (eventUserRegionChanged != null)
                {
                    eventUserRegionChanged();
                }
            }
        }
    }
}
