/*
 * Offers static shortcuts that each create a SimpleMsgBoxBase, pass the text, title, buttons,
 * style and optional owner to its Show, read its DialogResult once Show returns, and dispose it
 * through using. Overloads without a title pass an empty string, and those that omit buttons or
 * style pass Ok and Normal.
 */
using System.Windows.Forms;

#nullable disable

namespace PrineLin.SimpleForm
{
    public static class SimpleMsgBox
    {
        public static DialogResult Show(string text, string title, SimpleMsgBoxBase.MsgBoxButtons buttons = SimpleMsgBoxBase.MsgBoxButtons.Ok, SimpleMsgBoxBase.MsgBoxStyles style = SimpleMsgBoxBase.MsgBoxStyles.Normal)
        {
            // The return value is read inside the using block, so DialogResult is taken before the
            // box is disposed.
            using (SimpleMsgBoxBase msg = new SimpleMsgBoxBase())
            {
                msg.Show(text, title, buttons, style);
                return msg.DialogResult;
            }
        }
        public static DialogResult Show(string text, string title)
        {
            using (SimpleMsgBoxBase msg = new SimpleMsgBoxBase())
            {
                // Same call as the first overload, with Ok and Normal fixed.
                msg.Show(text, title, SimpleMsgBoxBase.MsgBoxButtons.Ok, SimpleMsgBoxBase.MsgBoxStyles.Normal);
                return msg.DialogResult;
            }
        }
        public static DialogResult Show(string text, string title, SimpleMsgBoxBase.MsgBoxButtons buttons = SimpleMsgBoxBase.MsgBoxButtons.Ok)
        {
            using (SimpleMsgBoxBase msg = new SimpleMsgBoxBase())
            {
                msg.Show(text, title, buttons, SimpleMsgBoxBase.MsgBoxStyles.Normal);
                return msg.DialogResult;
            }
        }
        public static DialogResult Show(string text, SimpleMsgBoxBase.MsgBoxButtons buttons = SimpleMsgBoxBase.MsgBoxButtons.Ok, SimpleMsgBoxBase.MsgBoxStyles style = SimpleMsgBoxBase.MsgBoxStyles.Normal)
        {
            using (SimpleMsgBoxBase msg = new SimpleMsgBoxBase())
            {
                // This overload has no title parameter, so the caption is an empty string.
                msg.Show(text, "", buttons, style);
                return msg.DialogResult;
            }
        }

        public static DialogResult Show(string text, string title, IWin32Window owner, SimpleMsgBoxBase.MsgBoxButtons buttons = SimpleMsgBoxBase.MsgBoxButtons.Ok, SimpleMsgBoxBase.MsgBoxStyles style = SimpleMsgBoxBase.MsgBoxStyles.Normal)
        {
            using (SimpleMsgBoxBase msg = new SimpleMsgBoxBase())
            {
                // The owner is handed on to the owner-taking Show overload of SimpleMsgBoxBase.
                msg.Show(text, title, owner, buttons, style);
                return msg.DialogResult;
            }
        }
        public static DialogResult Show(string text, IWin32Window owner, SimpleMsgBoxBase.MsgBoxButtons buttons = SimpleMsgBoxBase.MsgBoxButtons.Ok, SimpleMsgBoxBase.MsgBoxStyles style = SimpleMsgBoxBase.MsgBoxStyles.Normal)
        {
            using (SimpleMsgBoxBase msg = new SimpleMsgBoxBase())
            {
                msg.Show(text, "", owner, buttons, style);
                return msg.DialogResult;
            }
        }
        public static DialogResult Show(string text, string title, SimpleMsgBoxBase.MsgBoxStyles style = SimpleMsgBoxBase.MsgBoxStyles.Normal)
        {
            using (SimpleMsgBoxBase msg = new SimpleMsgBoxBase())
            {
                // Only text, title and style are passed, through the three-argument Show of
                // SimpleMsgBoxBase, so that overload decides the button set.
                msg.Show(text, title, style);
                return msg.DialogResult;
            }
        }
    }
}
