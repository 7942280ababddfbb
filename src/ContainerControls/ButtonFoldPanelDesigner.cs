/*
 * Gives ButtonFoldPanel its form-designer support. The control designer exposes the inner panel as
 * a nested design surface so child controls can be dropped into it, and it offers a smart-tag
 * action list. The action list toggles Dock between None and Fill and State between Open and Close
 * through property descriptors, then refreshes the smart tag so the item captions follow the new
 * values.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace PrineLin.ContainerControls
{
    class ButtonFoldPanelDesigner : System.Windows.Forms.Design.ControlDesigner
    {
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            container = (ButtonFoldPanel)component;
            // Registering the inner panel under the name "panel" lets the designer treat it as an
            // editable child container instead of a fixed part of the control.
            EnableDesignMode(container.ChildPanel, "panel");
        }
        private DesignerActionListCollection lists = new DesignerActionListCollection();
        ButtonFoldPanel container;
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The collection is cleared and rebuilt on each read, so it holds one action list
                // bound to the current component.
                lists.Clear();
                lists.Add(new ButtonFoldContainerDesignerActionList(this.Component));
                return lists;
            }
        }
    }

    class ButtonFoldContainerDesignerActionList : DesignerActionList
    {
        ButtonFoldPanel _Container;
        private DesignerActionUIService designerActionUISvc;

        public ButtonFoldContainerDesignerActionList(IComponent Contrl) : base(Contrl)
        {
            _Container = Contrl as ButtonFoldPanel;
            designerActionUISvc =
                GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
        }
        public void ChangeDock()
        {
            if (_Container == null) return;
            // Only None and Fill are toggled; any other Dock value, such as Top or Left, is left
            // unchanged.
            if (_Container.Dock == DockStyle.Fill)
            {
                // Setting the value through the property descriptor, not the property itself,
                // notifies the designer host of the change.
                TypeDescriptor.GetProperties(_Container)["Dock"].SetValue(_Container, DockStyle.None);
            }
            else if (_Container.Dock == DockStyle.None)
            {
                TypeDescriptor.GetProperties(_Container)["Dock"].SetValue(_Container, DockStyle.Fill);
            }

            // Refreshing rebuilds the smart tag so the caption switches between docking and
            // undocking.
            designerActionUISvc.Refresh(this.Component);
        }
        public void ChangeState()
        {
            if (_Container == null) return;
            if (_Container.State == ButtonFoldPanel.States.Open)
            {
                // ButtonFoldPanel.State returns early when Dock is Fill, so this toggle has no
                // effect on a filled panel.
                TypeDescriptor.GetProperties(_Container)["State"].SetValue(_Container, ButtonFoldPanel.States.Close);
            }
            else
            {
                TypeDescriptor.GetProperties(_Container)["State"].SetValue(_Container, ButtonFoldPanel.States.Open);
            }

            designerActionUISvc.Refresh(this.Component);
        }
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection dacItems =
                new DesignerActionItemCollection();
            // With Dock set to any value other than None or Fill, no dock item is added.
            if (_Container.Dock == DockStyle.None)
                dacItems.Add(new DesignerActionMethodItem(this, "ChangeDock",
                    "在父容器中停靠"));
            if (_Container.Dock == DockStyle.Fill)
                dacItems.Add(new DesignerActionMethodItem(this, "ChangeDock", "取消在父容器中停靠"));

            if (_Container.State == ButtonFoldPanel.States.Close)
                dacItems.Add(new DesignerActionMethodItem(this, "ChangeState",
                    "展开容器"));
            if (_Container.State == ButtonFoldPanel.States.Open)
                dacItems.Add(new DesignerActionMethodItem(this, "ChangeState",
                    "折叠容器"));


            return dacItems;
        }
    }
}
