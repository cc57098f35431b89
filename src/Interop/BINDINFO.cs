/*
 * Mirrors the COM BINDINFO structure as a sequential value type passed to native code. The field
 * order and MarshalAs types fix each native offset, so moving or retyping one field shifts every
 * field after it. The embedded medium uses the framework's ComTypes.STGMEDIUM, and the security
 * attributes use this namespace's SECURITY_ATTRIBUTES.
 */
namespace FenreVan.Interop
{
    using Microsoft.Win32.SafeHandles;
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public struct BINDINFO
    {
        /// <summary>
        /// By Win32 convention, set this to the marshaled size of the structure before passing it
        /// to native code.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public uint cbSize;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string szExtraInfo;
        [MarshalAs(UnmanagedType.Struct)]
        public System.Runtime.InteropServices.ComTypes.STGMEDIUM stgmedData;
        [MarshalAs(UnmanagedType.U4)]
        public uint grfBindInfoF;
        [MarshalAs(UnmanagedType.U4)]
        public uint dwBindVerb;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string szCustomVerb;
        [MarshalAs(UnmanagedType.U4)]
        public uint cbstgmedData;
        [MarshalAs(UnmanagedType.U4)]
        public uint dwOptions;
        [MarshalAs(UnmanagedType.U4)]
        public uint dwOptionsFlags;
        [MarshalAs(UnmanagedType.U4)]
        public uint dwCodePage;
        [MarshalAs(UnmanagedType.Struct)]
        public SECURITY_ATTRIBUTES securityAttributes;
        public Guid iid;
        [MarshalAs(UnmanagedType.IUnknown)]
        public object punk;
        [MarshalAs(UnmanagedType.U4)]
        public uint dwReserved;
    }
}
