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
            var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), Size = new Size(600, 450) };
            form.Controls.AddRange(controls);
            form.Show();
            Pump();
            return form;
        }

        public static void Pump(int times = 3)
        {
            for (int i = 0; i < times; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(5); }
        }

        public static void Call(object target, string method, params object[] args)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
                Array.ConvertAll(args, a => a.GetType()), null);
            m.Invoke(target, args);
        }

        public static MouseEventArgs At(int x, int y, MouseButtons b = MouseButtons.Left) => new MouseEventArgs(b, 1, x, y, 0);

        public static void Move(Control c, int x, int y) => Call(c, "OnMouseMove", At(x, y, MouseButtons.None));

        public static void Down(Control c, int x, int y) => Call(c, "OnMouseDown", At(x, y));

        public static void Up(Control c, int x, int y) => Call(c, "OnMouseUp", At(x, y));

        /// <summary>Enter, move, press, release and click at one point.</summary>
        public static void Click(Control c, int x, int y)
        {
            Call(c, "OnMouseEnter", EventArgs.Empty);
            Move(c, x, y);
            Down(c, x, y);
            Up(c, x, y);
            Call(c, "OnClick", EventArgs.Empty);
            Call(c, "OnMouseClick", At(x, y));
            Pump();
        }

        public static Bitmap Shot(Control c)
        {
            var bmp = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
            return bmp;
        }
    }
}
