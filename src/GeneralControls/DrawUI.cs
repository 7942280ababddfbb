/*
 * Static GDI+ drawing helpers for self-painted controls: text, plain and gradient rectangles,
 * rounded outlines, rounded gradient fills and a colour blend. The rounded fills build an outline
 * with GetRouneRectPath and clip the Graphics to it. They then paint a rectangular gradient
 * through that clip with FillGradientRect or FillMiddleGradientRect, and finally set the clip to a
 * plain rectangle. Each method disposes the pens, brushes, paths and regions it creates; the
 * caller owns the Graphics and any path GetRouneRectPath returns.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PrineLin.GeneralControls
{
    /// <summary>
    /// 绘制UI类
    /// </summary>
    public class DrawUI
    {
        //绘制文本
        public static void DrawText(Graphics g, string MyText, Font MyFont, Color MyColor, Rectangle MyRect, StringAlignment sa = StringAlignment.Center)
        {
            // Text is always centred vertically; only the horizontal alignment comes from sa.
            StringFormat sf = new StringFormat();
            sf.Alignment = sa;
            sf.LineAlignment = StringAlignment.Center;
            Brush MyBrush = new SolidBrush(MyColor);
            g.DrawString(MyText, MyFont, MyBrush, MyRect, sf);
            MyBrush.Dispose();
            sf.Dispose();
        }

        //颜色过渡
        public static Color BlendColor(Color clrBase, Color clrBlend, double ratio)
        {
            // Each channel is interpolated linearly, from clrBase at ratio 0 to clrBlend at ratio
            // 1, and the result's alpha is always 255. Example: Blue (0,0,255) blended with White
            // at 0.5 gives R = (int)(0.5 * 255) = 127, G = 127 and B = 255. A ratio outside 0..1
            // can push a channel outside 0..255, which Color.FromArgb rejects with an exception.
            int nNewR = clrBase.R;
            int nNewG = clrBase.G;
            int nNewB = clrBase.B;

            // 对颜色分量分别处理
            int nBR = clrBlend.R;
            int nBG = clrBlend.G;
            int nBB = clrBlend.B;

            // 计算新的颜色值
            nNewR = (int)(ratio * (nBR - nNewR) + nNewR);
            nNewG = (int)(ratio * (nBG - nNewG) + nNewG);
            nNewB = (int)(ratio * (nBB - nNewB) + nNewB);

            return Color.FromArgb(nNewR, nNewG, nNewB);
        }

        //填充矩形
        public static void FillRect(Graphics g, Rectangle rc, Color clrFill)
        {
            // 创建实心画刷
            Brush MyBrush = new SolidBrush(clrFill);

            // 填充矩形
            g.FillRectangle(MyBrush, rc);

            // 释放画刷
            MyBrush.Dispose();
        }

        //绘制矩形框架
        public static void FrameRect(Graphics g, Rectangle rc, Color clrFrame)
        {
            // 使用画笔进行绘制
            Pen MyPen = new Pen(clrFrame);

            // 绘制矩形
            Rectangle rcFrame = new Rectangle(rc.X, rc.Y, rc.Width - 1, rc.Height - 1);
            // With a 1-pixel pen, DrawRectangle covers Width+1 by Height+1 pixels, so shrinking by
            // one keeps the frame inside rc: for rc (0,0,10,10) the outline runs on pixels 0
            // through 9.
            g.DrawRectangle(MyPen, rcFrame);

            // 关闭画笔
            MyPen.Dispose();
        }


        //绘制圆角矩形边框
        public static void FrameRoundRect(Graphics g, Rectangle rc, Color clrFrame, int radius = 3)
        {
            //启用抗锯齿
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // 构造圆角矩形路径
            GraphicsPath MyPath = GetRouneRectPath(rc, radius);

            // 使用画笔进行绘制
            Pen MyPen = new Pen(clrFrame);
            // Anti-aliasing is on only for this stroke; afterwards the mode is set to Default, not
            // back to whatever the caller had.
            g.DrawPath(MyPen, MyPath);

            // 关闭画笔
            MyPen.Dispose();
            MyPath.Dispose();
            //停用抗锯齿
            g.SmoothingMode = SmoothingMode.Default;
        }

        //绘制圆角矩形渐入填充
        public static void FillRoundRect(Graphics g, Rectangle rc, Color clrForm, Color clrTo, Rectangle rcOrig, int radius = 3, LinearGradientMode lgm = LinearGradientMode.Vertical)
        {
            // 构造圆角矩形路径
            GraphicsPath MyPath = GetRouneRectPath(rc, radius);

            // 设置剪切区域，只绘制圆角矩形区域
            Region MyRegion = new Region(MyPath);
            Region MyRegionOrig = new Region(rcOrig);
            // Only pixels inside the rounded path receive the rectangular gradient, which is what
            // rounds the corners. Afterwards the clip becomes the rectangle rcOrig, replacing any
            // clip the caller had set.
            g.Clip = MyRegion;

            // 填充圆角矩形
            FillGradientRect(g, rc, clrForm, clrTo, lgm);

            // 重置剪切区域
            g.Clip = MyRegionOrig;

            // 释放区域
            MyRegion.Dispose();
            MyRegionOrig.Dispose();
            MyPath.Dispose();
        }

        //绘制圆角矩形渐入填充
        public static void FillRoundRect(Graphics g, Rectangle rc, Color clrForm, Color clrTo, int radius = 3, LinearGradientMode lgm = LinearGradientMode.Vertical)
        {
            // 构造圆角矩形路径
            GraphicsPath MyPath = GetRouneRectPath(rc, radius);

            // 设置剪切区域，只绘制圆角矩形区域
            Region MyRegion = new Region(MyPath);
            Region MyRegionOrig = new Region(rc);
            // Same as the overload above, except that the clip left behind is rc itself.
            g.Clip = MyRegion;

            // 填充圆角矩形
            FillGradientRect(g, rc, clrForm, clrTo, lgm);

            // 重置剪切区域
            g.Clip = MyRegionOrig;

            // 释放区域
            MyRegion.Dispose();
            MyRegionOrig.Dispose();
            MyPath.Dispose();
        }

        // 渐允填充矩形 3
        public static void FillGradientRect(
         Graphics g, Rectangle rc, Color clrFrom, Color clrTo,
         LinearGradientMode lgm = LinearGradientMode.Vertical)
        {
            // 创建渐允画刷
            Brush MyBrush = new LinearGradientBrush(rc, clrFrom, clrTo, lgm);

            // 填充矩形
            g.FillRectangle(MyBrush, rc);

            // 释放画刷句柄
            MyBrush.Dispose();
        }

        // 渐允 由中心到上下两端
        public static void FillMiddleGradientRect(Graphics g, Rectangle rc, Color clrFrom, Color clrTo)
        {
            // 创建渐允画刷
            Brush MyBrushFrom = new LinearGradientBrush(rc, clrFrom, clrTo, LinearGradientMode.Vertical);
            // Both brushes span all of rc but run in opposite directions. The top half shows
            // clrFrom fading toward the midpoint mix, and the bottom half shows that mix fading
            // back to clrFrom, so pure clrTo is never reached. For an odd height such as 25, the
            // top band gets 12 rows and the bottom band 13.
            Brush MyBrushTo = new LinearGradientBrush(rc, clrTo, clrFrom, LinearGradientMode.Vertical);
            // 设置区域
            Rectangle rcFrom = new Rectangle(rc.Left, rc.Top,
            rc.Width, rc.Height / 2);
            Rectangle rcTo = new Rectangle(rc.Left,
            rcFrom.Bottom, rc.Width,
            rc.Height - rcFrom.Height);

            // 填充矩形
            g.FillRectangle(MyBrushFrom, rcFrom);
            g.FillRectangle(MyBrushTo, rcTo);

            // 释放画刷
            MyBrushFrom.Dispose();
            MyBrushTo.Dispose();
        }

        // 渐允 由中心到上下两端，指定圆角矩形前景色和背景色及圆角弧度
        public static void FillMiddleGradientRoundRect(Graphics g, Rectangle rc, Color clrForm, Color clrTo, int radius = 3)
        {
            // 构造圆角矩形路径
            GraphicsPath MyPath = GetRouneRectPath(rc, radius);

            // 设置剪切区域，只绘制圆角矩形区域
            Region MyRegion = new Region(MyPath);
            // Clips to the rounded path so the two-band gradient gets rounded corners, then leaves
            // the clip set to the rectangle rc.
            Region MyRegionOrig = new Region(rc);
            g.Clip = MyRegion;

            // 填充圆角矩形
            FillMiddleGradientRect(g, rc, clrForm, clrTo);

            // 重置剪切区域
            g.Clip = MyRegionOrig;

            // 释放区域
            MyRegion.Dispose();
            MyRegionOrig.Dispose();
            MyPath.Dispose();
        }


        /// <summary>
        /// 创建一个圆角矩形路径，直角圆角圆弧半径自定义
        /// </summary>
        /// <param name="rc">绘制区域</param>
        /// <param name="radius">圆角半径</param>
        /// <returns></returns>
        public static GraphicsPath GetRouneRectPath(Rectangle rc, int radius = 3)
        {
            // 创建路径
            GraphicsPath MyPath = new GraphicsPath();

            // 加载路径
            int PenWidth = 1;
            // Worked for rc (0,0,100,30) with radius 3: the top edge runs from x 3 to 96 at y 0,
            // the top-right arc sits in (93,0,6,6), the right edge is at x 99 and the bottom edge
            // at y 29. PenWidth pulls the right and bottom edges in by one pixel so a 1-pixel
            // stroke stays inside rc.
            int Diameter = radius * 2;
            MyPath.AddLine(rc.Left + radius, rc.Top, rc.Right - radius - PenWidth, rc.Top);
            // Arc angles are degrees clockwise from the positive x axis, so 270 plus 90 is the
            // top-right quarter; within one figure GraphicsPath joins each new segment to the
            // previous end point, keeping the outline continuous.
            MyPath.AddArc(new Rectangle(rc.Right - PenWidth - Diameter, rc.Top, Diameter, Diameter), 270, 90);
            MyPath.AddLine(rc.Right - PenWidth, rc.Top + radius, rc.Right - PenWidth, rc.Bottom - radius - PenWidth);
            MyPath.AddArc(new Rectangle(rc.Right - PenWidth - Diameter, rc.Bottom - PenWidth - Diameter, Diameter, Diameter), 0, 90);
            MyPath.AddLine(rc.Left + radius, rc.Bottom - PenWidth, rc.Right - radius - PenWidth, rc.Bottom - PenWidth);
            MyPath.AddArc(new Rectangle(rc.Left, rc.Bottom - PenWidth - Diameter, Diameter, Diameter), 90, 90);
            MyPath.AddLine(rc.Left, rc.Top + radius, rc.Left, rc.Bottom - radius - PenWidth);
            MyPath.AddArc(new Rectangle(rc.Left, rc.Top, Diameter, Diameter), 180, 90);
            return MyPath;
        }

        // 渐允 由中心到上下两端，指定圆角矩形及恢复的剪切区域
        public static void FillMiddleGradientRoundRect(Graphics g, Rectangle rc, Color clrForm, Color clrTo, Rectangle rcOrig, int radius = 3)
        {
            // 构造圆角矩形路径
            GraphicsPath MyPath = GetRouneRectPath(rc, radius);

            // 设置剪切区域，只绘制圆角矩形区域
            Region MyRegion = new Region(MyPath);
            // After filling, the clip is set to the caller's rcOrig instead of rc.
            Region MyRegionOrig = new Region(rcOrig);
            g.Clip = MyRegion;

            // 填充圆角矩形
            FillMiddleGradientRect(g, rc, clrForm, clrTo);

            // 重置剪切区域
            g.Clip = MyRegionOrig;

            // 释放区域
            MyRegion.Dispose();
            MyRegionOrig.Dispose();
            MyPath.Dispose();
        }
    }
}
