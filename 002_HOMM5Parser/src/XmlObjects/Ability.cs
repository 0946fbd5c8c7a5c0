/*
 * Name and description file references for one ability.
 */
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects;

[Serializable]
public class Ability
{
    public FileRef NameFileRef { get; set; }
    public FileRef DescriptionFileRef { get; set; }
}
