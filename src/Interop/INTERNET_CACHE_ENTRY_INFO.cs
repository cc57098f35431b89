/*
 * Mirrors the WinINet cache entry record: URL and local file names, entry type, use counts, a size
 * split into low and high halves, four FILETIME stamps, and a raw header pointer with its length.
 * Because no CharSet is given, its strings marshal as ANSI pointers.
 */
namespace FenreVan.Interop
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public struct INTERNET_CACHE_ENTRY_INFO
    {
        public uint dwStructSize;
        public string lpszSourceUrlName;
        public string lpszLocalFileName;
        public uint CacheEntryType;
        public uint dwUseCount;
        public uint dwHitRate;
        public uint dwSizeLow;
        public uint dwSizeHigh;
        public FILETIME LastModifiedTime;
        public FILETIME ExpireTime;
        public FILETIME LastAccessTime;
        public FILETIME LastSyncTime;
        public IntPtr lpHeaderInfo;
        public uint dwHeaderInfoSize;
        public string lpszFileExtension;
        public uint dwExemptDelta;
    }
}
