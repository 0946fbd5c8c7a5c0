using System;

namespace HOMM5.Parser.XmlObjects
{
    /// <summary>
    /// A spell file, root element "Spell". damage and duration are lower-case in the XML.
    /// </summary>
    [Serializable]
    public class Spell
    {
        public FileRef NameFileRef { get; set; }
        public FileRef LongDescriptionFileRef { get; set; }
        public FileRef Texture { get; set; }
        public int TrainedCost { get; set; }
        public MagicSchool MagicSchool { get; set; }
        public int Level { get; set; }
        public int RequiredHeroLevel { get; set; }
        public SpellFormula damage { get; set; }
        public SpellFormula duration { get; set; }
        public ResourceSet sSpellCost { get; set; }
    }
}
