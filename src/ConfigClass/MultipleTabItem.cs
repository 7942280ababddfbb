/*
 * Describes one tab of a MultipleTab control: its text, text colours, icon, a tag string and the
 * rectangle it takes up. Each visual setter repaints the owner only once Parent has been set, so
 * an item built before it is attached just stores its values. The owner reference is excluded from
 * serialization and hidden from the property grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using PrineLin.ListControls;
namespace PrineLin.ConfigClass
{
    [Serializable]
    public class MultipleTabItem
    {
        public MultipleTabItem() { }
        public MultipleTabItem(string text)
        {
            Text = text;
        }

        private string _text = "Page";
        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                // A null Parent means the item is not attached yet; the value is kept and nothing
                // is repainted.
                if (_multipTab == null) return;
                _multipTab.Invalidate();
            }
        }

        private Color _textColor = Color.Silver;
        public Color TextColor
        {
            get => _textColor;
            set
            {
                _textColor = value;
                if (_multipTab == null) return;
                _multipTab.Invalidate();
            }
        }
        public override string ToString()
        {
            return _text;
        }

        private Color _focusColor = Color.White;
        public Color TextFocusColor
        {
            get => _focusColor;
            set
            {
                _focusColor = value;
                if (_multipTab == null) return;
                _multipTab.Invalidate();
            }
        }

        private Icon _icon;
        public Icon Icon
        {
            get => _icon;
            set
            {
                _icon = value;
                if (_multipTab == null) return;
                _multipTab.Invalidate();
            }
        }

        /// <summary>
        /// Kept out of serialization so that serializing an item does not pull in its owning
        /// control.
        /// </summary>
        [NonSerialized]
        private MultipleTab _multipTab;
        [ReadOnly(true)]
        [Browsable(false)]
        public MultipleTab Parent
        {
            get => _multipTab;
            set => _multipTab = value;
        }

        #region 属性
        [DisplayName("标签")]
        [Description("标签")]
        public string Tag { get; set; }
        #endregion 属性

        #region 区域
        /// <summary>
        /// Read-only in the property grid; it holds the tab's area.
        /// </summary>
        [ReadOnly(true)]
        public Rectangle Rect { get; set; }
        #endregion 区域

    }
}
