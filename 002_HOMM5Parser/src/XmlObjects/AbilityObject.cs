/*
 * Pairs an ability's ID with its data, one per Item.
 */
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects;

public class AbilityObject
{
    public string ID { get; set; }
    public Ability obj { get; set; }
}
