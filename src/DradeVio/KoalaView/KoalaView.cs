/*
 * Shows KoalaInfo items as fixed 120x80 tiles in rows that wrap to the control's width, drawing
 * each tile's title, or a large plus sign for create tiles. Layout is recomputed at the start of
 * every paint, so tile rectangles follow the current width, while clicks use the rectangles from
 * the last paint. Adding an item sets its parent to this view, and adding, removing or clearing
 * items repaints.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PrineLin.ConfigClass;

namespace PrineLin.DradeVio.KoalaView
{
    /// <summary>
    /// 磁贴视图：按行排列KoalaInfo，绘制标题，标出选中项，创建项画作"+"
    /// </summary>
    public class KoalaView : JalbetorControlBase
    {
        private const int TileWidth = 120, TileHeight = 80, Space = 5;
        private MiracleList<KoalaInfo> _items = new MiracleList<KoalaInfo>();

        public KoalaView()
        {
            // Each added item gets this view as its Parent, so the item refers back to the control
            // that shows it.
            _items.eventItemAdd += item => item.Parent = this;
            _items.eventItemAddOrRemove += Invalidate;
            _items.eventItemsClear += Invalidate;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MiracleList<KoalaInfo> Items => _items;

        private void LayoutItems()
        {
            // Counts the columns that fit, with a 5 px gap at the left edge and between tiles: a
            // width of 400 gives (400 - 5) / 125 = 3 columns, and a control narrower than one tile
            // still gets 1.
            int columns = System.Math.Max(1, (Width - Space) / (TileWidth + Space));
            for (int i = 0; i < _items.Count; i++)
                _items[i].Rect = new Rectangle(Space + i % columns * (TileWidth + Space), Space + i / columns * (TileHeight + Space), TileWidth, TileHeight);
        }

        /// <summary>
        /// A left click on a normal tile makes it the only selected tile; the create tile and empty
        /// space select nothing.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left) return;
            KoalaInfo hit = null;
            // Only normal tiles can be hit; create tiles are passed over.
            foreach (KoalaInfo item in _items)
                if (item.ItemType == KoalaInfo.ItemTypes.Normal && item.Rect.Contains(e.Location))
                    hit = item;
            // A miss leaves the current selection as it was.
            if (hit != null)
                foreach (KoalaInfo item in _items)
                    item.Selected = item == hit;
        }

        protected override void DrawControl(Graphics G)
        {
            // Layout runs on every paint, so a resize takes effect at the next repaint.
            LayoutItems();
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (var fill = new SolidBrush(Color.DimGray))
            using (var textBrush = new SolidBrush(ForeColor))
            using (var plus = new Font(Font.FontFamily, 28))
            {
                foreach (KoalaInfo item in _items)
                {
                    G.FillRectangle(fill, item.Rect);
                    if (item.ItemType == KoalaInfo.ItemTypes.Create)
                        G.DrawString("+", plus, textBrush, item.Rect, format);
                    else
                        G.DrawString(item.Title, Font, textBrush, item.Rect, format);
                    if (item.Selected)
                        using (var pen = new Pen(Color.DodgerBlue, 3))
                            G.DrawRectangle(pen, item.Rect.X + 1, item.Rect.Y + 1, item.Rect.Width - 3, item.Rect.Height - 3);
                }
            }
        }
    }
}
