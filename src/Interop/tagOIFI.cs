/*
 * Mirrors OLEINPLACEFRAMEINFO: size, an MDI flag as a four-byte BOOL, frame window and accelerator
 * table handles, and the accelerator count.
 */
namespace FenreVan.Interop
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public struct tagOIFI
    {
        [MarshalAs(UnmanagedType.U4)]
        public uint cb;
        [MarshalAs(UnmanagedType.Bool)]
        public bool fMDIApp;
        public IntPtr hwndFrame;
        public IntPtr hAccel;
        [MarshalAs(UnmanagedType.U4)]
        public uint cAccelEntries;
    }
}
