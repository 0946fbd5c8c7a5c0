using HOMM5.Parser.XmlObjects;

namespace HOMM5.Parser.DataModels;

/// <summary>
/// The converter only adds to the path, text and icon lists, so they start empty. Names,
/// descriptions and icons of a skill's mastery levels share an index.
/// </summary>
public class SkillDataModel
{
    public string Id { get; set; }
    public string GameId { get; set; }
    public string BasicSkill { get; set; }
    public string HeroClass { get; set; }
    public string SkillType { get; set; }
    public List<SkillPrerequisite> Dependencies { get; set; }
    public List<string> IconsPaths { get; set; } = new();
    public List<byte[]> Icons { get; set; } = new();
    public List<string> NamesPaths { get; set; } = new();
    public List<string> Names { get; set; } = new();
    public List<string> DescsPaths { get; set; } = new();
    public List<string> Descs { get; set; } = new();
}
