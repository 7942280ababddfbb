/*
 * Drives WinForms controls for tests by building a host form at the screen origin, pumping the
 * message loop, and feeding mouse messages straight into a control's WndProc so handlers run as
 * they would for real input. Test parallelization is turned off because tests share static window
 * state and the UI thread.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrineLin.Tests
{
    /// <summary>Shows forms and plays the mouse on controls as a user would.</summary>
    internal static class Ui
    {
        public static Form Show(params Control[] controls)
        {
            // A manual start position at 0,0 keeps screen coordinates predictable.
            var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), Size = new Size(600, 450) };
            form.Controls.AddRange(controls);
            form.Show();
            Pump();
            return form;
        }

        public static void Pump(int times = 3)
        {
            // Each round handles pending messages and then sleeps 5 ms, so the default takes about
            // 15 ms.
            for (int i = 0; i < times; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(5); }
        }

        public static void Call(object target, string method, params object[] args)
        {
            // The method is matched by the runtime types of the arguments, so every argument must
            // be non-null and exactly typed.
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
                Array.ConvertAll(args, a => a.GetType()), null);
            m.Invoke(target, args);
        }

        public static MouseEventArgs At(int x, int y, MouseButtons b = MouseButtons.Left) => new MouseEventArgs(b, 1, x, y, 0);

        /// <summary>Hands the control a window message, as the system does for real input.</summary>
        public static void Send(Control c, int msg, int wParam, int x, int y)
        {
            // lParam packs y in the high word and x in the low word; x=10, y=10 gives 0x000A000A.
            var m = Message.Create(c.Handle, msg, (IntPtr)wParam, (IntPtr)((y << 16) | (x & 0xFFFF)));
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { m });
        }

        /// <summary>
        /// 0x200, 0x201 and 0x202 are WM_MOUSEMOVE, WM_LBUTTONDOWN and WM_LBUTTONUP; wParam 1 marks
        /// the left button as held.
        /// </summary>
        public static void Move(Control c, int x, int y, bool held = false) => Send(c, 0x200, held ? 1 : 0, x, y);

        public static void Down(Control c, int x, int y) => Send(c, 0x201, 1, x, y);

        public static void Up(Control c, int x, int y) => Send(c, 0x202, 0, x, y);

        /// <summary>Move to a point, press and release there.</summary>
        public static void Click(Control c, int x, int y)
        {
            Move(c, x, y);
            Down(c, x, y);
            Up(c, x, y);
            Pump();
        }

        public static Bitmap Shot(Control c)
        {
            // The caller owns the returned bitmap and must dispose it.
            var bmp = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
            return bmp;
        }
    }
}
