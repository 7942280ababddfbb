using System.Windows.Forms;

namespace PrineLin.SkinForm
{
    /// <summary>
    /// 不获取焦点的无边框弹出窗体，不显示在任务栏
    /// </summary>
    public class NoFocusForm : Form
    {
        /// <param name="topMost">是否置顶</param>
        public NoFocusForm(bool topMost)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = topMost;
        }

        /// <summary>
        /// Shown without taking the focus from its owner.
        /// </summary>
        protected override bool ShowWithoutActivation => true;
    }
}
