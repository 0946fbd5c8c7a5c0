/*
 * XML shape of a group: a list of file references, each an Item element.
 */
using System.Collections.Generic;

namespace HOMM5.Parser.XmlObjects
{
    public class AdvMapSharedGroup
    {
        [System.Xml.Serialization.XmlArrayItem("Item")]
        public List<FileRef> links { get; set; } = new();
    }
}
