/*
 * A file reference read from the href XML attribute, possibly ending in an xpointer suffix.
 */
using System;
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class FileRef
    {
        [XmlAttribute]
        public string href { get; set; }
    }
}
