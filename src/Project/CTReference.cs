/*
 * Pairs two strings, Type and Url, and has no logic of its own.
 */
using System;
using System.Xml.Serialization;
using FenreVan.Designer;

namespace FenreVan.Project
{
    public class CTReference
    {
        public string Type { get; set; }
        public string Url { get; set; }
    }

}
