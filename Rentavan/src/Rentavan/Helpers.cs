using System;
using System.Windows.Forms;

namespace Rentavan
{
    static class Helpers
    {
        /// <summary>
        /// Sets Enabled on the control's own UI thread, so other threads may call it.
        /// </summary>
        public static void SetEnable(Control control, bool enable)
        {
            if (control.InvokeRequired)
                control.Invoke(new Action(() => control.Enabled = enable));
            else
                control.Enabled = enable;
        }
    }
}
