/*
 * Holds the appearance settings of a chart control. These are the border and fill colors of the
 * control and its drawing region; the title's text, color, font and offset; grid line colors and
 * visibility; tick color; coordinate font; two coordinate visibility flags; and a flag for scaling
 * and panning. Each property setter stores the value and then raises eventControlStyleChanged with
 * no arguments, so a subscriber must reread whatever it draws. Nothing is checked on assignment:
 * null strings, null fonts and any color pass straight into the fields. ToString returns a fixed
 * label for property-grid display.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PrineLin.DataControls
{
    /// <summary>
    /// 控件的外观风格样式
    /// </summary>
    [Serializable]
    public class Style
    {
        /// <summary>
        /// 控件的委托事件
        /// </summary>
        public delegate void ControlStyleChangedEventHandler();

        #region event
        /// <summary>
        /// 控件的风格样式变化时触发
        /// </summary>
        public event ControlStyleChangedEventHandler eventControlStyleChanged;
        #endregion

        /// <summary>
        /// 控件的边框色
        /// </summary>
        private Color _controlBorderColor = Color.Gray;

        /// <summary>
        /// 控件的背景色
        /// </summary>
        private Color _controlFillColor = Color.FromArgb(60, 60, 60);

        /// <summary>
        /// 控件绘制区的内边框的颜色
        /// </summary>
        private Color _userRegionBorderInnerColor =  Color.FromArgb(80, 80, 80);

        /// <summary>
        /// 控件绘制区的外边框的颜色
        /// </summary>
        private Color _userRegionBorderOuterColor = Color.Black;

        /// <summary>
        /// 控件标题的字体颜色
        /// </summary>
        private Color _titleColor = Color.White;

        /// <summary>
        /// 控件标题的文本内容
        /// </summary>
        private string _title = "CurveTitle";

        /// <summary>
        /// 控件标题的字体样式
        /// </summary>
        private Font _titleFont = new Font("宋体",9);

        /// <summary>
        /// 控件绘制区的背景色
        /// </summary>
        private Color _userRegionFillColor = Color.FromArgb(60, 60, 60);
            
        /// <summary>
        /// 控件标题的偏移量
        /// </summary>
        private Point _titleOffset = new Point(8, 5);

        /// <summary>
        /// 控件标题的边框可见性
        /// </summary>
        private bool _titleBorder = true;
        /// <summary>
        /// 控件绘制区水平线的颜色
        /// </summary>
        private Color _splitLine_X = Color.FromArgb(70, 70, 70);

        /// <summary>
        /// 控件绘制区垂直线的颜色
        /// </summary>
        private Color _splitLine_Y = Color.FromArgb(70, 70, 70);

        /// <summary>
        ///  控件绘制区水平线的可见性
        /// </summary>
        private bool _splitLine_X_Visible = true;

        /// <summary>
        /// 控件绘制区垂直线的可见性
        /// </summary>
        private bool _splitLine_Y_Visible = true;

        /// <summary>
        /// 控件绘制区内的刻度线的颜色
        /// </summary>
        private Color _calibrationColor = Color.Gray;

        /// <summary>
        /// 控件坐标题的字体样式
        /// </summary>
        private Font _coordinatesFont = new Font("宋体",9);

        /// <summary>
        /// 控件绘制区水平坐标的可见性
        /// </summary>
        private bool _evenNumberCoordinatesVisibleX = true;

        /// <summary>
        ///  控件绘制区垂直坐标的可见性
        /// </summary>
        private bool _evenNumberCoordinatesVisibleY = true;

        /// <summary>
        /// 控件启用缩放和平移
        /// </summary>
        private bool _useScaleAndTranslation = true;

        /// <summary>
        /// 控件的标题
        /// </summary>
        public string Title
        {
            // The default title text is the literal CurveTitle. An empty or null string is stored
            // exactly as given.
            get { return this._title; }
            // Every assignment raises the event, even when the text is unchanged, so repeated sets
            // cause repeated notifications.
            set
            {
                this._title = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        /// 控件的边框色
        /// </summary>
        public Color ControlBorderColor
        {
            // Defaults to Color.Gray and is kept apart from the drawing region's own border
            // colors.
            get { return this._controlBorderColor; }
            set
            {
                // As in every setter here, the field is assigned before the event fires, so
                // handlers read the new color.
                this._controlBorderColor = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        /// 控件绘制区的内边框的颜色
        /// </summary>
        public Color UserRegionBorderInnerColor
        {
            // The inner and outer region border colors are stored separately. They default to an
            // opaque gray with RGB (80, 80, 80) and to black.
            get { return this._userRegionBorderInnerColor; }
            set
            {
                this._userRegionBorderInnerColor = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        /// 控件绘制区的外边框的颜色
        /// </summary>
        public Color UserRegionBorderOuterColor
        {
            get { return this._userRegionBorderOuterColor; }
            set
            {
                this._userRegionBorderOuterColor = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        /// 控件标题的字体颜色
        /// </summary>
        public Color TitleColor
        {
            // Defaults to white, which stands against the dark gray fill defaults with RGB (60,
            // 60, 60).
            get { return this._titleColor; }
            set
            {
                this._titleColor = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        /// 控件标题的字体样式
        /// </summary>
        public Font TitleFont
        {
            // A Font cannot be modified, so a new size or style needs a new Font object assigned
            // here, which also raises the event.
            get { return this._titleFont; }
            set
            {
                this._titleFont = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        /// 控件绘制区的背景色
        /// </summary>
        public Color UserRegionFillColor
        {
            // Defaults to the same (60, 60, 60) gray as ControlFillColor, so the region and
            // control backgrounds match until one of them is changed.
            get { return this._userRegionFillColor; }
            set
            {
                this._userRegionFillColor = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        /// 控件的背景色
        /// </summary>
        public Color ControlFillColor
        {
            get { return _controlFillColor; }
            set
            {
                this._controlFillColor = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        /// 控件标题的偏移量
        /// </summary>
        public Point TitleOffset
        {
            // Point is a value type, so the getter returns a copy and writing TitleOffset.X
            // directly does not compile. To move the title from its default of (8, 5), assign a
            // whole new Point, which raises the event.
            get { return this._titleOffset; }
            set
            {
                this._titleOffset = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        /// 控件标题的边框可见性
        /// </summary>
        public bool TitleBorder
        {
            // A plain flag that defaults to true.
            get { return this._titleBorder; }
            set
            {
                this._titleBorder = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        /// 控件绘制区水平线的颜色
        /// </summary>
        public Color SplitLineX_Color
        {
            // The property SplitLineX_Color reads and writes the field _splitLine_X. Its default
            // is an opaque gray with RGB (70, 70, 70).
            get { return this._splitLine_X; }
            set
            {
                this._splitLine_X = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        /// 控件绘制区垂直线的颜色
        /// </summary>
        public Color SplitLineY_Color
        {
            // The vertical line color is stored separately from the horizontal one and has the
            // same (70, 70, 70) default.
            get { return this._splitLine_Y; }
            set
            {
                this._splitLine_Y = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        /// 控件绘制区水平线的可见性
        /// </summary>
        public bool SplitLineXVisible
        {
            // Visibility is held apart from color, so hiding the lines keeps the chosen color for
            // when they are shown again.
            get { return this._splitLine_X_Visible; }
            set
            {
                this._splitLine_X_Visible = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        /// 控件绘制区垂直线的可见性
        /// </summary>
        public bool SplitLineYVisible
        {
            get { return this._splitLine_Y_Visible; }
            set
            {
                this._splitLine_Y_Visible = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        /// 控件内刻度线的颜色
        /// </summary>
        public Color CalibrationColor
        {
            // Defaults to Color.Gray like ControlBorderColor, but the two are stored and changed
            // independently.
            get { return this._calibrationColor; }
            set
            {
                this._calibrationColor = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        /// 控件坐标题的字体样式
        /// </summary>
        public Font CoordinatesFont
        {
            // Kept separate from TitleFont, although both default to the same 9-point font
            // description. Each field holds its own Font instance.
            get { return this._coordinatesFont; }
            set
            {
                this._coordinatesFont = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        /// 控件绘制区水平坐标的可见性
        /// </summary>
        public bool EvenNumberCoordinatesVisibleX
        {
            // Both coordinate flags default to true. This one is for X, and its Y counterpart is
            // stored independently.
            get { return this._evenNumberCoordinatesVisibleX; }
            set
            {
                this._evenNumberCoordinatesVisibleX = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        ///  控件绘制区垂直坐标的可见性
        /// </summary>
        public bool EvenNumberCoordinatesVisibleY
        {
            // Independent of the X flag; setting one never touches the other.
            get { return this._evenNumberCoordinatesVisibleY; }
            set
            {
                this._evenNumberCoordinatesVisibleY = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        /// 控件启用缩放和平移
        /// </summary>
        public bool UseScaleAndTranslation
        {
            // Defaults to true. As with the other flags, the setter only stores the value and
            // notifies, and any effect on scaling or panning lies with the listener.
            get { return this._useScaleAndTranslation; }
            set
            {
                this._useScaleAndTranslation = value;
                if (eventControlStyleChanged != null)
                {
                    eventControlStyleChanged();
                }
            }
        }

        /// <summary>
        /// Returns a fixed label so a property grid lists this object by it instead of the type
        /// name.
        /// </summary>
        public override string ToString()
        {
            return "风格";
        }
    }
}
