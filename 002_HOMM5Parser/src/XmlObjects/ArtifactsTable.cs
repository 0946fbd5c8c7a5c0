/*
 * Root of the Table_DBArtifact_ArtifactEffect document: a list of artifact entries, each
 * serialized as an Item element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    [XmlRoot("Table_DBArtifact_ArtifactEffect")]
    public class ArtifactsTable
    {
        [XmlArrayItem("Item")]
        public List<ArtifactObject> objects { get; set; }
    }
}
