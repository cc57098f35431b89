/*
 * One four-byte palette colour, stored as red, green, blue, then flags.
 */
namespace FenreVan.Interop
{
    using System.Security;

    public struct tagPALETTEENTRY
    {
        public byte peRed;
        public byte peGreen;
        public byte peBlue;
        public byte peFlags;
    }
}
