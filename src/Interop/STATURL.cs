/*
 * Mirrors the URL history STATURL record. URL and title stay raw pointers, so callers must read
 * the native strings themselves, and three FILETIME stamps follow.
 */
namespace FenreVan.Interop
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public struct STATURL
    {
        public uint cbSize;
        public IntPtr pwcsUrl;
        public IntPtr pwcsTitle;
        public FILETIME ftLastVisited;
        public FILETIME ftLastUpdated;
        public FILETIME ftExpires;
        public uint dwFlags;
    }
}
