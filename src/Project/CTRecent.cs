/*
 * Holds one recently used entry as three XML attributes, with the date kept as plain text.
 */
using System;
using System.Xml.Serialization;

namespace FenreVan.Project
{
    [Serializable()]
    public class CTRecent
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("Location")]
        public string Location { get; set; }

        [XmlAttribute("Date")]
        public string Date { get; set; }
    }

}
