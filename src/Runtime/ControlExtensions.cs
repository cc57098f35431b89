using System;
using System.Windows.Forms;

namespace FenreVan.Runtime
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs code on the thread that owns the control: at once when already there, otherwise
        /// posted to it.
        /// </summary>
        public static void UIThread(this Control control, Action code)
        {
            if (control.InvokeRequired)
                control.BeginInvoke(code);
            else
                code();
        }
    }
}
