/*
 * Four integer probability weights for a hero class's offence, defence, spellpower and knowledge
 * attributes.
 */
using System;

namespace HOMM5.Parser.XmlObjects
{
    [Serializable]
    public class AttributeProbs
    {
        public int OffenceProb { get; set; }
        public int DefenceProb { get; set; }
        public int SpellpowerProb { get; set; }
        public int KnowledgeProb { get; set; }
    }
}
