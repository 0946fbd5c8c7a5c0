/*
 * Visual document a creature points to; CreatureExtension reads its name, description and
 * 128-pixel icon references from it.
 */
using System;
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class CreatureVisual
    {
        public FileRef CreatureNameFileRef { get; set; }
        public FileRef DescriptionFileRef { get; set; }
        public FileRef Icon128 { get; set; }
    }
}
