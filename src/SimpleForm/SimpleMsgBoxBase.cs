/*
 * A modal message box built on SimpleForm that shows one text line with a colored header and one
 * or two buttons, and reports the choice through DialogResult. Each Show overload follows the same
 * path: store the button set, apply colors and captions in BeforeShow, set the text, grow the form
 * in ChangeFormSize, center the label, then block in ShowDialog. OnShown applies the button
 * captions and focus again from the stored _msgBoxbuttons. Every close path (the OK or Cancel
 * button, Escape, the header close button) sets DialogResult before Close, so callers read that
 * property after Show returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrineLin.SimpleForm
{
    public class SimpleMsgBoxBase : SimpleForm
    {
        public enum MsgBoxButtons
        {
            YesNo,
            OkCancel,
            Ok,
            Yes
        }
        public enum MsgBoxStyles
        {
            Normal,
            NormalWhite,
            Warnning,
            Succeed,
            Error,
            Default
        }
        /// <summary>
        /// Set by every Show overload before ShowDialog so that OnShown, which runs later, can
        /// apply the same button layout.
        /// </summary>
        private MsgBoxButtons _msgBoxbuttons;
        //窗体显示/关闭动画
        [System.Runtime.InteropServices.DllImport("user32")]
 private static extern bool AnimateWindow(IntPtr hwnd, int dwTime, int dwFlags);
        /// <summary>
        /// Buttons and the bottom panel copy StatusBar.BackColor here and again in the header color
        /// handler, so they keep matching the header bar after a style change.
        /// </summary>
        public SimpleMsgBoxBase()
        {
            InitializeComponent();
            this.MaximizeBox = false;
            this.btn_OK.BackColor = this.StatusBar.BackColor;
            this.btn_OK.FillColor = this.StatusBar.BackColor;
            this.ShowInTaskbar = false;
            this.btn_OK.FoucsUnderLine = true;
            this.btn_Cancel.FoucsUnderLine = true;
            this.btn_Cancel.BackColor = this.StatusBar.BackColor;
            this.btn_Cancel.FillColor = this.StatusBar.BackColor;
            this.panel.BackColor = this.StatusBar.BackColor;
            this.label.BackColor = this.BackColor;
            this.btn_OK.Click += new EventHandler(Btn_OK_Click);
            this.btn_Cancel.Click += new EventHandler(Btn_Cancel_Click);
            eventCloseButtonClicked += new CloseButtonClickedEventHandler(SimpleMsgBoxBase_eventCloseButtonClicked);
            eventHeaderBackColorChanged+=new HeaderBackColorChangedEventHandler(SimpleMsgBoxBase_eventHeaderBackColorChanged);
        }
        /// <summary>
        /// Registered in the constructor for the base class's header color event. It recolors the
        /// buttons and panel and leaves the label transparent so the form background shows through
        /// it.
        /// </summary>
        private void SimpleMsgBoxBase_eventHeaderBackColorChanged(object sender, Color headBkColor)
        {
            this.btn_OK.BackColor = this.StatusBar.BackColor;
            this.btn_OK.FillColor = this.StatusBar.BackColor;
            this.btn_Cancel.BackColor = this.StatusBar.BackColor;
            this.btn_Cancel.FillColor = this.StatusBar.BackColor;
            this.panel.BackColor = this.StatusBar.BackColor;
            this.label.BackColor = Color.Transparent;
        }
        #region 公共方法
        /// <summary>
        /// This works even while a button has focus, because InitializeComponent sets KeyPreview to
        /// true.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }
        /// <summary>
        /// Cancel gets focus first; only the Ok and Yes cases move focus to btn_OK. In the Yes case
        /// Cancel's visibility is not touched, so it keeps whatever value it had before.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.btn_Cancel.Focus();
            switch (this._msgBoxbuttons)
            {
                case MsgBoxButtons.YesNo:
                    this.btn_Cancel.Visible = true;
                    this.btn_Cancel.Text = "No";
                    this.btn_OK.Text = "Yes";
                    break;
                case MsgBoxButtons.OkCancel:
                    this.btn_Cancel.Visible = true;
                    this.btn_OK.Text = "确定";
                    this.btn_Cancel.Text = "取消";
                    break;
                case MsgBoxButtons.Ok:
                    this.btn_Cancel.Visible = false;
                    this.btn_OK.Focus();
                    break;
                case MsgBoxButtons.Yes:
                    this.btn_OK.Text = "Yes";
                    this.btn_OK.Focus();
                    break;
            }
        }
        /// <summary>
        /// The header close button counts as Cancel, the same as Escape and btn_Cancel.
        /// </summary>
        private void SimpleMsgBoxBase_eventCloseButtonClicked(SimpleForm sender)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        //窗体闪烁
        protected override void OnDeactivate(EventArgs e)
        {
            // The flash call runs on every deactivation, whatever window takes focus.
            base.OnDeactivate(e);
            PrineLin.ConfigClass.APIHelper.WindowFlash(this, true);
        }
        private void Btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void Btn_OK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();

        }
        #region 重载
        public void Show(string text, MsgBoxButtons buttons = MsgBoxButtons.Ok, MsgBoxStyles style = MsgBoxStyles.Normal)
        {
            this._msgBoxbuttons = buttons;
            this.BeforeShow(style, buttons);
            this.label.Text = text;
            this.ChangeFormSize();
            // Centers the label in the area between the header and the 40-pixel strip kept for the
            // button panel. Example with Width 219, Height 165, HeaderHeight 35 and a 50x20 label:
            // x = 109 - 25 = 84, y = 35 + 45 - 10 = 70.
            this.label.Location = new Point(this.Width / 2 - this.label.Width / 2, HeaderHeight + (this.Height - HeaderHeight - 40) / 2 - this.label.Height / 2);
            // Blocks until a close path sets DialogResult. The method returns void, so the result
            // is read from this.DialogResult afterward.
            ShowDialog();
        }
        /// <summary>
        /// 自定义标题栏的消管提示框
        /// </summary>
        public void Show(string text, string title, SimpleMsgBoxBase.MsgBoxButtons buttons = MsgBoxButtons.Ok, MsgBoxStyles style = MsgBoxStyles.Normal)
        {
            this._msgBoxbuttons = buttons;
            this.BeforeShow(style, buttons);
            this.Text = title;
            this.label.Text = text;
            this.ChangeFormSize();
            this.label.Location = new Point(this.Width / 2 - this.label.Width / 2, HeaderHeight + (this.Height - HeaderHeight - 40) / 2 - this.label.Height / 2);
            ShowDialog();
        }
        #region new
        /// <summary>
        /// Always uses the single OK button, so callers can pass a style without naming a button
        /// set.
        /// </summary>
        public void Show(string text, string title, MsgBoxStyles style = MsgBoxStyles.Normal)
        {
            this._msgBoxbuttons = MsgBoxButtons.Ok;
            this.BeforeShow(style, MsgBoxButtons.Ok);
            this.Text = title;
            this.label.Text = text;
            this.ChangeFormSize();
            this.label.Location = new Point(this.Width / 2 - this.label.Width / 2, HeaderHeight + (this.Height - HeaderHeight - 40) / 2 - this.label.Height / 2);
            ShowDialog();
        }
        #endregion
        /// <summary>
        /// ShowDialog(owner) centers the dialog relative to the owner and keeps it modal over that
        /// owner.
        /// </summary>
        public void Show(string text, IWin32Window owner, MsgBoxButtons buttons = MsgBoxButtons.Ok, MsgBoxStyles style = MsgBoxStyles.Normal)
        {
            this._msgBoxbuttons = buttons;
            this.BeforeShow(style, buttons);
            this.label.Text = text;
            ChangeFormSize();
            this.label.Location = new Point(this.Width / 2 - this.label.Width / 2, HeaderHeight + (this.Height - HeaderHeight - 40) / 2 - this.label.Height / 2);
            ShowDialog(owner);
        }
        /// <summary>
        /// 改变窗体大小
        /// </summary>
        private void ChangeFormSize()
        {
            if (label.Width > this.Width)
            {
                // The width becomes exactly the label width, with no extra margin on either side.
                this.Width = label.Width;
            }
            if (label.Height > (this.Height-40-HeaderHeight))
            {
                this.Height = HeaderHeight + 40 + label.Height;
            }
        }
       
        public void Show(string text, string title, IWin32Window owner, MsgBoxButtons buttons = MsgBoxButtons.Ok, MsgBoxStyles style = MsgBoxStyles.Normal)
        {
            this._msgBoxbuttons = buttons;
            this.BeforeShow(style, buttons);
            this.Text = title;
            this.label.Text = text;
            ChangeFormSize();
            this.label.Location = new Point(this.Width / 2 - this.label.Width / 2, HeaderHeight + (this.Height - HeaderHeight - 40) / 2 - this.label.Height / 2);
            ShowDialog(owner);
        }

        /// <summary>
        /// 窗体样式设置
        /// </summary>
        /// <param name="style">样式</param>
        /// <param name="buttons">按钮样式</param>
        private void BeforeShow(MsgBoxStyles style, MsgBoxButtons buttons)
        {
            //灰-白
            this.label.ForeColor = Color.Black;
            switch (style)
            {
                case MsgBoxStyles.Normal:
                    this.label.ForeColor = Color.White;
                    this.HeaderBackColor = Color.FromArgb(66, 66, 66);
                    this.BackColor = Color.FromArgb(66, 66, 66);
                    break;
                case MsgBoxStyles.NormalWhite:
                    this.HeaderBackColor = Color.FromArgb(66, 66, 66);
                    this.BackColor = Color.White;
                    break;
                case MsgBoxStyles.Warnning:
                    this.BackColor = Color.White;
                    this.HeaderBackColor = Color.Orange;
                    break;
                case MsgBoxStyles.Succeed:
                    this.BackColor = Color.White;
                    this.HeaderBackColor = Color.LimeGreen;
                    break;
                case MsgBoxStyles.Error:
                    this.BackColor = Color.White;
                    this.HeaderBackColor = Color.FromArgb(244, 20, 20);
                    break;
                case MsgBoxStyles.Default:
                    this.BackColor = Color.White;
                    this.HeaderBackColor = Color.FromArgb(100, 160, 255);
                    break;
            }
            // Repeats the button setup that OnShown applies. The Focus calls here run before the
            // form is shown.
            switch (buttons)
            {
                case MsgBoxButtons.YesNo:
                    this.btn_Cancel.Visible = true;
                    this.btn_Cancel.Text = "No";
                    this.btn_OK.Text = "Yes";
                    break;
                case MsgBoxButtons.OkCancel:
                    this.btn_Cancel.Visible = true;
                    this.btn_OK.Text = "确定";
                    this.btn_Cancel.Text = "取消";
                    break;
                case MsgBoxButtons.Ok:
                    this.btn_Cancel.Visible = false;
                    this.btn_OK.Focus();
                    break;
                case MsgBoxButtons.Yes:
                    this.btn_OK.Text = "Yes";
                    this.btn_OK.Focus();
                    break;
            }
        }
        #endregion
        #endregion
        protected override void OnLoad(EventArgs e)
        {
           
            // The animation runs after base.OnLoad, using the window handle and a 200 ms duration.
            base.OnLoad(e);
            //从中心展开
            AnimateWindow(this.Handle, 200, 0x00000010);
        }
        protected override void OnClosed(EventArgs e)
        {
            // The closing animation also lasts 200 ms and runs after the base close handling.
            base.OnClosed(e);
            //向中心收起
            AnimateWindow(this.Handle, 200, 0x00010000 | 0x00000010);
        }
        #region 窗体设计器
        /// <summary>
        /// Holds designer components. Dispose releases them only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoSize label that carries the message text. Its size drives ChangeFormSize and the
        /// centering math.
        /// </summary>
        private System.Windows.Forms.Label label;
        /// <summary>
        /// Docked to the bottom and 36 pixels tall. It sits inside the 40-pixel strip that the
        /// layout math leaves out.
        /// </summary>
        private System.Windows.Forms.Panel panel;
        private SimpleButton btn_Cancel;
        private SimpleButton btn_OK;
        #region
        /// <summary>
        /// The 35-pixel top padding leaves room for the header. The buttons are anchored to the
        /// bottom right, so they stay in the corner when ChangeFormSize widens the form. The
        /// SetChildIndex calls put the panel in front, then the label, then _bar.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleMsgBoxBase));
            this.label = new System.Windows.Forms.Label();
            this.panel = new System.Windows.Forms.Panel();
            this.btn_Cancel = new SimpleButton();
            this.btn_OK = new SimpleButton();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _bar
            // 
            this._bar.BackColor = System.Drawing.Color.FromArgb(39, 39, 39);
            this._bar.Location = new System.Drawing.Point(0, 165);
            this._bar.ShowSizeChangeBar = false;
            this._bar.Size = new System.Drawing.Size(219, 0);
            this._bar.TabIndex = 3;
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label.ForeColor = System.Drawing.Color.White;
            this.label.Location = new System.Drawing.Point(86, 73);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(50, 20);
            this.label.TabIndex = 3;
            this.label.Text = "label1";
            // 
            // panel
            // 
            this.panel.Controls.Add(this.btn_Cancel);
            this.panel.Controls.Add(this.btn_OK);
            this.panel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel.Location = new System.Drawing.Point(0, 129);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(219, 36);
            this.panel.TabIndex = 4;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.BackgroundImage")));
            this.btn_Cancel.FillColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.btn_Cancel.FocusUnderLineColor = System.Drawing.Color.Orange;
            this.btn_Cancel.ForeColor = System.Drawing.Color.White;
            this.btn_Cancel.FoucsUnderLine = false;
            this.btn_Cancel.Location = new System.Drawing.Point(90, 3);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Radius = 3;
            this.btn_Cancel.Size = new System.Drawing.Size(60, 30);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "取消";
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_OK.BackgroundImage")));
            this.btn_OK.FillColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.btn_OK.FocusUnderLineColor = System.Drawing.Color.Orange;
            this.btn_OK.ForeColor = System.Drawing.Color.White;
            this.btn_OK.FoucsUnderLine = false;
            this.btn_OK.Location = new System.Drawing.Point(156, 3);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Radius = 3;
            this.btn_OK.Size = new System.Drawing.Size(60, 30);
            this.btn_OK.TabIndex = 3;
            this.btn_OK.Text = "确认";
            // 
            // SimpleMsgBoxBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.ClientSize = new System.Drawing.Size(219, 165);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.label);
            this.HeaderBackColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.HeaderFont = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.KeyPreview = true;
            this.MaximumSize = new System.Drawing.Size(1920, 1040);
            this.Name = "SimpleMsgBoxBase";
            this.Padding = new System.Windows.Forms.Padding(0, 35, 0, 0);
            this.Text = "SimpleMsgBoxBase";
            this.Controls.SetChildIndex(this._bar, 0);
            this.Controls.SetChildIndex(this.label, 0);
            this.Controls.SetChildIndex(this.panel, 0);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion   
    }
}
