/*
 * Sets up a borderless, manually placed form whose write-only property turns a transparency
 * percentage into Opacity.
 */
using System.Windows.Forms;

namespace PrineLin.ToolForm
{
    /// <summary>
    /// 密码键盘窗体基类：无边框，手动定位
    /// </summary>
    public class PasswordFormBase : Form
    {
        public PasswordFormBase()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
        }

        /// <summary>
        /// 透明度百分比，0为不透明
        /// </summary>
        public int TransparencyValue
        {
            // Percent maps straight to opacity: 0 gives 1.0, 30 gives 0.7 and 100 gives 0.0.
            set { Opacity = (100 - value) / 100.0; }
        }
    }
}
