/*
 * Mirrors the OLE DVASPECTINFO record: a byte size followed by drawing-aspect flags, both unsigned
 * 32-bit values.
 */
namespace FenreVan.Interop
{
    using System.Runtime.InteropServices;
    using System.Security;

    [ComVisible(true)]
    public struct tagDVASPECTINFO
    {
        [MarshalAs(UnmanagedType.U4)]
        public uint cb;
        [MarshalAs(UnmanagedType.U4)]
        public uint dwFlags;
    }
}
