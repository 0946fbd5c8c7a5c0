/*
 * Deserialized artifact record holding text and icon file references, type, equipment slot and
 * gold cost; ArtifactExtension.Convert turns it into an ArtifactDataModel.
 */
using System;
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class Artifact
    {
        public FileRef NameFileRef { get; set; }
        public FileRef DescriptionFileRef { get; set; }
        public ArtifactType Type { get; set; }
        public ArtifactSlot Slot { get; set; }
        public FileRef Icon { get; set; }
        public int CostOfGold { get; set; }
    }
}
