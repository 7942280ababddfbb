/*
 * Exercises three window types on the UI thread. A skinned form has its caption buttons checked
 * for visibility, placement and close behaviour. A wait window is driven through static manager
 * calls and observed through a private property. A VSTO form must simply open. Helpers poll the
 * message loop until a condition holds, because the wait window updates after the manager calls
 * return. The tests share the manager's static binding and console redirection, so each test
 * resets them when done.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PrineLin.SingleSkinForm;
using PrineLin.VSTO;
using PrineLin.WaitWindow;
using Xunit;

namespace PrineLin.Tests
{
    public class SkinFormTests
    {
        /// <summary>
        /// Caption buttons are found as direct children of the form with the shared button base
        /// type, not inside ChildPanel.
        /// </summary>
        private static Control[] Buttons(Form f) => f.Controls.OfType<SingleSkinFormBtnBase>().Cast<Control>().ToArray();

        [Fact]
        public void SingleSkinFormButtonsCloseAndChildPanel()
        {
            var form = new SingleSkinFormBase { Text = "Skin", Size = new Size(400, 300) };
            var child = new Button();
            form.ChildPanel.Controls.Add(child);
            form.Show();
            Ui.Pump();
            Assert.Equal("Skin", form.Text);
            Assert.Same(form.ChildPanel, child.Parent);
            var buttons = Buttons(form);
            Assert.Equal(3, buttons.Count(b => b.Visible));
            // Each button must sit in the right half and within the top 20 pixels; at 400 pixels
            // wide that means Left above 200.
            Assert.All(buttons, b => Assert.True(b.Left > form.Width / 2 && b.Top < 20));
            var close = buttons.OfType<SingleFormCloseBtn>().Single();
            int raised = 0;
            SingleSkinFormBase.CloseBtnClickedEventHandler h = () => raised++;
            form.eventCloseBtnClicked += h;
            // With a handler attached, the click only raises the event, so the form is still
            // visible afterwards; after the handler is detached, the same click must close or hide
            // the form.
            Ui.Click(close, 10, 10);
            Assert.Equal(1, raised);
            Assert.True(form.Visible);
            form.eventCloseBtnClicked -= h;
            Ui.Click(close, 10, 10);
            Assert.True(form.IsDisposed || !form.Visible);

            var plain = new SingleSkinFormBase { MaximizeBox = false, MinimizeBox = false };
            plain.Show();
            Ui.Pump();
            // Turning off MaximizeBox and MinimizeBox leaves only the close button visible,
            // checked in close, max, min order.
            Assert.Equal(new[] { true, false, false }, new[] { typeof(SingleFormCloseBtn), typeof(SingleFormMaxBtn), typeof(SingleFormMinBtn) }
                .Select(t => Buttons(plain).Single(b => b.GetType() == t).Visible));
            plain.Close();
        }

        /// <summary>
        /// Reads the manager's non-public static WaitForm property by reflection, since no public
        /// member exposes the window.
        /// </summary>
        private static WaitForm Current() =>
            (WaitForm)typeof(WaitWindowManager).GetProperty("WaitForm", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

        /// <summary>
        /// Label texts are joined with "|", so "Working|step 1" means the major message followed by
        /// the minor one.
        /// </summary>
        private static string Texts(WaitForm f) => string.Join("|", f.Controls.OfType<Label>().Select(l => l.Text));

        /// <summary>
        /// Polls for up to ten seconds, pumping one round per check, then asserts once more so that
        /// a timeout fails the test.
        /// </summary>
        private static void Until(Func<bool> done)
        {
            var end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end) Ui.Pump(1);
            Assert.True(done());
        }

        [Fact]
        public void WaitWindowShowsMessagesConsoleAndCoversBoundControl()
        {
            // The test expects Console.WriteLine text to appear as the minor message, so the
            // original writer is put back in finally.
            var stdout = Console.Out;
            try
            {
                WaitWindowManager.ShowWaitWindow("Working", "step 1");
                var wait = Current();
                Until(() => wait.Visible && wait.IsHandleCreated);
                Until(() => Texts(wait) == "Working|step 1");
                WaitWindowManager.SetMinorMsg("step 2");
                Until(() => Texts(wait) == "Working|step 2");
                Console.WriteLine("from console");
                Until(() => Texts(wait) == "Working|from console");
                WaitWindowManager.CloseWaitWindow();
                Until(() => !wait.Visible);

                var outer = new Panel { Location = new Point(30, 40), Size = new Size(300, 200) };
                var panel = new Panel { Location = new Point(10, 20), Size = new Size(200, 120) };
                outer.Controls.Add(panel);
                using (var form = Ui.Show(outer))
                {
                    WaitWindowManager.BindControl = panel;
                    WaitWindowManager.ShowWaitWindow("Bound");
                    var bound = Current();
                    // A bound window takes the panel's size, 200 by 120, and puts its top-left at
                    // the panel's screen origin, which includes the outer panel's offset of 30, 40
                    // plus the form's frame.
                    Until(() => bound.Visible && bound.IsHandleCreated && bound.Size == panel.Size);
                    Assert.Equal(panel.PointToScreen(Point.Empty), bound.Location);
                    WaitWindowManager.CloseWaitWindow();
                    Until(() => !bound.Visible);
                    WaitWindowManager.BindControl = null;
                }
            }
            finally
            {
                Console.SetOut(stdout);
            }
        }

        [Fact]
        public void WaitWindowFollowsOnlyItsLastBinding()
        {
            var stdout = Console.Out;
            // With SetOut false the console is left alone; it is set back to true in finally for
            // later tests.
            WaitWindowManager.SetOut = false;
            try
            {
                var first = new Panel { Location = new Point(20, 20), Size = new Size(100, 80) };
                var last = new Panel { Location = new Point(40, 30), Size = new Size(120, 90) };
                using (var one = Ui.Show(first))
                using (var two = Ui.Show(last))
                {
                    two.Location = new Point(400, 300);
                    WaitWindowManager.BindControl = first;
                    // The second assignment replaces the first binding, so only the second panel
                    // should be followed.
                    WaitWindowManager.BindControl = last;
                    WaitWindowManager.ShowWaitWindow("Bound");
                    var bound = Current();
                    Until(() => bound.Visible && bound.IsHandleCreated && bound.Location == last.PointToScreen(Point.Empty));
                    // Moving the first form must not shift the window; 30 pump rounds give any
                    // move handling time to run before the position is checked.
                    one.Location = new Point(50, 60);
                    for (int i = 0; i < 30; i++) Ui.Pump(1);
                    Assert.Equal(last.PointToScreen(Point.Empty), bound.Location);
                    WaitWindowManager.CloseWaitWindow();
                    Until(() => !bound.Visible);
                    WaitWindowManager.BindControl = null;
                }
            }
            finally
            {
                WaitWindowManager.SetOut = true;
                Console.SetOut(stdout);
            }
        }

        [Fact]
        public void VSTOFormOpens()
        {
            using (var form = new VSTOForm())
            {
                form.Show();
                Ui.Pump();
                Assert.True(form.Visible);
            }
        }
    }
}
