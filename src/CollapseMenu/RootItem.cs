/*
 * Holds one top-level menu entry: its text, an optional image, its fold state and the children
 * shown under it when it is not folded. Both constructors create an empty child list, and the
 * indexer and Add work on that list directly. None of these members notify the owning menu, so its
 * row count changes only when the menu counts rows again.
 */
using System.Drawing;
using System.ComponentModel;

namespace PrineLin.CollapseMenu
{
    /// <summary>
    /// 选项根级
    /// </summary>
    public class RootItem
    {
        public RootItem()
        {
            // The child list is created here so Items and the indexer never start out null.
            _items = new PrineLin.ConfigClass.MiracleList<ChildItem>();
        }
        private PrineLin.ConfigClass.MiracleList<ChildItem> _items;
        /// <summary>
        /// 子项集合
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PrineLin.ConfigClass.MiracleList<ChildItem> Items
        {
            get { return _items; }
            set { _items = value; }

        }

        /// <summary>
        /// 子级集合
        /// </summary>
        public ChildItem this[int index]
        {
            get { return _items[index]; }
            set { _items[index] = value; }
        }

        private Image _icon;
        /// <summary>
        /// 根项的图标
        /// </summary>
        public Image Icon { get => _icon; set => _icon = value; }

        /// <summary>
        /// 是否折叠
        /// </summary>
        private bool _folded;
        /// <summary>
        /// A folded root takes one row; an unfolded root takes one row plus one per child. It
        /// starts unfolded, and the menu flips it on each click of the root.
        /// </summary>
        public bool Folded { get => _folded; set => _folded = value; }

        /// <summary>
        /// 根项的文本
        /// </summary>
        private string _text = "RootItem";
        public string Text { get => _text; set => _text = value; }

        public RootItem(string text)
        {
            Text = text;
            // The child list is created here too, because this constructor does not chain to the
            // parameterless one.
            _items = new PrineLin.ConfigClass.MiracleList<ChildItem>();
        }

        /// <summary>
        /// 添加属性项
        /// </summary>
        /// <param name="text">文本</param>
        public void Add(string text) => Items.Add(new ChildItem(text));
        public override string ToString()
        {
            return _text;
        }
    }
}
