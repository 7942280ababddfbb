/*
 * Shows a borderless white form with a large centred title label filling it and a 40-pixel message
 * label docked beneath it. Setting either message property changes its label and repaints that
 * label at once, so new text appears without waiting for a queued paint message. The one-pixel
 * padding keeps the docked labels off the edge where the optional grey outline is drawn. Closing
 * the form disposes it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PrineLin.WaitWindow
{
    /// <summary>
    /// 等待窗口：标题文字与其下的一行信息；无边框，覆盖绑定的控件，不显示在任务栏
    /// </summary>
    public class WaitForm : Form
    {
        private readonly Label _major = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(Control.DefaultFont.FontFamily, 14) };
        private readonly Label _minor = new Label { Dock = DockStyle.Bottom, Height = 40, TextAlign = ContentAlignment.TopCenter };
        private bool _showBorder;

        public WaitForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.White;
            Padding = new Padding(1);
            // Docking is laid out from the last-added control, so _minor takes the bottom 40
            // pixels first and _major then fills what remains.
            Controls.Add(_major);
            Controls.Add(_minor);
        }

        /// <summary>
        /// 标题文字
        /// </summary>
        public string MajorMsg
        {
            set { _major.Text = value; _major.Refresh(); }
        }

        /// <summary>
        /// 标题下的一行信息
        /// </summary>
        public string MinorMsg
        {
            set { _minor.Text = value; _minor.Refresh(); }
        }

        /// <summary>
        /// 单独显示时画边框，覆盖控件时不画
        /// </summary>
        public bool ShowBorder
        {
            set { _showBorder = value; Invalidate(); }
        }

        /// <summary>
        /// A closed window is done with: WaitWindowManager makes a new one when it finds this one
        /// disposed.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            Dispose();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Width - 1 and Height - 1 keep the outline's right and bottom edges inside the form's
            // area.
            if (_showBorder)
                e.Graphics.DrawRectangle(Pens.Gray, 0, 0, Width - 1, Height - 1);
        }
    }
}
