/*
 * Holds an integer x and y pair, written as XML attributes.
 */
using System.Xml.Serialization;

namespace FenreVan.Project
{
    public class CTRuler
    {
        [XmlAttribute("x")]
        public int X { get; set; }
        [XmlAttribute("y")]
        public int Y { get; set; }
    }

}
