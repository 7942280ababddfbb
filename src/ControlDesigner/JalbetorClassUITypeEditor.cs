/*
 * Edits an object-valued property in a modal dialog: a SimpleForm holding a PropertyGrid bound
 * directly to the value, so edits change that same instance. While the dialog is open, each grid
 * change repaints the owning control through the context kept in _context. After the dialog
 * closes, the value is written back through the property descriptor and the control is repainted
 * once more. EditValue must run before the change handler can fire, because the handler reads the
 * _context that EditValue sets.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using PrineLin.GeneralControls;
using PrineLin.ContainerControls;
using PrineLin.SimpleForm;

namespace PrineLin.ControlDesigner
{
    class JalbetorClassUITypeEditor : UITypeEditor
    {
        /// <summary>
        /// Context of the latest EditValue call, kept so the grid's change handler can reach the
        /// control being edited.
        /// </summary>
        ITypeDescriptorContext _context;
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            _context = context;
            //获取属性编辑服务
            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // Without the editor service no dialog is shown and the value comes back untouched.
            if (edSvc != null)
            {
                //创建窗体，放PropertyGrid,将要编辑的对象放进PropertyGrid中
                SimpleForm.SimpleForm frm = new SimpleForm.SimpleForm();
                PropertyGrid pg = new PropertyGrid();
                pg.Dock = DockStyle.Fill;
                // Value must be non-null here, since ToString is called on it for the title.
                frm.Text = value.ToString();
                frm.Height = 400;
                frm.ShowCloseButton = true;
                frm.Controls.Add(pg);
                pg.PropertyValueChanged += new PropertyValueChangedEventHandler(PropertyGrid_PropertyValueChanged);
                pg.Font = new Font("宋体", 12);
                pg.SelectedObject = value;                
                pg.Size = new Size(400, 500);
                pg.ToolbarVisible = false;
                //循环调用
                edSvc.ShowDialog(frm);
                // The grid's font is captured before the form is disposed, so it can be released
                // separately afterwards.
                Font font = pg.Font;
                frm.Dispose();
                font.Dispose();
                //保存结果                
                context.PropertyDescriptor.SetValue(context.Instance, value);
                if (context.Instance is Control)
                    (context.Instance as Control).Invalidate();
            }
            return value;
        }

        /// <summary>
        /// 上下文刷新绘制
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Repaints the edited control after each single grid change, so the designer surface
            // follows the edit live.
            if(_context.Instance is Control)
                (_context.Instance as Control).Invalidate();
        }
    }
}
