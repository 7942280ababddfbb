/*
 * Lets a designer-hosted text box container be resized from every edge and corner.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace PrineLin.ControlDesigner
{
    public class SimpleTextBoxDesigner : ParentControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get
            {
                return SelectionRules.AllSizeable;//可以改变大小
            }
        }
    }
}
