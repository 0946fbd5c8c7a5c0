/*
 * Builds a zip archive of per-creature text sheets with color tags, and appends an asterisk to
 * every value that differs from the vanilla creature with the same id. Process stores the ability,
 * creature, spell and vanilla lists in fields that the helper methods read, so it has to run
 * before any of them. For each creature it picks a file name, either from a fixed table or from
 * town, level and grade. It assembles stats, cost, abilities and spells into one string and writes
 * that string as an entry under UI/CRINFO/.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using HOMM5.Parser.DataModels;
using HOMM5.Parser.XmlObjects;

namespace HOMM5.Parser.Handlers.Creature;
public class CreatureInfoGenerator
{
    /// <summary>
    /// Header color per town. A town missing from this table makes the indexer in
    /// GenerateCreatureInfo throw KeyNotFoundException.
    /// </summary>
    private readonly IReadOnlyDictionary<TownType, string> townColors = new Dictionary<TownType, string>
    {
        { TownType.TOWN_NO_TYPE, "#008080" }, //NEUTRAL
        { TownType.TOWN_HEAVEN, "#008080" }, // HAVEN
        { TownType.TOWN_INFERNO, "#f04800" }, // INFERNO
        { TownType.TOWN_NECROMANCY, "#808000" }, // NECROMANCY
        { TownType.TOWN_PRESERVE, "#00FF00" }, // ELVES
        { TownType.TOWN_DUNGEON, "#7800f0" }, // DUNGEON
        { TownType.TOWN_ACADEMY, "#008080" },
        { TownType.TOWN_FORTRESS, "#008080" },
        { TownType.TOWN_STRONGHOLD, "#FF0000" } // BARBARIAN
    };

    /// <summary>
    /// Fixed entry names that take priority over the computed name, so neutral creatures listed
    /// here still get a file.
    /// </summary>
    private readonly IReadOnlyDictionary<string, string> customNames = new Dictionary<string, string>
    {
        { "CREATURE_AIR_ELEMENTAL", "NA.txt" },
        { "CREATURE_FIRE_ELEMENTAL", "NF.txt" },
        { "CREATURE_EARTH_ELEMENTAL", "NE.txt" },
        { "CREATURE_WATER_ELEMENTAL", "NW.txt" },
        { "CREATURE_WOLF", "NWLF.txt" },
        { "CREATURE_MUMMY", "NM.txt" },
        { "CREATURE_MANTICORE", "NMNT.txt" },
        { "CREATURE_DEATH_KNIGHT", "DK.txt" },
        { "CREATURE_PHOENIX", "FF.txt" },
    };

    private readonly IReadOnlyDictionary<string, string> resourceNames = new Dictionary<string, string>
    {
        { "Wood", "дерева" },
        { "Ore", "руды" },
        { "Mercury", "ртути" },
        { "Crystal", "кристаллов" },
        { "Sulfur", "серы" },
        { "Gem", "самоцветов" },
    };

    /// <summary>
    /// If a creature has any of these abilities, GetBaseAbility leaves out the living-creature
    /// prefix.
    /// </summary>
    private readonly IReadOnlyList<string> creatureTypesAbilities = new List<string> { "ABILITY_MECHANICAL", "ABILITY_UNDEAD", "ABILITY_ELEMENTAL" };

    /// <summary>
    /// Mastery labels for the spell list; a mastery missing here throws when its spell is listed.
    /// </summary>
    private readonly IReadOnlyDictionary<Mastery, string> masteryStrings = new Dictionary<Mastery, string>
    {
        { Mastery.MASTERY_NONE, "Без навыка" },
        { Mastery.MASTERY_BASIC, "Базовый" },
        { Mastery.MASTERY_ADVANCED, "Развитый" },
        { Mastery.MASTERY_EXPERT, "Искусный" },
    };
    /// <summary>
    /// Only spells from these schools appear in the spell list; spells from any other school are
    /// dropped.
    /// </summary>
    private readonly IReadOnlyList<MagicSchool> acceptableSchools = new List<MagicSchool> { MagicSchool.MAGIC_SCHOOL_DESTRUCTIVE, MagicSchool.MAGIC_SCHOOL_DARK, MagicSchool.MAGIC_SCHOOL_LIGHT, MagicSchool.MAGIC_SCHOOL_SUMMONING };
    private readonly Dictionary<string, string> names = new();

    private List<AbilityDataModel> abilities;
    private List<CreatureDataModel> creatures;
    private List<CreatureDataModel> vanillaCreatures;
    private List<SpellDataModel> spells;

    /// <summary>
    /// Appended to any value that differs from the vanilla creature.
    /// </summary>
    private const char star = '*';

    public void Process(string path, GameMode gameMode, List<AbilityDataModel> abilityDataModels, List<CreatureDataModel> creatureDataModels, List<SpellDataModel> spellDataModels, List<CreatureDataModel> vanilaCreatures)
    {
        abilities = abilityDataModels;
        creatures = creatureDataModels;
        spells = spellDataModels;
        vanillaCreatures = vanilaCreatures;

        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        // FileMode.Create overwrites an existing archive. The using declarations dispose the
        // archive before the stream at method end, which is when the zip directory is written.
        using var file = new FileStream(Path.Combine(path, "CRINFO_NEW.pak"), FileMode.Create);
        using var archive = new ZipArchive(file, ZipArchiveMode.Create);
        foreach (var creature in creatures)
        {
            // A creature that the vanilla game lacks is compared with itself, so nothing is marked.
            var vanillaCreature = vanillaCreatures.Find(cr => cr.GameId == creature.GameId) ?? creature;
            // Both values are built before the skip check below, so lookups in
            // GenerateCreatureInfo run even for creatures that end up skipped.
            var fileName = GenerateFileName(creature);
            var creatureInfo = GenerateCreatureInfo(creature, vanillaCreature);

            if (creature.GameId == "CREATURE_UNKNOWN" || fileName == null)
            {
                continue;
            }

            // The text is UTF-16 little-endian with a byte order mark. The writer is disposed at
            // the end of each iteration, which closes the entry before the next CreateEntry;
            // create mode allows only one open entry at a time.
            using var writer = new StreamWriter(archive.CreateEntry("UI/CRINFO/" + fileName).Open(), new UnicodeEncoding(false, true));
            writer.WriteLine(creatureInfo);
        }
    }

    /// <summary>
    /// Returns null for neutral creatures without an override, which Process treats as "skip".
    /// Example: a town whose enum value is 3, level 4 and grade 1 gives "X3T4G1.txt".
    /// </summary>
    private string GenerateFileName(CreatureDataModel model)
    {
        if (this.customNames.ContainsKey(model.GameId))
        {
            return this.customNames[model.GameId];
        }

        if (model.Town == TownType.TOWN_NO_TYPE)
        {
            return null;
        }

        var grade = this.GetGrade(model);

        return $"X{Convert.ToInt16(model.Town)}T{model.Level}G{grade}.txt";
    }

    /// <summary>
    /// A creature with a base but no pair gives 2, one with both gives 1, and one with only a pair
    /// gives 0. A creature with neither gives -1, which appears in the name as "G-1".
    /// </summary>
    private int GetGrade(CreatureDataModel model)
    {
        if (model.BaseCreature != "CREATURE_UNKNOWN")
        {
            return model.PairCreature == "CREATURE_UNKNOWN" ? 2 : 1;
        }
        else if (model.PairCreature != "CREATURE_UNKNOWN")
        {
            return 0;
        }
        return -1;
    }

    /// <summary>
    /// Cost is compared on gold only; the abilities and spells sections follow the stat lines.
    /// </summary>
    private string GenerateCreatureInfo(CreatureDataModel model, CreatureDataModel vanillaModel)
    {
        return "<h5><color=" + this.townColors[model.Town] + ">" +
        ParserExtencions.FixStringLeadingBytes(model.Name, ParserExtencions.CommonEncodings.UTF16) + ":\n" +
        "<color=#FFC0CB>" +
        "Нападение: " + this.CompareValueWithVanilla(model.Attack, vanillaModel.Attack) +
        "\nЗащита: " + this.CompareValueWithVanilla(model.Defence, vanillaModel.Defence) +
        "\nУрон: " + this.CompareValuePairs((model.MinDamage, model.MaxDamage), (vanillaModel.MinDamage, vanillaModel.MaxDamage)) +
        "\nЗдоровье: " + this.CompareValueWithVanilla(model.Health, vanillaModel.Health) +
        "\n<color=#228B22>" +
        "Инициатива: " + this.CompareValueWithVanilla(model.Initiative, vanillaModel.Initiative) +
        "\n<color=#FFC0CB>" +
        "Скорость: " + this.CompareValueWithVanilla(model.Speed, vanillaModel.Speed) +
        "\nВыстрелы: " + this.ConfigurePossibleNonIntValue(model.Shots, vanillaModel.Shots) +
        "\nМана: " + this.ConfigurePossibleNonIntValue(model.ManaPoints, vanillaModel.ManaPoints) +
        "\nСила: " + this.CompareValueWithVanilla(model.Power, vanillaModel.Power) +
        "\nОпыт: " + this.CompareValueWithVanilla(model.Experience, vanillaModel.Experience) +
        "\n<color=#FFE933>" +
        "Стоимость: " + this.GenerateCostInfo(model.Cost, vanillaModel.Cost.Gold) +
        "\n   \n<color=#008080>" +
        "Способности:\n" +
        "<color=#FFC0CB>" +
        this.GenerateAbilitiesInfo(model.Abilities) +
        GenerateSpellsInfo(model.KnownSpells);
    }

    private string CompareValueWithVanilla(int value, int vanillaValue)
    {
        if (value != vanillaValue)
        {
            return $"{value}{star}";
        }

        return value.ToString();
    }

    /// <summary>
    /// A zero is shown as a word label instead of a number. Example: 0 against vanilla 12 gives
    /// that label followed by an asterisk.
    /// </summary>
    private string ConfigurePossibleNonIntValue(int value, int vanillaValue)
    {
        var str = value != 0 ? value.ToString() : "Нет";
        return value != vanillaValue ? $"{str}{star}" : str;
    }

    /// <summary>
    /// Example: (5, 8) against vanilla (5, 9) gives "5 - 8*"; a difference in either bound sets the
    /// marker.
    /// </summary>
    private string CompareValuePairs((int,int) values, (int,int) vanillaValues)
    {
        if (values.Item1 == vanillaValues.Item1 && values.Item2 == vanillaValues.Item2)
        {
            return $"{values.Item1} - {values.Item2}";
        }

        return $"{values.Item1} - {values.Item2}{star}";
    }

    /// <summary>
    /// The prefix ends with ", " so that it joins the ability list like any other item.
    /// </summary>
    private string GetBaseAbility(List<string> abilities)
    {
        if (!abilities.Any(a => creatureTypesAbilities.Contains(a)))
        {
            return "Живое существо, ";
        }

        return string.Empty;
    }

    private string GenerateAbilitiesInfo(List<string> abilities)
    {
        var result = this.GetBaseAbility(abilities);
        // Each ability id is looked up by Id; an id with no match makes Find return null, and
        // reading Name then throws.
        result = abilities.Aggregate(result, (current, ability) => current + ParserExtencions.FixStringLeadingBytes(this.abilities.Find(a => a.Id == ability).Name, ParserExtencions.CommonEncodings.UTF16) + ", ");
        // Every item ends with ", ", so removing two characters at the last comma strips the
        // trailing separator. The result is empty only for a creature with a type ability that has
        // no abilities at all.
        if (result.Length > 0)
        {
            var lastIndex = result.LastIndexOf(',');
            result = result.Remove(lastIndex, 2);
        }

        return result;
    }

    private string GenerateSpellsInfo(List<CreatureKnownSpell> spells)
    {
        if (spells.Count <= 0)
        {
            return string.Empty;
        }

        var stringResult = string.Empty;
        foreach (var spell in spells)
        {
            // An unknown spell id returns null here, and the School check below then throws.
            var spellData = this.spells.Find(s => s.GameId == spell.Spell);

            if (!this.acceptableSchools.Contains(spellData.School))
            {
                continue;
            }

            stringResult = stringResult + ParserExtencions.FixStringLeadingBytes(spellData.Name, ParserExtencions.CommonEncodings.UTF16) + " (" + this.masteryStrings[spell.Mastery] + "), ";
        }

        // Reached when every known spell was filtered out by school, so no section header is
        // written.
        if (stringResult.Length <= 0)
        {
            return string.Empty;
        }
        var lastIndex = stringResult.LastIndexOf(',');
        stringResult = stringResult.Remove(lastIndex, 2);

        return "\n    \n<color=#008080>" +
                "Заклинания:\n" +
                "<color=#FFC0CB>" +
                stringResult;
    }

    /// <summary>
    /// Gold is always shown; crystal, gem, mercury and sulfur are added only when positive.
    /// Example: gold 1400 and gem 2 against vanilla gold 1300 gives "1400 + 2 ед. самоцветов*".
    /// </summary>
    private string GenerateCostInfo(ResourceSet resources, int vanillaCost)
    {
        var result = $"{resources.Gold}";
        if (resources.Crystal > 0)
        {
            result += $" + {resources.Crystal} ед. кристаллов";
        }
        if (resources.Gem > 0)
        {
            result += $" + {resources.Gem} ед. самоцветов";
        }
        if (resources.Mercury > 0)
        {
            result += $" + {resources.Mercury} ед. ртути";
        }
        if (resources.Sulfur > 0)
        {
            result += $" + {resources.Sulfur} ед. серы";
        }
        // Only gold is compared with the vanilla cost, so a change in another resource alone
        // leaves no marker.
        if (resources.Gold != vanillaCost)
        {
            result = $"{result}{star}";
        }

        return result;
    }
}
