/*
 * Mirrors the OLE command-text header; rgwz holds only the first character of the text buffer.
 */
namespace FenreVan.Interop
{
    using System.Security;

    public struct OLECMDTEXT
    {
        public uint cmdtextf;
        public uint cwActual;
        public uint cwBuf;
        public char rgwz;
    }
}
