/*
 * Shows a small form beside the cursor holding the text in a label, sizes the form to the label,
 * and closes it with a timer. Only the latest tip is tracked, and showing a new one disposes the
 * previous tip first.
 */
using System.Drawing;
using System.Windows.Forms;
using PrineLin.SkinForm;

namespace PrineLin.MessageTip
{
    /// <summary>
    /// 光标旁的小提示：不获取焦点，到时自动隐藏
    /// </summary>
    public static class MsgTip
    {
        private const int DefaultTime = 1500;
        private static NoFocusForm _tip;

        /// <param name="text">提示文字</param>
        /// <param name="style">配色，null为默认</param>
        /// <param name="time">停留毫秒数，-1为默认</param>
        public static void Show(string text, TipStyle style, int time)
        {
            // A null style falls back to the default colours.
            style = style ?? new TipStyle();
            _tip?.Dispose();
            var tip = new NoFocusForm(true) { StartPosition = FormStartPosition.Manual, Text = text, BackColor = style.BackColor };
            var label = new Label { Text = text, AutoSize = true, ForeColor = style.TextColor, Padding = new Padding(4), Font = SystemFonts.MenuFont };
            tip.Controls.Add(label);
            tip.Size = label.PreferredSize;
            // Offsets the tip 12 px right and 16 px down, so it does not sit under the pointer.
            tip.Location = Cursor.Position + new Size(12, 16);
            var timer = new Timer { Interval = time < 0 ? DefaultTime : time };
            // The first tick disposes both the timer and the tip, so the timer fires once.
            timer.Tick += (s, e) => { timer.Dispose(); tip.Dispose(); };
            _tip = tip;
            tip.Show();
            timer.Start();
        }
    }
}
