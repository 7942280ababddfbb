/*
 * A modal numeric keypad dialog that collects a digit string while showing one asterisk per digit.
 * Digits come from clicks or double clicks on ten on-screen buttons, or from top-row and numpad
 * keys through OnKeyDown. The backspace button and the Back key remove the last character. Enter
 * or the confirm button closes with DialogResult.OK and keeps the digits; Cancel or Escape clears
 * them first, so GetPasswordShowDialog returns an empty string. _passwordStr and the mask text in
 * group[0] must stay the same length, because every edit changes both by one character.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PrineLin.GeneralControls;
using PrineLin.ListControls;
using System.Drawing;

namespace PrineLin.ToolForm
{
    /// <summary>
    /// Builds on PasswordFormBase, which supplies TransparencyValue, set by the int constructor.
    /// </summary>
    public class PasswordForm : PasswordFormBase
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The ten digit buttons all share Btn_0_Click, which appends the button's Text ("0" to
        /// "9", set in InitializeComponent).
        /// </summary>
        private JalbetorShadowButton btn_2;
        private JalbetorShadowButton btn_3;
        private JalbetorShadowButton btn_0;
        private JalbetorShadowButton btn_4;
        private JalbetorShadowButton btn_5;
        private JalbetorShadowButton btn_6;
        private JalbetorShadowButton btn_Cancel;
        private JalbetorShadowButton btn_7;
        private JalbetorShadowButton btn_8;
        private JalbetorShadowButton btn_9;
        private JalbetorShadowButton btn_Enter;
        private JalbetorShadowButton btn_1;
        /// <summary>
        /// Acts as the masked display: initControl adds a single item, and group[0].Text holds one
        /// '*' per entered digit.
        /// </summary>
        private VerticalButtonGroup group = new VerticalButtonGroup();
        /// <summary>
        /// Holds the entered digits in order; reset to "" on Cancel or Escape.
        /// </summary>
        private string _passwordStr = "";
        private CloseButton btn_backspace;
        /// <summary>
        /// Holds the digits after a confirm, and "" after a cancel.
        /// </summary>
        public string Password { get { return _passwordStr; } }


        public PasswordForm()
        {
            initControl();
        }

        /// <summary>
        /// TransparencyValue is set only after initControl, so every control already exists.
        /// </summary>
        public PasswordForm(int tran_value):base()
        {
            initControl();
            TransparencyValue = tran_value;
            
        }


        /// <summary>
        /// InitializeComponent must run first because it creates the buttons whose events are wired
        /// below; wiring them earlier would dereference null fields. KeyPreview lets the form's
        /// OnKeyDown see keys even while a button has focus.
        /// </summary>
        private void initControl()
        {
            InitializeComponent();
            KeyPreview = true;

            group.BackColor = Color.Transparent;
            group.Enabled = false;
            // Creates item 0, which every later group[0] access depends on, so it must come before
            // the Font assignment.
            group.Add("");
            // With x at 50 and width reduced by 100, the display leaves 50 pixels free on each
            // side of the form width.
            group.Width = this.Width - 100;
            group.Height = 30;
            group[0].Font = new System.Drawing.Font("宋体", 12);
            group.Location = new Point(50, 3);
            group.FillColor = Color.Transparent;
            group.BorderColor = Color.Transparent;
            group.UseTextBorder = true;
            this.Controls.Add(group);

            this.btn_backspace.eventCloseButtonDown += new GeneralControls.CloseButton.CloseButtonDownEventHandler(this.Btn_backspace_eventCloseButtonDown);
            this.btn_backspace.Click += new System.EventHandler(this.Btn_backspace_Click);
            // Wiring DoubleClick too means a quick second press that arrives as DoubleClick still
            // removes a character.
            this.btn_backspace.DoubleClick += new EventHandler(Btn_backspace_Click);
            this.btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
            this.btn_Enter.Click += new System.EventHandler(this.Btn_Enter_Click);
            this.btn_0.Click += new System.EventHandler(this.Btn_0_Click);
            this.btn_1.Click += new System.EventHandler(this.Btn_0_Click);
            this.btn_2.Click += new System.EventHandler(this.Btn_0_Click);
            this.btn_3.Click += new System.EventHandler(this.Btn_0_Click);
            this.btn_4.Click += new System.EventHandler(this.Btn_0_Click);
            this.btn_5.Click += new System.EventHandler(this.Btn_0_Click);
            this.btn_6.Click += new System.EventHandler(this.Btn_0_Click);
            this.btn_7.Click += new System.EventHandler(this.Btn_0_Click);
            this.btn_8.Click += new System.EventHandler(this.Btn_0_Click);
            this.btn_9.Click += new System.EventHandler(this.Btn_0_Click);

            // Double clicks add a digit too, so fast repeated taps on one key are not lost.
            this.btn_0.DoubleClick += new System.EventHandler(this.Btn_0_Click);
            this.btn_1.DoubleClick += new System.EventHandler(this.Btn_0_Click);
            this.btn_2.DoubleClick += new System.EventHandler(this.Btn_0_Click);
            this.btn_3.DoubleClick += new System.EventHandler(this.Btn_0_Click);
            this.btn_4.DoubleClick += new System.EventHandler(this.Btn_0_Click);
            this.btn_5.DoubleClick += new System.EventHandler(this.Btn_0_Click);
            this.btn_6.DoubleClick += new System.EventHandler(this.Btn_0_Click);
            this.btn_7.DoubleClick += new System.EventHandler(this.Btn_0_Click);
            this.btn_8.DoubleClick += new System.EventHandler(this.Btn_0_Click);
            this.btn_9.DoubleClick += new System.EventHandler(this.Btn_0_Click);
        }

        /// <summary>
        /// Leaves _passwordStr untouched, so the entered digits reach the caller.
        /// </summary>
        private void Btn_Enter_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void Btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            _passwordStr = "";
            this.Close();
        }

        /// <summary>
        /// Places the form's top-left at the cursor's screen position, then blocks until it closes.
        /// For example, pressing 1, 2 and then confirm returns "12".
        /// </summary>
        public string GetPasswordShowDialog()
        {
            this.Location = MousePosition;
            ShowDialog();
            return _passwordStr;
        }

        /// <summary>
        /// With "57" shown as "**", one press leaves "5" and "*". The length guard makes a press on
        /// empty input do nothing instead of calling Remove at index -1.
        /// </summary>
        private void Btn_backspace_Click(object sender, EventArgs e)
        {
            if (this._passwordStr.Length <= 0)
                return;
            _passwordStr = _passwordStr.Remove(_passwordStr.Length - 1, 1);
            group[0].Text = group[0].Text.Remove(group[0].Text.Length - 1, 1);
        }

        private void Btn_backspace_eventCloseButtonDown(object sender)
        {
        }

        /// <summary>
        /// Only the digit buttons use this handler, so sender is one of them and its Text is a
        /// single digit.
        /// </summary>
        private void Btn_0_Click(object sender, EventArgs e)
        {
            _passwordStr += (sender as JalbetorShadowButton).Text;
            group[0].Text += "*";
        }

        /// <summary>
        /// Calls the base first, then handles keys: Enter and Escape match the confirm and cancel
        /// buttons, and Back matches the backspace button.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter)
            {

                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                _passwordStr = "";
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            else if (e.KeyCode == Keys.Back)
            {
                // Same guard as the backspace button, which keeps Remove away from an empty
                // string.
                if (this._passwordStr.Length != 0)
                {
                    this._passwordStr = _passwordStr.Remove(_passwordStr.Length - 1, 1);
                    this.group[0].Text = group[0].Text.Remove(group[0].Text.Length - 1, 1);
                }
            }
            else
            {
                // Top-row and numpad keys for the same digit append the same character; any other
                // key is ignored.
                switch (e.KeyCode)
                {
                    case Keys.D0:
                        // Adding an int to a string appends its decimal text, so this adds "0".
                        _passwordStr += 0;
                        group[0].Text += "*";
                        break;
                    case Keys.D1:
                        _passwordStr += 1;
                        group[0].Text += "*";
                        break;
                    case Keys.D2:
                        _passwordStr += 2;
                        group[0].Text += "*";
                        break;
                    case Keys.D3:
                        _passwordStr += 3;
                        group[0].Text += "*";
                        break;
                    case Keys.D4:
                        _passwordStr += 4;
                        group[0].Text += "*";
                        break;
                    case Keys.D5:
                        _passwordStr += 5;
                        group[0].Text += "*";
                        break;
                    case Keys.D6:
                        _passwordStr += 6;
                        group[0].Text += "*";
                        break;
                    case Keys.D7:
                        _passwordStr += 7;
                        group[0].Text += "*";
                        break;
                    case Keys.D8:
                        _passwordStr += 8;
                        group[0].Text += "*";
                        break;
                    case Keys.D9:
                        _passwordStr += 9;
                        group[0].Text += "*";
                        break;
                    // Numpad keys repeat the top-row cases so both keyboards give the same digits.
                    case Keys.NumPad0:
                        _passwordStr += 0;
                        group[0].Text += "*";
                        break;
                    case Keys.NumPad1:
                        _passwordStr += 1;
                        group[0].Text += "*";
                        break;
                    case Keys.NumPad2:
                        _passwordStr += 2;
                        group[0].Text += "*";
                        break;
                    case Keys.NumPad3:
                        _passwordStr += 3;
                        group[0].Text += "*";
                        break;
                    case Keys.NumPad4:
                        _passwordStr += 4;
                        group[0].Text += "*";
                        break;
                    case Keys.NumPad5:
                        _passwordStr += 5;
                        group[0].Text += "*";
                        break;
                    case Keys.NumPad6:
                        _passwordStr += 6;
                        group[0].Text += "*";
                        break;
                    case Keys.NumPad7:
                        _passwordStr += 7;
                        group[0].Text += "*";
                        break;
                    case Keys.NumPad8:
                        _passwordStr += 8;
                        group[0].Text += "*";
                        break;
                    case Keys.NumPad9:
                        _passwordStr += 9;
                        group[0].Text += "*";
                        break;
                }
            }
        }


        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it was created, and only during an explicit
            // dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Lays out a grid of 54x42 buttons at x 15, 75, 135 and 195, in rows at y 49, 97 and 145.
        /// The rows are 1 2 3 0, then 4 5 6 Cancel, then 7 8 9 Enter. The backspace button sits at
        /// the top right and is anchored there. Button backgrounds and the form icon come from the
        /// form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PasswordForm));
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat3 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat4 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat5 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat6 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat7 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat8 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat9 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat10 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat11 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat12 = new System.Drawing.StringFormat();
            btn_2 = new JalbetorShadowButton();
            btn_3 = new JalbetorShadowButton();
            btn_0 = new JalbetorShadowButton();
            btn_4 = new JalbetorShadowButton();
            btn_5 = new JalbetorShadowButton();
            btn_6 = new JalbetorShadowButton();
            btn_Cancel = new JalbetorShadowButton();
            btn_7 = new JalbetorShadowButton();
            btn_8 = new JalbetorShadowButton();
            btn_9 = new JalbetorShadowButton();
            btn_Enter = new JalbetorShadowButton();
            btn_1 = new JalbetorShadowButton();
            btn_backspace = new CloseButton();
            this.SuspendLayout();
            // 
            // btn_2
            // 
            btn_2.BackColor = System.Drawing.Color.Transparent;
            btn_2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_2.BackgroundImage")));
            btn_2.ButtonForeColor = System.Drawing.Color.Orange;
            btn_2.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            btn_2.Icon = null;
            btn_2.Location = new System.Drawing.Point(75, 49);
            btn_2.Name = "btn_2";
            btn_2.Radius = 5;
            btn_2.ShadowColor = System.Drawing.Color.Transparent;
            btn_2.ShadowWidth = 3;
            btn_2.Size = new System.Drawing.Size(54, 42);
            stringFormat1.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat1.FormatFlags = System.Drawing.StringFormatFlags.DisplayFormatControl;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            btn_2.StringFormat = stringFormat1;
            btn_2.TabIndex = 0;
            btn_2.Text = "2";
            btn_2.UseGradient = false;
            // 
            // btn_3
            // 
            btn_3.BackColor = System.Drawing.Color.Transparent;
            btn_3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_3.BackgroundImage")));
            btn_3.ButtonForeColor = System.Drawing.Color.Orange;
            btn_3.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            btn_3.Icon = null;
            btn_3.Location = new System.Drawing.Point(135, 49);
            btn_3.Name = "btn_3";
            btn_3.Radius = 5;
            btn_3.ShadowColor = System.Drawing.Color.Transparent;
            btn_3.ShadowWidth = 3;
            btn_3.Size = new System.Drawing.Size(54, 42);
            stringFormat2.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat2.FormatFlags = System.Drawing.StringFormatFlags.DisplayFormatControl;
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat2.Trimming = System.Drawing.StringTrimming.Character;
            btn_3.StringFormat = stringFormat2;
            btn_3.TabIndex = 0;
            btn_3.Text = "3";
            btn_3.UseGradient = false;
            // 
            // btn_0
            // 
            btn_0.BackColor = System.Drawing.Color.Transparent;
            btn_0.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_0.BackgroundImage")));
            btn_0.ButtonForeColor = System.Drawing.Color.Orange;
            btn_0.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            btn_0.Icon = null;
            btn_0.Location = new System.Drawing.Point(195, 49);
            btn_0.Name = "btn_0";
            btn_0.Radius = 5;
            btn_0.ShadowColor = System.Drawing.Color.Transparent;
            btn_0.ShadowWidth = 3;
            btn_0.Size = new System.Drawing.Size(54, 42);
            stringFormat3.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat3.FormatFlags = System.Drawing.StringFormatFlags.DisplayFormatControl;
            stringFormat3.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat3.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat3.Trimming = System.Drawing.StringTrimming.Character;
            btn_0.StringFormat = stringFormat3;
            btn_0.TabIndex = 0;
            btn_0.Text = "0";
            btn_0.UseGradient = false;
            // 
            // btn_4
            // 
            btn_4.BackColor = System.Drawing.Color.Transparent;
            btn_4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_4.BackgroundImage")));
            btn_4.ButtonForeColor = System.Drawing.Color.Orange;
            btn_4.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            btn_4.Icon = null;
            btn_4.Location = new System.Drawing.Point(15, 97);
            btn_4.Name = "btn_4";
            btn_4.Radius = 5;
            btn_4.ShadowColor = System.Drawing.Color.Transparent;
            btn_4.ShadowWidth = 3;
            btn_4.Size = new System.Drawing.Size(54, 42);
            stringFormat4.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat4.FormatFlags = System.Drawing.StringFormatFlags.DisplayFormatControl;
            stringFormat4.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat4.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat4.Trimming = System.Drawing.StringTrimming.Character;
            btn_4.StringFormat = stringFormat4;
            btn_4.TabIndex = 0;
            btn_4.Text = "4";
            btn_4.UseGradient = false;
            // 
            // btn_5
            // 
            btn_5.BackColor = System.Drawing.Color.Transparent;
            btn_5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_5.BackgroundImage")));
            btn_5.ButtonForeColor = System.Drawing.Color.Orange;
            btn_5.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            btn_5.Icon = null;
            btn_5.Location = new System.Drawing.Point(75, 97);
            btn_5.Name = "btn_5";
            btn_5.Radius = 5;
            btn_5.ShadowColor = System.Drawing.Color.Transparent;
            btn_5.ShadowWidth = 3;
            btn_5.Size = new System.Drawing.Size(54, 42);
            stringFormat5.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat5.FormatFlags = System.Drawing.StringFormatFlags.DisplayFormatControl;
            stringFormat5.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat5.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat5.Trimming = System.Drawing.StringTrimming.Character;
            btn_5.StringFormat = stringFormat5;
            btn_5.TabIndex = 0;
            btn_5.Text = "5";
            btn_5.UseGradient = false;
            // 
            // btn_6
            // 
            btn_6.BackColor = System.Drawing.Color.Transparent;
            btn_6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_6.BackgroundImage")));
            btn_6.ButtonForeColor = System.Drawing.Color.Orange;
            btn_6.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            btn_6.Icon = null;
            btn_6.Location = new System.Drawing.Point(135, 97);
            btn_6.Name = "btn_6";
            btn_6.Radius = 5;
            btn_6.ShadowColor = System.Drawing.Color.Transparent;
            btn_6.ShadowWidth = 3;
            btn_6.Size = new System.Drawing.Size(54, 42);
            stringFormat6.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat6.FormatFlags = System.Drawing.StringFormatFlags.DisplayFormatControl;
            stringFormat6.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat6.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat6.Trimming = System.Drawing.StringTrimming.Character;
            btn_6.StringFormat = stringFormat6;
            btn_6.TabIndex = 0;
            btn_6.Text = "6";
            btn_6.UseGradient = false;
            // 
            // btn_Cancel
            // 
            btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            btn_Cancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.BackgroundImage")));
            btn_Cancel.ButtonForeColor = System.Drawing.Color.White;
            btn_Cancel.FillColor = System.Drawing.Color.Maroon;
            btn_Cancel.Icon = null;
            btn_Cancel.Location = new System.Drawing.Point(195, 97);
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Radius = 5;
            btn_Cancel.ShadowColor = System.Drawing.Color.Black;
            btn_Cancel.ShadowWidth = 3;
            btn_Cancel.Size = new System.Drawing.Size(54, 42);
            stringFormat7.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat7.FormatFlags = System.Drawing.StringFormatFlags.DisplayFormatControl;
            stringFormat7.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat7.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat7.Trimming = System.Drawing.StringTrimming.Character;
            btn_Cancel.StringFormat = stringFormat7;
            btn_Cancel.TabIndex = 0;
            btn_Cancel.Text = "取消";
            btn_Cancel.UseGradient = false;
            // 
            // btn_7
            // 
            btn_7.BackColor = System.Drawing.Color.Transparent;
            btn_7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_7.BackgroundImage")));
            btn_7.ButtonForeColor = System.Drawing.Color.Orange;
            btn_7.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            btn_7.Icon = null;
            btn_7.Location = new System.Drawing.Point(15, 145);
            btn_7.Name = "btn_7";
            btn_7.Radius = 5;
            btn_7.ShadowColor = System.Drawing.Color.Transparent;
            btn_7.ShadowWidth = 3;
            btn_7.Size = new System.Drawing.Size(54, 42);
            stringFormat8.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat8.FormatFlags = System.Drawing.StringFormatFlags.DisplayFormatControl;
            stringFormat8.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat8.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat8.Trimming = System.Drawing.StringTrimming.Character;
            btn_7.StringFormat = stringFormat8;
            btn_7.TabIndex = 0;
            btn_7.Text = "7";
            btn_7.UseGradient = false;
            // 
            // btn_8
            // 
            btn_8.BackColor = System.Drawing.Color.Transparent;
            btn_8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_8.BackgroundImage")));
            btn_8.ButtonForeColor = System.Drawing.Color.Orange;
            btn_8.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            btn_8.Icon = null;
            btn_8.Location = new System.Drawing.Point(75, 145);
            btn_8.Name = "btn_8";
            btn_8.Radius = 5;
            btn_8.ShadowColor = System.Drawing.Color.Transparent;
            btn_8.ShadowWidth = 3;
            btn_8.Size = new System.Drawing.Size(54, 42);
            stringFormat9.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat9.FormatFlags = System.Drawing.StringFormatFlags.DisplayFormatControl;
            stringFormat9.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat9.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat9.Trimming = System.Drawing.StringTrimming.Character;
            btn_8.StringFormat = stringFormat9;
            btn_8.TabIndex = 0;
            btn_8.Text = "8";
            btn_8.UseGradient = false;
            // 
            // btn_9
            // 
            btn_9.BackColor = System.Drawing.Color.Transparent;
            btn_9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_9.BackgroundImage")));
            btn_9.ButtonForeColor = System.Drawing.Color.Orange;
            btn_9.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            btn_9.Icon = null;
            btn_9.Location = new System.Drawing.Point(135, 145);
            btn_9.Name = "btn_9";
            btn_9.Radius = 5;
            btn_9.ShadowColor = System.Drawing.Color.Transparent;
            btn_9.ShadowWidth = 3;
            btn_9.Size = new System.Drawing.Size(54, 42);
            stringFormat10.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat10.FormatFlags = System.Drawing.StringFormatFlags.DisplayFormatControl;
            stringFormat10.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat10.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat10.Trimming = System.Drawing.StringTrimming.Character;
            btn_9.StringFormat = stringFormat10;
            btn_9.TabIndex = 0;
            btn_9.Text = "9";
            btn_9.UseGradient = false;
            // 
            // btn_Enter
            // 
            btn_Enter.BackColor = System.Drawing.Color.Transparent;
            btn_Enter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Enter.BackgroundImage")));
            btn_Enter.ButtonForeColor = System.Drawing.Color.White;
            btn_Enter.FillColor = System.Drawing.Color.Teal;
            btn_Enter.Icon = null;
            btn_Enter.Location = new System.Drawing.Point(195, 145);
            btn_Enter.Name = "btn_Enter";
            btn_Enter.Radius = 5;
            btn_Enter.ShadowColor = System.Drawing.Color.Black;
            btn_Enter.ShadowWidth = 3;
            btn_Enter.Size = new System.Drawing.Size(54, 42);
            stringFormat11.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat11.FormatFlags = System.Drawing.StringFormatFlags.DisplayFormatControl;
            stringFormat11.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat11.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat11.Trimming = System.Drawing.StringTrimming.Character;
            btn_Enter.StringFormat = stringFormat11;
            btn_Enter.TabIndex = 0;
            btn_Enter.Text = "确定";
            btn_Enter.UseGradient = false;
            // 
            // btn_1
            // 
            btn_1.BackColor = System.Drawing.Color.Transparent;
            btn_1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_1.BackgroundImage")));
            btn_1.ButtonForeColor = System.Drawing.Color.Orange;
            btn_1.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            btn_1.Icon = null;
            btn_1.Location = new System.Drawing.Point(15, 49);
            btn_1.Name = "btn_1";
            btn_1.Radius = 5;
            btn_1.ShadowColor = System.Drawing.Color.Transparent;
            btn_1.ShadowWidth = 3;
            btn_1.Size = new System.Drawing.Size(54, 42);
            stringFormat12.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat12.FormatFlags = System.Drawing.StringFormatFlags.DisplayFormatControl;
            stringFormat12.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat12.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat12.Trimming = System.Drawing.StringTrimming.Character;
            btn_1.StringFormat = stringFormat12;
            btn_1.TabIndex = 0;
            btn_1.Text = "1";
            btn_1.UseGradient = false;
            // 
            // btn_backspace
            // 
            btn_backspace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btn_backspace.BackColor = System.Drawing.Color.Transparent;
            btn_backspace.Font = new System.Drawing.Font("Consolas", 12F);
            btn_backspace.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            btn_backspace.HoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            btn_backspace.Location = new System.Drawing.Point(226, 21);
            btn_backspace.Name = "btn_backspace";
            btn_backspace.Size = new System.Drawing.Size(17, 16);
            btn_backspace.TabIndex = 1;
            // 
            // PasswordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(265, 199);
            this.Controls.Add(btn_backspace);
            this.Controls.Add(btn_Enter);
            this.Controls.Add(btn_9);
            this.Controls.Add(btn_8);
            this.Controls.Add(btn_7);
            this.Controls.Add(btn_Cancel);
            this.Controls.Add(btn_6);
            this.Controls.Add(btn_5);
            this.Controls.Add(btn_4);
            this.Controls.Add(btn_0);
            this.Controls.Add(btn_3);
            this.Controls.Add(btn_1);
            this.Controls.Add(btn_2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PasswordForm";
            this.Text = "PasswordForm";
            this.ResumeLayout(false);
        }
    }
}
