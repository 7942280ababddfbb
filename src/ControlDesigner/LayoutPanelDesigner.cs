/*
 * Designer for an EdgeLayout container: it can be resized while open and offers no selection when
 * closed. At design time it turns a click on the collapse button into a State toggle. WndProc
 * flags a left-button release (0x0202 is WM_LBUTTONUP). The next GetHitTest call that finds the
 * pointer inside the button rectangle then flips State and clears the flag. GetHitTest returns
 * false on every path, so mouse input is never passed to the control itself.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using PrineLin.ContainerControls;

namespace PrineLin.ControlDesigner
{
    public class LayoutPanelDesigner : ParentControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get
            {
                // Assumes the designed control is an EdgeLayout; the cast is not checked.
                if ((Control as EdgeLayout).State == EdgeLayout.Status.Close)
                    return SelectionRules.None;
                return SelectionRules.AllSizeable;//可以改变大小
            }
        }

        /// <summary>
        /// Set by WndProc on button release and cleared by GetHitTest, which consumes it.
        /// </summary>
        bool isMouseDown = false;

        protected override bool GetHitTest(Point point)
        {
            EdgeLayout con = Control as EdgeLayout;
            // The designer passes screen coordinates, so the point is converted to the panel's
            // client space.
            Point tPoint = con.PointToClient(point);
            // Default for docks other than Left and Right: a ButtonSize square at the right edge,
            // centred vertically. Example: Width 200, Height 300, ButtonSize 20 gives (180, 140,
            // 19, 19).
            Rectangle rec = new Rectangle(con.Width - con.ButtonSize, con.Height / 2 - con.ButtonSize / 2, con.ButtonSize - 1, con.ButtonSize - 1);
            if (con.Dock == DockStyle.Left)
            {
                if (con.State == EdgeLayout.Status.Open)
                {
                    rec = new Rectangle(con.Width - con.ButtonSize, con.Height / 2 - con.ButtonSize / 2, con.ButtonSize - 1, con.ButtonSize - 1);
                }
                else
                {
                    // A closed left-docked panel shows its button at the left edge instead.
                    rec = new Rectangle(0, con.Height / 2 - con.ButtonSize / 2, con.ButtonSize - 1, con.ButtonSize - 1);
                }
            }
            else if (con.Dock == DockStyle.Right)
            {
                if (con.State == EdgeLayout.Status.Open)
                {
                    // A right-docked panel keeps the button at the left edge in both states.
                    rec = new Rectangle(0, con.Height / 2 - con.ButtonSize / 2, con.ButtonSize - 1, con.ButtonSize - 1);
                }
                else
                {
                    rec = new Rectangle(0, con.Height / 2 - con.ButtonSize / 2, con.ButtonSize - 1, con.ButtonSize - 1);
                }
            }
            // The comparisons are strict, so boundary pixels miss: with rec (180, 140, 19, 19), X
            // must be 181 to 198.
            if (tPoint.X > rec.X && tPoint.X < rec.X + rec.Width && tPoint.Y > rec.Y && tPoint.Y < rec.Y + rec.Height)
            {
                if (isMouseDown)
                {
                    con.State = con.State == EdgeLayout.Status.Close ? EdgeLayout.Status.Open : EdgeLayout.Status.Close;
                    isMouseDown = false;
                }
            }
            else
                isMouseDown = false;
            return false;
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x0202)
                isMouseDown = true;

            base.WndProc(ref m);
        }
    }
}
