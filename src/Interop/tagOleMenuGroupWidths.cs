/*
 * Holds the six menu-group item counts of OLEMENUGROUPWIDTHS as a fixed inline array.
 */
namespace FenreVan.Interop
{
    using System.Runtime.InteropServices;
    using System.Security;

    [ComVisible(true)]
    public struct tagOleMenuGroupWidths
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=6)]
        public int[] widths;
    }
}
