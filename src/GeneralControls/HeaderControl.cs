/*
 * Draws a header strip with an optional icon at the left and a title and description after it,
 * both sitting on the bottom edge, and lets the strip act as its form's caption. Mouse handlers
 * track in two integer keys whether the pointer is over the icon or pressed on it, and the
 * painting code reads those keys. OnResize must run first to set IconRect before hit tests or
 * painting can find the icon. Pressing off the icon and moving starts a system window move, and
 * double-clicking off the icon toggles maximize. A click on the icon raises eventIconClicked when
 * useIconClickEvent is on.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Design;
using System.Runtime.InteropServices;
using System.ComponentModel;
using PrineLin.ConfigClass;
namespace PrineLin.GeneralControls
{
    public class HeaderControl : JalbetorControlBase
    {
        /// <summary>
        /// These are lighter copies of the icon made by BuildIconBitmaps. hoverBitmap replaces the
        /// icon while the pointer is over it, and downBitmap is drawn on top while it is pressed,
        /// but only when useIconClickEvent is true.
        /// </summary>
        Bitmap hoverBitmap;
        Bitmap downBitmap;
        private string _title = "Title";
        private Font _titleFont = new Font("宋体", 18, FontStyle.Bold);
        private bool _titleBorder = true;
        private bool _descriptionBoder = true;
        private string _description = "v 1.01";
        private Color _titleColor = Color.Gray;
        private Color _descriptionColor = Color.Silver;
        private Color _titleBorderColor = Color.Black;
        /// <summary>
        /// This is the gap in pixels from the top, left and bottom edges to the icon. OnResize uses
        /// it to size IconRect, and the title starts from it.
        /// </summary>
        private int _offset = 5;
        private Color _descriptionBorderColor = Color.Black;
        #region Dll引入函数
        /// <summary>
        /// Sending WM_SYSCOMMAND with wParam SC_MOVE + HTCAPTION (0xF012) to a form starts the
        /// Windows move loop as if the caption were dragged. ReleaseCapture is called first so the
        /// control no longer holds the mouse.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        #endregion
        #region 事件

        public delegate void IconClickedEventHandler();
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public event IconClickedEventHandler eventIconClicked;
        #endregion

        #region 属性
        [Category("自定义/Header")]
        public int Offset
        {
            get { return _offset; }
            set
            {
                _offset = value;
                this.Invalidate();
            }
        }

        [Category("自定义/Header")]
        public bool UseTitleBorder
        {
            get { return _titleBorder; }
            set
            {
                _titleBorder = value;
                this.Invalidate();
            }
        }

        [Category("自定义/Header")]
        public bool UseDescriptionBorder
        {
            get { return _descriptionBoder; }
            set
            {
                _descriptionBoder = value;
                this.Invalidate();
            }
        }

        [Category("自定义/Header")]
        public Color DescriptionBorderColor
        {
            get { return _descriptionBorderColor; }
            set
            {
                _descriptionBorderColor = value;
                this.Invalidate();
            }
        }

        [Category("自定义/Header")]
        public Color TitleBorderColor
        {
            get { return _titleBorderColor; }
            set
            {
                _titleBorderColor = value;
                this.Invalidate();
            }
        }

        [Category("自定义/Header")]
        public Font TitleFont
        {
            get { return _titleFont; }
            set
            {
                _titleFont = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// This flag gates both the hover and pressed bitmaps and the eventIconClicked event.
        /// Setting it does not repaint.
        /// </summary>
        private bool _useIconClickEvent = false;
        [Category("自定义/Header")]
        public bool useIconClickEvent
        {
            get { return _useIconClickEvent; }
            set { _useIconClickEvent = value; }
        }

        [Category("自定义/Header")]
        public Color DescriptionColor
        {
            get { return _descriptionColor; }
            set
            {
                _descriptionColor = value;
                this.Invalidate();
            }
        }

        [Category("自定义/Header")]
        public Color TitleColor
        {
            get { return _titleColor; }
            set
            {
                _titleColor = value;
                this.Invalidate();
            }
        }

        [Category("自定义/Header")]
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                this.Invalidate();

            }
        }
        [Category("自定义/Header")]
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The value is 1 while a button press that began inside IconRect has not been released,
        /// and -1 otherwise. The setter repaints only InitRect, so the title is not redrawn.
        /// </summary>
        private int MouseDowneKey
        {
            get { return _mouseDownKey; }
            set
            {
                _mouseDownKey = value;
                this.Invalidate(InitRect);
            }
        }

        /// <summary>
        /// The value is 1 while the pointer is inside IconRect, and -1 otherwise. Besides painting,
        /// it decides whether a double-click maximizes and whether a drag moves the form.
        /// </summary>
        private int MouseMoveKey
        {
            get { return _mouseMoveKey; }
            set
            {
                _mouseMoveKey = value;
                this.Invalidate(InitRect);
            }
        }
        private Icon _icon=null;
        [Category("自定义/Header")]
        public Icon Icon
        {
            get { return _icon; }
            // Only the icon area is repainted; the hover and pressed bitmaps are rebuilt for it.
            set { _icon = value; BuildIconBitmaps(); this.Invalidate(InitRect); }
        }
        /// <summary>
        /// This is the repaint area for icon state changes. At the default height 50 and offset 5
        /// it is (5,5,40,40), one pixel wider and taller than IconRect (5,5,39,39).
        /// </summary>
        private Rectangle InitRect
        {
            get;
            set;
        }

        /// <summary>
        /// 按钮的位置
        /// </summary>
        private Rectangle IconRect
        {
            get;
            set;
        }
        #endregion

        public HeaderControl()
        {
            this.SetStyle(ControlStyles.ContainerControl, true);
            this.Size = new Size(200, 50);
            this.BackColor = Color.Transparent;
            this.DoubleClick += new EventHandler(HeaderControl_DoubleClick);
        }

        /// <summary>
        /// Maximized goes to Normal, and any other state, Minimized included, goes to Maximized. A
        /// double-click over the icon is ignored.
        /// </summary>
        void HeaderControl_DoubleClick(object sender, EventArgs e)
        {
                if (MouseMoveKey != 1) {
                    Form frm = this.FindForm();
                    frm.WindowState = frm.WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
                }
        }
        private int _mouseMoveKey = -1;
        private int _mouseDownKey = -1;
        #region Override

        /// <summary>
        /// With an icon the text starts at Offset + IconRect.Width, which is 5 + 39 = 44 at the
        /// default size. The title's top is Height minus the title font height. The description
        /// follows the measured title width with its top at Height minus the control font height,
        /// so both texts end on the bottom edge.
        /// </summary>
        protected override void DrawControl(Graphics G)
        {
           G.SmoothingMode=SmoothingMode.HighQuality;
           if (_icon != null) {
               if (MouseMoveKey == 1 && _useIconClickEvent) {
                   G.DrawImage(hoverBitmap, IconRect);
               } else {
                   G.DrawIcon(_icon, IconRect);
               }
               if (MouseDowneKey == 1 && _useIconClickEvent) {
                   G.DrawImage(downBitmap, IconRect);
               }
           }
                using (SolidBrush brush = new SolidBrush(_titleColor))
                {
                    G.DrawString(_title, _titleFont, brush, new Point(_offset + (_icon==null?0:IconRect.Width), this.Height - _titleFont.Height));
                    if (_titleBorder)
                    {
                        G.DrawTextBorder(_title, _titleFont, _titleColor, _titleBorderColor, new Point(_offset + (_icon == null ? 0 : IconRect.Width), this.Height - _titleFont.Height));
                    }
                    SizeF size = G.MeasureString(_title, _titleFont);
                    brush.Color = _descriptionColor;
                    G.DrawString(_description, this.Font, brush, new PointF(_offset + (_icon == null ? 0 : IconRect.Width) + size.Width, this.Height - this.Font.Height));
                    if(_descriptionBoder){
                    G.DrawTextBorder(_description, this.Font, _descriptionColor, _descriptionBorderColor, new PointF(_offset + (_icon == null ? 0 : IconRect.Width) + size.Width, this.Height - this.Font.Height));
                    }
                }

        }

        /// <summary>
        /// The old bitmaps are disposed before new ones are made, so repeated sets do not leak GDI
        /// handles. If there is no icon, the disposed references stay in the fields, and
        /// DrawControl only reads them when _icon is set.
        /// </summary>
        private void BuildIconBitmaps()
        {
            if (hoverBitmap != null) hoverBitmap.Dispose();
            if (downBitmap != null) downBitmap.Dispose();
            if (_icon != null)
            {
                hoverBitmap = Icon.ToBitmap().SetColor_p(false, 0.5f);
                downBitmap = Icon.ToBitmap().SetColor_p(false, 0.2f);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The icon is a square filling the height minus Offset on each side and one more
            // pixel, so at height 50 and offset 5 it is 50 - 10 - 1 = 39.
            IconRect = new Rectangle(_offset, _offset, this.Height - (_offset) * 2-1, this.Height - (_offset) * 2-1);
            InitRect = new Rectangle(_offset, _offset, this.Height - (_offset * 2), this.Height - (_offset * 2));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Hover is cleared here because OnMouseMove stops firing once the pointer is outside
            // the control.
            MouseMoveKey = -1;
        }
        /// <summary>
        /// This is true from any press on the control until mouse-up or until a drag hands off to
        /// the form move. It lets OnMouseMove start that move only once per press.
        /// </summary>
        bool isMouseDown = false;
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // This hit test uses strict bounds against IconRect.
            if (e.X > IconRect.X)
            {
                // At the default size a press counts as on the icon only for X and Y from 6 to 43.
                if (e.X < IconRect.X + IconRect.Width && e.Y > IconRect.Y)
                {
                    if (e.Y < IconRect.Bottom)
                    {
                        if (MouseDowneKey != 1)
                        {
                            MouseDowneKey = 1;
                        }
                    }
                }
            } 
            // This is set for presses both on and off the icon. A press off the icon leaves
            // MouseDowneKey at -1, which is what allows OnMouseMove to start a form move.
            isMouseDown = true;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // The event fires only when the pointer is still over the icon and the press began on
            // it. OnMouseUp resets MouseDowneKey to -1, so this test depends on Click arriving
            // before that reset.
            if (MouseMoveKey == 1 && MouseMoveKey == MouseDowneKey && _useIconClickEvent)
            {
                if (eventIconClicked != null) eventIconClicked();
            }

        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Any release ends the pressed look, even with the pointer off the icon.
            MouseDowneKey = -1;
            isMouseDown = false;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.X > IconRect.X)
            {
                if (e.X < IconRect.X + IconRect.Width && e.Y > IconRect.Y)
                {
                    if (e.Y < IconRect.Bottom)
                    {
                        if (MouseMoveKey != 1)
                        {
                            MouseMoveKey = 1;
                           
                        }
                    }
                }
            } 
            // Hover is cleared when the pointer leaves the icon in any direction.
            if (e.X <= IconRect.X || e.X >= IconRect.Right || e.Y <= IconRect.Y || e.Y >= IconRect.Bottom)
            {
                MouseMoveKey = -1;
            }
            // A drag that started outside the icon hands the mouse to the system move loop. From
            // then on the form moves and this control receives no more moves for that drag, nor
            // its mouse-up, so the press ends here.
            if (MouseMoveKey != 1 && isMouseDown && MouseDowneKey!=1)
            {
                isMouseDown = false;
                ReleaseCapture();
                // The message goes to the form's handle, so the whole window moves rather than the
                // control.
                SendMessage(this.FindForm().Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }

        }
        #endregion
    }
}
