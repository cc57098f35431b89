/*
 * Mirrors the GDI LOGPALETTE header. palNumEntries counts the entries, but only the first palette
 * entry is marshaled inline.
 */
namespace FenreVan.Interop
{
    using System.Runtime.InteropServices;
    using System.Security;

    public struct tagLOGPALETTE
    {
        [MarshalAs(UnmanagedType.U2)]
        public short palVersion;
        [MarshalAs(UnmanagedType.U2)]
        public short palNumEntries;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=1)]
        public tagPALETTEENTRY[] palPalEntry;
    }
}
