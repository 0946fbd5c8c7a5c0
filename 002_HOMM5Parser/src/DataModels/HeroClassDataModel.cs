/*
 * One hero class: ids, a name beside its path, and its AttributeProbs and SkillProb list from
 * XmlObjects.
 */
using HOMM5.Parser.XmlObjects;

namespace HOMM5.Parser.DataModels;

public class HeroClassDataModel
{
    public string Id { get; set; }
    public string GameId { get; set; }
    public string NamePath { get; set; }
    public string Name { get; set; }
    public AttributeProbs AttributesProbs { get; set; }
    public List<SkillProb> SkillsProbs { get; set; }
}
