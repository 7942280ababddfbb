/*
 * A Windows Forms chart control that plots lists of points inside a plot rectangle inset from its
 * edges, either as straight segments or as a smoothed spline, with axis ticks, labels, gridlines
 * and an optional crosshair readout. Three rectangles hold the geometry and UpdateRects rebuilds
 * them whenever the size or the offsets change; every curve point reaches the screen through
 * TransformUserCoordinates2Pix, which reads the current axis start and end values. Dragging pans
 * and the wheel zooms by rewriting those axis values. A snapshot taken in OnLoad or UpdateAxis
 * fixes the tick count and is what a double-click restores. DrawControl and both ExportImage
 * overloads paint the same layers in the same order: background and title, calibration, borders,
 * then the clipped curves.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using PrineLin.ControlDesigner;
namespace PrineLin.DataControls
{
    [ToolboxBitmap(typeof(DataGridView))]
    public class JalbetorCurve : ConfigClass.JalbetorControlBase
    {
        /// <summary>
        /// 鼠标移动X
        /// </summary>
        int _mouseMoveX;

        /// <summary>
        /// 鼠标移动Y
        /// </summary>
        int _mouseMoveY;

        /// <summary>
        /// 是否在区域内
        /// </summary>
        bool _inUcRect;

        /// <summary>
        /// 是否开始拖动
        /// </summary>
        bool _isDragging;

        /// <summary>
        /// 曲线区域内标示矩形
        /// </summary>
        Rectangle _userRect;

        /// <summary>
        /// 曲线区域内边界
        /// </summary>
        Rectangle _userBorderRect;

        /// <summary>
        /// 控件矩形
        /// </summary>
        Rectangle _controlRect;

        /// <summary>
        /// 曲线区域设置
        /// </summary>
        UserRegionOffset _userRegionOffset;

        /// <summary>
        /// 控件风格
        /// </summary>
        Style _style;

        /// <summary>
        /// 鼠标跟随线
        /// </summary>
        MouseFollowLineStyle _mouseFollowLineStyle;

        /// <summary>
        /// 坐标轴1
        /// </summary>
        Axis_X _axisX;

        /// <summary>
        /// 坐标轴2
        /// </summary>
        Axis_X _axisY;
        
        /// <summary>
        /// Curves are drawn in list order, so later curves paint over earlier ones; a null list is
        /// allowed and just draws no curves.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<Curve> Curves
        {
            get { return _curves; }
            set { _curves = value; }
        }
        /// <summary>
        /// Passes straight through to the list, so an index outside 0..Count-1 throws the list's
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Curve this[int index]
        {
            get { return _curves[index]; }
            set { _curves[index] = value; }
        }

        /// <summary>
        /// 曲线
        /// </summary>

        List<Curve> _curves = new List<Curve>();

        /// <summary>
        /// 控件的风格
        /// </summary>
        [Editor(typeof(JalbetorClassUITypeEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("控件的风格设置")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Style Style
        {
            get { return _style; }
            set { _style = value; }
        }

        /// <summary>
        /// 曲线区域的偏移
        /// </summary>
        [Editor(typeof(JalbetorClassUITypeEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("曲线区域的偏移设置")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UserRegionOffset UserRegionOffset
        {
            get { return _userRegionOffset; }
            set { _userRegionOffset = value; }
        }

        /// <summary>
        /// 鼠标跟随 
        /// </summary>
        [Editor(typeof(JalbetorClassUITypeEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("鼠标跟随线设置")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MouseFollowLineStyle MouseFollowLineStyle
        {
            get { return _mouseFollowLineStyle; }
            set { _mouseFollowLineStyle = value; }
        }

        /// <summary>
        /// 坐标轴1
        /// </summary>
        [Editor(typeof(JalbetorClassUITypeEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("坐标轴X")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Axis_X AxisX
        {
            get { return _axisX; }
            set { _axisX = value; }
        }

        /// <summary>
        /// 坐标轴2
        /// </summary>
        [Editor(typeof(JalbetorClassUITypeEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("坐标轴Y")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Axis_X AxisY
        {
            get { return _axisY; }
            set { _axisY = value; }
        }
        /// <summary>
        /// Builds the default settings objects and subscribes to their change events, so any later
        /// edit to an axis, the style, the follow line or the offsets repaints the control.
        /// </summary>
        protected override void InitControl()
        {
            base.InitControl();
            // The arguments are top, bottom, left, right: 40 px above and below the plot, 80 px at
            // each side.
            _userRegionOffset = new UserRegionOffset(40, 40, 80, 80);
            _style = new Style();
            _mouseFollowLineStyle = new MouseFollowLineStyle();
            _axisX = new Axis_X();
            _axisY = new Axis_X();
            _axisY.eventAxisChanged += new AxisBase.AxisChangedEventHandler(_axisY_eventAxisChanged);
            _axisX.eventAxisChanged += new AxisBase.AxisChangedEventHandler(_axisX_eventAxisChanged);
            _userRegionOffset.eventUserRegionChanged += new UserRegionOffset.UserRegionOffsetChangedHandler(_userRegionOffset_eventUserRegionChanged);
            _style.eventControlStyleChanged += new Style.ControlStyleChangedEventHandler(_curveControlStyle_eventControlStyleChanged);
            _mouseFollowLineStyle.eventMouseFollowLineStyleChanged += new MouseFollowLineStyle.MouseFollowLineStyleChangedEventHandler(_mouseFollowLineStyle_eventMouseFollowLineStyleChanged);
            {
                // With a 500×300 size and the offsets above, the plot rectangle starts at (80,40)
                // and measures 340×220.
                this.Size = new Size(500, 300);
                _controlRect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
                _userBorderRect = new Rectangle(_userRect.X - 1, _userRect.Y - 1, _userRect.Width + 2, _userRect.Height + 2);
                _userRect = new Rectangle(_userRegionOffset.Left, _userRegionOffset.Top, this.Width - _userRegionOffset.Right - _userRegionOffset.Left, this.Height - _userRegionOffset.Bottom - _userRegionOffset.Top);

            }
        }


        /// <summary>
        /// Each settings change invalidates the control; an offset change also rebuilds the
        /// geometry.
        /// </summary>
        void _axisY_eventAxisChanged()
        {
            this.Invalidate();
        }

        void _axisX_eventAxisChanged()
        {
            this.Invalidate();
        }

        void _mouseFollowLineStyle_eventMouseFollowLineStyleChanged()
        {
            this.Invalidate();
        }

        void _userRegionOffset_eventUserRegionChanged()
        {
            // UpdateRects runs before Invalidate so the repaint sees the plot rectangle built from
            // the new margins.
            UpdateRects();
            this.Invalidate();
        }

        void _curveControlStyle_eventControlStyleChanged()
        {
            this.Invalidate();
        }

        /// <summary>
        /// 绘制连续曲线
        /// </summary>
        /// <param name="G">绘图设备</param>
        /// <param name="curve">曲线</param>
        private void DrawContinuous(Graphics G, Curve curve)
        {
            // Each point is drawn as a segment back to the previous point plus a marker. Both ends
            // must convert, so a point rejected by TransformUserCoordinates2Pix leaves a gap on
            // both sides of it.
            for (int i = 0; i < curve.Points.Count; i++)
            {
                PointF p = curve.Points[i];
                bool converted = TransformUserCoordinates2Pix(p, out int x, out int y);
                if (i != 0)
                {
                    // The previous point is converted again rather than cached from the last pass,
                    // so each segment depends only on its own two list entries.
                    bool previousConverted = TransformUserCoordinates2Pix(curve.Points[i - 1], out int previousX, out int previousY);
                    if (converted && previousConverted)
                    {
                        using (Pen pen = new Pen(curve.LineColor))
                        {
                            G.DrawLine(pen, x, y, previousX, previousY);
                        }
                    }
                }
                if (converted)
                {
                    // An 8×8 box centred on the pixel; every vertex style is drawn inside it.
                    Rectangle rect = new Rectangle(x - 4, y - 4, 8, 8);
                    switch (curve.VertexType)
                    {
                        case Curve.VertexTypes.None:
                            break;
                        case Curve.VertexTypes.Rect:
                            using (Pen pen = new Pen(curve.VertexColor))
                            {
                                G.DrawRectangle(pen, rect);
                            }
                            break;
                        case Curve.VertexTypes.Circle:
                            using (Pen pen = new Pen(curve.VertexColor))
                            {
                                G.DrawEllipse(pen, rect);
                            }
                            break;
                        case Curve.VertexTypes.FillRect:
                            using (SolidBrush brush = new SolidBrush(curve.VertexColor))
                            {
                                G.FillRectangle(brush, rect);
                            }
                            break;
                        case Curve.VertexTypes.FillCircle:
                            using (SolidBrush brush = new SolidBrush(curve.VertexColor))
                            {
                                G.FillEllipse(brush, rect);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 绘制贝塞尔曲线
        /// </summary>
        /// <param name="G">绘图设备</param>
        /// <param name="curve">曲线</param>
        private void DrawBezier(Graphics G, Curve curve)
        {
            // Markers are drawn as each point converts. Only the converted points go into the
            // spline, so a rejected point is skipped rather than breaking the line.
            List<Point> tPoints = new List<Point>();

            foreach (PointF p in curve.Points)
            {
                if (TransformUserCoordinates2Pix(p, out int x, out int y))
                {
                    tPoints.Add(new Point(x, y));
                    Rectangle rect = new Rectangle(x - 4, y - 4, 8, 8);
                    switch (curve.VertexType)
                    {
                        case Curve.VertexTypes.None:
                            break;
                        case Curve.VertexTypes.Rect:
                            using (Pen pen = new Pen(curve.VertexColor))
                            {
                                G.DrawRectangle(pen, rect);
                            }
                            break;
                        case Curve.VertexTypes.Circle:
                            using (Pen pen = new Pen(curve.VertexColor))
                            {
                                G.DrawEllipse(pen, rect);
                            }
                            break;
                        case Curve.VertexTypes.FillRect:
                            using (SolidBrush brush = new SolidBrush(curve.VertexColor))
                            {
                                G.FillRectangle(brush, rect);
                            }
                            break;
                        case Curve.VertexTypes.FillCircle:
                            using (SolidBrush brush = new SolidBrush(curve.VertexColor))
                            {
                                G.FillEllipse(brush, rect);
                            }
                            break;
                    }
                }
            }
            // The converted points in list order, as DrawCurve takes them.
            Point[] ps = tPoints.ToArray();
            // DrawCurve needs at least two points; with zero or one converted point only the
            // markers appear.
            if ((ps != null) && (ps.Length > 0) && tPoints.Count > 1)
            {
                using (Pen pen = new Pen(curve.LineColor))
                {
                    // Graphics.DrawCurve draws a cardinal spline that passes through every point
                    // in order, not Bezier control points.
                    G.DrawCurve(pen, ps);
                }
            }
        }
        /// <summary>
        /// The order matters. The background fill comes first so everything else sits on it, and
        /// the ticks and gridlines precede the borders so the border lines stay on top. The clip is
        /// set last, so the curves and the follow line cannot paint over the border or the labels.
        /// </summary>
        protected override void DrawControl(Graphics G)
        {
            DrawCurveControlStyle(G);
            DrawCalibration(G);
            DrawBorder(G);
            // The clip is inset one pixel on the left and top, so the inner border line at
            // _userRect's edge is never overdrawn by a curve.
            G.SetClip(new Rectangle(_userRect.X + 1, _userRect.Y + 1, _userRect.Width - 1, _userRect.Height - 1));
            if (Curves != null)
            {
                foreach (Curve curve in _curves)
                {
                    switch (curve.CurveType)
                    {
                        case Curve.CurveTypes.Continuous:
                            DrawContinuous(G, curve);
                            break;
                        case Curve.CurveTypes.Bezier:
                            DrawBezier(G, curve);
                            break;
                    }
                }
            }
            // DrawTip runs while the clip is still set, so the crosshair and its text are cut off
            // at the plot's interior.
            DrawTip(G);
        }

        /// <summary>
        /// 绘制边界
        /// </summary>
        /// <param name="G">绘图设备</param>
        private void DrawBorder(Graphics G)
        {
            // The inner colour outlines _userRect and the outer colour outlines _userBorderRect
            // one pixel further out, giving a two-tone double border.
            using ( Pen pen = new Pen(_style.UserRegionBorderInnerColor))
            {
                G.DrawRectangle(pen, _userRect);
            }
            using (Pen pen = new Pen(_style.UserRegionBorderOuterColor))
            {
                G.DrawRectangle(pen, _userBorderRect);
            }

        }

        /// <summary>
        /// 绘制鼠标跟随线，需要鼠标跟随线显示
        /// </summary>
        /// <param name="G">绘图设备</param>
        private void DrawTip(Graphics G)
        {
            // Drawn only while the last mouse position was inside the plot rectangle, which
            // OnMouseMove records, and while the follow line is enabled.
            if (_inUcRect && _mouseFollowLineStyle.Visible)
            {
                using (Pen pen = new Pen(_mouseFollowLineStyle.Color, 1))
                {
                    pen.DashStyle = _mouseFollowLineStyle.DashStyle;
                    G.CompositingQuality = _mouseFollowLineStyle.CompositingQuality;
                    G.DrawLine(pen, new Point(_userRect.X, _mouseMoveY), new Point(_userRect.X + _userRect.Width, _mouseMoveY));
                    G.DrawLine(pen, new Point(_mouseMoveX, _userRect.Y), new Point(_mouseMoveX, _userRect.Y + _userRect.Height));
                    if (_mouseFollowLineStyle.PointInformationVisible)
                    {
                        using (SolidBrush brush = new SolidBrush(_mouseFollowLineStyle.PointInformationColor))
                        {
                            // Maps the pointer column to an X value. With the plot at X=80 and 340
                            // px wide, an axis of 0..100 and the pointer at 250: 0 + 170·100/340 =
                            // 50.
                            decimal xValue = _axisX.StartValue + (_mouseMoveX - _userRect.X) * Math.Abs(_axisX.EndValue - _axisX.StartValue) / _userRect.Width;
                            string Des1 = "X:" + Math.Round(xValue, _axisX.ReserveDecimal).ToString();
                            // The value here is the negated reading, and the next line flips the
                            // sign back, so the label shows EndValue minus the distance from the
                            // top. With the top at 40, a height of 220, an axis of 0..100 and the
                            // pointer at 150: 110·100/220 − 100 = −50, shown as 50.
                            decimal yValue = (_mouseMoveY - _userRect.Y) * Math.Abs(_axisY.EndValue - _axisY.StartValue) / _userRect.Height - _axisY.EndValue;
                            string Des2 = "Y:" + (Math.Round(yValue, _axisY.ReserveDecimal) * -1).ToString();
                            SizeF s1 = G.MeasureString(Des1, _mouseFollowLineStyle.PointInformationFont);
                            SizeF s2 = G.MeasureString(Des2, _mouseFollowLineStyle.PointInformationFont);
                            // The placements are tried in order and the first one that fits
                            // returns. This first one puts the text above and to the right of the
                            // pointer, and needs room above for both lines and room on the right
                            // for the wider line plus a 5 px gap.
                            if (_mouseMoveY - _userRect.Y > s1.Height + s2.Height)
                            {
                                if (_mouseMoveX < (_userRect.X + _userRect.Width) - (s1.Width > s2.Width ? s1.Width + 5 : s2.Width + 5))
                                {
                                    G.DrawString(Des2, _mouseFollowLineStyle.PointInformationFont, brush, _mouseMoveX + 5, _mouseMoveY - s2.Height);
                                    G.DrawString(Des1, _mouseFollowLineStyle.PointInformationFont, brush, _mouseMoveX + 5, _mouseMoveY - s1.Height - s2.Height);
                                    return;
                                }
                            }
                            // When the pointer is close to the right edge and there is room below,
                            // the text goes below and to the left, right-aligned 5 px from the
                            // pointer.
                            if (_mouseMoveX > (_userRect.X + _userRect.Width) - (s1.Width > s2.Width ? s1.Width + 5 : s2.Width + 5) && _mouseMoveY < (_userRect.Y + _userRect.Height) - (s1.Height + s2.Height))
                            {

                                G.DrawString(Des2, _mouseFollowLineStyle.PointInformationFont, brush, _mouseMoveX - 5 - s2.Width, _mouseMoveY + 5);
                                G.DrawString(Des1, _mouseFollowLineStyle.PointInformationFont, brush, _mouseMoveX - 5 - s1.Width, _mouseMoveY + s2.Height + 5);
                                return;
                            }
                            // When the pointer is close to the bottom, the text goes above and to
                            // the left, right-aligned on the pointer with no gap.
                            if (_mouseMoveY > (_userRect.Y + _userRect.Height) - (s1.Height + s2.Height))
                            {
                                G.DrawString(Des2, _mouseFollowLineStyle.PointInformationFont, brush, _mouseMoveX - s2.Width, _mouseMoveY - s2.Height);
                                G.DrawString(Des1, _mouseFollowLineStyle.PointInformationFont, brush, _mouseMoveX - s1.Width, _mouseMoveY - s1.Height - s2.Height);
                                return;
                            }
                            // Otherwise the text goes below and to the right of the pointer, Y
                            // above X, offset 5 px.
                            G.DrawString(Des2, _mouseFollowLineStyle.PointInformationFont, brush, _mouseMoveX + 5, _mouseMoveY + 5);
                            G.DrawString(Des1, _mouseFollowLineStyle.PointInformationFont, brush, _mouseMoveX + 5, _mouseMoveY + s2.Height + 5);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 绘制控件风格
        /// </summary>
        /// <param name="G">绘图设备</param>
        private void DrawCurveControlStyle(Graphics G)
        {
            // Fills the whole control, then the plot area, then outlines the control. _controlRect
            // is one pixel smaller than the control so DrawRectangle's right and bottom edges stay
            // visible.
            using (SolidBrush brush = new SolidBrush(_style.ControlFillColor))
            {
                G.FillRectangle(brush, _controlRect);
            }
            using (SolidBrush brush = new SolidBrush(_style.UserRegionFillColor))
            {
                G.FillRectangle(brush, _userRect);
            }
            using (Pen pen = new Pen(_style.ControlBorderColor))
            {
                G.DrawRectangle(pen, _controlRect);
            }
            using (SolidBrush brush = new SolidBrush(_style.TitleColor))
            {
                // With TitleBorder set, the title is drawn by the helper with a black outline
                // colour instead of plain text.
                if (_style.TitleBorder == false)
                {
                    G.DrawString(_style.Title, _style.TitleFont, brush, _style.TitleOffset);
                }
                else
                {
                    PrineLin.ConfigClass.GraphicsExtensions.DrawTextBorder(G, _style.Title, _style.TitleFont, _style.TitleColor, Color.Black, _style.TitleOffset);
                }
            }
        }

        /// <summary>
        /// 绘制刻度
        /// </summary>
        /// <param name="G">绘图设备</param>
        private void DrawCalibration(Graphics G)
        {

            // The interval count comes from the snapshot, not the current axis, so panning and
            // zooming change the labels but not the number of ticks. With a Y axis of 0..100 and a
            // Delta of 20 the count is 5. A count that is not whole, such as 100/30 = 3.33, gives
            // ticks for i = 0..3 only.
            decimal XCount = Math.Abs(_oldYEnd - _oldYStart) / _oldYDelta;
            if (XCount != 0)
            {
                // With a count of 5 the loop runs i = 0..5, six ticks in all, spaced 44 px over a
                // 220 px plot.
                for (int i = 0; i <= XCount; i++)
                {
                    // XPix steps down from the top edge and gives the label's value. YPix is the
                    // mirrored position counted up from the bottom, where that value lies; the
                    // tick, gridline and label go there.
                    decimal XPix = (i * _userRect.Height) / XCount + _userRect.Y;
                    decimal YPix = ((XCount - i) * _userRect.Height) / XCount + _userRect.Y;
                    // Converts the pixel offset from the top into axis units. At i = 1: 44·100/220
                    // = 20, and that label is drawn 44 px above the bottom edge.
                    decimal UserY = TransformPix2UserCoordinates((int)XPix - _userRect.Y, false);

                    using (Pen pen = new Pen(_style.CalibrationColor))
                    {
                        // The tick is 8 px long and ends one pixel left of the outer border.
                        G.DrawLine(pen, _userBorderRect.X - 9, (float)YPix, _userBorderRect.X - 1, (float)YPix);
                    }
                    using (Pen pen = new Pen(_style.SplitLineX_Color))
                    {
                        if (_style.SplitLineXVisible == true)
                        {
                            G.DrawLine(pen, _userRect.X, (float)YPix, _userRect.X + _userRect.Width, (float)YPix);
                        }
                    }
                    using (SolidBrush brush = new SolidBrush(_axisY.TextColor))
                    {
                        // The label adds the current StartValue to the offset, so after a pan to
                        // 10..110 the same ticks read 10, 30, 50…
                        string strCal = Math.Round(UserY + _axisY.StartValue, _axisY.ReserveDecimal).ToString() + _axisY.Unit;
                        SizeF size = ConfigClass.GraphicsHelper.GetTextSize(G, strCal, _axisY.Font);
                        // When EvenNumberCoordinatesVisibleX is false, only odd i are labelled;
                        // this setting governs the vertical-axis labels. The ticks and gridlines
                        // are still drawn for every i.
                        if (_style.EvenNumberCoordinatesVisibleX == false)
                        {
                            if (i % 2 != 0)
                            {
                                // The label is right-aligned to the tick's outer end and centred
                                // vertically on the tick.
                                G.DrawString(strCal.ToString(), _axisY.Font, brush, new Point(_userBorderRect.X - 9 - (int)size.Width, (int)YPix - (int)size.Height / 2));
                            }
                        }
                        else
                        {
                            G.DrawString(strCal, _axisY.Font, brush, new Point(_userBorderRect.X - 9 - (int)size.Width, (int)YPix - (int)size.Height / 2));
                        }
                    }

                }
            }
            // The same scheme as the vertical axis, using the X snapshot. An axis of 0..100 with a
            // Delta of 25 gives 4 intervals, so ticks fall every 85 px across a 340 px plot.
            decimal YCount = Math.Abs(_oldXEnd - _oldXStart) / _oldXDelta;
            if (YCount != 0)
            {
                for (int i = 0; i <= YCount; i++)
                {
                    // The X ticks are counted from the left edge, so no mirroring is needed here,
                    // unlike the vertical axis.
                    decimal XPix = (i * _userRect.Width) / YCount + _userRect.X;
                    decimal UserX = TransformPix2UserCoordinates((int)XPix - _userRect.X, true);

                    using (Pen pen = new Pen(_style.CalibrationColor))
                    {
                        // The ticks hang 8 px below the outer border, starting one pixel under it.
                        G.DrawLine(pen, (float)XPix, (_userBorderRect.Y + _userBorderRect.Height) + 1, (float)XPix, (_userBorderRect.Y + _userBorderRect.Height) + 9);
                    }
                    using (Pen pen = new Pen(_style.SplitLineY_Color))
                    {
                        if (_style.SplitLineYVisible == true)
                        {
                            G.DrawLine(pen, (float)XPix, _userRect.Y, (float)XPix, _userRect.Y + _userRect.Height);
                        }
                    }
                    using (SolidBrush brush = new SolidBrush(_axisX.TextColor))
                    {
                        string strCal = Math.Round(UserX + AxisX.StartValue, _axisX.ReserveDecimal).ToString() + _axisX.Unit;
                        SizeF size = ConfigClass.GraphicsHelper.GetTextSize(G, strCal, _axisX.Font);
                        // EvenNumberCoordinatesVisibleY controls these horizontal-axis labels,
                        // which are centred under their ticks 10 px below the border.
                        if (_style.EvenNumberCoordinatesVisibleY == false)
                        {
                            if (i % 2 != 0)
                            {
                                G.DrawString(strCal, _axisX.Font, brush, new PointF((float)XPix - size.Width / 2, (_userBorderRect.Y + _userBorderRect.Height) + 10));
                            }
                        }
                        else
                        {
                            G.DrawString(strCal, _axisX.Font, brush, new PointF((float)XPix - size.Width / 2, (_userBorderRect.Y + _userBorderRect.Height) + 10));
                        }
                    }
                }
            }


        }

        /// <summary>
        /// 将像素坐标换成用户坐标
        /// </summary>
        /// <param name="p">坐标</param>
        /// <param name="x">X坐标</param>
        /// <param name="y">Y坐标</param>
        void TransformPix2UserCoordinates(Point p, out decimal x, out decimal y)
        {
            // Gives distances in axis units relative to the plot's top-left corner. It does not
            // add StartValue and does not flip Y.
            x = p.X * Math.Abs(_axisX.EndValue - _axisX.StartValue) / _userRect.Width;
            y = p.Y * Math.Abs(_axisY.EndValue - _axisY.StartValue) / _userRect.Height;
        }

        /// <summary>
        /// 将像素坐标换成用户坐标
        /// </summary>
        /// <param name="pix">坐标值</param>
        /// <param name="isX">是否是X值</param>
        /// <returns>所求</returns>
        decimal TransformPix2UserCoordinates(int pix, bool isX)
        {
            // The result is a distance, not an absolute value; callers add the axis StartValue.
            // Any exception, for example a zero-width or zero-height plot rectangle, yields 0.
            try
            {
                if (isX == true)
                {
                    return pix * Math.Abs(_axisX.EndValue - _axisX.StartValue) / _userRect.Width;
                }
                else
                {
                    return pix * Math.Abs(_axisY.EndValue - _axisY.StartValue) / _userRect.Height;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 将用户坐标系中的坐标转换为控件中的像素坐标
        /// </summary>
        /// <param name="p">用户坐标系中的坐标</param>
        /// <param name="x">X坐标</param>
        /// <param name="y">Y坐标</param>
        /// <returns>返回结果中当x与y均等于0时返回false</returns>
        bool TransformUserCoordinates2Pix(PointF p, out int x, out int y)
        {
            // Linear map from the axis range onto the plot width. With an axis of 0..100, a plot
            // at X=80 that is 340 px wide, and p.X = 50: 340/100·50 + 80 = 250. The cast to int
            // truncates toward zero.
            x = (int)((_userRect.Width / Math.Abs(_axisX.EndValue - _axisX.StartValue)) * ((decimal)p.X - _axisX.StartValue) + _userRect.X);
            // Y is measured up from the plot's bottom edge so larger values appear higher on screen.
            y = _userRect.Y + _userRect.Height - (int)((_userRect.Height / Math.Abs(_axisY.EndValue - _axisY.StartValue)) * ((decimal)p.Y - _axisY.StartValue));
            // Only a point that lands exactly on the control's top-left pixel is rejected. The
            // drawing methods skip it, both as a marker and as a segment end.
            if (x == 0 && y == 0)
                return false;
            return true;
        }

        /// <summary>
        /// 将以控件左上角为原点的坐标系中的坐标转换到
        /// 以曲线区域左上角为原点的坐标系中
        /// </summary>
        /// <param name="p">要求转换的坐标</param>
        /// <returns>所求</returns>
        Point TransformControlPix2UserPix(Point p)
        {
            // Shifts a control-relative point so that the plot's top-left corner becomes (0,0).
            return new Point(p.X - _userRect.X, p.Y - _userRect.Y);
        }

        /// <summary>
        /// 将以曲线区域左上角为原点的坐标系中的像素坐标转换到
        /// 以控件左上角为原点的坐标系中的坐标
        /// </summary>
        /// <param name="p">要求转换的坐标</param>
        /// <returns>所求</returns>
        Point TransformUserPix2ControlPix(Point p)
        {
            // The inverse of TransformControlPix2UserPix: adds the plot's top-left corner back.
            return new Point(p.X + _userRect.X, p.Y + _userRect.Y);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Panning applies only while a left-button drag that began inside the plot is active,
            // and only when the style enables scale and translation.
            if (_isDragging && _style.UseScaleAndTranslation)
            {
                // Units per pixel times pixels moved since the last event, the same for both ends.
                // Dragging right lowers the X values, so the data follows the pointer.
                decimal dx = (Math.Abs(_axisX.StartValue - _axisX.EndValue) / _userRect.Width) * (_mouseMoveX - e.X);
                // With a 0..100 X axis on 340 px, dragging 34 px to the right gives dx =
                // 100/340·(−34) = −10, so the axis becomes −10..90. Dragging down 22 px on a
                // 0..100 Y axis over 220 px raises it to 10..110.
                _axisX.StartValue += dx;
                _axisX.EndValue += dx;
                decimal dy = (Math.Abs(_axisY.StartValue - _axisY.EndValue) / _userRect.Height) * (e.Y - _mouseMoveY);
                _axisY.StartValue += dy;
                _axisY.EndValue += dy;
            }
            // The position is stored only after the deltas are computed, because they measure
            // movement since the previous event.
            _mouseMoveY = e.Y;
            _mouseMoveX = e.X;
            // Recomputed on every move so DrawTip hides the crosshair as soon as the pointer
            // leaves the plot.
            if (isInUcRect(new Point(e.X, e.Y)))
            {
                _inUcRect = true;
            }
            else
            {
                _inUcRect = false;
            }
            this.Invalidate();
        }


        /// <summary>
        /// 判断点是否在区域内
        /// </summary>
        /// <param name="p">点</param>
        /// <returns>所求</returns>
        bool isInUcRect(Point p)
        {
            // Inclusive on all four edges, so the pixel column at X + Width and the pixel row at Y
            // + Height count as inside, unlike Rectangle.Contains.
            if (p.X >= _userRect.X && p.X <= _userRect.X + _userRect.Width && p.Y >= _userRect.Y && p.Y <= _userRect.Y + _userRect.Height)
            {
                return true;
            }
            return false;
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A drag starts only for the left button pressed inside the plot; OnMouseMove then
            // pans until the button is released.
            if (isInUcRect(new Point(e.X, e.Y)) && e.Button == MouseButtons.Left)
            {
                this.Cursor = Cursors.Hand;
                _isDragging = true;
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Ends any drag on release of any button, wherever the pointer is.
            this.Cursor = Cursors.Default;
            _isDragging = false;
            base.OnMouseUp(e);
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // Wheel up scales each axis by 0.9 about its own centre, wheel down by 1.1. Delta is
            // scaled by the same factor so label spacing tracks the zoom.
            if (_style.UseScaleAndTranslation)
            {
                // With an axis of 0..100, wheel up gives centre 50, start 50 − 50·0.9 = 5 and end
                // 95, and a Delta of 20 becomes 18. Wheel down stretches the same axis to −5..105.
                decimal k = e.Delta > 0 ? 0.9m : 1.1m;
                decimal cx = (_axisX.StartValue + _axisX.EndValue) / 2, cy = (_axisY.StartValue + _axisY.EndValue) / 2;
                _axisX.StartValue = cx + (_axisX.StartValue - cx) * k;
                _axisX.EndValue = cx + (_axisX.EndValue - cx) * k;
                _axisY.StartValue = cy + (_axisY.StartValue - cy) * k;
                _axisY.EndValue = cy + (_axisY.EndValue - cy) * k;
                _axisX.Delta *= k;
                _axisY.Delta *= k;
            }
        }
        /// <summary>
        /// The axis values at load time become the double-click reset target and the tick-count
        /// basis.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Until OnLoad or UpdateAxis runs, these snapshot fields are all zero.
            _oldXStart = _axisX.StartValue;
            _oldXEnd = _axisX.EndValue;
            _oldYStart = _axisY.StartValue;
            _oldYEnd = _axisY.EndValue;
            _oldXDelta = _axisX.Delta;
            _oldYDelta = _axisY.Delta;
        }

        /// <summary>
        /// Re-snapshots the current axis values. Call it after changing the axes from code so the
        /// tick count and the double-click reset both follow the new range.
        /// </summary>
        public void UpdateAxis()
        {
            _oldXStart = _axisX.StartValue;
            _oldXEnd = _axisX.EndValue;
            _oldYStart = _axisY.StartValue;
            _oldYEnd = _axisY.EndValue;
            _oldXDelta = _axisX.Delta;
            _oldYDelta = _axisY.Delta;
        }

        /// <summary>
        /// The snapshot fields: OnLoad and UpdateAxis write them, DrawCalibration reads them for
        /// the tick counts, and OnDoubleClick copies them back.
        /// </summary>
        decimal _oldYStart;
        decimal _oldYEnd;
        decimal _oldXStart;
        decimal _oldXEnd;
        decimal _oldXDelta;
        decimal _oldYDelta;
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            // Undoes every pan and zoom by restoring the snapshot; the Delta values are restored
            // too, since the wheel scales them.
            _axisX.StartValue = _oldXStart;
            _axisX.EndValue = _oldXEnd;
            _axisY.StartValue = _oldYStart;
            _axisY.EndValue = _oldYEnd;
            _axisX.Delta = _oldXDelta;
            _axisY.Delta = _oldYDelta;

        }

        /// <summary>
        /// Rebuilds all geometry from the current size and offsets.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Runs after the base handler so the control's new Width and Height are already in
            // place.
            UpdateRects();
        }

        private void UpdateRects()
        {
            // _userRect must be built first because _userBorderRect is derived from it, one pixel
            // larger on every side. Offsets larger than the control produce a negative width or
            // height.
            _userRect = new Rectangle(_userRegionOffset.Left, _userRegionOffset.Top, this.Width - _userRegionOffset.Right - _userRegionOffset.Left, this.Height - _userRegionOffset.Bottom - _userRegionOffset.Top);
            _controlRect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            _userBorderRect = new Rectangle(_userRect.X - 1, _userRect.Y - 1, _userRect.Width + 2, _userRect.Height + 2);
        }

        /// <summary>
        /// 导出图像（使用当前尺寸）
        /// </summary>
        /// <returns>图像</returns>
        public Bitmap ExportImage()
        {
            // Paints the same layers as DrawControl except the mouse follow line, at the control's
            // current size and with the current axis values.
            Bitmap bitmap = new Bitmap(this.Width, this.Height);
            Graphics G = Graphics.FromImage(bitmap);
            DrawCurveControlStyle(G);
            DrawCalibration(G);
            DrawBorder(G);
            // The same one-pixel inset clip as DrawControl, so curves do not cover the border in
            // the image.
            G.SetClip(new Rectangle(_userRect.X + 1, _userRect.Y + 1, _userRect.Width - 1, _userRect.Height - 1));
            if (Curves != null)
            {
                foreach (Curve curve in _curves)
                {
                    switch (curve.CurveType)
                    {
                        case Curve.CurveTypes.Continuous:
                            DrawContinuous(G, curve);
                            break;
                        case Curve.CurveTypes.Bezier:
                            DrawBezier(G, curve);
                            break;
                    }
                }
            }
            return bitmap;
        }

        /// <summary>
        /// 导出图像（指定大小）
        /// </summary>
        /// <param name="size">大小</param>
        /// <returns>图像</returns>
        public Bitmap ExportImage(Size size)
        {
            //获得控件当前位置、大小、父对象、Dock值（用于恢复）
            Control c = Parent;
            // The parent, the index among its siblings, the dock style, the location and the size
            // are all saved first, because moving the control onto the temporary form changes each
            // of them.
            int index = c == null ? -1 : c.Controls.GetChildIndex(this);
            DockStyle d = Dock;
            Point p = this.Location;
            Size s = this.Size;
            JalbetorCurve m = this;
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            Form form = new Form();
            form.FormBorderStyle = FormBorderStyle.None;
            form.Size = size;
            // Docking with Fill in a borderless form makes the control take the requested size,
            // and the resize rebuilds the plot rectangles through OnResize before drawing begins.
            m.Dock = DockStyle.Fill;
            form.Controls.Add(m);
            m.Show();
            // From here the drawing matches the other overload, but it uses the rectangles sized
            // for the requested image.
            Graphics G = Graphics.FromImage(bitmap);
            DrawCurveControlStyle(G);
            DrawCalibration(G);
            DrawBorder(G);
            G.SetClip(new Rectangle(_userRect.X + 1, _userRect.Y + 1, _userRect.Width - 1, _userRect.Height - 1));
            if (Curves != null)
            {
                foreach (Curve curve in _curves)
                {
                    switch (curve.CurveType)
                    {
                        case Curve.CurveTypes.Continuous:
                            DrawContinuous(G, curve);
                            break;
                        case Curve.CurveTypes.Bezier:
                            DrawBezier(G, curve);
                            break;
                    }
                }
            }

            // Restores the saved size, location, dock style and place among the siblings. Adding
            // the control back to its old parent removes it from the temporary form.
            m.Size = s;
            // The size is restored before the location and dock style, so OnResize rebuilds the
            // rectangles for the original size.
            m.Location = p;
            m.Dock = d;
            if (c != null)
            {
                c.Controls.Add(m);
                c.Controls.SetChildIndex(m, index);
            }

            return bitmap;
        }
    }
}
