/*
 * Runs each parsing target through one shared manager over a files database on the fake game
 * folder, then checks the parsed models field by field. Each test calls Parse with a single target
 * and reads only the matching list from the result. The final test builds its own folder that
 * holds only an empty pak and expects parsing creatures there to throw.
 */
using System.IO.Compression;
using HOMM5.Parser;
using HOMM5.Parser.Parsers;
using HOMM5.Parser.Parsers.Common;

namespace HOMM5Parser.Tests;

public class ParsingTests
{
    /// <summary>
    /// Created once and reused by every test, including the one that parses a separate temporary
    /// folder.
    /// </summary>
    private static readonly ParsingManager Manager = new(new ParsersFactory());

    /// <summary>
    /// Every test except the last reads from this same database over the fake game folder.
    /// </summary>
    private static readonly FilesDatabase Game = new(FakeGame.GameFolder);

    /// <summary>
    /// Lets each test name only the target it needs.
    /// </summary>
    private static ParsingResultModel Parse(ParsingTarget target) => Manager.Parse(Game, target);

    [Fact]
    public void AbilitiesReadTheirNames()
    {
        // Single with a predicate fails when no ability or more than one ability has this id, so
        // it also rules out duplicates.
        var ability = Assert.Single(Parse(ParsingTarget.Abilities).Abilities, a => a.Id == "ABILITY_CASTER");

        Assert.Equal("caster", ability.Name);
        Assert.Equal("/text/abilities/caster.txt", ability.NamePath);
    }

    [Fact]
    public void ArtifactsReadTheirFieldsAndIcon()
    {
        // Single without a predicate requires the fake game to yield exactly one artifact.
        var artifact = Assert.Single(Parse(ParsingTarget.Artifacts).Artifacts);

        // Comparing tuples checks four fields in one assertion, and a failure shows the whole
        // tuple.
        Assert.Equal(("ARTIFACT_SWORD", ArtifactType.ARTF_CLASS_MAJOR, ArtifactSlot.PRIMARY, 3000), (artifact.Id, artifact.Type, artifact.Slot, artifact.Cost));
        Assert.Equal("Sword of Might", artifact.Name);
        Assert.Equal("/textures/icon.dds", artifact.IconPath);
        // The loaded icon must equal the fake game's DDS value.
        Assert.Equal(FakeGame.Dds, artifact.Icon);
    }

    [Fact]
    public void CreaturesReadTheNewestArchiveAndAddImpliedAbilities()
    {
        var creatures = Parse(ParsingTarget.Creatures).Creatures;
        var peasant = Assert.Single(creatures, c => c.GameId == "CREATURE_PEASANT");
        var wolf = Assert.Single(creatures, c => c.GameId == "CREATURE_WOLF");

        Assert.Equal((2, "Peasant", TownType.TOWN_HEAVEN, 15), (peasant.Attack, peasant.Name, peasant.Town, peasant.Cost.Gold));
        // The peasant gets no abilities, while the wolf below gets two, and sequence equality
        // checks their order too.
        Assert.Empty(peasant.Abilities);
        Assert.Equal(new[] { "ABILITY_LARGE_CREATURE", "ABILITY_CASTER" }, wolf.Abilities);
        // The wolf must know exactly one spell, at basic mastery.
        Assert.Equal(Mastery.MASTERY_BASIC, Assert.Single(wolf.KnownSpells).Mastery);
    }

    [Fact]
    public void HeroClassesReadNamesAndProbabilities()
    {
        var classes = Parse(ParsingTarget.HeroClasses).HeroClasses;
        var knight = Assert.Single(classes, c => c.GameId == "HERO_CLASS_KNIGHT");

        // The count is checked as well as the single knight, so extra or missing classes fail.
        Assert.Equal(9, classes.Count);
        Assert.Equal("Knight", knight.Name);
        // Index zero makes the order of the parsed skill probabilities part of the check.
        Assert.Equal(("HERO_SKILL_LOGISTICS", 10), (knight.SkillsProbs[0].SkillID, knight.SkillsProbs[0].Prob));
        Assert.Equal(40, knight.AttributesProbs.OffenceProb);
    }

