/*
 * A width and height pair as signed 32-bit integers, matching the Win32 SIZE layout.
 */
namespace FenreVan.Interop
{
    using System.Runtime.InteropServices;
    using System.Security;

    [ComVisible(true)]
    public struct tagSIZE
    {
        [MarshalAs(UnmanagedType.I4)]
        public int cx;
        [MarshalAs(UnmanagedType.I4)]
        public int cy;
    }
}
