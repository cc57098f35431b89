/*
 * ANSI form of the URL invoke-command record: size, flags, parent window handle, and a verb
 * marshaled as a single-byte character string pointer.
 */
namespace FenreVan.Interop
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public struct URLINVOKECOMMANDINFOA
    {
        [MarshalAs(UnmanagedType.U4)]
        public uint dwcbSize;
        [MarshalAs(UnmanagedType.U4)]
        public uint dwFlags;
        public IntPtr hwndParent;
        [MarshalAs(UnmanagedType.LPStr)]
        public string pcszVerb;
    }
}
