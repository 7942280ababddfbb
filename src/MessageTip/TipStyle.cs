/*
 * Colour pair for a message tip, by default dark grey with white text.
 */
using System.Drawing;

namespace PrineLin.MessageTip
{
    /// <summary>
    /// 提示的配色
    /// </summary>
    public class TipStyle
    {
        public Color BackColor { get; set; } = Color.FromArgb(64, 64, 64);

        public Color TextColor { get; set; } = Color.White;

        /// <summary>
        /// Builds a new instance on each access, so callers may change it freely.
        /// </summary>
        public static TipStyle Orange => new TipStyle { BackColor = Color.DarkOrange, TextColor = Color.White };
    }
}
