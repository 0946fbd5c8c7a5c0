/*
 * One hero: ids, class and specialization, primary skill, town, starting skills, perks and spells,
 * and texts and icons each beside a path. The lists match the Editable part of AdvMapHeroShared,
 * which names them skills, perkIDs and spellIDs.
 */
using HOMM5.Parser.XmlObjects;

namespace HOMM5.Parser.DataModels;

public class HeroDataModel
{
    public string Id { get; set; }
    public string InternalName { get; set; }
    public string Xdb { get; set; }
    public string ClassId { get; set; }
    public string SpecId { get; set; }
    public HeroSkill PrimarySkill { get; set; }
    public TownType Town { get; set; }
    public List<HeroSkill> BaseSkills { get; set; }
    public List<string> BasePerks { get; set; }
    public List<string> BaseSpells { get; set; }
    /// <summary>
    /// The Spec fields sit beside the Specialization name, description and icon links of
    /// AdvMapHeroShared. Icon sits beside its FaceTexture, and Bio sits beside BiographyFileRef.
    /// </summary>
    public string SpecNamePath { get; set; }
    public string SpecName { get; set; }
    public string SpecDescPath { get; set; }
    public string SpecDesc { get; set; }
    public string SpecIconPath { get; set; }
    public byte[] SpecIcon { get; set; }
    public string IconPath { get; set; }
    public byte[] Icon { get; set; }
    public string NamePath { get; set; }
    public string Name { get; set; }
    public string BioPath { get; set; }
    public string Bio { get; set; }
}
