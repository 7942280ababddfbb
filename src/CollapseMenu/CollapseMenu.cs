/*
 * Draws the collapsible menu: a title band with an optional icon and the title text, then one row
 * for each root and for each child of an unfolded root. All rows share one running index k, which
 * matches the keys the base class uses for hover, press and selection, so those keys line up with
 * what is drawn. Painting starts at row FirstItem and stops once the rows fill MenuRect plus one
 * partly visible row. Every appearance property calls Invalidate, so the next paint uses the new
 * value.
 */
using System.Drawing;
using System.Windows.Forms;
using PrineLin.ConfigClass;
namespace PrineLin.CollapseMenu
{
    public class CollapseMenu : CollapseMenuBase
    {
        /// <summary>
        /// Title font; its Height is also used to centre the title text vertically in the band.
        /// </summary>
        private System.Drawing.Font _titleFont = new Font("宋体", 11);

        private Icon _icon;
        private string _title = "CollapseMenu";
        /// <summary>
        /// Used only for child row text; root rows use the control's Font.
        /// </summary>
        public Font ChildFont { get => _childFont; set { _childFont = value; Invalidate(); } }
        /// <summary>
        /// Stored as _headerBackColor, which fills the whole title band.
        /// </summary>
        public Color TitleBackColor { get => _headerBackColor; set { _headerBackColor = value; Invalidate(); } }
        public Font TitleFont { get => _titleFont; set { _titleFont = value; this.Invalidate(); } }
        /// <summary>
        /// Fills child rows that are not under the pointer, which sets them apart from root rows.
        /// </summary>
        public Color ChildFillColor { get => _childFillColor; set { _childFillColor = value; this.Invalidate(); } }
        /// <summary>
        /// 菜单中根节点集合
        /// </summary>
        public RootItem this[int index]
        {
            get { return Items[index]; }
            // Replacing a root here does not call calculateItemSum or Invalidate, so the row count
            // and scroll range are not updated by this setter.
            set { Items[index] = value; }
        }

