/*
 * Turns parsed hero classes and heroes into heroes-by-race.json, heroes.json and a folder of PNG
 * portraits under one output path. Process first creates the folders it needs. It then builds one
 * entry per hero class, skipping HERO_CLASS_NONE. Each entry gets its id and race name from the
 * two fixed tables and lists the internal names of the heroes in that class. After that, each
 * hero's DDS icon is saved as a PNG, and the hero's perks and base skills are merged into one list
 * of skill ids. Both result lists are instance fields that are never cleared, so a second Process
 * call on the same instance also writes the earlier entries.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DDSReader;
using HOMM5.Parser.DataModels;
using HOMM5.Parser.XmlObjects;
using Newtonsoft.Json;

namespace HOMM5.Parser.Handlers.Hero;

public class WheelInfoGenerator
{
    /// <summary>
    /// Every class id other than HERO_CLASS_NONE must be a key here, or the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    private readonly IReadOnlyDictionary<string, string> _raceNameByClass = new Dictionary<string, string>
    {
        { "HERO_CLASS_KNIGHT", "Орден порядка" },
        { "HERO_CLASS_RANGER", "Лесной союз" },
        { "HERO_CLASS_NECROMANCER", "Некрополис" },
        { "HERO_CLASS_WARLOCK", "Лига теней" },
        { "HERO_CLASS_DEMON_LORD", "Инферно" },
        { "HERO_CLASS_RUNEMAGE", "Северные кланы" },
        { "HERO_CLASS_BARBARIAN", "Великая орда" },
        { "HERO_CLASS_WIZARD", "Академия волшебства" },
    };
    
    /// <summary>
    /// Needs the same keys as the race name table; each value becomes the entry's id in
    /// heroes-by-race.json.
    /// </summary>
    private readonly IReadOnlyDictionary<string, string> _tsIdByClass = new Dictionary<string, string>
    {
        { "HERO_CLASS_KNIGHT", "humans" },
        { "HERO_CLASS_RANGER", "elves" },
        { "HERO_CLASS_NECROMANCER", "necr" },
        { "HERO_CLASS_WARLOCK", "liga" },
        { "HERO_CLASS_DEMON_LORD", "demons" },
        { "HERO_CLASS_RUNEMAGE", "gnomy" },
        { "HERO_CLASS_BARBARIAN", "varvars" },
        { "HERO_CLASS_WIZARD", "magi" },
    };
    
    private readonly List<HeroClassTsModel> _heroClassTsModels = new();
    
    private readonly List<HeroTsModel> _heroTsModels = new();

    private string _infoPath;

    private string _iconsPath;

    public void Process(string path, GameMode gameMode, List<HeroDataModel> heroes, List<HeroClassDataModel> heroClassDataModels)
    {
        // No separator is appended to this path, so it must already end with one for the file
        // names added to it.
        _infoPath = path;
        // Ends with a separator because the PNG file names are concatenated onto it.
        _iconsPath = Path.Combine(path, "heroes_icons") + Path.DirectorySeparatorChar;

        if (!Directory.Exists(this._infoPath))
        {
            Directory.CreateDirectory(_infoPath);
        }

        if (!Directory.Exists(this._iconsPath))
        {
            Directory.CreateDirectory(_iconsPath);
        }

        foreach (var heroClassModel in heroClassDataModels)
        {
            if(heroClassModel.GameId == "HERO_CLASS_NONE")
                continue;

            _heroClassTsModels.Add(new HeroClassTsModel
            {
                id = _tsIdByClass[heroClassModel.GameId],
                raceName = _raceNameByClass[heroClassModel.GameId],
                heroName = heroClassModel.Name.FixStringLeadingBytes(),
                heroIds = heroes
                    .Cast<HeroDataModel>()
                    .Where(hero => hero.ClassId == heroClassModel.GameId)
                    .Select(hero => hero.InternalName)
                    .ToList()
            });
        }

        var jsonBySide = JsonConvert.SerializeObject(_heroClassTsModels, Formatting.Indented);
        File.WriteAllText(_infoPath + "heroes-by-race.json", jsonBySide);
        
        foreach (var heroModel in heroes)
        {
            // Copies BasePerks, so the skill ids added next go into the copy and not into the
            // model's list; perks come first, then skills.
            var skills = new List<string>(heroModel.BasePerks);
            ConvertBaseSkills(heroModel, ref skills);

            var name = heroModel.Name.FixStringLeadingBytes();
            var comment = null as string;
            // Matches the file name saved just below. The Image field adds the game mode as a
            // folder, giving "{gameMode}/{InternalName}.png".
            var image = $"{heroModel.InternalName}.png";
                    
            var milesBurDds = new DDSImage(heroModel.Icon);
            milesBurDds.Save(_iconsPath + heroModel.InternalName + ".png");

            _heroTsModels.Add(new HeroTsModel
            {
                Id = heroModel.InternalName,
                Name = name,
                Description = heroModel.SpecDesc.FixStringLeadingBytes(),
                Comment = comment,
                Image = $"{gameMode}/{image}",
                DefaultSkillIds = skills
            });
        }

        var jsonResult = JsonConvert.SerializeObject(_heroTsModels, Formatting.Indented);
        File.WriteAllText(_infoPath + "heroes.json", jsonResult);
    }

    /// <summary>
    /// Expands each base skill into one id per mastery level up to its own. For example, skill S at
    /// MASTERY_EXPERT adds S, S_ADVANCED and S_EXPERT.
    /// </summary>
    private void ConvertBaseSkills(HeroDataModel model, ref List<string> skills)
    {
        foreach (var baseSkill in model.BaseSkills)
        {
            switch (baseSkill.Mastery)
            {
                case Mastery.MASTERY_ADVANCED:
                    skills.Add(baseSkill.SkillID);
                    skills.Add(baseSkill.SkillID + "_ADVANCED");
                    break;
                case Mastery.MASTERY_EXPERT:
                    skills.Add(baseSkill.SkillID);
                    skills.Add(baseSkill.SkillID + "_ADVANCED");
                    skills.Add(baseSkill.SkillID + "_EXPERT");
                    break;
                case Mastery.MASTERY_EXTRA_EXPERT:
                    skills.Add(baseSkill.SkillID);
                    skills.Add(baseSkill.SkillID + "_ADVANCED");
                    skills.Add(baseSkill.SkillID + "_EXPERT");
                    skills.Add(baseSkill.SkillID + "_EXTRA_EXPERT");
                    break;
                // Any other mastery value adds only the bare skill id.
                default:
                     skills.Add(baseSkill.SkillID);
                    break;
            }
        }
    }
}
