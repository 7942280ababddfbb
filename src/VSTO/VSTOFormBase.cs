/*
 * Declares a Form subclass whose constructor adds nothing to Form's.
 */
using System.Windows.Forms;

namespace PrineLin.VSTO
{
    /// <summary>
    /// 插件窗体基类
    /// </summary>
    public class VSTOFormBase : Form
    {
        public VSTOFormBase()
        {
        }
    }
}
