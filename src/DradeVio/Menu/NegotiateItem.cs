/*
 * Represents one entry of a NegotiateMenu: its text, optional image, enabled flag and the
 * rectangle the menu assigns during layout. The Text, Enabled and Image setters store the value
 * and invalidate the parent menu so it repaints. The parent link is excluded from serialization,
 * so a deserialized item has no parent until a menu adopts it by setting Parent. Rect is shown
 * read-only in the property grid because the menu recomputes it whenever items or sizes change.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PrineLin.ConfigClass;
using System.ComponentModel;
using System.Drawing.Design;

namespace PrineLin.DradeVio.Menu
{
    /// <summary>
    /// 菜单项
    /// </summary>
    [Serializable]
    public class NegotiateItem
    {
        string _text = "item";
        Image _image;
        bool _enabled = true;
        /// <summary>
        /// Serializing an item copies its text, image and enabled flag but never the menu that owns
        /// it.
        /// </summary>
        [NonSerialized]
        NegotiateMenu _parent;

        public NegotiateItem() : base()
        {
        }

        /// <summary>
        /// The Text setter runs here while the parent is still null, so building an item causes no
        /// repaint.
        /// </summary>
        public NegotiateItem(string text)
        {
            Text = text;
        }
        /// <summary>
        /// 显示的文本
        /// </summary>
        [Description("显示的文本")]
        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                _parent?.Invalidate();
            }
        }
        /// <summary>
        /// 获取或设置是否启用
        /// </summary>
        [Description("是否启用")]
        public bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                _parent?.Invalidate();
            }
        }
        /// <summary>
        /// 获取或设置菜单项的区域
        /// </summary>
        [Description("菜单项区域")]
        [ReadOnly(true)]
        public Rectangle Rect { get; set; }
        /// <summary>
        /// 获取或设置父控件
        /// </summary>
        [Description("父控件")]
        public NegotiateMenu Parent
        {
            get => _parent;
            // Only stores the owner; the menu sets this itself when items are added, so assigning
            // it here does not lay the item out.
            set { _parent = value; }
        }
        /// <summary>
        /// 获取或设置显示的图片
        /// </summary>
        [Description("显示的图片")]
        public Image Image
        {
            get => _image;
            set
            {
                _image = value;
                _parent?.Invalidate();
            }
        }

        public override string ToString()
        {
            // The menu's item list and editors show the item by its text.
            return _text;
        }
    }
}
