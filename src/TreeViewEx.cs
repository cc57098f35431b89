/*
 * Tree view with double-buffered painting that hands left double-clicks to default processing only
 * when they land on the plus/minus button.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FenreVan
{
    class TreeViewEx : System.Windows.Forms.TreeView
    {
        private const int WM_ERASEBKGND = 0x0014,
                          WM_LBUTTONDBLCLK = 0x0203;
        private const uint TVM_GETEDITCONTROL = 0x1117,
                           WM_SETTEXT = 12;

        /// <summary>
        /// 0x1100 is the base of the tree-view messages, so this is message 0x112C.
        /// </summary>
        private const uint TVM_SETEXTENDEDSTYLE = 0x1100 + 44;
        private static Int32 TVS_EX_DOUBLEBUFFER = 0x0004;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool SetWindowText(IntPtr hwnd, String lpString);
        
        public TreeViewEx()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// Double-clicks anywhere else skip default handling; lParam holds x in its low 16 bits and
        /// y in the high 16, so 0x00320014 gives x 20, y 50.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            if (m.Msg == WM_LBUTTONDBLCLK)
            {
                int lParam = m.LParam.ToInt32();
                int x = lParam & 0xFFFF;
                int y = lParam >> 16;
                if (this.HitTest(x, y).Location != TreeViewHitTestLocations.PlusMinus)
                    return; // stop processing
            }
            base.DefWndProc(ref m);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // SetStyle in the constructor turns this on; the native extended style is then set
            // too, with the same bit passed as both mask and value.
            if (this.DoubleBuffered)
                SendMessage(this.Handle, TVM_SETEXTENDEDSTYLE, (IntPtr)TVS_EX_DOUBLEBUFFER, (IntPtr)TVS_EX_DOUBLEBUFFER);
        }

        public void SetEditText(string text)
        {
            IntPtr TextEdit = SendMessage(this.Handle, TVM_GETEDITCONTROL, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
