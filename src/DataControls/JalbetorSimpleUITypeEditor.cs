/*
 * Provides a drop-down property editor that opens a nested PropertyGrid on the edited object, so
 * its sub-properties can be changed in place. EditValue keeps the descriptor context in a field,
 * which lets the grid's change handler repaint the owning control after each edit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace PrineLin.DataControls
{
    #region UITypeEditor支持
    internal class JalbetorSimpleUITypeEditor : UITypeEditor
    {
        private ITypeDescriptorContext _context;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            this._context = context;
            IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (service != null)
            {
                PropertyGrid propertyGrid = new PropertyGrid();
                propertyGrid.PropertyValueChanged += this.PropertyGrid_PropertyValueChanged;
                propertyGrid.Font = new Font("宋体", 12);
                propertyGrid.SelectedObject = value;
                propertyGrid.Size = new Size(400, 500);
                propertyGrid.ToolbarVisible = false;
                // Blocks until the drop-down closes. Edits made in the grid alter the value object
                // directly.
                service.DropDownControl(propertyGrid);
                Font font = propertyGrid.Font;
                propertyGrid.Dispose();
                font.Dispose();
                // Writes the same object back through the property descriptor so the host records
                // the change, then repaints the control.
                context.PropertyDescriptor.SetValue(context.Instance, value);
                if (context.Instance is Control control)
                {
                    control.Invalidate();
                }
            }
            return value;
        }

        /// <summary>
        /// Relies on _context having been set by EditValue before the grid is shown.
        /// </summary>
        private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (_context.Instance is Control control)
            {
                control.Invalidate();
            }
        }
    }
    #endregion
}
