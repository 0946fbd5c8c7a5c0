namespace HOMM5.Parser.Parsers.Common
{
    /// <summary>
    /// The suffixes that links carry after the file name, naming the root element of the file.
    /// They are cut off to get the file's store key.
    /// </summary>
    public static class XmlConstants
    {
        public const string CreatureXPointer = "#xpointer(/Creature)";
        public const string AdvHeroXPointer = "#xpointer(/AdvMapHeroShared)";
        public const string SpellXPointer = "#xpointer(/Spell)";
        public const string TownBuildingPointer = "#xpointer(/TownBuildingSharedStats)";
        public const string TextureXPointer = "#xpointer(/Texture)";
    }
}
