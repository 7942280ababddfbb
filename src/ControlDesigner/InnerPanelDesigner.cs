/*
 * Gives a designer-hosted container panel selection rules that allow moving and a visible
 * selection frame, but no resize handles.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace PrineLin.ControlDesigner
{
    public class InnerPanelDesigner : ParentControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get
            {
                return SelectionRules.Moveable | SelectionRules.Visible;//！！！两个都有，不能移动，不然添加控件会偏移
            }
        }
    }
}
