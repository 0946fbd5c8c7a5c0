using System.IO.Compression;
using System.Text;
using System.Xml.Linq;
using HOMM5.Parser;
using HOMM5.Parser.Handlers.RMG;
using HOMM5.Parser.XmlObjects;
using Newtonsoft.Json.Linq;

namespace HOMM5Parser.Tests;

/// <summary>
/// Runs the tool's start once on the made game folder, with its vanilla copy, into a new folder.
/// </summary>
public class StartRun
{
    public readonly string Output = Path.Combine(Path.GetTempPath(), "homm5-out-" + Guid.NewGuid().ToString("N"));

    public StartRun() => Assert.Equal(0, Program.Main(new[] { FakeGame.GameFolder, FakeGame.VanillaFolder, Output, "Rta" }));

    public JToken Json(params string[] path) => JToken.Parse(File.ReadAllText(Path.Combine(path.Prepend(Output).ToArray())));
}

public class GeneratorTests : IClassFixture<StartRun>
{
    private readonly StartRun run;

    public GeneratorTests(StartRun run) => this.run = run;

    [Fact]
    public void CreatureInfoMarksWhatDiffersFromVanilla()
    {
        using var pak = ZipFile.OpenRead(Path.Combine(run.Output, "output", "crinfo", "CRINFO_NEW.pak"));
        string Read(string name) => new StreamReader(pak.GetEntry("UI/CRINFO/" + name)!.Open(), Encoding.Unicode).ReadToEnd();

        var peasant = Read("X1T1G0.txt");
        Assert.Contains("Peasant:\n<color=#FFC0CB>Нападение: 2*\nЗащита: 1\nУрон: 1 - 2\n", peasant);
        Assert.Contains("Imp:\n<color=#FFC0CB>Нападение: 4\nЗащита: 1\n", Read("X2T1G0.txt"));
        Assert.Contains("large_creature, caster\n    \n<color=#008080>Заклинания:\n<color=#FFC0CB>Magic Arrow (Базовый)", Read("NWLF.txt"));
    }

    [Fact]
    public void HeroesAreWrittenWithTheirClassAndIcon()
    {
        var hero = Assert.Single(run.Json("output", "wheel", "heroes.json"));
        var knights = run.Json("output", "wheel", "heroes-by-race.json").Single(c => (string)c["id"]! == "humans");

        Assert.Equal(("Hero1", "Sir Test", "Rta/Hero1.png"), ((string)hero["Id"]!, (string)hero["Name"]!, (string)hero["Image"]!));
        Assert.Equal(new[] { "HERO_PERK_PATHFINDING", "HERO_SKILL_LOGISTICS", "HERO_SKILL_LOGISTICS_ADVANCED" }, hero["DefaultSkillIds"]!.Values<string>());
        Assert.Equal(("Knight", "Hero1"), ((string)knights["heroName"]!, (string)knights["heroIds"]![0]!));
        Assert.True(File.Exists(Path.Combine(run.Output, "output", "wheel", "heroes_icons", "Hero1.png")));
    }

    [Fact]
    public void SkillsAreWrittenAsTemplatesAndOnTheirFactionsWheel()
    {
        var templates = run.Json("output", "wheel", "spell.json");
        var scouting = templates.Single(t => (string)t["Id"]! == "HERO_PERK_SCOUTING");
        var humans = run.Json("output", "wheel", "humans.json");

        Assert.Equal(("Scouting", "About Scouting.", "Rta/HERO_PERK_SCOUTING.png"), ((string)scouting["Name"]!, (string)scouting["Description"]!, (string)scouting["Image"]!));
        Assert.Equal("UltimateLogistics", (string)templates.Single(t => (string)t["Id"]! == "HERO_SKILL_LOGISTICS_EXTRA_EXPERT")["Name"]!);
        var wheelScouting = humans.Single(m => (string)m["SkillId"]! == "HERO_PERK_SCOUTING");
        Assert.Equal((2, 10, "HERO_PERK_PATHFINDING"), ((int)wheelScouting["DepthLevel"]!, (int)wheelScouting["SectionId"]!, (string)wheelScouting["RequiredSkillIds"]![0]!));
        Assert.Equal("(10%)", (string)humans.Single(m => (string)m["SkillId"]! == "HERO_SKILL_LOGISTICS")["Comment"]!);
        Assert.DoesNotContain(run.Json("output", "wheel", "magi.json"), m => (string)m["SkillId"]! == "HERO_PERK_SCOUTING");
        Assert.True(File.Exists(Path.Combine(run.Output, "output", "wheel", "skills_icons", "HERO_PERK_SCOUTING.png")));
    }

    [Fact]
    public void BaseSpellsAreWrittenPerHero()
    {
        var spell = Assert.Single(run.Json("output", "basic_spells.json")["Hero_01"]!);

        Assert.Equal("/gamemechanics/reftables/spells/magicarrow.txt", (string)spell["Name"]!);
        Assert.Equal("/textures/icon.dds", (string)spell["Icon"]!);
    }

    [Fact]
    public void TownCostsLeaveOutTheTavernAndCountGems()
    {
        var costs = run.Json("output", "towns_costs.json");
        var heaven = costs["TOWN_HEAVEN"]!;

        Assert.Equal((1000, 5, 3), ((int)heaven["Золото"]!, (int)heaven["Кристаллы"]!, (int)heaven["Самоцветы"]!));
        Assert.Equal(0, (int)costs["TOWN_ACADEMY"]!["Золото"]!);
    }

    [Fact]
    public void ArmyTemplatesAreWrittenIntoTheCurrentFolder()
    {
        var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "homm5-rmg-" + Guid.NewGuid().ToString("N"))).FullName;
        var previous = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(folder);
        try
        {
            new ArmyTemplatesSerializer().Run(new List<RmgArmyTemplate>
            {
                new() { Stacks = new() { new() { Creature = CreatureID.CREATURE_PEASANT, Coef = 3 } }, MinPower = 100, MaxPower = 200 },
                new() { Stacks = new() { new() { Creature = CreatureID.CREATURE_WOLF, Coef = 1 }, new() { Creature = CreatureID.CREATURE_MUMMY, Coef = 2 } }, MinPower = 300, MaxPower = 400 },
            });
        }
        finally
        {
            Directory.SetCurrentDirectory(previous);
        }

        var items = XDocument.Load(Path.Combine(folder, "TestTemplateGroup.(RMGSimpleCustomArmyTemplateGroup).xdb")).Root!.Element("Templates")!.Elements("Item").ToList();
        Assert.Equal(new[] { "rmgcustomarmy_1", "rmgcustomarmy_2" }, items.Select(i => (string)i.Attribute("id")!));
        var second = items[1].Element("RMGSimpleCustomArmyTemplate")!;
        Assert.Equal(new[] { "CREATURE_WOLF", "CREATURE_MUMMY" }, second.Element("Stacks")!.Elements("Item").Select(s => (string)s.Element("Creature")!));
        Assert.Equal(("2", "300", "400"), ((string)second.Element("Stacks")!.Elements("Item").Last().Element("Coef")!, (string)second.Element("MinPower")!, (string)second.Element("MaxPower")!));
    }
}
