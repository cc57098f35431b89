namespace FenreVan.Interop
{
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Text;

    /// <summary>
    /// The explicit LPStr overrides CharSet.Auto, so both names marshal as ANSI string pointers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
    public struct WIN32_FIND_DATAA
    {
        [MarshalAs(UnmanagedType.U4)]
        public uint dwFileAttributes;
        public FILETIME ftCreationTime;
        public FILETIME ftLastAccessTime;
        public FILETIME ftLastWriteTime;
        /// <summary>
        /// The 64-bit size puts its high half first, the reverse of INTERNET_CACHE_ENTRY_INFO.
        /// </summary>
        public uint nFileSizeHigh;
        public uint nFileSizeLow;
        public uint dwReserved0;
        public uint dwReserved1;
        [MarshalAs(UnmanagedType.LPStr)]
        public StringBuilder cFileName;
        [MarshalAs(UnmanagedType.LPStr)]
        public StringBuilder cAlternateFileName;
    }
}
