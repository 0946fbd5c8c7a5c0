/*
 * One army slot in XML: a creature identifier and its count.
 */
using HOMM5.Parser.Enums;
using System;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class ArmySlot
    {
        public CreatureID Creature { get; set; }
        public int Count { get; set; }
    }
}
