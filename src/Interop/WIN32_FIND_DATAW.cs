/*
 * Receives one directory entry from the wide find functions, with the same field order as the ANSI
 * form. CharSet.Unicode makes each inline name take two bytes per character, so the two name
 * buffers take 520 and 28 bytes. The size is split high word first.
 */
namespace FenreVan.Interop
{
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Text;

    /// <summary>
    /// The names are inline UTF-16 character buffers (MAX_PATH and 14 characters).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    public struct WIN32_FIND_DATAW
    {
        public uint dwFileAttributes;
        public FILETIME ftCreationTime;
        public FILETIME ftLastAccessTime;
        public FILETIME ftLastWriteTime;
        public uint nFileSizeHigh;
        public uint nFileSizeLow;
        public uint dwReserved0;
        public uint dwReserved1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)]
        public string cFileName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=14)]
        public string cAlternateFileName;
    }
}
