/*
 * XML shapes for a hero's texture names and for an army template made of creature stacks with
 * coefficients and a minimum and maximum power range.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace HOMM5.Parser.XmlObjects
{
    /// <summary>
    /// Texture names for a hero at two icon sizes and three face views, held as plain strings
    /// rather than file references.
    /// </summary>
    [Serializable]
    public class HeroTexturesSet
    {
        public string Icon128x128 { get; set; }
        public string Icon64x64 { get; set; }
        public string RoundedFace { get; set; }
        public string LeftFace { get; set; }
        public string RightFace { get; set; }
    }

    [Serializable]
    public class CreatureStack
    {
        public Enums.CreatureID Creature { get; set; }

        public long Coef { get; set; }
    }

    [Serializable]
    public class RmgArmyTemplate
    {
        [XmlArrayItem("Item")]
        public List<CreatureStack> Stacks { get; set; }

        public long MinPower { get; set; }

        public long MaxPower { get; set; }
    }
}
