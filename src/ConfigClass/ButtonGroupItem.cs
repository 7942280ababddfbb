/*
 * Holds one button's text, font, icon, colours and enabled flag, plus the rectangle its group
 * assigns it. Each styling setter calls the attached group's ItemChanged, which reruns the group's
 * layout and repaints it. The group sets the Parent back-reference when the item is added to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PrineLin.ListControls;

namespace PrineLin.ConfigClass
{
    /// <summary>
    /// Button entry of a ButtonGroup or VerticalButtonGroup; every setter lays out and repaints the
    /// owning group when one is attached.
    /// </summary>
    [Serializable]
    public class ButtonGroupItem
    {
        public ButtonGroupItem() { }
        public ButtonGroupItem(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Kept out of binary serialization, so a deserialized item has no group until one adopts
        /// it again.
        /// </summary>
        [NonSerialized]
        private ButtonGroupBase _parent;
        internal ButtonGroupBase Parent { get => _parent; set => _parent = value; }

        /// <summary>
        /// The call is null-conditional, so an item not yet in a group can be configured before it
        /// is added, and changes to it go nowhere.
        /// </summary>
        private void Changed() => _parent?.ItemChanged();

        private string _text = "Button";
        public string Text { get => _text; set { _text = value; Changed(); } }

        private Font _font = Control.DefaultFont;
        /// <summary>
        /// Assigning null falls back to the default control font, so the stored font is never null.
        /// </summary>
        public Font Font { get => _font; set { _font = value ?? Control.DefaultFont; Changed(); } }

        private Icon _icon;
        public Icon Icon { get => _icon; set { _icon = value; Changed(); } }

        private Rectangle _rect;
        /// <summary>
        /// Unlike the other setters, this one does not call Changed, so layout code can assign it
        /// without starting another layout pass.
        /// </summary>
        public Rectangle Rect { get => _rect; set => _rect = value; }

        private Color _backColor = Color.DodgerBlue;
        public Color BackColor { get => _backColor; set { _backColor = value; Changed(); } }

        private bool _enabled = true;
        public bool Enabled { get => _enabled; set { _enabled = value; Changed(); } }

        private Color _textColor = Color.White;
        public Color TextColor { get => _textColor; set { _textColor = value; Changed(); } }

        private Color _textBorderColor = Color.Black;
        public Color TextBorderColor { get => _textBorderColor; set { _textBorderColor = value; Changed(); } }

        private Color _focusedColor = Color.SkyBlue;
        public Color FocusedColor { get => _focusedColor; set { _focusedColor = value; Changed(); } }

        private Color _clickColor = Color.SteelBlue;
        public Color ClickColor { get => _clickColor; set { _clickColor = value; Changed(); } }

        /// <summary>
        /// Returns the caption, so lists and debuggers show the item by its text.
        /// </summary>
        public override string ToString()
        {
            return _text;
        }
    }
}
