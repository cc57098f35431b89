/*
 * Mirrors the MSHTML DOCHOSTUIINFO record, in which a document host reports UI flags, double-click
 * behaviour, and optional host CSS and namespace strings as UTF-16 pointers.
 */
namespace FenreVan.Interop
{
    using System.Runtime.InteropServices;
    using System.Security;

    [ComVisible(true)]
    public struct DOCHOSTUIINFO
    {
        [MarshalAs(UnmanagedType.U4)]
        public uint cbSize;
        [MarshalAs(UnmanagedType.U4)]
        public uint dwFlags;
        [MarshalAs(UnmanagedType.U4)]
        public uint dwDoubleClick;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pchHostCss;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pchHostNS;
    }
}
