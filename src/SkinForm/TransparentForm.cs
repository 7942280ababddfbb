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
        /// 显示的图片
        /// </summary>
        public Bitmap BackImage
        {
            get { return _backImage; }
            set { _backImage = value; DrawNow(); }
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
        /// Callers show and hide the window from a thread that runs no message loop, so the
        /// picture is drawn at once rather than on a later paint message.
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

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (UseMouseMove && e.Button == MouseButtons.Left)
                APIHelper.MoveControl(Handle);
        }
    }
}
