/*
 * Keeps a list of ButtonGroupItem and ties each added or changed item back to this control.
 * Changes to an item, to the list, to the spacing or to the size all go through ItemChanged, which
 * reruns the subclass's SetItemRegion layout and then repaints. Styling properties that do not
 * move buttons only repaint. The hovered and pressed indexes are held for subclasses to set;
 * leaving the control clears the hover, and releasing a mouse button clears the press, each
 * repainting only on a real change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PrineLin.ConfigClass;

namespace PrineLin.ListControls
{
    /// <summary>
    /// Base of the button groups: keeps the items, lays them out through SetItemRegion whenever
    /// they or the size change, and tracks the hovered and pressed item.
    /// </summary>
    public abstract class ButtonGroupBase : JalbetorControlBase
    {
        private readonly MiracleList<ButtonGroupItem> _items = new MiracleList<ButtonGroupItem>();
        private int _space = 2;
        /// <summary>
        /// Index of the item under the pointer, or -1 for none.
        /// </summary>
        private int _mouseMoveKey = -1;
        /// <summary>
        /// Index of the item being pressed, or -1 while no button is down.
        /// </summary>
        private int _mouseDownKey = -1;
        private bool _useGradientFill;
        private bool _useGradientBorder;
        private bool _useTextBorder;
        private Color _borderColor = Color.DimGray;
        private Color _fillColor = Color.FromArgb(44, 44, 44);
        private StringAlignment _textAlign = StringAlignment.Center;

        protected ButtonGroupBase()
        {
            _items.eventItemAdd += item => item.Parent = this;
            _items.eventItemAddOrRemove += ItemChanged;
            // On a change notification, the entry at that index is adopted again before layout, so
            // a replacement item also points back here.
            _items.eventItemChanged += i => { _items[i].Parent = this; ItemChanged(); };
            _items.eventItemsClear += ItemChanged;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MiracleList<ButtonGroupItem> Items => _items;

        public ButtonGroupItem this[int index]
        {
            get => _items[index];
            set => _items[index] = value;
        }

        /// <summary>
        /// Adds an item with default styling and the given text.
        /// </summary>
        public void Add(string text) => _items.Add(new ButtonGroupItem(text));

        /// <summary>
        /// Spacing moves the buttons, so this setter reruns layout instead of only repainting.
        /// </summary>
        public int Space { get => _space; set { _space = value; ItemChanged(); } }
        public bool UseGradientFill { get => _useGradientFill; set { _useGradientFill = value; Invalidate(); } }
        public bool UseGradientBorder { get => _useGradientBorder; set { _useGradientBorder = value; Invalidate(); } }
        public bool UseTextBorder { get => _useTextBorder; set { _useTextBorder = value; Invalidate(); } }
        public Color BorderColor { get => _borderColor; set { _borderColor = value; Invalidate(); } }
        public Color FillColor { get => _fillColor; set { _fillColor = value; Invalidate(); } }
        public StringAlignment TextAlign { get => _textAlign; set { _textAlign = value; Invalidate(); } }

        protected int MouseMoveKey
        {
            get => _mouseMoveKey;
            // Repaints only when the index actually changes, so moving within one button causes no
            // extra paints.
            set { if (value != _mouseMoveKey) { _mouseMoveKey = value; Invalidate(); } }
        }

        protected int MouseDownKey
        {
            get => _mouseDownKey;
            set { if (value != _mouseDownKey) { _mouseDownKey = value; Invalidate(); } }
        }

        /// <summary>
        /// Empty here. Subclasses place each item's Rect in this method, which runs on every list,
        /// item, spacing or size change.
        /// </summary>
        protected virtual void SetItemRegion()
        {
        }

        internal void ItemChanged()
        {
            // Layout runs before the repaint, so painting sees current rectangles.
            SetItemRegion();
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Resizing reruns layout so the item rectangles follow the new size.
            ItemChanged();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MouseMoveKey = -1;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Cleared on any mouse-up, even one released outside every button.
            MouseDownKey = -1;
        }
    }
}
