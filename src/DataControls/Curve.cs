/*
 * Represents one plotted series: a list of points with a cap on its length, plus line color,
 * vertex color, curve type and vertex marker style. Every Add overload appends in order. Once the
 * list holds MaxNumber points, each Add removes the oldest point before appending, so the list
 * acts as a sliding window over the most recent data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace PrineLin.DataControls
{
    /// <summary>
    /// 曲线类
    /// </summary>
    [Serializable]
    public class Curve
    {
        /// <summary>
        /// 一条曲线中点的类型
        /// </summary>
        public enum CurveTypes { Continuous, Bezier }

        /// <summary>
        /// 一条曲线顶点的类型
        /// </summary>
        public enum VertexTypes { Rect, Circle, FillRect, FillCircle, None}
        
        /// <summary>
        /// 一条曲线中数点的颜色
        /// </summary>
        public Color LineColor { get; set; } = Color.Blue;

       /// <summary>
       /// 一条曲线中顶点的颜色
       /// </summary>
        public Color VertexColor { get; set; } = Color.Blue;

        /// <summary>
        /// 一条曲线中数点的个数
        /// </summary>
        private int _maxNumber = 1000;

        /// <summary>
        /// 曲线中数据点的集合
        /// </summary>
        private List<PointF> _points = new List<PointF>();

        /// <summary>
        /// 曲线中点的个数:<see cref="_maxNumber"/>
        /// </summary>
        public int MaxNumber
        {
            get { return this._maxNumber; }
            // Changing the cap does not trim the list. Trimming happens only inside Add, one point
            // per appended point.
            set { this._maxNumber = value; }
        }

        /// <summary>
        /// 曲线中数点的集合
        /// </summary>
        public List<PointF> Points
        {
            get { return this._points; }
            // Replaces the list reference itself, and the Add methods then work on whatever list
            // was assigned here.
            set { this._points = value; }
        }

        /// <summary>
        /// 曲线中点的类型
        /// </summary>
        public CurveTypes CurveType
        {
            get;
            set;
        }

        /// <summary>
        /// 曲线中数据点的类型
        /// </summary>
        public VertexTypes VertexType { get; set; } = VertexTypes.FillRect;

        /// <summary>
        /// 向曲线中添加一点
        /// </summary>
        /// <param name="p">点</param>
        public void Add(PointF p)
        {
            // With MaxNumber 3 and points [a, b, c], adding d removes a and yields [b, c, d].
            if (this._points?.Count >= this._maxNumber)
            {
                this._points.RemoveAt(0);
            }
            this._points.Add(p);
        }

        /// <summary>
        /// 向曲线中添加一点
        /// </summary>
        /// <param name="x">x坐标值</param>
        /// <param name="y">y坐标值</param>
        public void Add(decimal x, decimal y)
        {
            if (this._points?.Count >= this._maxNumber)
            {
                this._points.RemoveAt(0);
            }
            // The decimal coordinates are narrowed to float, so digits beyond float precision of
            // about seven significant digits are lost.
            this._points.Add(new PointF((float)x, (float)y));
        }

        /// <summary>
        /// 向曲线中添加一组点
        /// </summary>
        /// <param name="ps">一组点</param>
        public void Add(List<PointF> ps)
        {
            // This uses the same per-point trimming as the single-point overload. If the list
            // starts at or below the cap, adding more points than MaxNumber leaves only the last
            // MaxNumber of them.
            foreach (PointF p in ps)
            {
                if (this._points?.Count >= this._maxNumber)
                {
                    this._points.RemoveAt(0);
                }
                this._points.Add(p);
            }
        }

        /// <summary>
        /// 向曲线中添加一组点
        /// </summary>
        /// <param name="ps">一组点</param>
        public void Add(PointF[] ps)
        {
            foreach (PointF p in ps)
            {
                if (this._points?.Count >= this._maxNumber)
                {
                    this._points.RemoveAt(0);
                }
                this._points.Add(p);
            }
        }
    }

}
