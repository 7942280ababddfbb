/*
 * Base user control that turns on double-buffered user painting and passes each paint to the
 * subclass's DrawControl. The constructor sets the styles and then calls the overridable
 * InitControl, so a subclass's InitControl runs before that subclass's own constructor body.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PrineLin.ConfigClass
{
    public abstract class JalbetorControlBase : UserControl
    {
        public JalbetorControlBase()
        {
            SetStyles();
            InitControl();
        }

        protected virtual void InitControl()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Nothing is drawn before the control's handle exists.
            if (!Created) return;
            base.OnPaint(e);
            DrawControl(e.Graphics);
        }

        protected abstract void DrawControl(Graphics G);

        private void SetStyles()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint |
              ControlStyles.OptimizedDoubleBuffer |
              ControlStyles.ResizeRedraw |
              ControlStyles.Selectable |
              ControlStyles.UserPaint | ControlStyles.ContainerControl, true);
        }
    }
}
