/*
 * Checks a drop-down picker, a form with tips on its control buttons, horizontal and vertical
 * button groups, a rectangle list and a modal password pad. Field reuses the reflection helper
 * from NativeFormsTests, and Key reads ButtonGroupBase's non-public int properties, where -1 means
 * no button. Pad shows the password dialog, acts on it from a UI-thread timer while it blocks, and
 * checks that it opened at the mouse position.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PrineLin.DradeVio;
using PrineLin.GeneralControls;
using PrineLin.ListControls;
using PrineLin.RectListControl;
using PrineLin.SkinForm;
using PrineLin.ToolForm;
using Xunit;

namespace PrineLin.Tests
{
    public class PopupAndListTests
    {
        private static T Field<T>(object o, string name) => NativeFormsTests.Field<T>(o, name);

        /// <summary>
        /// The property is looked up on ButtonGroupBase itself, so it works for both group types.
        /// </summary>
        private static int Key(ButtonGroupBase g, string name) =>
            (int)typeof(ButtonGroupBase).GetProperty(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(g);

        [Fact]
        public void DownButtonPopupListsItemsAndSetsTextOnPick()
        {
            var button = new DownButton { Location = new Point(20, 20), Size = new Size(120, 30), ShowMaxItemCount = 3 };
            for (int i = 0; i < 5; i++) button.Add("item" + i);
            using (Ui.Show(button))
            {
                string changed = null;
                button.eventTextChanged += t => changed = t;
                // Clicking the button opens its popup, read back from private fields.
                Ui.Click(button, 30, 15);
                var popup = Field<NoFocusForm>(button, "dlg");
                var menu = Field<MenuList>(button, "menu");
                Assert.True(popup.Visible);
                // The popup sits just below the button, overlapping its last pixel row.
                Assert.Equal(button.PointToScreen(new Point(0, button.Height - 1)), popup.Location);
                Assert.Equal(2 * 27 + 25 + 3, popup.Height);
                // Five items with room for three rows make the list's bar show.
                Assert.True(menu._vBar.Visible);
                Ui.Call(menu, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, -120));
                // One notch scrolls by one 27 px row.
                Assert.Equal(27, menu._vBar.Value);
                // After one row of scroll the visible rows start at item1, so the second one is
                // item2.
                Ui.Click(menu, 10, 30);             // second visible row: item2
                Assert.Equal("item2", button.Text);
                Assert.Equal("item2", changed);
                // Picking an item sets Text, raises eventTextChanged and disposes the popup.
                Assert.True(popup.IsDisposed);
            }
        }

        [Fact]
        public void KMFormShowsClosesAndTipsItsButtons()
        {
            var form = new KMForm { Text = "Console", StatusText = "idle", ShowControlButtonTip = true, Size = new Size(500, 300) };
            form.States.Add(new KMFormState { ShowState = true, StateText = "on" });
            form.Show();
            Ui.Pump();
            Assert.Equal("idle", form.StatusText);
            Ui.Move(form, form.Width - 60, 15);      // over maximise
            Ui.Pump();
            // Hovering a control button opens a tip form with that button's caption.
            Assert.Contains(Application.OpenForms.OfType<NoFocusForm>(), f => f.Text == "最大化" && f.Visible);
            // Waits up to four seconds for the tip to close by itself.
            var until = DateTime.Now.AddSeconds(4);
            while (Application.OpenForms.OfType<NoFocusForm>().Any() && DateTime.Now < until) Ui.Pump();
            Assert.Empty(Application.OpenForms.OfType<NoFocusForm>());
            var painted = new System.Collections.Generic.List<Rectangle>();
            form.Invalidated += (s, e) => painted.Add(e.InvalidRect);
            form.MaximizeBox = false;
            // Hiding a box must repaint that button's 25 px slot, maximise at width - 60 and
            // minimise at width - 90.
            Assert.True(painted.Last().Contains(new Rectangle(form.Width - 60, 3, 25, 25)));
            form.MinimizeBox = false;
            Assert.True(painted.Last().Contains(new Rectangle(form.Width - 90, 3, 25, 25)));
            form.States.Add(new KMFormState { StateText = "ONLINE", ShowState = true });
            Assert.Contains(new Rectangle(0, form.Height - form.StatusBarHeight, form.Width, form.StatusBarHeight), painted);
            var states = new PrineLin.ConfigClass.MiracleList<KMFormState>();
            form.States = states;
            states.Add(new KMFormState { StateText = "NEW", ShowState = true });
            Assert.Same(form, states[0].Parent);
            int raised = 0;
            KMForm.CloseButtonClickedEventHandler h = s => raised++;
            form.eventCloseButtonClicked += h;
            Ui.Click(form, form.Width - 18, 15);
            Assert.Equal(1, raised);
            form.eventCloseButtonClicked -= h;
            Ui.Click(form, form.Width - 18, 15);
            Assert.True(form.IsDisposed || !form.Visible);
            // Lets messages queued by the close run before the test ends.
            Ui.Pump(20);
        }

        [Fact]
        public void ButtonGroupLaysOutTracksMouseAndPaintsEmpty()
        {
            var empty = new ButtonGroup();
            var group = new ButtonGroup { Location = new Point(0, 40), TextSpace = 15 };
            group.Add("one");
            group.Add("three");
            using (Ui.Show(empty, group))
            {
                using (Ui.Shot(empty)) { }
                // An item's width is its measured text width, truncated, plus 1 plus TextSpace.
                var w = (int)PrineLin.ConfigClass.GraphicsHelper.MeasureString("one", group[0].Font).Width + 1 + 15;
                Assert.Equal(new Rectangle(0, 0, w, group.Height - 1), group[0].Rect);
                // The next item starts one Space after the first.
                Assert.Equal(w + group.Space, group[1].Rect.X);
                Ui.Move(group, w + 5, 10);
                // A point 5 px past the first item lands on item 1, both for hover and for press.
                Assert.Equal(1, Key(group, "MouseMoveKey"));
                Ui.Down(group, w + 5, 10);
                Assert.Equal(1, Key(group, "MouseDownKey"));
                Ui.Up(group, w + 5, 10);
                // Release resets the pressed key to -1.
                Assert.Equal(-1, Key(group, "MouseDownKey"));
                group[0].Text += "*";
                // Changing a text lays the row out again, so item 1 follows the wider item 0.
                Assert.Equal(group[0].Rect.Right + group.Space, group[1].Rect.X);
            }
        }

        [Fact]
        public void VerticalButtonGroupStacksItems()
        {
            var group = new VerticalButtonGroup { Space = 5 };
            for (int i = 0; i < 3; i++) group.Add("b" + i);
            using (Ui.Show(group))
            {
                int h = group[0].Rect.Height;
                // Items stack with Space between them: item k starts at k × (h + 5).
                Assert.Equal(2 * (h + 5), group[2].Rect.Y);
                // 3 px inside item 1.
                Ui.Move(group, 10, h + 5 + 3);
                Assert.Equal(1, Key(group, "MouseMoveKey"));
                Ui.Call(group, "OnMouseLeave", EventArgs.Empty);
                Assert.Equal(-1, Key(group, "MouseMoveKey"));
                group.ButtonHeight = 40;
                // A new height relays out: item 1 starts at 40 + 5 = 45 and spans the width less
                // one pixel.
                Assert.Equal(new Rectangle(0, 45, group.Width - 1, 40), group[1].Rect);
            }
        }

        [Fact]
        public void LabelListFlipsStateAndReportsClick()
        {
            var list = new LabelList { Size = new Size(200, 40) };
            list.RectList.Add(new Rectangle(0, 0, 40, 40));
            list.RectList.Add(new Rectangle(50, 0, 40, 40));
            using (var form = Ui.Show(list))
            {
                Ui.Click(list, 60, 10);
                // A click inside the second rectangle turns on its state and leaves the first off.
                Assert.Equal(new[] { false, true }, list.ListState);
                // The host form's text ends up as the clicked rectangle's index.
                Assert.Equal("1", form.Text);
                Assert.Equal(1, list.MouseEnterKey);
            }
        }

        private static string Pad(Action<PasswordForm> act)
        {
            using (var pad = new PasswordForm())
            {
                var timer = new Timer { Interval = 50 };
                Point? at = null;
                // Records where the dialog opened, then acts once it is visible.
                timer.Tick += (s, e) => { if (!pad.Visible) return; timer.Stop(); at = pad.Location; act(pad); };
                timer.Start();
                var result = pad.GetPasswordShowDialog();
                // The pad opens at the mouse position.
                Assert.Equal(Control.MousePosition, at);
                return result;
            }
        }

        [Fact]
        public void PasswordFormTakesDigitsFromButtonsAndKeys()
        {
            string shown = null;
            var entered = Pad(p =>
            {
                Ui.Call(Field<Control>(p, "btn_4"), "OnClick", EventArgs.Empty);
                Ui.Call(p, "OnKeyDown", new KeyEventArgs(Keys.D2));
                Ui.Call(p, "OnKeyDown", new KeyEventArgs(Keys.NumPad7));
                // Backspace drops the 7, leaving 4 and 2.
                Ui.Call(p, "OnKeyDown", new KeyEventArgs(Keys.Back));
                shown = Field<VerticalButtonGroup>(p, "group")[0].Text;
                Ui.Call(Field<Control>(p, "btn_Enter"), "OnClick", EventArgs.Empty);
            });
            Assert.Equal("42", entered);
            // The display masks each entered digit with an asterisk.
            Assert.Equal("**", shown);
            // Escape or Cancel returns an empty string even after a digit was typed.
            Assert.Equal("", Pad(p => { Ui.Call(p, "OnKeyDown", new KeyEventArgs(Keys.D1)); Ui.Call(p, "OnKeyDown", new KeyEventArgs(Keys.Escape)); }));
            Assert.Equal("", Pad(p => { Ui.Call(p, "OnKeyDown", new KeyEventArgs(Keys.D1)); Ui.Call(Field<Control>(p, "btn_Cancel"), "OnClick", EventArgs.Empty); }));
        }
    }
}
