namespace FenreVan.Runtime
{
    /// <summary>
    /// The standard CRC-32 (reflected polynomial 0xEDB88320, start and final value 0xFFFFFFFF) that
    /// the CATI client puts on task contents and interviews.
    /// </summary>
    public static class Crc32
    {
        private static readonly uint[] table = CreateTable();

        private static uint[] CreateTable()
        {
            var t = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? (c >> 1) ^ 0xEDB88320 : c >> 1;
                t[i] = c;
            }
            return t;
        }

        public static uint Calculate(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
                crc = table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return ~crc;
        }
    }
}
