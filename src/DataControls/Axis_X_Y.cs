/*
 * Holds the settings of a chart axis: start and end values, step between values, label font and
 * color, unit text and the number of decimal places. Each property setter stores the new value and
 * then raises eventAxisChanged with no arguments, so a subscriber has to read back whatever it
 * needs. Axis_X and Axis_Y add nothing but a ToString override, so a property grid shows a fixed
 * label for either axis. A deserialized axis starts with no subscribers.
 */
using System;
using System.Drawing;
using System.Drawing.Design;

namespace PrineLin.DataControls
{
    #region 轴
    [Serializable]
    public abstract class AxisBase
    {
        public delegate void AxisChangedEventHandler();

        #region event
        /// <summary>
        /// The NonSerialized attribute targets the compiler-generated backing field of the event,
        /// so attached handlers are not carried into serialized data.
        /// </summary>
        [field: NonSerialized]
        public event AxisChangedEventHandler eventAxisChanged;
        #endregion

        #region properties

        /// <summary>
        ///坐标值的起点值
        /// </summary>
        public decimal StartValue
        {
            get { return this._startValue; }
            // The event fires on every assignment, even when the new value equals the old one.
            set
            {
                this._startValue = value;
                if (eventAxisChanged != null)
                {
                    eventAxisChanged();
                }
            }
        }

        /// <summary>
        /// 坐标值的终点值
        /// </summary>
        public decimal EndValue
        {
            get { return this._endValue; }
            set
            {
                this._endValue = value;
                if (eventAxisChanged != null)
                {
                    eventAxisChanged();
                }
            }
        }

        /// <summary>
        /// 坐标值的间隔
        /// </summary>
        public decimal Delta
        {
            get { return this._delta; }
            set
            {
                // Delta is checked against the span at the moment it is set. With StartValue 0 and
                // EndValue 100, setting 10 keeps 10, while setting 100 or 150 stores 50, half the
                // span. Changing StartValue or EndValue afterwards does not recheck Delta, so set
                // the range first. When start equals end the span is 0, and any non-negative value
                // becomes 0.
                this._delta = value < Math.Abs(_startValue - _endValue) ? value : Math.Abs(_startValue - _endValue) / 2;
                if (eventAxisChanged != null)
                {
                    eventAxisChanged();
                }
            }
        }

        /// <summary>
        /// 坐标值的字体样式
        /// </summary>
        public Font Font
        {
            get { return this._font; }
            set
            {
                this._font = value;
                if (eventAxisChanged != null)
                {
                    eventAxisChanged();
                }
            }
        }

        /// <summary>
        /// 坐标值的字体颜色
        /// </summary>
        public Color TextColor
        {
            get { return this._textColor; }
            set
            {
                this._textColor = value;
                if (eventAxisChanged != null)
                {
                    eventAxisChanged();
                }
            }
        }

        /// <summary>
        /// 坐标值的单位
        /// </summary>
        public string Unit
        {
            get { return this._unit; }
            set
            {
                this._unit = value;
                if (eventAxisChanged != null)
                {
                    eventAxisChanged();
                }
            }
        }

        /// <summary>
        /// 绘制坐标值保留的小数点后位数
        /// </summary>
        public int ReserveDecimal
        {
            get { return this._reserveDecimal; }
            set
            {
                // Values outside 0 to 8 leave the previous setting in place, yet the change event
                // below is still raised; with the default, setting 9 keeps 0.
                this._reserveDecimal = value >= 0 && value <= 8 ? value : this._reserveDecimal;
                if (eventAxisChanged != null)
                {
                    eventAxisChanged();
                }
            }
        }


        #endregion

        #region private field

        /// <summary>
        /// 坐标值的起点值
        /// </summary>
        private decimal _startValue = 0;

        /// <summary>
        /// 坐标值的终点值
        /// </summary>
        private decimal _endValue = 100;

        /// <summary>
        /// 坐标值的间隔
        /// </summary>
        private decimal _delta = 10;

        /// <summary>
        /// 坐标值的字体样式
        /// </summary>
        private Font _font = new Font("宋体", 9);

        /// <summary>
        /// 坐标值的字体颜色
        /// </summary>
        private Color _textColor = Color.White;

        /// <summary>
        /// 坐标值的单位
        /// </summary>
        private string _unit = "";

        /// <summary>
        /// 绘制坐标值保留的小数点后位数
        /// </summary>
        private int _reserveDecimal = 0;

        #endregion
    }

    [Serializable]
    public class Axis_Y : AxisBase
    {
        /// <summary>
        /// Returns a fixed label, so a property grid shows it instead of the type name.
        /// </summary>
        public override string ToString()
        {
            return "轴";
        }
    }

    [Serializable]
    public class Axis_X : AxisBase
    {
        public override string ToString()
        {
            return "轴";
        }
    }
    #endregion
}
