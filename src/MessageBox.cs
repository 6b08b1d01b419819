using System.Drawing;
using System.Windows.Forms;

namespace Framework.UIComponent
{
    /// <summary>
    /// Shows the library's message box and returns the DialogResult of the button clicked.
    /// </summary>
    public static class MessageBox
    {
        public static DialogResult Show(string text)
        {
            return Show(null, text, null, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        /// <summary>
        /// Shows the text beside one of the standard icons. The owner may be null.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            DialogMessageBox box = new DialogMessageBox();
            box.m_icon = icon;
            return Show(box, owner, text, caption, buttons);
        }

        /// <summary>
        /// Shows the text beside a custom icon. The owner may be null.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, Icon icon)
        {
            DialogMessageBox box = new DialogMessageBox();
            box.m_hIcon = icon;
            return Show(box, owner, text, caption, buttons);
        }

        private static DialogResult Show(DialogMessageBox box, IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            using (box)
            {
                box.m_strMessage = text;
                box.m_buttons = buttons;
                if (caption != null)
                    box.Text = caption;
                return box.ShowDialog(owner);
            }
        }
    }
}
