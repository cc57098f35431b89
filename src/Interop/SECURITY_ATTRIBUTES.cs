/*
 * Mirrors the Win32 security attributes record: a byte length, a raw descriptor pointer, and an
 * inheritance flag marshaled as a four-byte BOOL.
 */
namespace FenreVan.Interop
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public struct SECURITY_ATTRIBUTES
    {
        [MarshalAs(UnmanagedType.U4)]
        public uint nLength;
        public IntPtr lpSecurityDescriptor;
        [MarshalAs(UnmanagedType.Bool)]
        public bool bInheritHandle;
    }
}
