/*
 * Mirrors the OLEVERB record for one verb: its signed number, a UTF-16 name pointer, menu flags,
 * and attribute bits.
 */
namespace FenreVan.Interop
{
    using System.Runtime.InteropServices;
    using System.Security;

    [ComVisible(true)]
    public struct tagOLEVERB
    {
        [MarshalAs(UnmanagedType.I4)]
        public int lVerb;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpszVerbName;
        [MarshalAs(UnmanagedType.U4)]
        public uint fuFlags;
        [MarshalAs(UnmanagedType.U4)]
        public uint grfAttribs;
    }
}
