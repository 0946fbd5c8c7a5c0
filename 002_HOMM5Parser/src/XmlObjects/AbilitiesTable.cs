/*
 * XML root element that XmlSerializer reads the ability item list from.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects;

[XmlRoot("Table_CreatureAbility_CombatAbility")]
public class AbilitiesTable
{
    /// <summary>
    /// Child elements named "Item" inside an "objects" element.
    /// </summary>
    [XmlArrayItem("Item")]
    public List<AbilityObject> objects { get; set; }
}
