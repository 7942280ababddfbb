/*
 * Turns a borderless form into a skinned window: it paints its own title strip and frame, hosts an
 * inner content panel plus close, maximize and minimize buttons, and handles moving and edge
 * resizing itself. The constructor builds the panel and buttons through initForm. Every size
 * change re-runs initPanel and initBtns so the children track the frame. OnLoad hides the buttons
 * the form's box flags turn off, lays them out again, and hooks MouseEnter on every control
 * already inside the panel. isDown, set on left-button down and cleared on mouse up, decides in
 * OnMouseMove between dragging the title strip and starting an edge resize.
 */
using PrineLin.ConfigClass;
using PrineLin.ContainerControls;
using PrineLin.SkinForm;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrineLin.SingleSkinForm
{
    public class SingleSkinFormBase : Form
    {
        /// <summary>
        /// This is the content area inside the frame; ChildPanel returns the same object. With
        /// Content serialization, the designer writes out what is placed in it.
        /// </summary>
        public Panel _panel;
        /// <summary>
        /// This height is shared by painting, panel layout, the drag hit box and the double-click
        /// hit box.
        /// </summary>
        private int _titleHeight = 30;
        private bool _useSizeChanged = true;
        private Font _titleFont = new Font("宋体", 9.0f);
        private Color _titleColor = Color.Silver;
        private SingleFormCloseBtn btn_close = new SingleFormCloseBtn();
        private SingleFormMaxBtn btn_max = new SingleFormMaxBtn();
        private SingleFormMinBtn btn_min = new SingleFormMinBtn();
        private ControlBtnStyles _controlBtnStyle = ControlBtnStyles.With2D;

        public SingleSkinFormBase()
        {
            initForm();
        }

        /// <summary>
        /// The form-level style is copied to all three buttons. Their BtnStyle setter invalidates
        /// each one, so nothing else needs repainting here.
        /// </summary>
        public ControlBtnStyles ControlBtnStyle
        {
            get { return _controlBtnStyle; }
            set
            {
                _controlBtnStyle = value;
                if (value == ControlBtnStyles.With2D)
                {
                    btn_close.BtnStyle = SingleSkinFormBtnBase.BtnStyles.With2D;
                    btn_max.BtnStyle = SingleSkinFormBtnBase.BtnStyles.With2D;
                    btn_min.BtnStyle = SingleSkinFormBtnBase.BtnStyles.With2D;
                }
                else
                {
                    btn_close.BtnStyle = SingleSkinFormBtnBase.BtnStyles.With3D;
                    btn_max.BtnStyle = SingleSkinFormBtnBase.BtnStyles.With3D;
                    btn_min.BtnStyle = SingleSkinFormBtnBase.BtnStyles.With3D;
                }
            }
        }
        public Font TitleFont
        {
            get { return _titleFont; }
            set
            {
                _titleFont = value;
                this.Invalidate();
            }
        }
        public Color TitleColor
        {
            get { return _titleColor; }
            set
            {
                _titleColor = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// The buttons are kept the same colour as the title strip, which is BackColor darkened by
        /// 0.1 (as in HeaderBackColor and OnPaint). The button fields are initialised before the
        /// constructor body runs, so this override can reach them from initForm.
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                btn_close.BackColor = ControlPaint.Dark(BackColor, 0.1f);
                btn_max.BackColor = ControlPaint.Dark(BackColor, 0.1f);
                btn_min.BackColor = ControlPaint.Dark(BackColor, 0.1f);
            }
        }
        public Color HeaderBackColor
        {
            get { return ControlPaint.Dark(BackColor, 0.1f); }
        }
        /// <summary>
        /// This flag gates only the edge and corner resizing in OnMouseMove; title-strip dragging
        /// still works when it is false.
        /// </summary>
        public bool UseSizeChange
        {
            get { return _useSizeChanged; }
            set { _useSizeChanged = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public Panel ChildPanel
        {
            get { return _panel; }
        }
        public enum ControlBtnStyles
        {
            With3D = 0,
            With2D = 1
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new FormBorderStyle FormBorderStyle
        {
            get { return base.FormBorderStyle; }
            // Any assigned value is replaced by None, so the form stays borderless and all of its
            // chrome comes from OnPaint.
            set { base.FormBorderStyle = FormBorderStyle.None; }
        }
        #region private function
        const int HTLEFT = 10;
        const int HTRIGHT = 11;
        const int HTTOP = 12;
        const int HTTOPLEFT = 13;
        const int HTTOPRIGHT = 14;
        const int HTBOTTOM = 15;
        const int HTBOTTOMLEFT = 16;
        const int HTBOTTOMRIGHT = 17;
        bool isDown = false;
        private void initForm()
        {
            // ResizeRedraw repaints the whole form on every resize, which the frame lines need
            // because they are drawn relative to Width and Height.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer, true);
            _panel = new InnerPanel()
            {
                Name = "_panel",
                ImeMode = ImeMode.On
            };
            _panel.MouseEnter += _panel_MouseEnter;
            Controls.Add(_panel);

            // The panel is sized here from the default Width and Height. Assigning Size below
            // raises OnSizeChanged, which lays the panel and buttons out again for 300×200.
            initPanel();

            BackColor = Color.FromArgb(100, 100, 100);
            FormBorderStyle = FormBorderStyle.None;
            Size = new Size(300, 200);
            MinimumSize = new Size(150, 150);
            ForeColor = Color.Silver;


            btn_close.BackColor = ControlPaint.Dark(BackColor, 0.1f);
            btn_close.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btn_close.Click += Btn_close_Click;

            btn_max.BackColor = ControlPaint.Dark(BackColor, 0.1f);
            btn_max.Anchor = AnchorStyles.Top | AnchorStyles.Right;

            btn_min.BackColor = ControlPaint.Dark(BackColor, 0.1f);
            btn_min.Anchor = AnchorStyles.Top | AnchorStyles.Right;

            Controls.Add(btn_close);
            Controls.Add(btn_max);
            Controls.Add(btn_min);
            // Each call moves that button to the front of the z-order, so all three end up above
            // the panel.
            Controls.SetChildIndex(btn_close, 0);
            Controls.SetChildIndex(btn_max, 0);
            Controls.SetChildIndex(btn_min, 0);

            initBtns();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            APIHelper.SetShadowWithForm(Handle);
            MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
            // The walk happens in OnLoad so that controls placed in the panel by derived forms are
            // already present; only controls that exist at this point get the handler.
            FindClldren(_panel);

            if (!MaximizeBox)
                btn_max.Visible = false;
            if (!MinimizeBox)
                btn_min.Visible = false;
            if (!ControlBox)
                btn_close.Visible = false;

            // Buttons hidden above keep their place, because initBtns positions them from
            // ControlBox and MaximizeBox only.
            initBtns();
        }

        /// <summary>
        /// OnMouseMove leaves a resize cursor on the form when the pointer crosses the border.
        /// Entering the panel or any control hooked by FindClldren sets the cursor back to the
        /// default.
        /// </summary>
        private void _panel_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Default;
        }

        //extend MouseEnter Event to  each insider control
        private void FindClldren(Control Ctl)
        {
            foreach (Control c in Ctl.Controls)
            {
                c.MouseEnter += _panel_MouseEnter;
                if (c.HasChildren)
                {
                    FindClldren(c);
                }
            }
        }

        //close
        public delegate void CloseBtnClickedEventHandler();
        public event CloseBtnClickedEventHandler eventCloseBtnClicked;

        /// <summary>
        /// With no subscriber, the close button closes the form. With subscribers, only they are
        /// invoked, and the form stays open unless one of them closes it.
        /// </summary>
        private void Btn_close_Click(object sender, EventArgs e)
        {
            if (eventCloseBtnClicked == null)
            {
                this.FindForm().Close();
            }
            else
            {
                eventCloseBtnClicked?.Invoke();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!Created) return;

            Graphics g = e.Graphics;

            // The whole form is filled with the darker header colour, and the client rectangle is
            // then filled with BackColor. On a 300×200 form with title height 30, that rectangle
            // is at (5, 30) and measures 289×164.
            using (SolidBrush b = new SolidBrush(ControlPaint.Dark(BackColor, 0.1f)))
            {
                g.FillRectangle(b, 0, 0, Width - 1, Height - 1);

                b.Color = BackColor;
                g.FillRectangle(b, 5, _titleHeight, Width - 11, Height - _titleHeight - 6);
                //icon
                if (ShowIcon)
                    g.DrawIcon(Icon, new Rectangle(5 + 0, 4, _titleHeight - 8, _titleHeight - 8));
                //title
                b.Color = _titleColor;
                // The caption starts after the icon when one is shown, and is centred vertically
                // by TitleFont's height.
                g.DrawString(Text, _titleFont, b, new Point((ShowIcon ? _titleHeight : 5), _titleHeight / 2 - _titleFont.Height / 2));
            }

            // This draws the outer dark outline and a light line along the top. It then outlines
            // the client rectangle with a dark line and a light line one pixel inside it, which
            // gives it a sunken look.
            using (Pen p = new Pen(ControlPaint.Dark(BackColor, 0.5f)))
            {
                g.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
                p.Color = ControlPaint.Light(BackColor, 0.1f);
                g.DrawLine(p, 1, 1, Width - 2, 1);
                p.Color = ControlPaint.Dark(BackColor, 0.3f);
                g.DrawRectangle(p, 5, _titleHeight, Width - 11, Height - _titleHeight - 6);
                p.Color = ControlPaint.Light(BackColor, 0.1f);
                g.DrawRectangle(p, 6, _titleHeight + 1, Width - 13, Height - _titleHeight - 8);
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams ret = base.CreateParams;
                // The style bit is ORed into whatever the base computes, each time the window
                // handle is created.
                ret.Style |= 0x00020000;
                return ret;
            }
        }

        /// <summary>
        /// The panel sits inside the light inner outline. On a 300×200 form it lands at (7, 32) and
        /// measures 286×161, ending one pixel inside the painted client rectangle.
        /// </summary>
        private void initPanel()
        {
            _panel.Left = 7;
            _panel.Top = _titleHeight + 2;
            _panel.Width = Width - 14;
            _panel.Height = Height - _titleHeight - 9;
        }

        /// <summary>
        /// The buttons are right-aligned at top 6 with 5-pixel gaps. For example, with three
        /// 30-wide buttons on a 300-wide form, the minimize button is at 195, maximize at 230 and
        /// close at 265. Without the maximize box, close is at 265 and minimize at 230.
        /// </summary>
        private void initBtns()
        {
            btn_max.Top = btn_min.Top = btn_close.Top = 6;
            if (ControlBox)
            {
                if (MaximizeBox)
                {
                    btn_min.Left = Width - 3 * btn_min.Width - 15;
                    btn_max.Left = Width - 2 * btn_max.Width - 10;
                    btn_close.Left = Width - btn_close.Width - 5;
                }
                else
                {
                    btn_close.Left = Width - btn_close.Width - 5;
                    btn_min.Left = Width - 2 * btn_min.Width - 10;
                }
            }
            else
            {
                if (MaximizeBox)
                {
                    btn_min.Left = Width - 2 * btn_min.Width - 10;
                    btn_max.Left = Width - btn_max.Width - 5;
                }
                else
                {
                    btn_min.Left = Width - btn_max.Width - 5;
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {

            initPanel();
            initBtns();
            // The children are laid out before the base raises SizeChanged, so handlers see them
            // already in their new places.
            base.OnSizeChanged(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isDown = true;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            isDown = false;
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The drag box starts right of the icon and keeps clear of the edges. With title
            // height 30, it covers x from 39 to Width-9 and y from 5 to 27. Moving over the
            // buttons does not reach this method, because they are child controls that get their
            // own mouse events.
            if (isDown && e.Button == MouseButtons.Left && e.X > _titleHeight + 8 && e.X < Width - 8 && e.Y > 4 && e.Y < _titleHeight - 2)
            {
                APIHelper.MoveControl(Handle);
            }
            else if (UseSizeChange && WindowState != FormWindowState.Maximized)
            {
                //left
                if (e.X < 5 && e.Y > 5 && e.Y < Height - 5)
                {
                    Cursor = Cursors.SizeWE;
                    if (e.Button == MouseButtons.Left)
                    {
                        APIHelper.ReleaseCapture();
                        // WM_SYSCOMMAND with an edge or corner code starts a native resize.
                        APIHelper.SendMessage(Handle, APIHelper.WM_SYSCOMMAND, APIHelper.WMSZ_LEFT, 0);
                    }
                }
                //rightbottom
                else if (e.X > Width - 5 && e.Y > Height - 5)
                {
                    Cursor = Cursors.SizeNWSE;
                    if (e.Button == MouseButtons.Left)
                    {
                        APIHelper.ReleaseCapture();
                        APIHelper.SendMessage(Handle, APIHelper.WM_SYSCOMMAND, APIHelper.WMSZ_BOTTOMRIGHT, 0);
                    }
                }
                //right
                else if (e.X > Width - 5 && e.Y < Height - 5 && e.Y > 5)
                {
                    Cursor = Cursors.SizeWE;
                    if (e.Button == MouseButtons.Left)
                    {
                        APIHelper.ReleaseCapture();
                        APIHelper.SendMessage(Handle, APIHelper.WM_SYSCOMMAND, APIHelper.WMSZ_RIGHT, 0);
                    }

                }
                //top
                else if (e.X > 5 && e.X < Width - 5 && e.Y < 5)
                {
                    Cursor = Cursors.SizeNS;
                    if (e.Button == MouseButtons.Left)
                    {
                        APIHelper.ReleaseCapture();
                        APIHelper.SendMessage(Handle, APIHelper.WM_SYSCOMMAND, APIHelper.WMSZ_TOP, 0);
                    }
                }
                //bottom
                else if (e.X > 5 && e.X < Width - 5 && e.Y > Height - 5)
                {
                    Cursor = Cursors.SizeNS;
                    if (e.Button == MouseButtons.Left)
                    {
                        APIHelper.ReleaseCapture();
                        APIHelper.SendMessage(Handle, APIHelper.WM_SYSCOMMAND, APIHelper.WMSZ_BOTTOM, 0);
                    }
                }

                //leftup
                else if (e.X < 5 && e.Y < 5)
                {
                    Cursor = Cursors.SizeNWSE;
                    if (e.Button == MouseButtons.Left)
                    {
                        APIHelper.ReleaseCapture();
                        APIHelper.SendMessage(Handle, APIHelper.WM_SYSCOMMAND, APIHelper.WMSZ_TOPLEFT, 0);
                    }
                }
                //leftbottom
                else if (e.X < 5 && e.Y > Height - 5)
                {
                    Cursor = Cursors.SizeNESW;
                    if (e.Button == MouseButtons.Left)
                    {
                        APIHelper.ReleaseCapture();
                        APIHelper.SendMessage(Handle, APIHelper.WM_SYSCOMMAND, APIHelper.WMSZ_BOTTOMLEFT, 0);
                    }
                }
                //righttop
                else if (e.X > Width - 5 && e.Y < 5)
                {
                    Cursor = Cursors.SizeNESW;
                    if (e.Button == MouseButtons.Left)
                    {
                        APIHelper.ReleaseCapture();
                        APIHelper.SendMessage(Handle, APIHelper.WM_SYSCOMMAND, APIHelper.WMSZ_TOPRIGHT, 0);
                    }
                }
                else
                {
                    Cursor = Cursors.Default;
                }

            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // A double-click in the title strip, right of the icon and short of the last 16
            // pixels, toggles between maximized and normal, but only when MaximizeBox is set. The
            // maximize button is then invalidated so it repaints.
            if (e.X > _titleHeight && e.X < Width - 16 && e.Y > 5 && e.Y < _titleHeight && MaximizeBox)
            {
                WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
                btn_max.Invalidate();
            }
        }
        #endregion
    }
}
