/*
 * Holds the text of one child row under a root entry; ToString returns that text, so lists and
 * designers show it.
 */
namespace PrineLin.CollapseMenu
{
    /// <summary>
    /// 选项子级
    /// </summary>
    public class ChildItem
    {
        /// <summary>
        /// 子级文本
        /// </summary>
        public string Text { get => _text; set => _text = value; }
        private string _text = "ChildItem";
        public ChildItem(string text) => Text = text;
        public ChildItem() { }
        public override string ToString()
        {
            return _text;
        }
    }

}
