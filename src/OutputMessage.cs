using System;

namespace FenreVan
{
    /// <summary>
    /// A line of the output window. Type is a Designer.OutputMessageType value.
    /// </summary>
    public class OutputMessage
    {
        public DateTime Time { get; set; }
        public string Line { get; set; }
        public string Message { get; set; }
        public string Url { get; set; }
        public short Type { get; set; }
    }
}
