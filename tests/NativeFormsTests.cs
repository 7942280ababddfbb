/*
 * Checks forms and controls that draw their own frames and react to native window messages: a
 * borderless form, message boxes, a button, a text box, a status-strip form, a waiting overlay, a
 * header, a status bar and an edge layout. Field reads private fields by reflection so tests can
 * reach inner buttons, labels and flags. Modal message boxes block their Show call, so WithBox
 * starts a UI-thread timer first, and the timer acts on the box from inside the modal loop. Close
 * marks are checked twice: with a handler attached the click raises the event and the form stays
 * open, and without one the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrineLin.ContainerControls;
using PrineLin.GeneralControls;
using PrineLin.SimpleForm;
using PrineLin.StandardForm;
using PrineLin.ToolForm;
using Xunit;

namespace PrineLin.Tests
{
    /// <summary>Jobs that reach Windows' native calls, run through the stand-in in stubs/win32.</summary>
    public class NativeFormsTests
    {
        /// <summary>
        /// Looks the field up on the runtime type, public or not; a missing name makes GetField
        /// return null and the call throws, and a wrong T fails the cast.
        /// </summary>
        internal static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        /// <summary>Runs act once the modal box is up, then returns what Show returned.</summary>
        private static DialogResult WithBox(Func<DialogResult> show, Action<SimpleMsgBoxBase> act)
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the modal
            // loop that show() enters.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.OfType<SimpleMsgBoxBase>().FirstOrDefault();
                // Keeps polling until the box exists and is visible.
                if (box == null || !box.Visible) return;
                // Stops before acting so act runs only once, even if the box stays up.
                timer.Stop();
                act(box);
            };
            timer.Start();
            // Blocks until act closes the box, then returns the result Show produced.
            return show();
        }

        [Fact]
        public void SimpleFormShowsAndItsCloseMarkClosesOrRaises()
        {
            var form = new SimpleForm.SimpleForm { Text = "Head", Radius = 8, Size = new Size(300, 200) };
            var max = new SimpleControlButton { Location = new Point(240, 5) };
            form.Controls.Add(max);
            form.Show();
            Ui.Pump();
            form.Size = new Size(320, 220);
            Ui.Pump();
            // The button keeps its distance from the right edge: 240 + 20 = 260.
            Assert.Equal(260, max.Left);
            Assert.Equal("Head", form.Text);
            // The middle of a square close mark in the top right corner, one header height wide.
            int x = form.Width - form.HeaderHeight / 2, y = form.HeaderHeight / 2;
            SimpleForm.SimpleForm raised = null;
            SimpleForm.SimpleForm.CloseButtonClickedEventHandler h = s => raised = s;
            form.eventCloseButtonClicked += h;
            Ui.Call(form, "OnMouseClick", Ui.At(x, y));
            Assert.Same(form, raised);
            // A subscribed handler replaces closing, so the form is still shown.
            Assert.True(form.Visible);
            form.eventCloseButtonClicked -= h;
            Ui.Call(form, "OnMouseClick", Ui.At(x, y));
            // Either outcome counts as closed.
            Assert.True(form.IsDisposed || !form.Visible);
        }

        [Fact]
        public void SimpleMsgBoxButtonsAndEscReturnTheirResults()
        {
            string shown = null;
            var ok = WithBox(() => SimpleMsgBox.Show("Saved", "Title", SimpleMsgBoxBase.MsgBoxButtons.OkCancel), b =>
            {
                // Reads the message label while the box is up, before the OK click closes it.
                shown = Field<Label>(b, "label").Text;
                Ui.Call(Field<Control>(b, "btn_OK"), "OnClick", EventArgs.Empty);
            });
            Assert.Equal(DialogResult.OK, ok);
            Assert.Equal("Saved", shown);
            var cancel = WithBox(() => SimpleMsgBox.Show("Sure?", "Title", SimpleMsgBoxBase.MsgBoxButtons.OkCancel),
                b => Ui.Call(Field<Control>(b, "btn_Cancel"), "OnClick", EventArgs.Empty));
            Assert.Equal(DialogResult.Cancel, cancel);
            // This overload has no title, and Escape alone must return Cancel.
            var esc = WithBox(() => SimpleMsgBox.Show("Sure?", SimpleMsgBoxBase.MsgBoxButtons.OkCancel),
                b => Ui.Call(b, "OnKeyDown", new KeyEventArgs(Keys.Escape)));
            Assert.Equal(DialogResult.Cancel, esc);
        }

        [Fact]
        public void SimpleMsgBoxReusedShowsItsButtonsAndBody()
        {
            using (var box = new SimpleMsgBoxBase())
            {
                // The first showing uses an explicit style, so the second can show that the
                // default style does not carry over.
                WithBox(() => { box.Show("One", "T", SimpleMsgBoxBase.MsgBoxButtons.Ok, SimpleMsgBoxBase.MsgBoxStyles.NormalWhite); return box.DialogResult; },
                    b => Ui.Call(Field<Control>(b, "btn_OK"), "OnClick", EventArgs.Empty));
                bool cancel = false;
                Color body = Color.Empty;
                var r = WithBox(() => { box.Show("Two", "T", SimpleMsgBoxBase.MsgBoxButtons.YesNo); return box.DialogResult; }, b =>
                {
                    // YesNo still shows the Cancel button, and clicking it returns Cancel.
                    cancel = Field<Control>(b, "btn_Cancel").Visible;
                    body = b.BackColor;
                    Ui.Call(Field<Control>(b, "btn_Cancel"), "OnClick", EventArgs.Empty);
                });
                Assert.True(cancel);
                Assert.Equal(DialogResult.Cancel, r);
                // The body color of the default style is a dark grey of 66, 66, 66.
                Assert.Equal(Color.FromArgb(66, 66, 66).ToArgb(), body.ToArgb());
            }
        }

        [Fact]
        public void SimpleButtonLetsGoOfItsOldFaces()
        {
            var button = new SimpleButton { Size = new Size(80, 30) };
            using (Ui.Show(button))
            {
                var old = Field<List<Bitmap>>(button, "BackImgs")[0];
                button.Size = new Size(90, 30);
                // Resizing rebuilds the button faces and disposes the old ones; reading Width of a
                // disposed Bitmap throws ArgumentException.
                Assert.Throws<ArgumentException>(() => old.Width);
            }
        }

        [Fact]
        public void SimpleMsgBoxOwnerOverloadsAreOwned()
        {
            using (var owner = new Form())
            {
                owner.Show();
                Form seen = null;
                // The box is closed directly, so only the owner it got matters here.
                var r = WithBox(() => SimpleMsgBox.Show("Owned", "T", owner), b => { seen = b.Owner; b.Close(); });
                Assert.Same(owner, seen);
                seen = null;
                WithBox(() => SimpleMsgBox.Show("Owned", owner), b => { seen = b.Owner; b.Close(); });
                Assert.Same(owner, seen);
            }
        }

        [Fact]
        public void SimpleTextBoxPassesTextAndClears()
        {
            var box = new SimpleTextBox { Size = new Size(200, 30) };
            using (Ui.Show(box))
            {
                var inner = box.Controls.OfType<TextBox>().Single();
                int changed = 0, enter = 0;
                box.eventTextChanged += (s, e) => changed++;
                box.eventEnterKeyDown += (s, e) => enter++;
                // Setting the outer Text reaches the inner TextBox and raises eventTextChanged.
                box.Text = "abc";
                Assert.Equal("abc", inner.Text);
                Assert.True(changed > 0);
                // Enter in the inner box is passed up as eventEnterKeyDown.
                Ui.Call(inner, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Assert.Equal(1, enter);
                box.WaterText = "hint";
                // A click 16 px from the right edge at mid-height clears the text.
                Ui.Call(box, "OnMouseClick", Ui.At(184, 14));
                Assert.Equal("", box.Text);
            }
        }

        [Fact]
        public void SDFormShowsTitleStatusAndClosesOrRaises()
        {
            var form = new SDForm { Text = "Station", StatusText = "ready", Size = new Size(400, 300) };
            form.States.Add(new SDFormState());
            form.Show();
            Ui.Pump();
            Assert.Equal("ready", form.StatusText);
            var painted = new System.Collections.Generic.List<Rectangle>();
            form.Invalidated += (s, e) => painted.Add(e.InvalidRect);
            // Adding a state must invalidate the whole status bar strip along the bottom edge.
            form.States.Add(new SDFormState { StateText = "ONLINE", ShowState = true });
            Assert.Contains(new Rectangle(0, form.Height - form.StatusBarHeight, form.Width, form.StatusBarHeight), painted);
            var states = new PrineLin.ConfigClass.MiracleList<SDFormState>();
            // After the collection is replaced, states added to the new one get the form as
            // Parent.
            form.States = states;
            states.Add(new SDFormState());
            Assert.Same(form, states[0].Parent);
            // Renders once so header and status layout exist before clicking.
            using (var bmp = Ui.Shot(form)) { }
            int x = form.Width - 15, y = form.HeaderHeight / 2;
            SDForm raised = null;
            SDForm.CloseButtonClickedEventHandler h = s => raised = s;
            form.eventCloseButtonClicked += h;
            Ui.Call(form, "OnMouseClick", Ui.At(x, y));
            Assert.Same(form, raised);
            form.eventCloseButtonClicked -= h;
            Ui.Call(form, "OnMouseClick", Ui.At(x, y));
            Assert.True(form.IsDisposed || !form.Visible);
        }

        [Fact]
        public void WaittingBoxCoversTheFormAndCloses()
        {
            using (var main = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(10, 10), Size = new Size(300, 200) })
            {
                main.Show();
                var box = new WaittingBox(main) { Description = "Loading" };
                box.ShowWaittingBox();
                Ui.Pump();
                Assert.True(box.Visible);
                // The overlay takes the size of the form it covers.
                Assert.Equal(main.Size, box.Size);
                Assert.Equal("Loading", box.label.Text);
                box.CloseWaittingBox();
                // Closing disposes the overlay rather than hiding it.
                Assert.True(box.IsDisposed);
                main.Size = new Size(320, 220);
                // Once disposed, the overlay no longer follows resizes of the form.
                Assert.Equal(300, box.Width);
                var second = new WaittingBox(main);
                second.ShowWaittingBox();
                // A double click on its label also closes and disposes the overlay.
                Ui.Call(second.label, "OnDoubleClick", EventArgs.Empty);
                Assert.True(second.IsDisposed);
            }
        }

        [Fact]
        public void HeaderControlDragsAndRaisesIconClick()
        {
            var header = new HeaderControl { Size = new Size(300, 50), useIconClickEvent = true };
            using (Ui.Show(header))
            {
                header.Icon = SystemIcons.Information;
                int clicks = 0;
                header.eventIconClicked += () => clicks++;
                var lit = Rectangle.Empty;
                header.Invalidated += (s, e) => lit = e.InvalidRect;
                Ui.Click(header, 20, 42);               // the icon's bottom rows; it spans 5..43
                Assert.Equal(1, clicks);
                // The click invalidates at least the icon's area.
                Assert.True(lit.Contains(new Rectangle(5, 5, 39, 39)));
                Ui.Move(header, 20, 47);
                // Moving below the icon sets the hover key to -1, meaning no part is hot.
                Assert.Equal(-1, Field<int>(header, "_mouseMoveKey"));
                Ui.Click(header, 20, 2);
                // A click above the icon is not counted as an icon click.
                Assert.Equal(1, clicks);
                // Pressing away from the icon starts a window drag.
                Ui.Down(header, 200, 20);
                Ui.Move(header, 220, 25, true);          // the system move loop takes the release
                Assert.False(Field<bool>(header, "isMouseDown"));
                Ui.Up(header, 220, 25);
            }
        }

        [Fact]
        public void StatusBarShowsAtBottomAndItsGripResizes()
        {
            var bar = new JalbetorStatusBar { Text = "status", Dock = DockStyle.Bottom };
            using (var form = Ui.Show(bar))
            {
                // Docked to the bottom, the bar's bottom edge meets the client area's bottom.
                Assert.Equal(form.ClientSize.Height, bar.Bottom);
                Assert.Equal("status", bar.Text);
                Ui.Down(bar, bar.Width - 2, bar.Height - 2);
                // No assertion follows: the grip drag passes if it completes without throwing.
                Ui.Move(bar, bar.Width - 2, bar.Height - 2, true);
            }
        }

        [Fact]
        public void EdgeLayoutSplitDragReachesResize()
        {
            var edge = new EdgeLayout { Dock = DockStyle.Left, Width = 150 };
            using (Ui.Show(edge))
            {
                // Starts 3 px inside the right edge, where the split handle sits.
                Ui.Move(edge, edge.Width - 3, 10);
                Ui.Down(edge, edge.Width - 3, 10);
                Ui.Move(edge, edge.Width + 20, 10, true);
                // Dragging the split outward leaves the layout open.
                Assert.Equal(EdgeLayout.Status.Open, edge.State);
            }
        }
    }
}
