/*
 * Extension methods for painting owner-drawn WinForms controls with GDI+ and for recolouring
 * bitmaps. GetRoundRect builds the rounded outline that DrawRoundRect, FillRoundRect and
 * DrawRoundShadow draw or fill, and it is disposed after each use. SetColor and ChangeColor walk
 * pixels with GetPixel. Bgr2Grey, both SetColor_p overloads and Blur lock the bitmap and step a
 * byte pointer nCn bytes per pixel, skipping row padding. Of the pixel methods, all but
 * SetColor_p(Color) and ChangeColor(Bitmap) change the bitmap they receive and return that same
 * instance.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace PrineLin.ConfigClass
{
    public static class GraphicsExtensions
    {

        /// <summary>
        /// 获取圆角矩形路径
        /// </summary>
        public static GraphicsPath GetRoundRect(this Rectangle Rect, int radius = 5)
        {
            // A radius of 0 or less yields a path holding a plain rectangle, so a caller can pass
            // 0 for square corners.
            if (radius <= 0)
            {
                GraphicsPath gp = new GraphicsPath();
                gp.AddRectangle(Rect);
                return gp;
            }
            // Each corner arc sits in a diameter-sized square flush with its corner. For Rect (0,
            // 0, 100, 50) and radius 5, the top edge runs from (5, 0) to (95, 0) and the first arc
            // fills the square at (90, 0) of size 10; edges and arcs then go clockwise.
            int diameter = 2 * radius;
            GraphicsPath path = new GraphicsPath();
            path.AddLine(new Point(Rect.X + radius, Rect.Y), new Point(Rect.Right - radius, Rect.Y));//上
            path.AddArc(new Rectangle(Rect.Right - diameter, Rect.Y, diameter, diameter), 270, 90);//第一个角

            path.AddLine(new Point(Rect.Right, Rect.Y + radius), new Point(Rect.Right, Rect.Bottom - radius));//右
            path.AddArc(new Rectangle(Rect.Right - diameter, Rect.Bottom - diameter, diameter, diameter), 0, 90);//第二个角

            path.AddLine(new Point(Rect.Right - radius, Rect.Bottom), new Point(Rect.X + radius, Rect.Bottom));//下
            path.AddArc(new Rectangle(Rect.X, Rect.Bottom - diameter, diameter, diameter), 90, 90);//第三个角

            path.AddLine(new Point(Rect.X, Rect.Bottom - radius), new Point(Rect.X, Rect.Y + radius));//左
            // This arc ends at (Rect.X + radius, Rect.Y), where the top line began, so the outline
            // returns to its start.
            path.AddArc(new Rectangle(Rect.X, Rect.Y, diameter, diameter), 180, 90);//第四个角
            return path;
        }
        /// <summary>
        /// 绘制圆角线条矩形
        /// </summary>
        public static void DrawRoundRect(this Graphics G, Rectangle rect, Color color, int radius = 5, int width = 1)
        {
            // Creates its own pen and path and disposes both after drawing.
            Pen pen = new Pen(color, width);
            GraphicsPath path = GetRoundRect(rect, radius);
            G.DrawPath(pen, path);
            pen.Dispose();
            path.Dispose();
        }

        /// <summary>
        /// 绘制圆角线条矩形
        /// </summary>
        public static void DrawRoundRect(this Graphics G, Rectangle rect, Pen pen, int radius = 5)
        {
            // Only the path is disposed; the pen stays with the caller, which lets DrawRoundShadow
            // reuse one pen for every ring.
            GraphicsPath path = GetRoundRect(rect, radius);
            G.DrawPath(pen, path);
            path.Dispose();
        }
        /// <summary>
        /// 填充圆角矩形
        /// </summary>
        public static void FillRoundRect(this Graphics G, Rectangle rect, Color color, int radius = 5)
        {
            SolidBrush brush = new SolidBrush(color);
            GraphicsPath path = GetRoundRect(rect, radius);
            G.FillPath(brush, path);
            brush.Dispose();
            path.Dispose();
        }
        /// <summary>
        /// 填充圆角矩形
        /// </summary>
        public static void FillRoundRect(this Graphics G,Color color, int x, int y, int width, int height, int radius = 5)
        {
            SolidBrush brush = new SolidBrush(color);
            GraphicsPath path = GetRoundRect(new Rectangle(x, y, width, height), radius);
            G.FillPath(brush, path);
            brush.Dispose();
            path.Dispose();
        }
        /// <summary>
        /// 填充圆角矩形
        /// </summary>
        public static void FillRoundRect(this Graphics G, Rectangle rect, SolidBrush sb, int radius = 5)
        {
            // Any exception while building or filling is caught and dropped, so the call returns
            // normally with nothing drawn; the brush is not disposed here.
            try
            {
                GraphicsPath path = GetRoundRect(rect, radius);
                G.FillPath(sb, path);
                path.Dispose();
            }
            catch { ;}           
        }
        /// <summary>
        /// 填充圆角矩形
        /// </summary>
        public static void FillRoundRect(this Graphics G, Rectangle rect, LinearGradientBrush lb, int radius = 5)
        {
            GraphicsPath path = GetRoundRect(rect, radius);
            G.FillPath(lb, path);
            // Unlike the other overloads, this one disposes the caller's gradient brush, so lb
            // cannot be used again after the call.
            lb.Dispose();
            path.Dispose();
        }
        /// <summary>
        ///  绘制文本外描边
        /// </summary>
        public static void DrawTextBorder(this Graphics G, string text, Font font, Color textColor, Color borderColor, PointF startPoint)
        {
            // Seven copies in borderColor go at one-pixel offsets around startPoint, covering
            // every neighbour except up-left; the text is then drawn on top in textColor, so only
            // the spill-over shows as an outline.
            using (SolidBrush brush = new SolidBrush(borderColor))
            {
                G.DrawString(text, font, brush, new PointF(startPoint.X, startPoint.Y - 1));
                G.DrawString(text, font, brush, new PointF(startPoint.X + 1, startPoint.Y - 1));
                G.DrawString(text, font, brush, new PointF(startPoint.X - 1, startPoint.Y));
                G.DrawString(text, font, brush, new PointF(startPoint.X + 1, startPoint.Y));
                G.DrawString(text, font, brush, new PointF(startPoint.X - 1, startPoint.Y + 1));
                G.DrawString(text, font, brush, new PointF(startPoint.X, startPoint.Y + 1));
                G.DrawString(text, font, brush, new PointF(startPoint.X + 1, startPoint.Y + 1));
            }
            using (SolidBrush textBrush = new SolidBrush(textColor))
            {
                G.DrawString(text, font, textBrush, startPoint);
            }
        }
        /// <summary>
        /// 绘制关闭叉
        /// </summary>
        public static void DrawClose(this Graphics G, Rectangle rect, Color color, int penWidth = 2)
        {
            using (Pen pen = new Pen(color, penWidth))
            {
                pen.StartCap = LineCap.Round;
                pen.DashCap = DashCap.Triangle;
                // The first stroke runs from the top-left to the bottom-right corner of rect and
                // the second from bottom-left to top-right; the cap changes made between them
                // affect only the second stroke.
                G.DrawLine(pen, rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height);
                pen.StartCap = LineCap.Triangle;
                pen.EndCap = LineCap.Custom;
                G.DrawLine(pen, rect.X, rect.Y + rect.Height, rect.X + rect.Width, rect.Y);
            }
        }
        /// <summary>
        /// 描边文本
        /// </summary>
        public static void   DrawTextBorder(this Graphics G, string text, Font font, Color textColor, Color borderColor, Rectangle rect,StringFormat sf)
        {
            // One border copy goes at each of the eight one-pixel neighbours of rect, laid out by
            // sf like the final text, so the outline follows sf's alignment; sf remains the
            // caller's.
            using (SolidBrush brush = new SolidBrush(borderColor))
            {
                G.DrawString(text, font, brush, new Rectangle(rect.X - 1, rect.Y - 1, rect.Width, rect.Height), sf);
                G.DrawString(text, font, brush, new Rectangle(rect.X, rect.Y - 1, rect.Width, rect.Height), sf);
                G.DrawString(text, font, brush, new Rectangle(rect.X + 1, rect.Y - 1, rect.Width, rect.Height), sf);
                G.DrawString(text, font, brush, new Rectangle(rect.X - 1, rect.Y, rect.Width, rect.Height), sf);
                G.DrawString(text, font, brush, new Rectangle(rect.X + 1, rect.Y, rect.Width, rect.Height), sf);
                G.DrawString(text, font, brush, new Rectangle(rect.X - 1, rect.Y + 1, rect.Width, rect.Height), sf);
                G.DrawString(text, font, brush, new Rectangle(rect.X, rect.Y + 1, rect.Width, rect.Height), sf);
                G.DrawString(text, font, brush, new Rectangle(rect.X + 1, rect.Y + 1, rect.Width, rect.Height), sf);
            }
            using (SolidBrush textBrush = new SolidBrush(textColor))
            {
                G.DrawString(text, font, textBrush, new Rectangle(rect.X, rect.Y, rect.Width, rect.Height), sf);
            }
        }
        /// <summary>
        /// 描边文本
        /// </summary>
        public static void DrawTextBorder(this Graphics G, string text, Font font, Color textColor, Color borderColor, Rectangle rect)
        {
            // Uses its own StringFormat, centred both ways and disposed at the end.
            using (StringFormat sf = new StringFormat())
            {
                using (SolidBrush brush = new SolidBrush(borderColor))
                {
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    G.DrawString(text, font, brush, new Rectangle(rect.X - 1, rect.Y - 1, rect.Width, rect.Height), sf);
                    G.DrawString(text, font, brush, new Rectangle(rect.X, rect.Y - 1, rect.Width, rect.Height), sf);
                    G.DrawString(text, font, brush, new Rectangle(rect.X + 1, rect.Y - 1, rect.Width, rect.Height), sf);
                    G.DrawString(text, font, brush, new Rectangle(rect.X - 1, rect.Y, rect.Width, rect.Height), sf);
                    G.DrawString(text, font, brush, new Rectangle(rect.X + 1, rect.Y, rect.Width, rect.Height), sf);
                    G.DrawString(text, font, brush, new Rectangle(rect.X - 1, rect.Y + 1, rect.Width, rect.Height), sf);
                    G.DrawString(text, font, brush, new Rectangle(rect.X, rect.Y + 1, rect.Width, rect.Height), sf);
                    G.DrawString(text, font, brush, new Rectangle(rect.X + 1, rect.Y + 1, rect.Width, rect.Height), sf);
                }
                using (SolidBrush textBrush = new SolidBrush(textColor))
                {
                    G.DrawString(text, font, textBrush, new Rectangle(rect.X, rect.Y, rect.Width, rect.Height), sf);
                }
            }
        }
        /// <summary>
        /// 绘制病心圆角阴影
        /// </summary>
        public static void DrawRoundShadow(this Graphics G, Rectangle rect, Color shadowColor, int shadowWidth = 3, bool drawBorder = false)
        {
            // SmoothingMode stays AntiAlias on G after the call returns.
            G.SmoothingMode = SmoothingMode.AntiAlias;
            Pen p = new Pen(shadowColor, 3);
            // Ring i is inset i pixels, has corner radius shadowWidth - i and alpha (42 /
            // shadowWidth) * i, with the integer division done first. For shadowWidth 3, alphas
            // are 0, 14, 28 and radii 3, 2, 1, so the outer ring is fully transparent; shadowWidth
            // above 42 gives every ring alpha 0.
            for (int i = 0; i < shadowWidth; i++)
            {
                p.Color = Color.FromArgb(42 / shadowWidth * i, shadowColor);
                G.DrawRoundRect(new Rectangle(rect.X + i, rect.Y + i, rect.Width - 2 * i - 1, rect.Height - 2 * i - 1), p, shadowWidth - i);
            }
            p.Width = 1;
            p.Color = shadowColor;
            // The border is a one-pixel square-cornered rectangle in the full shadowColor, inset
            // shadowWidth - 1; for rect (0, 0, 100, 50) and shadowWidth 3 it lands at (2, 2), size
            // 95 by 45.
            if (drawBorder)
            {
                G.DrawRectangle(p, new Rectangle(rect.X + shadowWidth - 1, rect.Y + shadowWidth - 1, rect.Width - shadowWidth * 2 + 1, rect.Height - shadowWidth * 2 + 1));
            }
        }
        /// <summary>
        /// 更改图像颜色
        /// </summary>
        public static Bitmap SetColor(this Bitmap bmp, Color color)
        {
            // Every pixel with any opacity takes color's RGB and keeps its own alpha, so (128, 10,
            // 20, 30) tinted red becomes (128, 255, 0, 0); fully transparent pixels are left
            // alone.
            for (int i = 0; i < bmp.Width; i++)
            {
                for (int j = 0; j < bmp.Height; j++)
                {
                    Color clr = bmp.GetPixel(i, j);
                    if (clr.A > 0)
                    {
                        bmp.SetPixel(i, j, Color.FromArgb(bmp.GetPixel(i, j).A, color.R, color.G, color.B));
                    }
                }
            }
            return bmp;
        }
        public static Bitmap ChangeColor(this Bitmap bitmap, Color oldColor, Color newColor)
        {
            // Only pixels equal to oldColor under Color's == are set, to newColor. All other
            // pixels keep the new bitmap's initial contents and are not copied from the source.
            Bitmap newBitmap = new Bitmap(bitmap.Width, bitmap.Height);
            for (int x = 0; x < bitmap.Width; x++)
            {
                for (int y = 0; y < bitmap.Height; y++)
                {
                    if (bitmap.GetPixel(x, y) == oldColor) newBitmap.SetPixel(x, y, newColor);
                }
            }
            return newBitmap;
        }
        #region 灰度处理
        /// <summary>
        /// 灰度处理
        /// </summary>
        public unsafe static Bitmap Bgr2Grey(this Bitmap bmp)
        {
            Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);

            // Locks in the bitmap's own pixel format and edits bmp in place; UnlockBits writes the
            // changes back.
            BitmapData bmpData = bmp.LockBits(rect, ImageLockMode.ReadWrite, bmp.PixelFormat);

            // nCn estimates bytes per pixel from the padded row: a 24-bit image 10 pixels wide has
            // Stride 32, and 32 / 10 gives 3.
            int nCn = bmpData.Stride / bmpData.Width;

            Byte cGray;

            byte* p0 = (byte*)bmpData.Scan0.ToPointer();

            for (int y = 0; y < bmpData.Height; ++y)
            {
                for (int x = 0; x < bmpData.Width; ++x)
                {
                    // Bytes 0, 1 and 2 hold blue, green and red in GDI+ memory order. Their
                    // integer mean goes into all three, so (50, 100, 200) becomes 116; a fourth
                    // byte is not touched.
                    cGray = (byte)((p0[2] + p0[1] + *p0) / 3);                           //整数运算代替浮点运算

                    *p0 = p0[1] = p0[2] = cGray;
                    p0 += nCn;
                }
                // At the end of a row the pointer is Width * nCn bytes in; adding Stride minus
                // that skips the padding, 2 bytes in the 32-byte example above.
                p0 = p0 + bmpData.Stride - bmpData.Width * nCn;
            }
            bmp.UnlockBits(bmpData);

            return bmp;
        }
        #endregion
        #region 设置颜色 速度比较乐观
        /// <summary>
        /// 设置颜色 速度比较乐观
        /// </summary>
        public static unsafe Bitmap SetColor_p(this Bitmap bmpSrc, Color color)
        {
            // Works on a clone, so bmpSrc is left untouched and the caller owns the returned copy.
            Bitmap bmp = bmpSrc.Clone() as Bitmap;
            Rectangle imageSize = new Rectangle(0, 0, bmp.Width, bmp.Height);
            BitmapData bmpData = bmp.LockBits(imageSize, ImageLockMode.ReadWrite, bmp.PixelFormat);
            int nCn = bmpData.Stride / bmpData.Width;
            byte* p0 = (byte*)bmpData.Scan0.ToPointer();
            for (int y = 0; y < bmpData.Height; ++y)
            {
                for (int x = 0; x < bmpData.Width; ++x)
                {
                    #region 方式三
                    int num = 0;
                    int i = 0;
                    // For 4-byte pixels only the three colour bytes are averaged and alpha is
                    // skipped; other depths average all nCn bytes.
                    while (i < (nCn == 4 ? nCn - 1 : nCn))
                    {
                        num += p0[i];
                        i++;
                    }
                    num = num / (nCn == 4 ? nCn - 1 : nCn);
                    *p0 = (byte)(color.B * num / 255);
                    if (nCn > 1)
                    {
                        p0[1] = (byte)(color.G * num / 255);
                        p0[2] = (byte)(color.R * num / 255);//数值超过255就自动为0
                    }
                    p0 += nCn;
                    #endregion
                }
                p0 = p0 + bmpData.Stride - bmpData.Width * nCn;
            }
            bmp.UnlockBits(bmpData);
            return bmp;
        }
        #endregion  
        #region 设置明暗
        /// <summary>
        /// 设置明暗
        /// </summary>
        public static unsafe Bitmap SetColor_p(this Bitmap bmp, bool dark, float perc = 0.5f)
        {
            Rectangle imageSize = new Rectangle(0, 0, bmp.Width, bmp.Height);

            BitmapData bmpData = bmp.LockBits(imageSize, ImageLockMode.ReadWrite, bmp.PixelFormat);
            int nCn = bmpData.Stride / bmpData.Width;
            // With fewer than three bytes per pixel, the lock is released and bmp is returned
            // unchanged.
            if (nCn < 3) { bmp.UnlockBits(bmpData); return bmp; }//像素深度小于3无法修改
            byte* p0 = (byte*)bmpData.Scan0.ToPointer();
            for (int y = 0; y < bmpData.Height; ++y)
            {
                for (int x = 0; x < bmpData.Width; ++x)
                {
                    // All three channels come from the pixel as it was before this step.
                    if (dark)
                    {
                        // Byte 0 goes in as R and the result's R is written back to byte 0, and
                        // likewise for the other two channels; perc is passed straight to
                        // ControlPaint.Dark or Light.
                        Color c = ControlPaint.Dark(Color.FromArgb(*p0, p0[1], p0[2]), perc);
                        *p0 = c.R;
                        p0[1] = c.G;
                        p0[2] = c.B;
                    }
                    else
                    {
                        Color c = ControlPaint.Light(Color.FromArgb(*p0, p0[1], p0[2]), perc);
                        *p0 = c.R;
                        p0[1] = c.G;
                        p0[2] = c.B;
                    }
                    p0 += nCn;

                }
                p0 = p0 + bmpData.Stride - bmpData.Width * nCn;
            }
            bmp.UnlockBits(bmpData);
            return bmp;
        }
        #endregion 
        /// <summary>
        /// 更改图标颜色
        /// </summary>
        public static Icon ChangeColor(this Icon icon,Color color)
        {
            try
            {
                // ToBitmap gives a separate bitmap that SetColor tints in place, and GetHicon
                // turns it into a new icon; if any step throws, the icon passed in is returned.
                Bitmap bmp = icon.ToBitmap();
                bmp.SetColor(color);
                icon = Icon.FromHandle(bmp.GetHicon());
                return icon;
            }
            catch
            {
                return icon;
            }           
        }
        /// <summary>
        /// 设置控件的闪亮效果
        /// </summary>
        public static void FlashLight(this Control control,Color color,int flashTimes = 2, int interval = 200, int offsetX = 0, int offsetY = 0, Bitmap customImg= null)
        {
            Bitmap lampBmp = null;
            if (customImg == null)
            {
                // Without customImg the light image is tinted by SetColor, and the lamp is centred
                // on the control with offsetX and offsetY ignored.
                lampBmp = Images.IMGS.light.SetColor(color);
            }
            else
            {
                lampBmp = customImg;
            }
            // The control's screen bounds are read on the calling thread, before the task starts.
            Rectangle rect = control.RectangleToScreen(new Rectangle(0, 0, control.Width, control.Height));

            // Runs on a Task, so FlashLight returns at once. Each of flashTimes cycles shows the
            // lamp and then hides it for interval ms, so 2 cycles at 200 ms take about 800 ms;
            // flashTimes 0 waits one interval before cleanup.
            new System.Threading.Tasks.Task(() =>
            {
                SkinForm.TransparentForm lamp = new SkinForm.TransparentForm() { TopLevel = true };
                lamp.BackImage = lampBmp;
                lamp.ShowInTaskbar = false;
                lamp.Width = lampBmp.Width;
                lamp.Height = lampBmp.Height;
                // Centres the lamp on the control: a control at screen (100, 100), sized 40 by 20,
                // with a 60 by 60 lamp puts the lamp at (90, 80).
                lamp.Location = new Point(rect.X - lamp.Width / 2 + control.Width / 2 + (customImg == null ? 0 : offsetX),
                    rect.Y - lamp.Height / 2 + control.Height / 2 + (customImg == null ? 0 : offsetY));
                for (int i = 0; i < flashTimes; i++)
                {
                    lamp.Show();
                    System.Threading.Thread.Sleep(interval);
                    lamp.Hide();
                    System.Threading.Thread.Sleep(interval);
                }
                if (flashTimes == 0)
                {
                    System.Threading.Thread.Sleep(interval);
                }
                lamp.Dispose();
                // Only the tinted bitmap made here is disposed; a customImg stays the caller's.
                if (customImg == null)
                    lampBmp.Dispose();
            }).Start();
        }

        /// <summary>
        ///  模糊图片
        /// </summary>
        /// <param name="bmp">原图片</param>
        /// <param name="num">核大小</param>
        /// <returns>返回模糊图片</returns> 
        public unsafe static Bitmap Blur(this Bitmap bmp, int num = 9)
        {
            Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);

            // Blurs bmp in place and returns it. Each pixel's blue, green and red bytes become the
            // integer mean of a num by num block, and any fourth byte is left alone.
            BitmapData bmpData = bmp.LockBits(rect, ImageLockMode.ReadWrite, bmp.PixelFormat);

            int nCn = bmpData.Stride / bmpData.Width;

            byte* p0 = (byte*)bmpData.Scan0.ToPointer();

            // For num 9, h is 4 and a centred block covers offsets -4 to 4; for an even num such
            // as 4 it covers -2 to 1.
            int h = num / 2; //中心点到外侧的距离
            // area guards the division. With num 0 or less the block sums nothing, so all three
            // colour bytes of every pixel become 0; num 1 samples only the pixel itself and leaves
            // it unchanged.
            int area = num > 0 ? num * num : 1;
            for (int y = 0; y < bmpData.Height; ++y)
            {
                for (int x = 0; x < bmpData.Width; ++x)
                {
                    int a = 0, b = 0, c = 0;
                    #region 因为边缘部分如果没有足够多的像素，则会出现求总错误的问题，所以分类讨论
                    // The centred block is used where it fits. Otherwise the branches below move
                    // it to start one row or column past the pixel and extend num steps away from
                    // the near edge, so a top-left corner pixel averages the block beginning one
                    // pixel below and to the right of it.
                    if (x >= h && x < rect.Width - h && y >= h && y < rect.Height - h)
                        for (int m = 1; m <= num; m++)
                        {
                            byte* p2 = (p0 + bmpData.Stride * (-h - 1 + m));
                            for (int n = 1; n <= num; n++)
                            {
                                int move = (-h - 1 + n) * nCn;
                                a += p2[move];
                                b += p2[1 + move];
                                c += p2[2 + move];
                            }
                        }
                    else if (x < h && y < h)
                        for (int m = 1; m <= num; m++)
                        {
                            byte* p2 = (p0 + bmpData.Stride * m);
                            for (int n = 1; n <= num; n++)
                            {
                                int move = n * nCn;
                                a += p2[move];
                                b += p2[1 + move];
                                c += p2[2 + move];
                            }
                        }
                    else if (x >= rect.Width - h && y >= rect.Height - h)
                        for (int m = 1; m <= num; m++)
                        {
                            byte* p2 = (p0 + bmpData.Stride * -m);
                            for (int n = 1; n <= num; n++)
                            {
                                int move = -n * nCn;
                                a += p2[move];
                                b += p2[1 + move];
                                c += p2[2 + move];
                            }
                        }
                    else if (x >= rect.Width - h && y < h)
                        for (int m = 1; m <= num; m++)
                        {
                            byte* p2 = (p0 + bmpData.Stride * m);
                            for (int n = 1; n <= num; n++)
                            {
                                int move = -n * nCn;
                                a += p2[move];
                                b += p2[1 + move];
                                c += p2[2 + move];
                            }
                        }
                    else if (x < h && y >= rect.Height - h)
                        for (int m = 1; m <= num; m++)
                        {
                            byte* p2 = (p0 + bmpData.Stride * -m);
                            for (int n = 1; n <= num; n++)
                            {
                                int move = n * nCn;
                                a += p2[move];
                                b += p2[1 + move];
                                c += p2[2 + move];
                            }
                        }
                    else if (x < h && y >= h && y < rect.Height - h)
                        for (int m = 1; m <= num; m++)
                        {
                            byte* p2 = (p0 + bmpData.Stride * (-h - 1 + m));
                            for (int n = 1; n <= num; n++)
                            {
                                int move = n * nCn;
                                a += p2[move];
                                b += p2[1 + move];
                                c += p2[2 + move];
                            }
                        }
                    else if (x >= h && x < rect.Width - h && y < h)
                        for (int m = 1; m <= num; m++)
                        {
                            byte* p2 = (p0 + bmpData.Stride * m);
                            for (int n = 1; n <= num; n++)
                            {
                                int move = (-h - 1 + n) * nCn;
                                a += p2[move];
                                b += p2[1 + move];
                                c += p2[2 + move];
                            }
                        }
                    else if (y >= rect.Height - h && x >= h && x < rect.Width - h)
                        for (int m = 1; m <= num; m++)
                        {
                            byte* p2 = (p0 + bmpData.Stride * -m);
                            for (int n = 1; n <= num; n++)
                            {
                                int move = (-h - 1 + n) * nCn;
                                a += p2[move];
                                b += p2[1 + move];
                                c += p2[2 + move];
                            }
                        }
                    else if (x >= rect.Width - h && y >= h && y < rect.Height - h)
                        for (int m = 1; m <= num; m++)
                        {
                            byte* p2 = (p0 + bmpData.Stride * (-h - 1 + m));
                            for (int n = 1; n <= num; n++)
                            {
                                int move = -n * nCn;
                                a += p2[move];
                                b += p2[1 + move];
                                c += p2[2 + move];
                            }
                        }
                    #endregion

                    *p0 = (byte)(a / area);         //整数运算代替浮点运算
                    p0[1] = (byte)(b / area);         //整数运算代替浮点运算
                    p0[2] = (byte)(c / area);         //整数运算代替浮点运算
                    p0 += nCn;
                }
                p0 = p0 + bmpData.Stride - bmpData.Width * nCn;
            }
            bmp.UnlockBits(bmpData);
            return bmp;
        }
    }
}
