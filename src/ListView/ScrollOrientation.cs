/*
 * Names the two axes a scroll bar can run along.
 */
using System.Windows.Forms;
using PrineLin.ConfigClass;

namespace PrineLin.ListView
{
    #region Enums
    public enum ScrollOrientation
    {
        Vertical,
        Horizontal
    }
    #endregion Enums
}
