/*
 * Nested panel hosted inside ButtonFoldPanel, hidden from the designer's component list.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace PrineLin.ContainerControls
{
    using PrineLin.ControlDesigner;

    [System.ComponentModel.DesignTimeVisible(false)]
    [Designer(typeof(InnerPanelDesigner))]
    public class InnerPanel : Panel { }
}
