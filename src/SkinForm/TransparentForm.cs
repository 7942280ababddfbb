using PrineLin.ConfigClass;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrineLin.SkinForm
{
    /// <summary>
    /// 无边框置顶图片窗体：显示BackImage，窗口大小由调用方按图片设置
    /// </summary>
    public class TransparentForm : Form
    {
        private Bitmap _backImage;

        public TransparentForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
        }

        /// <summary>
        /// 显示的图片；窗体保存一份副本，调用方可随时释放原图
        /// </summary>
        public Bitmap BackImage
        {
            get { return _backImage; }
            set
            {
                _backImage?.Dispose();
                _backImage = value == null ? null : new Bitmap(value);
                DrawNow();
            }
        }

        /// <summary>
        /// 左键按下时拖动窗体，默认开启
        /// </summary>
        public bool UseMouseMove { get; set; } = true;

        /// <summary>
        /// 立即替换显示的图片
        /// </summary>
        public void SetBits(Bitmap bmp)
        {
            BackImage = bmp;
        }

        /// <summary>
        /// Callers show and hide the window from a thread that runs no message loop: the window is
        /// mapped and painted only while that thread's messages are pumped, so showing pumps them
        /// for a moment.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            if (value && !Application.MessageLoop)
                for (var end = DateTime.Now.AddMilliseconds(100); DateTime.Now < end; System.Threading.Thread.Sleep(5))
                    Application.DoEvents();
        }

        /// <summary>
        /// Draws the picture at once rather than on a later paint message.
        /// </summary>
        private void DrawNow()
        {
            if (!IsHandleCreated || !Visible) return;
            using (var g = CreateGraphics())
                Draw(g);
        }

        private void Draw(Graphics g)
        {
            g.Clear(BackColor);
            if (_backImage != null)
                g.DrawImage(_backImage, 0, 0, _backImage.Width, _backImage.Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            DrawNow();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _backImage?.Dispose();
            base.Dispose(disposing);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (UseMouseMove && e.Button == MouseButtons.Left)
                APIHelper.MoveControl(Handle);
        }
    }
}
