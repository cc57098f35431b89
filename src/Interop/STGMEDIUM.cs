/*
 * Mirrors the OLE storage medium: a medium type code, a data handle or pointer, and an optional
 * release object.
 */
namespace FenreVan.Interop
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public struct STGMEDIUM
    {
        [MarshalAs(UnmanagedType.U4)]
        public int tymed;
        public IntPtr data;
        [MarshalAs(UnmanagedType.IUnknown)]
        public object pUnkForRelease;
    }
}
