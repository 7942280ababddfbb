/*
 * Describes one element of a KoalaView: its IP, title, selection state and item type. Each setter
 * of those four properties stores the value and then invalidates the whole parent view, so the
 * view repaints with the new state. Parent, Rect and Tag are plain properties with no repaint;
 * Rect is expected to be filled in by whatever lays the elements out. With no Parent, changes are
 * only stored. ToString returns the title, so lists and editors show it as the element's name.
 */
using System.ComponentModel;
using System.Drawing;

namespace PrineLin.DradeVio.KoalaView
{
    public class KoalaInfo
    {
        string _ip = "";
        string _title = "Item";
        bool _selected = false;
        /// <summary>
        /// New elements start as Normal and unselected, with an empty IP and the title "Item".
        /// </summary>
        ItemTypes _itemType = ItemTypes.Normal;

        [Description("类型")]
        [DisplayName("类型")]
        public ItemTypes ItemType
        {
            get => _itemType;
            set
            {
                _itemType=value;

                // The whole view is invalidated rather than just Rect, so a change of type redraws
                // every element.
                Parent?.Invalidate();
            }
        }
        /// <summary>
        /// 获取或设置此元素的IP地址，用于标识
        /// </summary>
        [Description("IP地址")]
        [DisplayName("IP地址")]
        public string IP
        {
            get => _ip;
            set
            {
                _ip=value;

                Parent?.Invalidate();
            }
        }
        /// <summary>
        /// 获取或设置此元素的标签
        /// </summary>
        [Description("标签")]
        [DisplayName("标签")]
        public string Tag { get; set; }
        /// <summary>
        /// 获取或设置此元素的标题
        /// </summary>
        [Description("标题")]
        [DisplayName("标题")]
        public string Title
        {
            get => _title;
            set
            {
                _title=value;
                Parent?.Invalidate();
            }
        }
        /// <summary>
        /// 获取或设置此元素是否被选中
        /// </summary>
        [Description("表示此元素是否被选中")]
        [DisplayName("选中")]
        public bool Selected
        {
            get => _selected;
            set
            {
                _selected=value;
                Parent?.Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置父控件
        /// </summary>
        public KoalaView Parent { get; set; }
        /// <summary>
        /// 获取或设置此元素的矩形区域
        /// </summary>
        public Rectangle Rect { get; set; }

        public override string ToString()
        {
            return _title;
        }

        /// <summary>
        /// The two kinds an element can have; Normal is the default.
        /// </summary>
        public enum ItemTypes
        {
            Normal,
            Create
        }
    }
}
