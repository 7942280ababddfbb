/*
 * Lays a borderless overlay the same size as a main form over it, shows a centred label with the
 * Description text, and keeps the two windows together. ShowWaittingBox does all the setup and
 * shows the box owned by the main form. The main form's SizeChanged resizes and realigns the
 * overlay, and dragging the label moves the overlay, whose Move handler drags the main form along.
 * Double-clicking the label or calling CloseWaittingBox disposes the box, and Dispose unhooks the
 * main form's SizeChanged.
 */
using PrineLin.ConfigClass;
using PrineLin.GeneralControls;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PrineLin.ToolForm
{
    /// <summary>
    /// 等待窗
    /// </summary>
    public class WaittingBox : Form
    {
        /// <summary>
        /// 主窗口
        /// </summary>
        public Form MainForm { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public String Description { get { return _text; } set { _text = value; } }

        /// <summary>
        /// 设置双击是否关闭等待窗
        /// </summary>
        public bool DoubleClickCloseWaittingBox { get; set; } = true;

        /// <summary>
        /// 标签
        /// </summary>
        public JalbetorLabel label = new JalbetorLabel();

        /// <summary>
        /// 描述
        /// </summary>
        private String _text = "正在加载中...";

        /// <summary>
        /// Only stores the main form; nothing is built or hooked until ShowWaittingBox.
        /// </summary>
        public WaittingBox(Form mainForm)
        {
            MainForm = mainForm;
        }

        public void ShowWaittingBox()
        {
            this.Width = MainForm.Width;
            this.Height = MainForm.Height;

            ShowInTaskbar = false;
            BackColor = Color.Black;
            FormBorderStyle = FormBorderStyle.None;
            MainForm.SizeChanged += MainForm_SizeChanged;

            APIHelper.EnableFrostedGlass(this.Handle);
            StartPosition = FormStartPosition.Manual;
            // The text is copied once here, so Description must be set before showing; later
            // changes to it do not reach the label.
            label.Text = _text;
            label.Dock = DockStyle.Fill;
            label.HTextAlign = StringAlignment.Center;
            this.Controls.Add(label);
            // This handler is attached before Location is set, so the assignment just below raises
            // Move and writes the main form's own location back to it.
            this.Move += WaittingBox_Move;
            Location = MainForm.Location;
            label.MouseDown += WaittingBox_MouseDown;
            label.DoubleClick += WaittingBox_DoubleClick;
            label.MouseUp += WaittingBox_MouseUp;
            label.MouseMove += WaittingBox_MouseMove;
            // Showing with the main form as owner keeps the overlay above it.
            Show(MainForm);
        }

        /// <summary>
        /// 通过Dipose关闭窗口
        /// </summary>
        public void CloseWaittingBox()
        {
            Dispose();
        }

        /// <summary>
        /// Both ways of closing dispose the box, which lets go of the main window's event.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                MainForm.SizeChanged -= MainForm_SizeChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// 主窗口大小变更
        /// </summary>
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            this.Width = MainForm.Width;
            this.Height = MainForm.Height;
            Location = MainForm.Location;
        }

        /// <summary>
        /// 鼠标移动
        /// </summary>
        private bool mouseDown;

        /// <summary>
        /// 设置鼠标移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaittingBox_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging is ignored while the main form is maximized, so neither window can be
            // pulled away from that state.
            if (MainForm.WindowState == FormWindowState.Maximized)
            {
                return;
            }
            // mouseDown is set only by a left-button press on the label and cleared on release
            // over it.
            if (mouseDown)
            {
                APIHelper.MoveControl(Handle);
            }
        }

        /// <summary>
        /// 设置鼠标移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaittingBox_MouseUp(object sender, MouseEventArgs e)
        {
            this.mouseDown = false;
        }

        /// <summary>
        /// 设置鼠标移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaittingBox_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left))
            {
                mouseDown = true;
            }
        }

        /// <summary>
        /// 双击关闭窗口
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void WaittingBox_DoubleClick(object sender, EventArgs e)
        {
            // With this switched off a double-click is ignored and only CloseWaittingBox removes
            // the box.
            if (DoubleClickCloseWaittingBox)
                Dispose();
        }

        /// <summary>
        /// 设置左上角位置
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void WaittingBox_Move(object sender, EventArgs e)
        {
            // Keeps the main form under the overlay whenever the overlay moves, including drags
            // done through APIHelper.MoveControl.
            MainForm.Location = Location;
        }
    }
}
