/*
 * Every public method passes its text to the private Show, which adds the buttons and icon and
 * calls MessageBox.Show; only the confirmation hands back the user's choice, Yes or No, while the
 * other three discard the result.
 */
using System;
using System.Windows.Forms;

namespace COA.Infrastructure.Common.MessageBoxEx
{
    /// <summary>
    /// The program's message boxes: error, information, warning and yes/no confirmation. Without
    /// a caption the product name is shown.
    /// </summary>
    public static class MessageBoxEx
    {
        public static void ShowErrorMessage(string message, string caption = null)
        {
            Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowInformationMessage(string message, string caption = null)
        {
            Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ShowWarningMessage(string message, string caption = null)
        {
            Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult ShowYesNoConfirmation(string message)
        {
            // The confirmation takes no caption, so its title is always the product name.
            return Show(message, null, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        private static DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Only a null caption is replaced by Application.ProductName; an empty caption is
            // passed on as it is.
            return MessageBox.Show(message, caption ?? Application.ProductName, buttons, icon);
        }
    }
}
