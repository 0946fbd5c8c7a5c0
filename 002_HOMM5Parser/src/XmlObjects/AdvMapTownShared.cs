/*
 * XML shape of a shared town, holding building file references as Item elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class AdvMapTownShared
    {
        [XmlArrayItem("Item")]
        public List<FileRef> buildings { get; set; }
    }
}
