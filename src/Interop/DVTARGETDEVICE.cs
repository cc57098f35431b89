/*
 * Mirrors the OLE DVTARGETDEVICE header: a total byte size, four offsets to strings inside the
 * block, and a one-element inline byte array where the variable-length data begins.
 */
namespace FenreVan.Interop
{
    using System.Runtime.InteropServices;
    using System.Security;

    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
    public struct DVTARGETDEVICE
    {
        [MarshalAs(UnmanagedType.U4)]
        public uint tdSize;
        [MarshalAs(UnmanagedType.U2)]
        public short tdDriverNameOffset;
        [MarshalAs(UnmanagedType.U2)]
        public short tdDeviceNameOffset;
        [MarshalAs(UnmanagedType.U2)]
        public short tdPortNameOffset;
        [MarshalAs(UnmanagedType.U2)]
        public short tdExtDevmodeOffset;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=1)]
        public byte[] tdData;
    }
}
