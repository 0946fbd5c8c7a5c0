using HOMM5.Parser.Handlers.Creature;
using HOMM5.Parser.Handlers.Hero;
using HOMM5.Parser.Handlers.Skill;
using HOMM5.Parser.Handlers.TownBuilding;
using HOMM5.Parser.Parsers;
using HOMM5.Parser.Parsers.Common;
using Newtonsoft.Json;

namespace HOMM5.Parser;

/// <summary>
/// The tool's start. Parses a game folder, and the creatures of the unmodded (vanilla) game to
/// mark what changed, writes heroes, spells and town buildings to "data/generated" under the
/// output folder, then runs the generators, which write under "output" there.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 4)
        {
            Console.Error.WriteLine($"Usage: HOMM5Parser <game folder> <vanilla game folder> <output folder> <{string.Join('|', Enum.GetNames<GameMode>())}>");
            return 1;
        }

        var gameMode = Enum.Parse<GameMode>(args[3]);
        var parsingManager = new ParsingManager(new ParsersFactory());
        var result = parsingManager.Parse(new FilesDatabase(args[0]));
        var vanillaCreatures = parsingManager.Parse(new FilesDatabase(args[1]), ParsingTarget.Creatures).Creatures;

        var appPath = args[2];
        var generatedPath = Path.Combine(appPath, "data", "generated");
        Directory.CreateDirectory(generatedPath);
        File.WriteAllText(Path.Combine(generatedPath, "heroes.json"), JsonConvert.SerializeObject(result.Heroes));
        File.WriteAllText(Path.Combine(generatedPath, "spells.json"), JsonConvert.SerializeObject(result.Spells));
        File.WriteAllText(Path.Combine(generatedPath, "town_buildings.json"), JsonConvert.SerializeObject(result.TownBuildings));

        // The wheel generators write their own heroes.json, so they get a folder of their own.
        var outputPath = Path.Combine(appPath, "output");
        var wheelPath = Path.Combine(outputPath, "wheel") + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(outputPath);
        new CreatureInfoGenerator().Process(Path.Combine(outputPath, "crinfo"), gameMode, result.Abilities, result.Creatures, result.Spells, vanillaCreatures);
        new WheelInfoGenerator().Process(wheelPath, gameMode, result.Heroes, result.HeroClasses);
        new WheelTemplateCreator().Process(wheelPath, gameMode, result.Skills, result.HeroClasses);
        new BasicSpellsGetter(appPath).Process();
        new TownCostCalculator(appPath).Process();
        return 0;
    }
}
