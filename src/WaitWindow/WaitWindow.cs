using System;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PrineLin.WaitWindow
{
    /// <summary>
    /// Console writer that forwards every string to the waiting window's secondary message,
    /// replacing it rather than appending.
    /// </summary>
    public class WaitFormWriter : TextWriter
    {
        private WaitForm _waitForm;
        private WriteFunc write;
        private WriteFunc writeLine;
        delegate void WriteFunc(string value);
        public WaitFormWriter(WaitForm waitform)
        {
            _waitForm = waitform;
              // Delegates are built once so calls from other threads can be marshalled back to
              // Write through BeginInvoke.
              write = new WriteFunc(Write);
              writeLine= new WriteFunc(WriteLine);
        }

        public override Encoding Encoding => Encoding.Unicode;

        public override void Write(string value)
        {
            try
            {
                // Console output may come from any thread; the message is set directly only on the
                // window's own UI thread.
                if (_waitForm.InvokeRequired)
                {
                    // BeginInvoke does not wait, so the writing thread never blocks on the UI
                    // thread.
                    _waitForm.BeginInvoke(write, value);
                }
                else
                {
                    _waitForm.MinorMsg = value;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handled the same way as Write: it posts through the Write delegate, so no line break is
        /// ever added.
        /// </summary>
        public override void WriteLine(string value)
        {
            // Errors are swallowed so that console output never throws once the window is closed
            // or has no handle.
            try
            {
                if (_waitForm.InvokeRequired)
                {
                    _waitForm.BeginInvoke(write, value);
                }
                else
                {
                    _waitForm.MinorMsg = value;
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Holds a single shared waiting window for the whole process and keeps it placed over the
    /// bound control.
    /// </summary>
    public static class WaitWindowManager
    {
        private static Control _bindControl = null;
        /// <summary>
        /// The form of the bound control and the handler it carries for its Move and SizeChanged,
        /// let go at the next binding.
        /// </summary>
        private static Form _bindForm = null;
        private static EventHandler _bindFormSync;
        public static Control BindControl
        {
            set
            {
                if (_bindForm != null)
                {
                    _bindForm.Move -= _bindFormSync;
                    _bindForm.SizeChanged -= _bindFormSync;
                    _bindForm = null;
                }
                if(value != null)
                {
                    // Assumes the control is already placed on a form; a control with no form
                    // would fail when the handlers are attached.
                    Form form = value.FindForm();
                    _bindForm = form;

                    //Location or size of the parent form changes, synchronize the subwindow
                    _bindFormSync = (s, e) =>
                    {
                        if (WaitForm != null && !WaitForm.IsDisposed && WaitForm.IsHandleCreated)
                        {
                            WaitForm.BeginInvoke(
                                new Action(
                                    () =>
                                    {
                                        // A bound form is covered from its own corner; a child
                                        // control from its own client corner on the screen.
                                        if (value is Form)
                                        {
                                            WaitForm.Location = new Point(form.Location.X, form.Location.Y);
                                        }
                                        else
                                        {
                                            WaitForm.Location = value.PointToScreen(Point.Empty);
                                        }
                                        WaitForm.Size = value.Size;
                                    }));
                        }
                    };
                    form.Move += _bindFormSync;
                    form.SizeChanged += _bindFormSync;
                }
                else
                {
                    // Clearing the binding returns the window to its standalone size of 450 by
                    // 300.
                    if (WaitForm != null && !WaitForm.IsDisposed && WaitForm.IsHandleCreated)
                    {
                        WaitForm.Size = new Size(450, 300);
                    }
                }
                _bindControl = value;
            }
            get { return _bindControl; }
        }
        /// <summary>
        /// Cache waiting subwindow asynchronously
        /// </summary>
        private static WaitForm WaitForm { set; get; } = new WaitForm();
        /// <summary>
        /// Positions and shows the waiting subwindow
        /// </summary>
        private static void ShowWaitForm()
        {
            // Only one waiting window may be shown; if it is already open it is only repositioned
            // on its own thread.
            bool ShowForm = false;
            //@@ Determine whether the subwindow is already open
            foreach (Form f in Application.OpenForms)
            {
                if (f is WaitForm)
                {
                    ShowForm = true;//@@ Note that it is already open
                    WaitForm.BeginInvoke(
                        new Action(
                           () =>
                           {
                               if (BindControl != null)
                               {
                                   if (BindControl is Form)
                                   {
                                       WaitForm.Location = new Point(BindControl.Location.X, BindControl.Location.Y);
                                   }
                                   else
                                   {
                                       WaitForm.Location = BindControl.PointToScreen(Point.Empty);
                                   }
                                   WaitForm.Size = BindControl.Size;
                                   WaitForm.ShowBorder = false;
                               }
                               else
                               {
                                   WaitForm.Size = new Size(450, 300);
                                   // Unbound, the window floats centred on the screen with a
                                   // border instead of covering a control.
                                   WaitForm.StartPosition = FormStartPosition.CenterScreen;
                                   WaitForm.ShowBorder = true;
                               }
                           }));
                }
            }

            //If it is not open yet, position it and show it modally
            if (!ShowForm)
            {
                if (BindControl != null)
                {
                    if (BindControl is Form)
                    {
                        WaitForm.Location = new Point(BindControl.Location.X, BindControl.Location.Y);
                    }
                    else
                    {
                        WaitForm.Location = BindControl.PointToScreen(Point.Empty);
                    }
                    WaitForm.Size = BindControl.Size;
                    WaitForm.ShowBorder = false;
                }
                else
                {
                    WaitForm.Size = new Size(450, 300);
                    WaitForm.StartPosition = FormStartPosition.CenterScreen;
                    WaitForm.ShowBorder = true;
                }

                if (WaitForm != null && !WaitForm.IsDisposed)
                {
                    try
                    {
                        // ShowDialog blocks until the window closes, which is why ShowWaitForm
                        // runs on a pool thread, giving the window its own message loop.
                        WaitForm.ShowDialog();
                    }
                    catch
                    {
                    }
                }
            }

            if (WaitForm != null && !WaitForm.IsDisposed)
            {
                try
                {
                    // Runs only after the modal loop has ended or when the window was already
                    // open.
                    WaitForm?.BringToFront();
                    WaitForm?.Activate();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Whether console output is redirected to the subtitle of the waiting subwindow
        /// </summary>
        public static bool SetOut { get; set; } = true;
        /// <summary>
        /// Shows the waiting subwindow and brings it to the fore
        /// </summary>
        public static void ShowWaitWindow()
        {
            // A closed window cannot be reopened, so a fresh one is created for each new showing.
            if (WaitForm == null || WaitForm.IsDisposed)
            {
                WaitForm = new WaitForm();
            }
            // Every showing installs a new writer, and console output is never restored after
            // closing.
            if (SetOut)
            {
                if (WaitForm.InvokeRequired)
                {
                    WaitForm.BeginInvoke(new Action(() => {  Console.SetOut(new WaitFormWriter(WaitForm)); }));
                }
                else
                {
                    Console.SetOut(new WaitFormWriter(WaitForm));
                }
            }
            // Before the first showing the handle does not exist yet; the calls below then run on
            // the caller's thread, before the pool thread starts creating the window.
            if (WaitForm.InvokeRequired)
            {
                WaitForm.BeginInvoke(new Action(() =>
                {
                    WaitForm.BringToFront();
                    WaitForm.Activate();
                }));
            }
            else
            {
                WaitForm.BringToFront();
                WaitForm.Activate();
            }
            // Runs asynchronously so the caller is not blocked by the modal loop.
            new MethodInvoker(ShowWaitForm).BeginInvoke(null, null);
        }
        /// <summary>
        /// Shows the waiting subwindow with messages and brings it to the fore
        /// </summary>
        public static void ShowWaitWindow(string majorMsg, string minorMsg = "")
        {
            if (WaitForm == null || WaitForm.IsDisposed)
            {
                WaitForm = new WaitForm();
            }
            if (SetOut)
            {
                if (WaitForm.InvokeRequired)
                {
                    WaitForm.BeginInvoke(new Action(() => { Console.SetOut(new WaitFormWriter(WaitForm)); }));
                }
                else
                {
                    Console.SetOut(new WaitFormWriter(WaitForm));
                }
            }
            // The messages are set before the pool thread starts creating the window, so the two
            // threads never work on the form at once.
            if (WaitForm.InvokeRequired)
            {
                WaitForm.BeginInvoke(new Action(() =>
                {
                    WaitForm.MajorMsg = majorMsg;
                    WaitForm.MinorMsg = minorMsg;
                    WaitForm.BringToFront();
                    WaitForm.Activate();
                }));
            }
            else
            {
                WaitForm.MajorMsg = majorMsg;
                WaitForm.MinorMsg = minorMsg;
                WaitForm.BringToFront();
                WaitForm.Activate();
            }
            new MethodInvoker(ShowWaitForm).BeginInvoke(null, null);
        }
        /// <summary>
        /// Marshals Close onto the window's thread; Invoke fails while the handle is still being
        /// created.
        /// </summary>
        public static void CloseWaitWindow()
        {
            int err_count = 0;
            try
            {
                WaitForm.Invoke(new MethodInvoker(() => { WaitForm?.Close(); }));
            }
            catch
            {
                //Exit waiting window due to thread issues
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    bool close = false;
                    // err_count is shared with the retry task and stops it after about 5000 failed
                    // attempts, some seconds, which leaves the pool thread time to create the handle.
                    err_count++;
                    while (!close && err_count < 5000)
                    {
                        System.Threading.Thread.Sleep(1);
                        try
                        {
                            // Set before the call so that only an exception keeps the loop going.
                            close = true;
                            WaitForm?.Invoke(new MethodInvoker(() => { WaitForm?.Close(); }));
                        }
                        catch (Exception)
                        {
                            close = false;
                            err_count++;
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Change title information
        /// </summary>
        /// <param name="majorMsg"></param>
        public static void SetMajorMsg(string majorMsg)
        {
            // Updates are dropped silently until the window has a handle, so a message sent right
            // after showing may be lost.
            if (WaitForm != null && !WaitForm.IsDisposed && WaitForm.IsHandleCreated)
            {
                WaitForm?.BeginInvoke(new MethodInvoker(() =>
                {
                    WaitForm.MajorMsg = majorMsg;
                    WaitForm.BringToFront();
                    WaitForm.Activate();
                }));
            }
        }
        /// <summary>
        /// Change subtitle information
        /// </summary>
        /// <param name="minorMsg"></param>
        public static void SetMinorMsg(string minorMsg)
        {
            if (WaitForm != null && !WaitForm.IsDisposed && WaitForm.IsHandleCreated)
            {
                WaitForm?.BeginInvoke(new MethodInvoker(() =>
                {
                    WaitForm.MinorMsg = minorMsg;
                    WaitForm.BringToFront();
                    WaitForm.Activate();
                }));
            }
        }
    }
}
