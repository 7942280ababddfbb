/*
 * Hosts controls of the library on a shown form and checks their state, raised events and drawn
 * pixels after input fed through the Ui helper. Each test builds its controls, shows them with
 * Ui.Show inside a using block, then uses Ui's Click, Down, Move, Up and Pump to press, drag and
 * let timers run. Timed behaviour, such as the flash lamp's glow window, is awaited by polling
 * against a deadline through WaitGlow rather than by fixed sleeps. Protected handlers are reached
 * with Ui.Call and a private field through NativeFormsTests.Field. The MiracleList test needs no
 * form at all.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PrineLin.ConfigClass;
using PrineLin.ContainerControls;
using PrineLin.DradeVio.Menu;
using PrineLin.GeneralControls;
using PrineLin.ListControls;
using PrineLin.SkinForm;
using Xunit;

namespace PrineLin.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void ToggleControlsFlipOnClick()
        {
            var che = new CheBox { Size = new Size(100, 24) };
            var sw = new JalbetorSwitch { Location = new Point(0, 30) };
            var check = new JalbetorCheckBox { Location = new Point(0, 70), Size = new Size(100, 24) };
            var st = new STButton { Location = new Point(0, 100) };
            using (Ui.Show(che, sw, check, st))
            {
                // The flags stay null unless the matching event fires, so Assert.True fails both
                // when an event is never raised and when it reports false.
                bool? cheSeen = null, swSeen = null, checkSeen = null;
                che.eventStateChanged += (s, c) => cheSeen = c;
                sw.eventSwitchStateChanged += (s, o) => swSeen = o;
                check.eventCheckedStateChanged += (s, c) => checkSeen = c;
                // The checkbox's starting value is read rather than assumed, so the test only
                // requires that one click inverts it.
                bool was = check.Checked;
                Ui.Click(check, 5, 12);
                Ui.Click(che, 5, 12);
                Ui.Click(sw, 10, 10);
                // STButton's state is compared only before and after the click; no particular
                // value is expected.
                var state = st.State;
                Ui.Click(st, 10, 10);
                Assert.True(che.Checked);
                Assert.True(cheSeen);
                Assert.True(sw.IsOpen);
                Assert.True(swSeen);
                Assert.Equal(!was, check.Checked);
                Assert.Equal(!was, checkSeen);
                Assert.NotEqual(state, st.State);
            }
        }

        [Fact]
        public void CloseButtonRaisesOnClick()
        {
            var close = new CloseButton { Size = new Size(30, 30) };
            using (Ui.Show(close))
            {
                int raised = 0;
                close.eventCloseButtonDown += s => raised++;
                Ui.Click(close, 15, 15);
                // Exactly one raise per click: a second raise from the same press would fail here.
                Assert.Equal(1, raised);
            }
        }

        [Fact]
        public void TriggerButtonRepeatsWhileHeld()
        {
            // With a 20 ms interval, 300 ms of holding leaves room for many triggers; only two are
            // required, allowing for slow timers on a busy machine.
            var trigger = new JalbetorTriggerButton { Interval = 20 };
            using (Ui.Show(trigger))
            {
                int n = 0;
                trigger.eventTrigger += (s, t) => n++;
                Ui.Down(trigger, 10, 10);
                // Pumping in a loop until the deadline lets the repeat timer's ticks be handled
                // while the button stays pressed.
                var end = DateTime.Now.AddMilliseconds(300);
                while (DateTime.Now < end) Ui.Pump(1);
                Ui.Up(trigger, 10, 10);
                int held = n;
                Assert.True(held >= 2);
                // Further pumping after release must add no triggers, proving the repeat stops on
                // mouse up.
                Ui.Pump(20);
                Assert.Equal(held, n);
            }
        }

        [Fact]
        public void LabelTextBoxReportsTextAndEnter()
        {
            var box = new LabelTextBox();
            using (Ui.Show(box))
            {
                int changed = 0, enter = 0;
                box.eventTextChanged += () => changed++;
                box.eventEnterDown += () => enter++;
                // Single throws unless the box holds exactly one TextBox child, so a change in its
                // makeup fails here first.
                var inner = box.Controls.OfType<TextBox>().Single();
                inner.Text = "abc";
                // OnKeyDown is protected, so it is invoked by name to simulate Enter without real
                // keyboard input.
                Ui.Call(inner, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Assert.Equal("abc", box.Text);
                Assert.True(changed > 0);
                Assert.Equal(1, enter);
                int x = inner.Left;
                // A longer description and then a larger font must each push the text box right by
                // more than 40 pixels, so the label's width follows both its text and its font.
                box.Description = "A much longer label:";
                Assert.True(inner.Left > x + 40);
                x = inner.Left;
                box.DescriptionFont = new Font(box.DescriptionFont.FontFamily, 22);
                Assert.True(inner.Left > x + 40);
                // Taking focus must leave a size set by the caller exactly as it was.
                box.Size = new Size(420, 40);
                Ui.Call(box, "OnGotFocus", EventArgs.Empty);
                Assert.Equal(new Size(420, 40), box.Size);
            }
        }

        [Fact]
        public void FoldPanelsFoldAndOpen()
        {
            var fold = new JalbetorFoldPanel { Size = new Size(200, 150), ShowArrowIcon = true };
            var buttonFold = new ButtonFoldPanel { Location = new Point(250, 0), Size = new Size(200, 150) };
            using (Ui.Show(fold, buttonFold))
            {
                var states = new List<JalbetorFoldPanel.States>();
                fold.eventStateChanged += s => states.Add(s);
                // A click at the right end of the top strip folds the panel to 30 pixels high; a
                // second click restores the 150 set at creation.
                Ui.Click(fold, fold.Width - 10, 10);
                Assert.Equal(JalbetorFoldPanel.States.Close, fold.State);
                Assert.Equal(30, fold.Height);
                Ui.Click(fold, fold.Width - 10, 10);
                Assert.Equal(150, fold.Height);
                // The events are checked in order and in number: one Close, then one Open, with no
                // repeats.
                Assert.True(states.SequenceEqual(new[] { JalbetorFoldPanel.States.Close, JalbetorFoldPanel.States.Open }));

                // ButtonFoldPanel's folded height is not fixed here; it only has to shrink and
                // then return to the open height.
                int open = buttonFold.Height;
                Ui.Click(buttonFold, 5, 10);
                Assert.Equal(ButtonFoldPanel.States.Close, buttonFold.State);
                Assert.True(buttonFold.Height < open);
                Ui.Click(buttonFold, 5, 10);
                Assert.Equal(open, buttonFold.Height);

                // These followers are never shown; attaching an anchor and clearing it again means
                // later state changes on the anchors must reach neither of them.
                var follower = new JalbetorFoldPanel { AnchorOther = fold };
                var buttonFollower = new ButtonFoldPanel { AnchorOther = buttonFold };
                follower.AnchorOther = null;
                buttonFollower.AnchorOther = null;
                fold.State = JalbetorFoldPanel.States.Close;  // followers no longer listen
                buttonFold.State = ButtonFoldPanel.States.Close;
            }
        }

        [Fact]
        public void EdgeLayoutClosesToItsBarAndOpens()
        {
            var edge = new EdgeLayout { Dock = DockStyle.Left, Width = 150 };
            using (Ui.Show(edge))
            {
                int y = edge.Height / 2;
                // A click 3 pixels inside the right edge at mid-height closes the layout down to
                // ButtonSize; a click 3 pixels from the left of that narrow strip opens it back to
                // 150.
                Ui.Click(edge, edge.Width - 3, y);
                Assert.Equal(EdgeLayout.Status.Close, edge.State);
                Assert.Equal(edge.ButtonSize, edge.Width);
                Ui.Click(edge, 3, y);
                Assert.Equal(EdgeLayout.Status.Open, edge.State);
                Assert.Equal(150, edge.Width);
            }
        }

        [Fact]
        public void MultipleTabSelectsClickedTab()
        {
            var tab = new MultipleTab { Size = new Size(400, 30) };
            tab.Items.Add(new MultipleTabItem("one"));
            tab.Items.Add(new MultipleTabItem("two"));
            using (Ui.Show(tab))
            {
                // The image from the shot is discarded at once; only the drawing it takes is
                // wanted before Items[1].Rect is read.
                using (Ui.Shot(tab)) { }
                int page = -1;
                tab.eventSelectedPageChanged += (s, i) => page = i;
                var r = tab.Items[1].Rect;
                Ui.Click(tab, r.X + r.Width / 2, 15);
                Assert.Equal(1, tab.SelectedPage);
                Assert.Equal(1, page);
                // Removing the selected second tab must move the selection back to index 0.
                tab.Items.RemoveAt(1);
                Assert.Equal(0, tab.SelectedPage);
                // Drawing again checks painting with the shortened list and the moved selection.
                using (Ui.Shot(tab)) { }
                // Assigning a new list must hook it, so an item added to it afterwards still gets
                // the tab as its Parent.
                var list = new MiracleList<MultipleTabItem>();
                tab.Items = list;
                list.Add(new MultipleTabItem("mine"));
                Assert.Same(tab, list[0].Parent);
            }
        }

        [Fact]
        public void NegotiateMenuClicksSelectsAndFollowsResize()
        {
            var menu = new NegotiateMenu();
            menu.Items.Add(new NegotiateItem("a"));
            menu.Items.Add(new NegotiateItem("b"));
            // The size is set only after the items are added, so their rectangles must follow the
            // later resize to 44 pixels high.
            menu.Size = new Size(300, 44);
            using (Ui.Show(menu))
            {
                Assert.Equal(44, menu.Items[1].Rect.Height);
                int clicked = -1, selected = -1;
                menu.eventItemClicked += (item, i) => clicked = i;
                menu.eventSelectedItemChanged += (item, i) => selected = i;
                // x 150 is expected to land on the second of the two items, so both the click and
                // the selection report index 1.
                Ui.Click(menu, 150, 20);
                Assert.Equal(1, clicked);
                Assert.Equal(1, selected);
                // The assigned list already holds one item and gets another afterwards; both the
                // existing and the added item must take the menu as Parent, and the added one the
                // menu's height.
                var list = new MiracleList<NegotiateItem> { new NegotiateItem("c") };
                menu.Items = list;
                list.Add(new NegotiateItem("d"));
                Assert.Same(menu, list[0].Parent);
                Assert.Same(menu, list[1].Parent);
                Assert.Equal(44, list[1].Rect.Height);
            }
        }

        [Fact]
        public void FormControlActsOnlyWhenPressAndReleaseShareAGlyph()
        {
            var buttons = new FormControl { Size = new Size(90, 30) };
            // A press on one glyph released over another must do nothing; only a press and release
            // on the close glyph raises eventCloseButtonDown.
            using (var form = Ui.Show(buttons))
            {
                int closed = 0;
                buttons.eventCloseButtonDown += s => closed++;
                Ui.Down(buttons, 15, 15);               // minimise
                Ui.Move(buttons, 75, 15, true);         // released over close
                Ui.Up(buttons, 75, 15);
                Assert.Equal(0, closed);
                Ui.Click(buttons, 75, 15);
                Assert.Equal(1, closed);
            }
            // A fresh control on a fresh form, with nothing subscribed to eventCloseButtonDown,
            // must start closing its host form when the close glyph is clicked.
            buttons = new FormControl { Size = new Size(90, 30) };
            using (var form = Ui.Show(buttons))
            {
                bool closing = false;
                form.FormClosing += (s, e) => closing = true;
                Ui.Click(buttons, 75, 15);
                Assert.True(closing);
            }
        }

        [Fact]
        public void HeaderIconSetAfterLoadCanBeHovered()
        {
            var header = new HeaderControl { Size = new Size(300, 50), useIconClickEvent = true };
            using (Ui.Show(header))
            {
                // The icon is set only after the form is shown, and hovering and drawing with it
                // must then go through without an exception.
                header.Icon = SystemIcons.Warning;
                Ui.Move(header, 20, 20);
                using (Ui.Shot(header)) { }
            }
        }

        [Fact]
        public void FlashLampGlowsAndReturnsToLampColour()
        {
            var lamp = new FlashLamp { Location = new Point(50, 50), FlashTimes = 1, Interval = 100, FlashColor = Color.Lime, LampColor = Color.FromArgb(50, 50, 50) };
            using (Ui.Show(lamp))
            {
                // Reads the centre pixel of the lamp's background bitmap, the image Action
                // recolours.
                Func<Color> bar = () => ((Bitmap)lamp.BackgroundImage).GetPixel(lamp.Width / 2, lamp.Height / 2);
                lamp.Action();
                // Action paints the flash colour before it returns, so this check needs no
                // pumping.
                Assert.Equal(Color.Lime.ToArgb(), bar().ToArgb());
                // The glow is a separate TransparentForm; WaitGlow pumps until one of them is
                // visible.
                WaitGlow(true);
                Assert.Contains(Application.OpenForms.OfType<TransparentForm>(), f => f.Visible);
                // The lamp has two seconds to return to LampColor, and the loop stops as soon as
                // it does.
                var end = DateTime.Now.AddSeconds(2);
                while (bar().ToArgb() != lamp.LampColor.ToArgb() && DateTime.Now < end) Ui.Pump(1);
                Assert.Equal(lamp.LampColor.ToArgb(), bar().ToArgb());
                // With FlashTimes at 0, Action must still show ActionColor straight away.
                lamp.FlashTimes = 0;
                lamp.ActionColor = Color.Red;
                lamp.Action();
                Assert.Equal(Color.Red.ToArgb(), bar().ToArgb());
                // Pumping lets any timer started by this last Action run while the lamp's form
                // still exists.
                Ui.Pump(40);
            }
        }

        /// <summary>
        /// Copies one screen pixel into a 1×1 bitmap, so the caller sees what is actually on
        /// screen, whichever window drew it.
        /// </summary>
        private static Color ScreenAt(Point p)
        {
            using (var px = new Bitmap(1, 1))
            {
                using (var g = Graphics.FromImage(px)) g.CopyFromScreen(p, Point.Empty, new Size(1, 1));
                return px.GetPixel(0, 0);
            }
        }

        /// <summary>
        /// Pumps for up to three seconds until whether any TransparentForm is visible equals shown;
        /// on timeout it returns quietly and leaves the caller's assertions to fail.
        /// </summary>
        private static void WaitGlow(bool shown)
        {
            var end = DateTime.Now.AddSeconds(3);
            while (Application.OpenForms.OfType<TransparentForm>().Any(f => f.Visible) != shown && DateTime.Now < end) Ui.Pump(1);
        }

        [Fact]
        public void GlowWindowShowsItsPictureOnScreen()
        {
            var red = new Bitmap(40, 40);
            using (var g = Graphics.FromImage(red)) g.Clear(Color.Red);
            var lamp = new FlashLamp { Location = new Point(50, 50), FlashTimes = 1, Interval = 600, CustomFlashImage = red };
            using (Ui.Show(lamp))
            {
                lamp.Action();
                WaitGlow(true);
                Ui.Pump(10);
                // The glow is expected centred on the lamp and shifted by CustomOffset; that
                // screen point must show the custom red picture.
                var centre = lamp.PointToScreen(new Point(lamp.Width / 2 + lamp.CustomOffset.X, lamp.Height / 2 + lamp.CustomOffset.Y));
                Assert.Equal(Color.Red.ToArgb(), ScreenAt(centre).ToArgb());
                // Waiting for the glow to hide again keeps a visible window from outliving the
                // test.
                WaitGlow(false);
            }
        }

        [Fact]
        public void SecondActionWhileGlowingRaisesNothing()
        {
            var lamp = new FlashLamp { Location = new Point(50, 50), FlashTimes = 3, Interval = 400 };
            Exception seen = null;
            // Exceptions thrown while messages are pumped are reported through
            // Application.ThreadException, so the handler records the last one for the assertion
            // at the end.
            ThreadExceptionEventHandler h = (s, e) => seen = e.Exception;
            // The handler is removed in finally, so it cannot linger into other tests even when
            // one fails.
            Application.ThreadException += h;
            try
            {
                using (Ui.Show(lamp))
                {
                    lamp.Action();
                    Ui.Pump(70);
                    // The second Action arrives while the first glow, three flashes 400 apart, is
                    // still under way.
                    lamp.Action();
                    Ui.Pump(500);
                }
            }
            finally { Application.ThreadException -= h; }
            Assert.Null(seen);
        }

        [Fact]
        public void FlashLightLeavesTheCallersImage()
        {
            var red = new Bitmap(40, 40);
            var button = new JalbetorButton();
            using (Ui.Show(button))
            {
                button.FlashLight(Color.Lime, 1, 50, customImg: red);
                WaitGlow(true);
                WaitGlow(false);
                Ui.Pump(10);
                // Reading Width of a disposed Bitmap throws, so this checks the control did not
                // dispose the image it was given.
                Assert.Equal(40, red.Width);
            }
        }

        [Fact]
        public void PaintedControlsDrawTheirFaces()
        {
            var shadow = new JalbetorShadowButton { Size = new Size(80, 42), FillColor = Color.FromArgb(0, 120, 215), UseGradient = false };
            var panel = new ShadowPanel();
            var others = new Control[] { new JalbetorButton(), new JalbetorLabel(), panel, new JalbetorGroupPanel(), new JalbetorControlButton() };
            for (int i = 0; i < others.Length; i++) others[i].Location = new Point(0, 60 + 70 * i);
            using (Ui.Show(new Control[] { shadow }.Concat(others).ToArray()))
            {
                // Gradient is off, so the centre of the 80×42 face must be exactly FillColor.
                using (var face = Ui.Shot(shadow))
                    Assert.Equal(shadow.FillColor.ToArgb(), face.GetPixel(40, 21).ToArgb());
                // The other controls only have to draw without an exception.
                foreach (var c in others)
                    using (Ui.Shot(c)) { }
                panel.ShadowWidth = 12;
                // ShadowWidth 12 must give 12 on the left, right and bottom and 37 on top.
                Assert.Equal(new Padding(12, 37, 12, 12), panel.Padding);
                shadow.Enabled = false;
                // Disabling must switch the background to the bitmap held in the private field
                // BK4, compared by reference.
                Assert.Same(NativeFormsTests.Field<Bitmap>(shadow, "BK4"), shadow.BackgroundImage);
            }
        }

        [Fact]
        public void ShadowSwitchKeepsItsToggledStateThroughARedraw()
        {
            // The type is looked up by name in the controls' assembly and driven wholly through
            // reflection.
            var type = typeof(JalbetorButton).Assembly.GetType("PrineLin.GeneralControls.JalbetorShadowSwitch");
            var toggle = (Control)Activator.CreateInstance(type);
            toggle.Size = new Size(80, 36);
            using (Ui.Show(toggle))
            {
                Ui.Click(toggle, 40, 18);
                object open = type.GetProperty("CurrentState").GetValue(toggle);
                Assert.Equal("Open", open.ToString());
                // Resizing makes the switch redraw; its state afterwards must be the same value,
                // not reset.
                toggle.Size = new Size(100, 40);
                Assert.Equal(open, type.GetProperty("CurrentState").GetValue(toggle));
            }
        }

        [Fact]
        public void ImageFiltersReachEveryPixelOfPaddedAndTallBitmaps()
        {
            // 5 pixels of 3 bytes pad each 24-bit row to 16 bytes.
            var grey = new Bitmap(5, 3, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            for (int x = 0; x < 5; x++) for (int y = 0; y < 3; y++) grey.SetPixel(x, y, Color.FromArgb(90, 60, 30));
            // An equal-weight average of 90, 60 and 30 is 60, and every pixel, including those
            // next to the padded row ends, must come out as 60, 60, 60.
            grey.Bgr2Grey();
            for (int x = 0; x < 5; x++) for (int y = 0; y < 3; y++) Assert.Equal(Color.FromArgb(60, 60, 60).ToArgb(), grey.GetPixel(x, y).ToArgb());
            // Tinting the grey with red must keep 60 in red alone, checked on the last pixel of
            // the last row.
            var tint = grey.SetColor_p(Color.Red);
            Assert.Equal(Color.FromArgb(60, 0, 0).ToArgb(), tint.GetPixel(4, 2).ToArgb());

            var light = new Bitmap(4, 4);
            // Stored as R 200, G 40, B 120, the pixel is lightened as the swapped colour 120, 40,
            // 200 and swapped back before comparing.
            light.SetPixel(1, 1, Color.FromArgb(200, 40, 120));
            light.SetColor_p(false, 0.5f);
            var c = ControlPaint.Light(Color.FromArgb(120, 40, 200), 0.5f);     // bytes are B, G, R
            Assert.Equal(Color.FromArgb(c.B, c.G, c.R).ToArgb(), light.GetPixel(1, 1).ToArgb());

            // White above row 10 and black from it: a blur mixes the two across the edge, and
            // reaches the bottom rows of a wide bitmap.
            var blur = new Bitmap(30, 20);
            using (var g = Graphics.FromImage(blur)) { g.Clear(Color.Black); g.FillRectangle(Brushes.White, 0, 0, 30, 10); }
            blur.Blur();
            // Row 10 is the first black row; after blurring it must be neither black nor white.
            Assert.InRange(blur.GetPixel(15, 10).R, 20, 235);
            // Row 3 lies inside the white band and only has to stay above black.
            Assert.InRange(blur.GetPixel(15, 3).R, 1, 255);
            // A uniform grey image must come through the blur unchanged, down to row 18 near the
            // bottom.
            using (var g = Graphics.FromImage(blur)) g.Clear(Color.Gray);
            blur.Blur();
            Assert.Equal(Color.Gray.R, blur.GetPixel(15, 18).R);
        }

        [Fact]
        public void SuspendedBallSitsByItsFormAndReportsClicks()
        {
            using (var main = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(200, 200), Size = new Size(300, 200) })
            {
                main.Show();
                // The ball is built for main and placed against it by OffsetXY.
                var ball = new PrineLin.ToolForm.SuspendedBallForm(main);
                ball.Show();
                Ui.Pump();
                Assert.Equal(main.Location.X + ball.OffsetXY.X, ball.Location.X);
                int clicks = 0;
                ball.eventBtnClicked += () => clicks++;
                Ui.Click(ball, 15, 15);
                Assert.Equal(1, clicks);
                // Moving main must move the ball at once, with no pumping in between.
                main.Location = new Point(260, 220);
                Assert.Equal(main.Location.X + ball.OffsetXY.X, ball.Location.X);
                ball.Close();
            }
        }

        [Fact]
        public void MiracleListRaisesItsEvents()
        {
            var list = new MiracleList<string>();
            var seen = new List<string>();
            list.eventItemAdd += s => seen.Add("add " + s);
            list.eventItemRemove += () => seen.Add("remove");
            list.eventItemsClear += () => seen.Add("clear");
            list.Add("a");
            list.Add("b");
            list.RemoveAt(0);
            // Remove returns true for a present item and false for an absent one; the expected
            // events hold exactly two remove entries, so the failed remove must raise nothing.
            Assert.True(list.Remove("b"));
            Assert.False(list.Remove("none"));
            list.Clear();
            // Clear on the now empty list still raises its own event.
            Assert.Equal(new[] { "add a", "add b", "remove", "remove", "clear" }, seen);
        }
    }
}