        /// <summary>
        /// Text is routed to _title, the string drawn in the title band, and setting it repaints;
        /// the attributes keep the overridden property visible, browsable and serialized in the
        /// designer.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [System.ComponentModel.Browsable(true)]
        public override string Text
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                this.Invalidate();
            }
        }

        private Color _titleForeColor = Color.White;
        private Color _childFillColor = Color.FromArgb(33, 33, 33);
        private Color _headerBackColor = Color.FromArgb(33, 33, 33);
        private Color _childItemForeColor = Color.FromArgb(222, 222, 222);
        private Font _childFont = new Font("宋体", 9);

        /// <summary>
        /// Colour of unselected child text; a selected child uses ChooseHeaderColor instead.
        /// </summary>
        public Color ChildItemForeColor { get => _childItemForeColor; set { _childItemForeColor = value; Invalidate(); } }
        /// <summary>
        /// When null, the title text starts at x = 3; otherwise it starts to the right of the icon.
        /// </summary>
        public Icon Icon { get => _icon; set { _icon = value; this.Invalidate(); } }
        public Color TitleForeColor { get => _titleForeColor; set { _titleForeColor = value; Invalidate(); } }

        public CollapseMenu() : base() { }
        protected override void OnPaint(PaintEventArgs e)
        {
            // Skips painting until the control's handle has been created.
            if (!Created) return;
            base.OnPaint(e);
            Graphics graphic = e.Graphics;
            // The band is filled even when TitleHeight is zero, which gives an empty rectangle;
            // the icon and text are drawn only when the height is positive.
            Rectangle titleRect = new Rectangle(0, 0, Width, TitleHeight);
            using (SolidBrush backBrush = new SolidBrush(_headerBackColor))
            {
                graphic.FillRectangle(backBrush, titleRect);
            }
            if (TitleHeight > 0)
            {
                if (_icon == null)
                {
                    using (SolidBrush titleBrush = new SolidBrush(_titleForeColor))
                    {
                        // The text is centred with integer halves: with TitleHeight 50 and a font
                        // Height of 15, y = 25 - 7 = 18.
                        graphic.DrawString(_title,
                            _titleFont,
                      titleBrush,
                      3,
                      (TitleHeight / 2) - _titleFont.Height / 2);
                    }
                }

                else if (TitleHeight > 0)
                {

                    // With TitleHeight 50 the icon box is at (14, 6) and is 38 by 38, and the
                    // title text starts at x = 52, the icon's right edge.
                    graphic.DrawIcon(_icon, new Rectangle(
                        (TitleHeight / 8) + 8, (TitleHeight / 8),
                        TitleHeight - (TitleHeight / 4), TitleHeight - (TitleHeight / 4)));
                    using (SolidBrush titleBrush = new SolidBrush(_titleForeColor))
                    {
                        graphic.DrawString(_title, _titleFont,
                      titleBrush,
                      TitleHeight - (TitleHeight / 8) + 8,
                      (TitleHeight / 2) - _titleFont.Height / 2);
                    }
                }
            }
            // k counts rows from the top of the list, including rows scrolled above FirstItem, so
            // each row's y is MenuRect.Y + (k - FirstItem) * ItemHight; with FirstItem 2, k 5,
            // ItemHight 40 and MenuRect.Y 50, that is 170.
            int k = 0;
            using (StringFormat stringF = new StringFormat())
            {
                // Centres row text vertically inside each item rectangle.
                stringF.LineAlignment = StringAlignment.Center;
                foreach (RootItem i in Items)
                {
                    // Rows above FirstItem are still counted so that k stays aligned, but they are
                    // not drawn.
                    if (k >= FirstItem)
                    {
                        Rectangle itemRect;
                        // A root with an icon moves its text past the icon: with ItemHight 40 the
                        // text starts at x = 43 instead of 8.
                        if (i.Icon != null)
                        {
                            itemRect = new Rectangle(ItemHight + 3, MenuRect.Y + (k - FirstItem) * ItemHight, MenuRect.Width - ItemHight - 2, ItemHight);
                        }
                        else
                        {
                            itemRect = new Rectangle(8, MenuRect.Y + (k - FirstItem) * ItemHight, MenuRect.Width - 7, ItemHight);
                        }
                        // The hover overlay uses alpha 100 and is drawn before the selection, so a
                        // selected row under the pointer gets both layers.
                        if (MouseMoveKey == k)
                        {
                            using (SolidBrush brush = new SolidBrush(Color.FromArgb(100, HoverColor)))
                            {
                                graphic.FillRectangle(brush, 0, MenuRect.Y + (k - FirstItem) * ItemHight, MenuRect.Width + 1, ItemHight);
                            }
                        }
                        if (ChooseKey == k)
                        {
                            // A selected row gets a translucent ChooseBackColor fill, then the
                            // same brush is recoloured to draw a 5-pixel ChooseHeaderColor strip
                            // at the left edge.
                            using (SolidBrush brush = new SolidBrush(Color.FromArgb(100, ChooseBackColor)))
                            {
                                graphic.FillRectangle(brush, 0, MenuRect.Y + (k - FirstItem) * ItemHight, MenuRect.Width + 1, ItemHight);
                                brush.Color = ChooseHeaderColor;
                                graphic.FillRectangle(brush, 0, MenuRect.Y + (k - FirstItem) * ItemHight, 5, ItemHight);
                            }
                        }
                        if (i.Icon != null)
                        {
                            // The icon is three quarters of the row height and inset by an eighth:
                            // with ItemHight 40 it is 30 by 30 at x = 5, five pixels below the
                            // row's top.
                            graphic.DrawImage(i.Icon, new Rectangle(ItemHight / 8, MenuRect.Y + (k - FirstItem) * ItemHight + ItemHight / 8, ItemHight - ItemHight / 4, ItemHight - ItemHight / 4));
                        }
                        // Selected text takes ChooseHeaderColor so it matches the left strip.
                        using (SolidBrush brush = new SolidBrush(ChooseKey == k ? ChooseHeaderColor : this.ForeColor))
                        {
                            graphic.DrawString(i.Text, this.Font, brush, itemRect, stringF);
                        }
                        // Only roots that have children get an arrow: up when unfolded, down when
                        // folded, 12 by 12 and centred on the row.
                        if (i.Items.Count != 0)
                        {
                            if (!i.Folded)
                            {
                                // ItemHight is added back for icon rows because their itemRect is
                                // narrower; with MenuRect.Width 199 and ItemHight 40 the arrow
                                // sits at x = 162 without an icon and at x = 167 with one.
                                graphic.DrawImage(Images.IMGS.up.SetColor(this.ForeColor), new Rectangle(
                                    itemRect.Width - 30 + (i.Icon == null ? 0 : ItemHight),
                                    MenuRect.Y + (k - FirstItem) * ItemHight + ItemHight / 2 - 6, 12, 12));
                            }
                            else
                            {
                                graphic.DrawImage(Images.IMGS.down.SetColor(this.ForeColor), new Rectangle(
                                     itemRect.Width - 30 + (i.Icon == null ? 0 : ItemHight),
                                     MenuRect.Y + (k - FirstItem) * ItemHight + ItemHight / 2 - 6, 12, 12));
                            }
                        }
                    }
                    // A folded root adds only its own row; an unfolded root is followed by one row
                    // per child.
                    if (!i.Folded)
                    {
                        foreach (ChildItem item in i.Items)
                        {
                            // k is advanced before each child, so the children take the rows
                            // directly after their root.
                            k++;
                            // Returns from the whole paint once the row is past the visible count:
                            // with MenuRect.Height 249 and ItemHight 40 that is 249 / 40 + 1 = 7
                            // rows, so relative rows 0 to 6 are drawn.
                            if (k - FirstItem >= MenuRect.Height / ItemHight + 1)
                            {
                                return;
                            }
                            if (k >= FirstItem)
                            {
                                // Child text is indented by one row height and has no icon or
                                // arrow.
                                Rectangle itemRect = new Rectangle(ItemHight, MenuRect.Y + (k - FirstItem) * ItemHight, MenuRect.Width, ItemHight);
                                // For a child, the hover fill replaces the normal child fill
                                // rather than being drawn on top of it.
                                if (MouseMoveKey == k)
                                {
                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(100, HoverColor)))
                                    {
                                        graphic.FillRectangle(brush, 0, MenuRect.Y + (k - FirstItem) * ItemHight, MenuRect.Width + 1, ItemHight);
                                    }
                                }
                                else
                                {
                                    using (SolidBrush brush = new SolidBrush(_childFillColor))
                                    {
                                        graphic.FillRectangle(brush, new Rectangle(MenuRect.X, MenuRect.Y + (k - FirstItem) * ItemHight, MenuRect.Width + 1, ItemHight));
                                    }
                                }
                                // Selection on a child is marked like on a root: a translucent
                                // fill and a 5-pixel strip.
                                if (ChooseKey == k)
                                {
                                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(100, ChooseBackColor)))
                                    {
                                        graphic.FillRectangle(brush, new Rectangle(MenuRect.X, MenuRect.Y + (k - FirstItem) * ItemHight, MenuRect.Width + 1, ItemHight));
                                        brush.Color = ChooseHeaderColor;
                                        graphic.FillRectangle(brush, 0, MenuRect.Y + (k - FirstItem) * ItemHight, 5, ItemHight);
                                    }
                                }
                                // Selected child text uses ChooseHeaderColor; other children use
                                // ChildItemForeColor.
                                using (SolidBrush brush = new SolidBrush(ChooseKey == k ? ChooseHeaderColor : _childItemForeColor))
                                {
                                    graphic.DrawString(item.Text, _childFont, brush, itemRect, stringF);
                                }
                            }
                        }
                    }
                    // Moves k past the root, or past its last child, to the row where the next
                    // root starts.
                    k++;
                    // The same stop check as for children, applied after each root block.
                    if (k - FirstItem >= MenuRect.Height / ItemHight + 1)
                    {
                        return;
                    }
                }
            }
        }
    }
}
