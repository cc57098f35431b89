/*
 * A point with signed 32-bit X and Y coordinates, matching the Win32 POINT layout.
 */
namespace FenreVan.Interop
{
    using System.Runtime.InteropServices;
    using System.Security;

    [ComVisible(true)]
    public struct tagPOINT
    {
        [MarshalAs(UnmanagedType.I4)]
        public int X;
        [MarshalAs(UnmanagedType.I4)]
        public int Y;
    }
}
