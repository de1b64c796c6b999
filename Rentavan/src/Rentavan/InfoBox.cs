/*
 * Shows modal error dialogs with one OK button, captioned either by the message type's name or by
 * a given caption over an exception's message.
 */
using System;
using System.Windows.Forms;

namespace Rentavan
{
    static class InfoBox
    {
        public enum MessageType
        {
            Error,
        }

        public static void Show(MessageType type, string text)
        {
            MessageBox.Show(text, type.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void Show(string caption, Exception e)
        {
            MessageBox.Show(e.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
