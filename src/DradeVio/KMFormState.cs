/*
 * Holds one status-bar item of a KMForm: its text, visibility, fill colour and border colour. Each
 * of these four setters stores the value and then asks the Parent form to repaint only the
 * status-bar strip along its bottom edge. Until Parent is set, the values are stored but nothing
 * is repainted. Tag and Parent only store values and trigger no repaint.
 */
using System.ComponentModel;
using System.Drawing;

namespace PrineLin.DradeVio
{
    public class KMFormState
    {
        string _stateText = "";
        bool _showState = false;
        Color _fillColor = SystemColors.MenuHighlight;
        Color _borderColor = Color.DodgerBlue;

        public bool ShowState
        {
            get=>_showState;
            set
            {
                _showState=value;

                // The repainted strip spans the full form width and the bottom StatusBarHeight
                // pixels: with Height 300 and StatusBarHeight 24 it is the rectangle from y 276 to
                // 300.
                Parent?.Invalidate(new Rectangle(0, Parent.Height - Parent.StatusBarHeight, Parent.Width, Parent.StatusBarHeight));
            }
        }

        [Description("标签")]
        [DisplayName("标签")]
        public string Tag { get; set; }

        /// <summary>
        /// 获取或设置当前状态项的状态文本
        /// </summary>
        public string StateText
        { 
            get=>_stateText;
            set
            {
                _stateText=value;
                
                Parent?.Invalidate(new Rectangle(0,Parent.Height-Parent.StatusBarHeight,Parent.Width,Parent.StatusBarHeight));
            }
        }
        /// <summary>
        /// 获取或设置当前状态项的填充颜色
        /// </summary>
        public Color FillColor
        {
            get=>_fillColor;
            set
            {
                _fillColor=value;

                Parent?.Invalidate(new Rectangle(0, Parent.Height - Parent.StatusBarHeight, Parent.Width, Parent.StatusBarHeight));
            }
        }
        /// <summary>
        /// 获取或设置当前状态项的边框颜色
        /// </summary>
        public Color BorderColor
        {
            get=>_borderColor;
            set
            {
                _borderColor=value;

                Parent?.Invalidate(new Rectangle(0, Parent.Height - Parent.StatusBarHeight, Parent.Width, Parent.StatusBarHeight));
            }
        }
        /// <summary>
        /// 获取父窗体控件实例
        /// </summary>
        public KMForm Parent { 
            // Assigning Parent triggers no repaint, so state set before the item is attached shows
            // only on the form's next paint.
            get; 
            set; 
        }

        public override string ToString()
        {
            // An item with empty text shows the fixed "StateItem" label, so unnamed items are
            // still readable in a list.
            return _stateText=="" ? "StateItem" : _stateText;
        }
    }
}
