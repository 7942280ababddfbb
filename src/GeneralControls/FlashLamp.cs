/*
 * Lamp-shaped control. DrawControl paints a rounded body with a coloured bar into a bitmap used as
 * BackgroundImage, rebuilt on construction, on resize and on every FillColor or bar-colour change.
 * Action lights the bar, then on a background task shows a borderless window holding a glow image
 * over the control FlashTimes times. Finally it posts back to the UI thread to restore LampColor.
 */
using PrineLin.ConfigClass;
using PrineLin.Images;
using PrineLin.SkinForm;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PrineLin.GeneralControls
{
    public class FlashLamp : Control
    {
        Bitmap bmp;//画框
        Bitmap lampBmp;//闪烁的时候展示的灯图片
        [Description("闪烁的时间间隔")]
        public int Interval { get => _interval; set => _interval = value; }
        [Description("闪烁的次数，当次数为0的时候，调用Action方法，控件本身点亮一次。")]
        public int FlashTimes { get => _flashTimes; set => _flashTimes = (value >= 0 ? value : _flashTimes); }
        [Description("控件的填充颜色")]
        public Color FillColor { get => _fillColor; set { _fillColor = value; DrawControl(); } }
        [Description("自定义闪烁图片，一定要是32位带透明通道的图片")]
        public Bitmap CustomFlashImage { get; set; }
        [Description("自定义闪烁图片的位置偏移")]
        public Point CustomOffset { get; set; } = new Point(10, 50);
        [Description("调用Action方法的时候的显示颜色,此属性只有次数为0的时候才会生效")]
        public Color ActionColor { get => _actionColor; set => _actionColor = value; }
        [Description("闪烁的颜色")]
        public Color FlashColor { get; set; } = Color.Lime;

        [Description("默认的灯的颜色")]
        public Color LampColor { get => _lampColor; set { _lampColor = value; ResponseColor = value; } }

        Color _shadowColor = Color.Black;
        Color _lampColor = Color.FromArgb(50, 50, 50);
        Color _fillColor = Color.DimGray;
        int _flashTimes = 2;
        int _interval = 200;
        Color _actionColor = Color.Lime;
        Color _responseColor = Color.FromArgb(50, 50, 50);
        /// <summary>
        /// Colour of the centre bar; every set redraws the background bitmap.
        /// </summary>
        Color ResponseColor { get => _responseColor; set { _responseColor = value; DrawControl(); } }
        public FlashLamp()
        {
            Size = new Size(50, 26);
            DoubleBuffered = true;
            DrawControl();
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            DrawControl();
        }
        private void DrawControl()
        {
            if (bmp is not null)
                bmp.Dispose();
            var r = new Rectangle(0, 0, (Width - 8), (Height - 8));
            bmp = GraphicsHelper.Create(r.GetRoundRect(5), _shadowColor, 2);
            using var g = Graphics.FromImage(bmp);
            g.SmoothingMode = SmoothingMode.HighQuality;
            //边框
            var borderRect = new Rectangle(5, 5, (Width - 10), (Height - 10));
            // At the default 50x26 size the bar is (10,10,30,6) with corner radius 26/14 = 1,
            // centred inside the body border (5,5,40,16).
            var barRect = new Rectangle((Width / 5), ((Height / 2) - (Height / 8)), (Width - ((2 * Width) / 5)), (Height / 4));
            //路径渐变画刷
            using var lgb = new LinearGradientBrush(new PointF(0f, 2f), new PointF(0f, Height - 4), _fillColor, Color.Black);
            // Black peaks 30% of the way down the body and fades back to FillColor toward the top
            // and bottom.
            lgb.SetSigmaBellShape(0.3f, 0.3f);
            using GraphicsPath gp = borderRect.GetRoundRect(3);
            g.FillPath(lgb, gp);
            g.FillRoundRect(barRect, _responseColor, Height / 14);
            g.DrawRoundRect(borderRect, Pens.Black, 3);
            BackgroundImage = bmp;
        }
        public void Action()
        {
            if (CustomFlashImage == null)
            {
                if (lampBmp != null)
                    lampBmp.Dispose();
                // The tinted copy is rebuilt on each call, and the previous one is disposed first.
                lampBmp = IMGS.light.SetColor(FlashColor);
            }
            else
            {
                lampBmp = CustomFlashImage;
            }
            var rect = this.RectangleToScreen(new Rectangle(0, 0, this.Width, this.Height));
            // When FlashTimes is 0, the bar lights in ActionColor and the glow window is never
            // shown.
            ResponseColor = _flashTimes == 0 ? _actionColor : FlashColor;
            // Timing runs on a thread-pool thread with Thread.Sleep, so Action returns at once.
            // With the defaults the window blinks twice over 2 × 2 × 200 = 800 ms; with FlashTimes
            // 0 the bar stays lit for one Interval.
            new Task(new Action(() =>
            {
                var frm = new TransparentForm();
                frm.BackImage = lampBmp;
                frm.ShowInTaskbar = false;
                frm.Width = lampBmp.Width;
                frm.Height = lampBmp.Height;
                // Centres the glow image on the control, and a custom image is also shifted by
                // CustomOffset. Example: a 50x26 control at screen (100,200) with a 40x40 glow
                // gives x = 100 − 20 + 25 = 105 and y = 200 − 20 + 13 = 193.
                frm.Location = new Point((rect.X - frm.Width / 2 + Width / 2 + (CustomFlashImage == null ? 0 : CustomOffset.X)), rect.Y - frm.Height / 2 + Height / 2 + (CustomFlashImage == null ? 0 : CustomOffset.Y));
                for (int i = 0; i < _flashTimes; i++)
                {
                    frm.Show();
                    Thread.Sleep(_interval);
                    frm.Hide();
                    Thread.Sleep(_interval);
                }
                if (_flashTimes == 0)
                    Thread.Sleep(_interval);
                // ResponseColor redraws and replaces BackgroundImage, so the reset is posted to
                // the control's own thread.
                BeginInvoke(new Action(() => { ResponseColor = _lampColor; }));
                frm.Dispose();
            })).Start();
        }
    }
}
