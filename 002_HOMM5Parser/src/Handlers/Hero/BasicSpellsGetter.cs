/*
 * Reads heroes.json and spells.json from data/generated under a root path. It then writes, for
 * each hero, the icon, name and description paths of that hero's base spells. Towns are taken in
 * enum order, skipping the neutral town, and heroes within a town are sorted by internal name. One
 * counter runs across all towns, so keys continue from town to town: "Hero_01", "Hero_02" and so
 * on. The constructor does all the reading, and Process only builds the result and writes it to
 * output/basic_spells.json.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using HOMM5.Parser.DataModels;
using HOMM5.Parser.XmlObjects;
using Newtonsoft.Json;

namespace HOMM5.Parser.Handlers.Hero;

public class BasicSpellsGetter
{
    private readonly List<HeroDataModel> heroesModels;

    private readonly List<SpellDataModel> spellsModels;

    private readonly string resultPath;

    public BasicSpellsGetter(string path)
    {
        // The trailing separator is needed because the JSON file names are appended below by plain
        // concatenation.
        var pathInfo = Path.Combine(path, "data", "generated") + Path.DirectorySeparatorChar;
        this.resultPath = Path.Combine(path, "output", "basic_spells.json");
        this.heroesModels = JsonConvert.DeserializeObject<List<HeroDataModel>>(File.ReadAllText(pathInfo + "heroes.json"));
        this.spellsModels = JsonConvert.DeserializeObject<List<SpellDataModel>>(File.ReadAllText(pathInfo + "spells.json"));
    }

    public void Process()
    {
        // Counts heroes across every town, so each key is unique and Add at the dictionary never
        // meets a duplicate.
        var curr = 1;
        var result = new Dictionary<string, List<BasicSpellsData>>();
        foreach (TownType tt in Enum.GetValues(typeof(TownType)))
        {
            if (tt == TownType.TOWN_NEUTRAL)
            {
                continue;
            }

            var heroesByTown = this.heroesModels.Where(h => h.Town == tt).ToList();
            foreach (var hero in heroesByTown.OrderBy(h => h.InternalName).ToList())
            {
                // Pads one-digit numbers only: 7 becomes "07" and 12 stays "12". From 100 up the
                // key has three digits.
                var longCur = curr >= 10 ? curr.ToString() : $"0{curr}";
                Trace.WriteLine("Hero " + hero.InternalName);
                var baseSpells = hero.BaseSpells;

                // The check only logs to Trace; a hero without this spell is still written with
                // its other spells.
                if (!baseSpells.Contains("SPELL_UNIVERSE_DISABLE_SIMULTANEOUS_TURNS"))
                {
                    Trace.WriteLine("Hero " + hero.InternalName + " doesn't have sim turns spell");
                }
                result.Add("Hero_" + longCur, new List<BasicSpellsData>());
                // Spells keep the order of the hero's BaseSpells list.
                foreach (var spell in baseSpells.Select(this.FindSpellByString))
                {
                    result["Hero_" + longCur].Add(new BasicSpellsData
                    {
                        Icon = spell.IconPath,
                        Name = spell.NamePath,
                        Desc = spell.DescPath,
                    });
                }

                curr++;
            }
        }

        File.WriteAllText(this.resultPath, JsonConvert.SerializeObject(result, Formatting.Indented));
    }

    /// <summary>
    /// List.Find returns null when no spell has this Id.
    /// </summary>
    private SpellDataModel FindSpellByString(string baseSpell)
    {
        return this.spellsModels.Find(s => s.Id == baseSpell);
    }
}
