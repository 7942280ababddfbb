/*
 * Combines a drawn drop-down field with a popup list. The field paints text, a border and an
 * arrow, and a left click builds a fresh menu inside a popup window placed under the control. The
 * menu is fed from Items, styled from this control's font, colors, item height and spacing, and
 * sized to show at most ShowMaxItemCount rows. Picking an entry copies its text into Text, which
 * raises eventTextChanged, and disposes the popup. Only the latest popup and menu are kept in
 * fields, and each click disposes them before building new ones.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using PrineLin.ConfigClass;
using static PrineLin.ConfigClass.Enums;
using PrineLin.RectListControl;
using PrineLin.SkinForm;
using PrineLin.ListView;
namespace PrineLin.GeneralControls
{
    public class DownButton : JalbetorControlBase
    {
        private int _radius;
        public int ItemHeight { get; set; } = 25;

        public int ItemSpace { get; set; } = 2;

        public TextAligns TextAlign { get;set;}

        public int ShowMaxItemCount
        {
            get
            {
                return _showMaxItemCount;
            }

            set
            {
                // Values below 1 are ignored and the previous count stays.
                _showMaxItemCount = value >= 1 ? value : _showMaxItemCount;
            }
        }

        public MenuStyles MenuStyle
        {
            get
            {
                return _menuStyle;
            }

            set
            {
                _menuStyle = value;
            }
        }

        public Color BorderColor
        {
            get => _borderColor; set
            {
                _borderColor = value;
                Invalidate();
            }
        }
        public Color FillColor
        {
            get => _fillColor; set
            {
                _fillColor = value;
                Invalidate();
            }
        }

        public Color HoverColor
        {
            get => _hoverColor; set
            {
                _hoverColor = value;
                Invalidate();
            }
        }

        public int Radius
        {
            get => _radius; set
            {
                // Negative radii are ignored, and no repaint happens.
                if (value < 0) return;
                _radius = value;
                Invalidate();
            }
        }
        string _text = "";
        Color _fillColor = Color.White;
        Color _hoverColor = Color.Blue;
        Color _borderColor = Color.Blue;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public override string Text
        {
            get => _text; set
            {
                _text = value;
                Invalidate();
                // Raised on every set, even when the value is unchanged, and also when a menu
                // entry is picked.
                eventTextChanged?.Invoke(_text);
            }
        }

        public event Action<string> eventTextChanged;

        int _showMaxItemCount = 5;
        MenuStyles _menuStyle = MenuStyles.Light;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MiracleList<MenuListItem> Items
        {
            get
            {
                return _items;
            }

            set
            {
                _items = value;
            }
        }

        MiracleList<MenuListItem> _items;

        /// <summary>
        /// 菜单风格
        /// </summary>
        public enum MenuStyles
        {
            Dark,
            Light
        }

        public DownButton()
        {
            _items = new MiracleList<MenuListItem>();
            BackColor = Color.Transparent;
            Size = new Size(100, 30);
        }

        /// <summary>
        /// Set on enter and cleared on leave. While it is true, the arrow strip on the right is
        /// highlighted and the arrow is recolored.
        /// </summary>
        bool mouseEnter = false;
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            mouseEnter = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mouseEnter = false;
            Invalidate();
        }

        public void Add(string text)
        {
            Items.Add(new MenuListItem(text));
        }

        public void Add(MenuListItem item)
        {
            Items.Add(item);
        }

        public void Clear()
        {
            Items.Clear();
        }

        protected override void DrawControl(Graphics G)
        {
            G.SmoothingMode = SmoothingMode.HighQuality;

           Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);
            var strSize = G.MeasureString(_text, Font);

            G.FillRoundRect(rect, _fillColor, _radius);

            G.FillRoundRect(rect, _fillColor, _radius);

            if(mouseEnter)
            {
                // Hover strip: the rightmost 20 pixels, filled with a much lighter form of the
                // hover color.
                G.FillRoundRect(new Rectangle(Width - 21, 0, 20, Height - 1), ControlPaint.LightLight(_hoverColor), _radius);
            }
    

            G.DrawRoundRect(rect, _borderColor, _radius, 1);

            if (mouseEnter)
            {
                G.DrawRoundRect(new Rectangle(Width - 21, 0, 20, Height - 1), _borderColor, _radius, 1);
            }

            // The arrow is tinted with the RGB inverse of HoverColor while hovered, so the default
            // blue (0,0,255) gives yellow (255,255,0); otherwise it uses ForeColor.
            G.DrawImage(ScrollIcons.scrollbar_arrow_standard.SetColor(mouseEnter?Color.FromArgb(255-HoverColor.R, 255-HoverColor.G, 255-HoverColor.B):ForeColor), Width - 15, (Height - 6) / 2);

            using (SolidBrush sb = new SolidBrush(ForeColor))
            {

                // Left alignment starts after the corner radius plus 2. Otherwise the text is
                // centered in the width minus the 15-pixel arrow area: width 100 and text 40 wide
                // gives 85 / 2 = 42 in integer math, minus 20, so x = 22.
                G.DrawString(_text, Font, sb, TextAlign== TextAligns.Left ? (_radius + 2) : ((Width - 15) / 2 - strSize.Width / 2), Height / 2 - strSize.Height / 2);
            }
        }


        NoFocusForm dlg;
        MenuList menu;
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            if (e.Button != MouseButtons.Left) return;

            // Disposing the previous popup and menu first means repeated clicks leave at most one
            // popup from this control.
            dlg?.Dispose();
            menu?.Dispose();

            menu = new MenuList();

            menu.Items = _items;
            menu.TextAlign = TextAlign;
            menu.Font = this.Font;
            menu.HoverColor = this._hoverColor;
            menu.eventItemClick += Menu_eventItemClick;
            menu.Radius = 0;
            menu.ItemHeight = ItemHeight;
            menu.Space = ItemSpace;
            menu.NormalColor = Color.White;

            // Dark style overrides the white row color set above and recolors the menu's vertical
            // scroll bar.
            if (this._menuStyle== MenuStyles.Dark)
            {
                menu.NormalColor = Color.FromArgb(44, 44, 44);
                menu.BackColor = Color.FromArgb(33,33,33);
                menu.ForeColor = Color.Silver;
                menu._vBar.NormalColor = Color.FromArgb(99, 99, 99);
                menu._vBar.ActiveColor = Color.Silver;
                menu._vBar.HoverColor = Color.Gray;

            }

            menu._vBar.UseRound = true;

            menu.Dock = DockStyle.Fill;
            menu.Height = 150;
            menu.Width = Width;

            dlg = new NoFocusForm(false);

            dlg.StartPosition = FormStartPosition.Manual;
            dlg.Padding = new Padding(1, 1, 1, 1);
            dlg.Paint += Dlg_Paint;

            dlg.Controls.Add(menu);

            var rect = this.RectangleToScreen(new Rectangle(0, 0, Width, Height));

            dlg.Width = Width;
            // The height fits n rows with n - 1 gaps plus 3 pixels. With ItemHeight 25, Space 2
            // and 3 items this is 2 * 27 + 25 + 3 = 82. Above the maximum the count is capped, so
            // the default 5 gives 136.
            if (Items.Count <= _showMaxItemCount)
            {
                dlg.Height = (Items.Count - 1) * (menu.ItemHeight + menu.Space) + menu.ItemHeight + 3;
            }
            else
            {
                dlg.Height = (_showMaxItemCount - 1) * (menu.ItemHeight + menu.Space) + menu.ItemHeight + 3;
            }

            // An empty list opens a half-row-high popup instead of the 1-pixel height the formula
            // gives for zero rows.
            if (Items.Count == 0) dlg.Height = ItemHeight / 2;

            // The popup sits directly below the control, one pixel up, so its top border overlaps
            // the field's bottom edge.
            dlg.Location = new Point(rect.X, rect.Y - 1 + rect.Height);

            // The client point at the popup's height is mapped to screen space. When that reaches
            // the primary screen's working-area height, the popup opens above the control instead.
            var pp = new Point(dlg.Location.X, dlg.Height);
            pp = dlg.PointToScreen(pp);
            if (pp.Y >= Screen.PrimaryScreen.WorkingArea.Height)
            {
                dlg.Location = new Point(rect.X, rect.Y - 1 - dlg.Height);
            }
            dlg.Show(this);
        }

        private void Dlg_Paint(object sender, PaintEventArgs e)
        {
            // Draws a square one-pixel border in the border color around the popup. The 1-pixel
            // padding keeps the docked menu from covering it.
            e.Graphics.DrawRoundRect(new Rectangle(0, 0, (sender as NoFocusForm).Width - 1, (sender as NoFocusForm).Height - 1), _borderColor, 0, 1);
        }

        private void Menu_eventItemClick(int index, MenuListItem sender)
        {
            // Setting Text repaints the field and raises eventTextChanged before the popup is
            // disposed.
            Text = sender.Text;
            dlg?.Dispose();
        }
    }
}