    [Fact]
    public void HeroesWithWindowsLineEndingsReadClassNameAndStart()
    {
        var hero = Assert.Single(Parse(ParsingTarget.Heroes).Heroes);

        Assert.Equal(("Hero1", "HERO_CLASS_KNIGHT", TownType.TOWN_HEAVEN), (hero.Id, hero.ClassId, hero.Town));
        Assert.Equal(("Sir Test", "/mapobjects/haven/hero1name.txt"), (hero.Name, hero.NamePath));
        Assert.Equal("Leads the test.", hero.SpecDesc);
        Assert.Equal(Mastery.MASTERY_ADVANCED, Assert.Single(hero.BaseSkills).Mastery);
        Assert.Equal(new[] { "SPELL_MAGIC_ARROW" }, hero.BaseSpells);
        Assert.Equal(FakeGame.Dds, hero.Icon);
    }

    [Fact]
    public void SkillsReadEveryLevelAndPrerequisites()
    {
        var skills = Parse(ParsingTarget.Skills).Skills;
        var logistics = Assert.Single(skills, s => s.Id == "HERO_SKILL_LOGISTICS");
        var scouting = Assert.Single(skills, s => s.Id == "HERO_PERK_SCOUTING");

        Assert.Equal(new[] { "Logistics", "AdvancedLogistics", "ExpertLogistics", "UltimateLogistics" }, logistics.Names);
        // One icon for each of the four level names.
        Assert.Equal(4, logistics.Icons.Count);
        Assert.Equal("About Logistics.", logistics.Descs[0]);
        Assert.Equal(("HERO_SKILL_LOGISTICS", "SKILLTYPE_STANDART_PERK"), (scouting.BasicSkill, scouting.SkillType));
        Assert.Equal(("HERO_CLASS_KNIGHT", "HERO_PERK_PATHFINDING"), (scouting.Dependencies[0].Class, scouting.Dependencies[0].dependenciesIDs[0]));
        // HERO_SKILL_NONE parses with an empty icon list rather than failing.
        Assert.Empty(Assert.Single(skills, s => s.Id == "HERO_SKILL_NONE").Icons);
    }

    [Fact]
    public void SpellsFollowRelativeLinks()
    {
        var spell = Assert.Single(Parse(ParsingTarget.Spells).Spells);

        Assert.Equal(("SPELL_MAGIC_ARROW", MagicSchool.MAGIC_SCHOOL_DESTRUCTIVE, 5, 10f), (spell.Id, spell.School, spell.Manacost, spell.FirstSpDependedParam.PerPower));
        Assert.Equal(("Magic Arrow", "/gamemechanics/reftables/spells/magicarrow.txt"), (spell.Name, spell.NamePath));
        Assert.Equal("Hits one target.", spell.Desc);
        Assert.Equal(FakeGame.Dds, spell.Icon);
    }

    [Fact]
    public void TownBuildingsReadTypeAndCost()
    {
        var buildings = Parse(ParsingTarget.TownBuildings).TownBuildings;
        var fort = Assert.Single(buildings, b => b.BuildingType == BuildingType.TB_FORT);

        // Exactly two buildings are expected, and the fort is picked by its type.
        Assert.Equal(2, buildings.Count);
        Assert.Equal(("TOWN_HEAVEN_TB_FORT_BLD_UPG_NONE", TownType.TOWN_HEAVEN, 3, "Fort"), (fort.Id, fort.TownType, fort.TownLevel, fort.Name));
        // The gold, crystal and gem costs are checked together.
        Assert.Equal((1000, 5, 3), (fort.Cost.Gold, fort.Cost.Crystal, fort.Cost.Gem));
    }

    [Fact]
    public void MissingTableFileThrows()
    {
        // The "N" format gives 32 hex digits without hyphens, so each run gets its own folder.
        var folder = Path.Combine(Path.GetTempPath(), "homm5-" + Guid.NewGuid().ToString("N"));
        // The pak is written under data with empty contents.
        FakeGame.WritePak(Path.Combine(folder, "data", "empty.pak"), new());

        // Parsing creatures when no table file exists must throw ArgumentNullException.
        Assert.Throws<ArgumentNullException>(() => Manager.Parse(new FilesDatabase(folder), ParsingTarget.Creatures));
    }
}
