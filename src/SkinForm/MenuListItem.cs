/*
 * Subclasses ChildItem without adding anything, passing an optional text to its constructors.
 */
using PrineLin.CollapseMenu;

namespace PrineLin.SkinForm
{
    /// <summary>
    /// 下拉菜单的一项
    /// </summary>
    public class MenuListItem : ChildItem
    {
        public MenuListItem() { }

        public MenuListItem(string text) : base(text) { }
    }
}
