/*
 * Two parts of a spell formula: a base amount and a per-power amount.
 */
using System;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class SpellFormula
    {
        public float Base { get; set; }
        public float PerPower { get; set; }
    }
}
