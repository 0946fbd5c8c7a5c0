/*
 * Holds one list per data kind. Each property stays null unless its target was parsed and returned
 * a matching list.
 */
using System.Collections.Generic;
using HOMM5.Parser.DataModels;

namespace HOMM5.Parser;

public class ParsingResultModel
{
    public List<AbilityDataModel> Abilities { get; set; }
    public List<ArtifactDataModel> Artifacts { get; set; }
    public List<CreatureDataModel> Creatures { get; set; }
    public List<HeroClassDataModel> HeroClasses { get; set; }
    public List<HeroDataModel> Heroes { get; set; }
    public List<SkillDataModel> Skills { get; set; }
    public List<SpellDataModel> Spells { get; set; }
    public List<TownBuildingDataModel> TownBuildings { get; set; }
}
