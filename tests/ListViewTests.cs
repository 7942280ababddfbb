/*
 * Checks the list-style controls: a folding menu, a device tile view, the scroll bar, the
 * scrolling base view and a second tile view. Each test builds a control, shows it through Ui.Show
 * inside a using block so its host goes away at the end, then drives it with clicks, moves and
 * wheel turns. It then checks item rectangles, raised events and scroll state. Some tests render
 * once through Ui.Shot before reading item rectangles, so the checks see the layout as it stands
 * after a paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PrineLin.CollapseMenu;
using PrineLin.DradeVio.DeviceViewPlus;
using PrineLin.DradeVio.KoalaView;
using PrineLin.ListView;
using Xunit;

namespace PrineLin.Tests
{
    public class ListViewTests
    {
        /// <summary>
        /// Calls the protected wheel handler directly, so no real mouse is needed; a delta of -120
        /// is one notch down and +120 one notch up, and the point (10, 10) lies inside every
        /// control used here.
        /// </summary>
        private static void Wheel(Control c, int delta) => Ui.Call(c, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, delta));

        [Fact]
        public void CollapseMenuFoldsClicksChildrenAndScrolls()
        {
            var menu = new PrineLin.CollapseMenu.CollapseMenu { Size = new Size(200, 330) };
            // Three roots with five children each give 3 + 15 = 18 rows when nothing is folded.
            for (int i = 1; i <= 3; i++)
            {
                var root = new RootItem("root" + i);
                for (int c = 1; c <= 5; c++) root.Add("child" + i + c);
                menu.Add(root);
            }
            using (Ui.Show(menu))
            {
                var folds = new List<int>();
                string path = null, text = null;
                // The handler's int argument is collected, so the list shows which root indexes
                // reported a fold change and how many times.
                menu.eventStateChanged += (s, i) => folds.Add(i);
                menu.eventItemClicked += (s, p) => path = p;
                menu.eventItemClickedWithText += (s, p, t) => text = t;
                // Reads the fold state first, so the check below needs only a flip and does not
                // depend on the default.
                bool folded = menu.Items[0].Folded;
                // Rows appear to start below a 50 px title and be 40 px high, so y = 60 lands in
                // the first row.
                Ui.Click(menu, 20, 60);               // row 0: root1
                Assert.NotEqual(folded, menu.Items[0].Folded);
                Assert.Equal(new[] { 0 }, folds);
                // Folds every root except the second, leaving its five children as the only
                // visible child rows.
                foreach (RootItem r in menu.Items) r.Folded = r != menu.Items[1];
                // Folded was set directly, so the row count and scroll bar are recomputed here
                // before clicking.
                menu.calculateItemSum();
                // 50 + 160 + 10 = 220 falls in the fifth row, which is the third child of root2.
                Ui.Click(menu, 20, 50 + 40 * 4 + 10); // rows: root1, root2, 2_1, 2_2, 2_3
                // The path names root and child by 1-based position, while the text event reports
                // the child's own text.
                Assert.Equal("2_3", path);
                Assert.Equal("child23", text);
                Assert.Single(folds);                 // a child row folds nothing

                // With all roots open there are 18 rows of 40 = 720 px, far more than the 280 px
                // below the title.
                foreach (RootItem r in menu.Items) r.Folded = false;
                menu.calculateItemSum();              // 18 rows, about 7 visible
                Assert.True(menu._VBar.Visible);
                // Thirty notches are more than enough to reach the bottom, so FirstItem must be
                // clamped there.
                for (int i = 0; i < 30; i++) Wheel(menu, -120);
                Assert.Equal(menu._VBar.Maximum - menu._VBar.ViewSize, menu.FirstItem);
                // The rows from FirstItem to the end must fill at least 240 px and fit in 330 - 50
                // - 1 = 279 px; only 6 rows (240 px) qualify, so FirstItem is 12.
                Assert.InRange((18 - menu.FirstItem) * 40, 240, 330 - 50 - 1);
                Wheel(menu, 120);
                // One notch up moves the first shown row back by exactly one.
                Assert.Equal(menu._VBar.Maximum - menu._VBar.ViewSize - 1, menu.FirstItem);

                foreach (RootItem r in menu.Items) r.Folded = true;
                // Three folded rows take 120 px, which fits in 280, so the bar hides.
                menu.calculateItemSum();              // 3 rows fit
                Assert.False(menu._VBar.Visible);
                // Changing the row height alone must re-check the fit: 3 × 120 = 360 > 280.
                menu.ItemHight = 120;                 // 3 rows of 120 do not
                Assert.True(menu._VBar.Visible);
            }
        }

        [Fact]
        public void CollapseMenuTitleTextStartsAfterItsIcon()
        {
            // A lime icon is used so its pixels fail the red test below and cannot be taken for
            // title text.
            var face = new Bitmap(32, 32);
            using (var g = Graphics.FromImage(face)) g.Clear(Color.Lime);
            var menu = new PrineLin.CollapseMenu.CollapseMenu
            {
                Size = new Size(300, 200), TitleHeight = 50, Text = "MMMM", Icon = Icon.FromHandle(face.GetHicon()),
                TitleForeColor = Color.Red, TitleBackColor = Color.Black, TitleFont = new Font(FontFamily.GenericSansSerif, 20),
            };
            using (Ui.Show(menu))
            using (var shot = Ui.Shot(menu))
            {
                // Starts at the right edge so any red pixel found in the 50 px title band pulls it
                // left.
                int left = 300;                       // the icon spans x 14 to 52
                for (int x = 0; x < 300; x++)
                    for (int y = 0; y < 50; y++)
                    {
                        var c = shot.GetPixel(x, y);
                        // Keeps strongly red pixels, which skips the lime icon and the black
                        // background but still catches anti-aliased text edges.
                        if (c.R > 150 && c.G < 100 && c.B < 100) left = Math.Min(left, x);
                    }
                // The title text must begin at or after the icon's right edge and not drift past x
                // = 80.
                Assert.InRange(left, 52, 80);
            }
        }

        [Fact]
        public void DeviceViewPlusSelectsCreatesAndScrolls()
        {
            var view = new DeviceViewPlus { Size = new Size(500, 400), ItemWidth = 100, ItemHeight = 100 };
            // The first item is of the Create type, which reports through CreateItemClicked rather
            // than as a normal pick.
            view.Items.Add(new DeviceViewItem { StatusType = DeviceViewItem.StatusTypes.Create });
            for (int i = 0; i < 3; i++) view.Items.Add(new DeviceViewItem { Name = "dev" + i });
            using (Ui.Show(view))
            {
                int created = 0;
                DeviceViewItem clicked = null;
                view.CreateItemClicked += () => created++;
                view.ItemClicked += (item, i) => clicked = item;
                Rectangle first = view.Items[0].Rect, second = view.Items[1].Rect;
                // Tiles run left to right with a gap between them.
                Assert.True(second.X > first.Right);
                Ui.Click(view, first.X + 10, first.Y + 10);
                Assert.Equal(1, created);
                Ui.Click(view, second.X + 10, second.Y + 10);
                Assert.Same(view.Items[1], clicked);
                Assert.True(view.Items[1].Selected);
                Assert.Equal(new[] { view.Items[1] }, view.SelectedItems);
                Rectangle third = view.Items[2].Rect;
                // Without MultipleSelect, picking another tile clears the previous selection.
                Ui.Click(view, third.X + 10, third.Y + 10);
                Assert.False(view.Items[1].Selected);
                view.MultipleSelect = true;
                // With MultipleSelect on, clicking the second tile adds it while the third stays
                // selected.
                Ui.Click(view, second.X + 10, second.Y + 10);
                Assert.True(view.Items[1].Selected && view.Items[2].Selected);

                // 24 tiles of 100 px, at most five per 500 px row, overflow the 400 px height, so
                // the bar shows.
                for (int i = 0; i < 20; i++) view.Items.Add(new DeviceViewItem());
                // The scroll bar is expected as the view's first child control.
                var bar = view.Controls[0] as PrineLin.ListView.ScrollBar;
                Assert.True(bar.Visible);
                int top = view.Items[1].Rect.Y;
                Wheel(view, -120);
                // Lets queued messages run so the scroll and relayout have happened before the
                // checks.
                Ui.Pump();
                Assert.True(bar.Value > 0);
                Assert.True(view.Items[1].Rect.Y < top);

                var list = new PrineLin.ConfigClass.MiracleList<DeviceViewItem>();
                // Assigning a new empty list must hide the bar at once and make the view follow
                // that list.
                view.Items = list;
                Assert.False(bar.Visible);
                for (int i = 0; i < 24; i++) list.Add(new DeviceViewItem());
                // Items added to the list after it is assigned still get the view as Parent and
                // update the bar, so the view follows the new list.
                Assert.Same(view, list[0].Parent);
                Assert.True(bar.Visible);
            }
        }

        [Fact]
        public void DeviceViewPlusLaysOutBySplitAndTopPadding()
        {
            var view = new DeviceViewPlus { Size = new Size(500, 400), ItemWidth = 100, ItemHeight = 100 };
            var padded = new DeviceViewPlus { Size = new Size(700, 470), ItemWidth = 220, ItemHeight = 360, Padding = new Padding(0, 60, 0, 0) };
            for (int i = 0; i < 4; i++) view.Items.Add(new DeviceViewItem());
            for (int i = 0; i < 6; i++) padded.Items.Add(new DeviceViewItem());
            using (Ui.Show(view, padded))
            {
                var bar = view.Controls[0] as PrineLin.ListView.ScrollBar;
                Assert.False(bar.Visible);
                // A split of 300 leaves room for only one 100 px tile per 500 px row, so four
                // tiles overflow.
                view.ItemSplit = 300;                   // one tile a row, 4 rows of 400
                Assert.True(bar.Visible);

                // The usable area excludes the 60 px top padding: 470 - 60 = 410 high.
                Assert.Equal(new Rectangle(0, 60, 700, 410), padded.GetValidRect());
                DeviceViewItem clicked = null;
                padded.ItemClicked += (item, i) => clicked = item;
                using (var shot = Ui.Shot(padded))      // the second row starts at 425, its green band at 434
                    Assert.Equal(Color.Green.ToArgb(), shot.GetPixel(15, 455).ToArgb());
                // Three 220 px tiles fit in a 700 px row, so the first tile of the second row is
                // Items[3].
                Ui.Click(padded, 50, 455);
                Assert.Same(padded.Items[3], clicked);
            }
        }

        [Fact]
        public void ScrollBarDragFollowsAndValueIsClamped()
        {
            // Value can run from 0 to Maximum - ViewSize = 10, and a ViewSize of half the range
            // gives a 100 px slider in a 200 px track.
            var bar = new PrineLin.ListView.ScrollBar { Size = new Size(15, 200), Maximum = 20, ViewSize = 10 };
            using (Ui.Show(bar))
            {
                var seen = new List<int>();
                bar.ValueChanged += (s, e) => seen.Add(e.Value);
                Ui.Move(bar, 7, 10);
                Ui.Down(bar, 7, 10);                 // slider spans 0..100
                // A 50 px drag is half of the 100 px free travel, so Value moves to half of 10 =
                // 5.
                Ui.Move(bar, 7, 60, true);           // half the free track
                Ui.Up(bar, 7, 60);
                Assert.Equal(5, bar.Value);
                // Only the value at release is expected: one ValueChanged event for the whole
                // drag.
                Assert.Equal(new[] { 5 }, seen);
                // Values out of range are clamped, 99 to 10 and -4 to 0, and each clamped set
                // still raises ValueChanged with the clamped value.
                bar.Value = 99;
                Assert.Equal(10, bar.Value);
                bar.Value = -4;
                Assert.Equal(0, bar.Value);
                Assert.Equal(new[] { 5, 10, 0 }, seen);
            }
        }

        /// <summary>
        /// Exposes the protected viewport and both bars; PaintContent records the viewport it was
        /// painted with.
        /// </summary>
        private class Grid : ScrollView
        {
            public Rectangle Seen;
            protected override void PaintContent(Graphics g) { Seen = Viewport; g.FillRectangle(Brushes.Red, 0, 0, 10, 10); }
            public Rectangle View => Viewport;
            public PrineLin.ListView.ScrollBar V => _vScrollBar;
            public PrineLin.ListView.ScrollBar H => _hScrollBar;
        }

        [Fact]
        public void ScrollViewShowsBarsWhenContentOverflows()
        {
            var grid = new Grid { Size = new Size(200, 100) };
            using (Ui.Show(grid))
            {
                // Content with no size set fits the control, so neither bar shows.
                Assert.False(grid.V.Visible || grid.H.Visible);
                grid.ContentSize = new Size(500, 400);
                Assert.True(grid.V.Visible && grid.H.Visible);
                grid.V.Value = 30;
                grid.H.Value = 40;
                // Each bar takes 15 px, leaving 185 × 85, and the viewport origin follows the
                // bars: horizontal gives X, vertical gives Y.
                Assert.Equal(new Rectangle(40, 30, 185, 85), grid.View);
                grid.V.Value = 1000;
                // The vertical value is clamped so the viewport's bottom meets the content's
                // bottom: 400 - 85 = 315.
                Assert.Equal(400 - 85, grid.View.Y);
            }
        }

        [Fact]
        public void ScrollViewScrollsOnTheWheel()
        {
            var grid = new Grid { Size = new Size(300, 200), ContentSize = new Size(800, 600) };
            using (Ui.Show(grid))
            {
                Wheel(grid, -120);
                int down = grid.View.Y;
                Assert.True(down > 0);
                Wheel(grid, -120);
                Assert.True(grid.View.Y > down);
                // Each notch moves by a fixed step, so one notch back returns to the offset after
                // the first notch down.
                Wheel(grid, 120);
                Assert.Equal(down, grid.View.Y);
            }
        }

        [Fact]
        public void KoalaViewLaysOutAndRepaintsOnChange()
        {
            var view = new KoalaView { Size = new Size(300, 200) };
            view.Items.Add(new KoalaInfo { Title = "one" });
            view.Items.Add(new KoalaInfo { ItemType = KoalaInfo.ItemTypes.Create });
            using (Ui.Show(view))
            {
                // Renders once so item rectangles are laid out before they are read.
                using (Ui.Shot(view)) { }
                // Items added before the view was shown still get the view as Parent.
                Assert.Same(view, view.Items[0].Parent);
                Assert.True(view.Items[1].Rect.X > view.Items[0].Rect.Right);
                int paints = 0;
                view.Paint += (s, e) => paints++;
                // Renaming an item must lead the view to repaint, seen after pumping messages.
                view.Items[0].Title = "renamed";
                Ui.Pump();
                Assert.True(paints > 0);
            }
        }

        [Fact]
        public void KoalaViewSelectsTheClickedTile()
        {
            var view = new KoalaView { Size = new Size(400, 200) };
            view.Items.Add(new KoalaInfo { Title = "one" });
            view.Items.Add(new KoalaInfo { Title = "two" });
            view.Items.Add(new KoalaInfo { ItemType = KoalaInfo.ItemTypes.Create });
            using (Ui.Show(view))
            {
                using (Ui.Shot(view)) { }
                Ui.Click(view, view.Items[0].Rect.X + 10, view.Items[0].Rect.Y + 10);
                Ui.Click(view, view.Items[1].Rect.X + 10, view.Items[1].Rect.Y + 10);
                // The Create tile is clicked last, and the checks below show it neither selects
                // itself nor clears the current selection.
                Ui.Click(view, view.Items[2].Rect.X + 10, view.Items[2].Rect.Y + 10);
                // A click on empty space at the far corner also leaves the selection as it was.
                Ui.Click(view, 390, 190);
                Assert.False(view.Items[0].Selected || view.Items[2].Selected);
                Assert.True(view.Items[1].Selected);
            }
        }
    }
}
