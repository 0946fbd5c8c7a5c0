/*
 * Builds a skill-wheel layout for each non-neutral town from wheel templates, parsed skill data
 * and hero class data, then writes one indented JSON file per town. The constructor creates an
 * empty list per town and collects the ids of disabled skills. Process walks the templates in
 * order, and every helper appends entries to those shared per-town lists. Templates without a base
 * id go through per-class prerequisite analysis, with GetDepthLevel setting depth and required
 * skills; templates with a base id are placed at depth 0 in one town or in each town whose class
 * can learn that base. The lists are never cleared, so calling Process twice appends every entry
 * again.
 */
using HOMM5.Parser.DataModels;
using HOMM5.Parser.XmlObjects;
using Newtonsoft.Json;

namespace HOMM5.Parser.Handlers.Skill
{
    public class WheelFormGenerator
    {
        /// <summary>
        /// Section number of each base skill on the wheel. The eight race skills share section 0,
        /// and each entry in the last group reuses a number from the first group, e.g.
        /// HERO_SKILL_SHATTER_DARK_MAGIC and HERO_SKILL_DARK_MAGIC both give 2. Lookups use the
        /// indexer, so a missing base id throws KeyNotFoundException.
        /// </summary>
        private readonly IReadOnlyDictionary<string, int> baseSkillsSections = new Dictionary<string, int>
        {
            { "HERO_SKILL_LOGISTICS", 10 },
            { "HERO_SKILL_WAR_MACHINES", 12 },
            { "HERO_SKILL_LEARNING", 11 },
            { "HERO_SKILL_LEADERSHIP", 9 },
            { "HERO_SKILL_LUCK", 8 },
            { "HERO_SKILL_OFFENCE", 6 },
            { "HERO_SKILL_DEFENCE", 7 },
            { "HERO_SKILL_SORCERY", 5 },
            { "HERO_SKILL_DESTRUCTIVE_MAGIC", 3 },
            { "HERO_SKILL_DARK_MAGIC", 2 },
            { "HERO_SKILL_LIGHT_MAGIC", 1 },
            { "HERO_SKILL_SUMMONING_MAGIC", 4 },

            { "HERO_SKILL_TRAINING", 0 },
            { "HERO_SKILL_GATING", 0 },
            { "HERO_SKILL_NECROMANCY", 0 },
            { "HERO_SKILL_AVENGER", 0 },
            { "HERO_SKILL_ARTIFICIER", 0 },
            { "HERO_SKILL_INVOCATION", 0 },
            { "HERO_SKILL_RUNELORE", 0 },
            { "HERO_SKILL_DEMONIC_RAGE", 0 },

            { "HERO_SKILL_SHATTER_DESTRUCTIVE_MAGIC", 3 },
            { "HERO_SKILL_SHATTER_DARK_MAGIC", 2 },
            { "HERO_SKILL_SHATTER_LIGHT_MAGIC", 1 },
            { "HERO_SKILL_SHATTER_SUMMONING_MAGIC", 4 },
            { "HERO_SKILL_BARBARIAN_LEARNING", 11 },
            { "HERO_SKILL_VOICE", 5 }
        };

        /// <summary>
        /// Base skills that belong to exactly one town; templates and class-less skills on these
        /// bases go only to that town's wheel, instead of to every town whose class can learn the
        /// base.
        /// </summary>
        private readonly IReadOnlyDictionary<string, TownType> _raceConnectedBases =
            new Dictionary<string, TownType>
            {
                { "HERO_SKILL_TRAINING", TownType.TOWN_HEAVEN },
                { "HERO_SKILL_GATING", TownType.TOWN_INFERNO },
                { "HERO_SKILL_NECROMANCY", TownType.TOWN_NECROMANCY },
                { "HERO_SKILL_AVENGER", TownType.TOWN_PRESERVE },
                { "HERO_SKILL_ARTIFICIER", TownType.TOWN_ACADEMY },
                { "HERO_SKILL_INVOCATION", TownType.TOWN_DUNGEON },
                { "HERO_SKILL_RUNELORE", TownType.TOWN_FORTRESS },
                { "HERO_SKILL_DEMONIC_RAGE", TownType.TOWN_STRONGHOLD },

                { "HERO_SKILL_SHATTER_DESTRUCTIVE_MAGIC", TownType.TOWN_STRONGHOLD },
                { "HERO_SKILL_SHATTER_DARK_MAGIC", TownType.TOWN_STRONGHOLD },
                { "HERO_SKILL_SHATTER_LIGHT_MAGIC", TownType.TOWN_STRONGHOLD },
                { "HERO_SKILL_SHATTER_SUMMONING_MAGIC", TownType.TOWN_STRONGHOLD },
                { "HERO_SKILL_BARBARIAN_LEARNING", TownType.TOWN_STRONGHOLD },
                { "HERO_SKILL_VOICE", TownType.TOWN_STRONGHOLD }
            };

        /// <summary>
        /// The eight race skills; a prerequisite depth of 3 or more under one of these is capped at
        /// 2, and class-bound skills are kept only when their base is in this list.
        /// </summary>
        private readonly IReadOnlyList<string> _raceSkills = new List<string>
        {
            "HERO_SKILL_TRAINING",
            "HERO_SKILL_GATING",
            "HERO_SKILL_NECROMANCY",
            "HERO_SKILL_AVENGER",
            "HERO_SKILL_ARTIFICIER",
            "HERO_SKILL_INVOCATION",
            "HERO_SKILL_RUNELORE",
            "HERO_SKILL_DEMONIC_RAGE"
        };

        /// <summary>
        /// One hero class per town. Lookups by town use Single over the values, so each town must
        /// appear exactly once here, and indexing by a class that is not listed throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly IReadOnlyDictionary<string, TownType> _heroClassToRaceMapping =
            new Dictionary<string, TownType>
            {
                { "HERO_CLASS_KNIGHT", TownType.TOWN_HEAVEN },
                { "HERO_CLASS_DEMON_LORD", TownType.TOWN_INFERNO },
                { "HERO_CLASS_NECROMANCER", TownType.TOWN_NECROMANCY },
                { "HERO_CLASS_RANGER", TownType.TOWN_PRESERVE },
                { "HERO_CLASS_WIZARD", TownType.TOWN_ACADEMY },
                { "HERO_CLASS_WARLOCK", TownType.TOWN_DUNGEON },
                { "HERO_CLASS_RUNEMAGE", TownType.TOWN_FORTRESS },
                { "HERO_CLASS_BARBARIAN", TownType.TOWN_STRONGHOLD }
            };

        /// <summary>
        /// File name stem per town. Process writes to generatedInfoPath + stem + ".json" by plain
        /// concatenation, so the path needs a trailing directory separator.
        /// </summary>
        private readonly IReadOnlyDictionary<TownType, string> _raceOutputFilesNames =
            new Dictionary<TownType, string>
            {
                { TownType.TOWN_HEAVEN, "humans" },
                { TownType.TOWN_INFERNO, "demons" },
                { TownType.TOWN_NECROMANCY, "necr" },
                { TownType.TOWN_PRESERVE, "elves" },
                { TownType.TOWN_DUNGEON, "liga" },
                { TownType.TOWN_ACADEMY, "magi" },
                { TownType.TOWN_FORTRESS, "gnomy" },
                { TownType.TOWN_STRONGHOLD, "varvars" }
            };

        private readonly string generatedInfoPath;
        private readonly List<WheelSkillTemplate> skillTemplates;
        private readonly List<SkillDataModel> skillsModels;
        private readonly List<HeroClassDataModel> heroClassModels;

        private readonly List<string> disabledSkills = new();
        /// <summary>
        /// Output lists keyed by town; the constructor creates one for every TownType except
        /// TOWN_NEUTRAL, and all helpers index this directly.
        /// </summary>
        private readonly Dictionary<TownType, List<SkillWheelMappingModel>> wheelMappings = new();

        public WheelFormGenerator(string path, List<WheelSkillTemplate> templates, List<SkillDataModel> skills,
            List<HeroClassDataModel> heroes)
        {
            generatedInfoPath = path;
            skillTemplates = templates;
            skillsModels = skills;
            heroClassModels = heroes;

            foreach (TownType value in Enum.GetValues(typeof(TownType)))
            {
                if (value == TownType.TOWN_NEUTRAL)
                    continue;

                wheelMappings.Add(value, new List<SkillWheelMappingModel>());
            }

            // Ids of skills that are not SKILLTYPE_SKILL and have neither a hero class nor a basic
            // skill; Process drops any prerequisite entry that references one of them.
            disabledSkills = skillsModels.Cast<SkillDataModel>()
                .Where(skill => skill.SkillType != "SKILLTYPE_SKILL" &&
                                skill.HeroClass == "HERO_CLASS_NONE" && skill.BasicSkill == "HERO_SKILL_NONE")
                .Select(skill => skill.Id)
                .ToList();
        }

        public void Process()
        {
            foreach (var skillTemplate in skillTemplates)
            {
                // If skill is basic skill
                if (skillTemplate.BaseId is null)
                {
                    // The template id must match some model's GameId; otherwise Find returns null
                    // and the next line throws.
                    var skillModel = skillsModels.Find(m => m.GameId == skillTemplate.Id)!;

                    // Continues only for skills built on a base skill, or for skills that are
                    // themselves a base listed in baseSkillsSections.
                    if (skillModel.BasicSkill != "HERO_SKILL_NONE" || baseSkillsSections.ContainsKey(skillModel.GameId))
                    {
                        // With no prerequisites, AddSkillWithBase decides placement at depth 1
                        // instead of working per class.
                        if (skillModel.Dependencies.Count == 0)
                        {
                            AddSkillWithBase(skillModel);
                            continue;
                        }

                        foreach (SkillPrerequisite dependency in skillModel.Dependencies)
                        {
                            // Each prerequisite entry is tied to one hero class and so to one
                            // town; entries without a class, or entries that need a disabled
                            // skill, add nothing.
                            if (dependency.Class == "HERO_CLASS_NONE" ||
                                dependency.dependenciesIDs.Any(s => disabledSkills.Contains(s)))
                            {
                                continue;
                            }

                            // Its a secondary ability in this town
                            var townType = _heroClassToRaceMapping[dependency.Class];

                            // If we're assigning special class skill to not its town (Raising archers of Knights) - skip
                            if (!heroClassModels.Find(cl => cl.GameId == dependency.Class)!.SkillsProbs
                                    .Any(s => s.SkillID == skillModel.BasicSkill))
                            {
                                continue;
                            }

                            // Don't add skill if it already exists
                            if (wheelMappings[townType].Any(m => m.SkillId == skillModel.GameId))
                            {
                                continue;
                            }

                            var rSkills = new List<string>();
                            // Get depthing level to place skill in level/unit tree of the wheel
                            var depth = 0;
                            // Example: skill C on base X needs B for this town's class, B (also on
                            // X) needs A, and A has no prerequisites. C, B and A each add 1,
                            // giving depth 3 and rSkills [B, A]. A prerequisite on another base is
                            // still listed in rSkills but adds no depth.
                            GetDepthLevel(skillModel, townType, skillModel.BasicSkill, ref depth, ref rSkills);

                            // If X is a race skill, that depth of 3 becomes 2.
                            if (depth >= 3 && _raceSkills.Contains(skillModel.BasicSkill))
                            {
                                depth = 2;
                            }

                            wheelMappings[townType].Add(new SkillWheelMappingModel
                            {
                                Comment = string.Empty,
                                DepthLevel = depth,
                                SectionId = baseSkillsSections[skillModel.BasicSkill],
                                RequiredSkillIds = rSkills,
                                SkillId = skillModel.GameId
                            });
                        }
                    }
                }
                else
                {
                    // If skill is default skill for each hero
                    // add it for each town/tree according to race <-> class mapping
                    if (_raceConnectedBases.ContainsKey(skillTemplate.BaseId))
                    {
                        // A BaseId tied to one town sends the template only to that town at depth
                        // 0, with a chance comment when the template id is itself a base skill.
                        wheelMappings[_raceConnectedBases[skillTemplate.BaseId]].Add(new SkillWheelMappingModel
                        {
                            SkillId = skillTemplate.Id,
                            Comment = TryGetChanceComment(_raceConnectedBases[skillTemplate.BaseId], skillTemplate.Id),
                            DepthLevel = 0,
                            SectionId = baseSkillsSections[skillTemplate.BaseId]
                        });
                    }
                    else
                    {
                        AddBaseSkillToAllRaces(skillTemplate);
                    }
                }
            }

            // Each file overwrites any earlier file of that name; a town with no stem in
            // _raceOutputFilesNames throws KeyNotFoundException.
            foreach (TownType townType in Enum.GetValues(typeof(TownType)))
            {
                if (townType == TownType.TOWN_NEUTRAL)
                    continue;

                var serialized = JsonConvert.SerializeObject(wheelMappings[townType], Formatting.Indented);
                File.WriteAllText(generatedInfoPath + _raceOutputFilesNames[townType] + ".json", serialized);
            }
        }

        /// <summary>
        /// Walks prerequisites depth-first. It adds 1 to depth for each visited skill, including
        /// the first, whose BasicSkill equals baseSkill, and appends each prerequisite id it
        /// reaches to dependencies in visit order. An id already in dependencies is not visited
        /// again, so the recursion ends even if prerequisites loop back.
        /// </summary>
        private void GetDepthLevel(SkillDataModel skill, TownType townType, string baseSkill, ref int depth,
            ref List<string> dependencies)
        {
            // Find depth and dependencies
            if (skill.BasicSkill == baseSkill)
            {
                depth++;
            }

            if (skill.Dependencies.Count > 0)
            {
                // Find dependency which belongs to this town
                var allDeps = skill.Dependencies.Cast<SkillPrerequisite>()
                    .Where(dependency => dependency.Class != "HERO_CLASS_NONE" &&
                                         _heroClassToRaceMapping[dependency.Class] == townType)
                    .Select(dependency => dependency.dependenciesIDs)
                    .FirstOrDefault();

                if (allDeps is not null)
                {
                    foreach (var skillId in allDeps)
                    {
                        if (dependencies.Any(s => s == skillId))
                        {
                            continue;
                        }

                        dependencies.Add(skillId);

                        // Every prerequisite id must exist in skillsModels; a null result fails at
                        // the recursive call's first member access.
                        var depSkill = skillsModels.Find(s => s.GameId == skillId)!;
                        GetDepthLevel(depSkill, townType, baseSkill, ref depth, ref dependencies);
                    }
                }
            }
        }


        /// <summary>
        /// For each non-neutral town, adds the template at depth 0 with a chance comment when that
        /// town's class lists the template's BaseId in SkillsProbs. BaseId is non-null because only
        /// the branch where it is set calls this.
        /// </summary>
        private void AddBaseSkillToAllRaces(WheelSkillTemplate skillTemplate)
        {
            foreach (TownType townType in Enum.GetValues(typeof(TownType)))
            {
                if (townType == TownType.TOWN_NEUTRAL)
                    continue;

                // Determine class of this town
                var thisTownClass =
                    _heroClassToRaceMapping.Single(kvp => kvp.Value == townType).Key;

                if (heroClassModels.Find(cl => cl.GameId == thisTownClass)!.SkillsProbs
                    .Any(skill => skill.SkillID == skillTemplate.BaseId))
                {
                    // This class have this skill
                    wheelMappings[townType].Add(new SkillWheelMappingModel
                    {
                        SkillId = skillTemplate.Id,
                        Comment = TryGetChanceComment(townType, skillTemplate.Id),
                        DepthLevel = 0,
                        SectionId = baseSkillsSections[skillTemplate.BaseId!]
                    });
                }
            }
        }

        /// <summary>
        /// Places a skill that has no prerequisites at depth 1. Special perks are dropped.
        /// Class-less skills go to the town of a race-connected base or to every town whose class
        /// can learn the base. Class-bound skills are kept only for race-skill bases.
        /// </summary>
        private void AddSkillWithBase(SkillDataModel skill)
        {
            if (skill.SkillType == "SKILLTYPE_SPECIAL_PERK")
                return;

            if (skill.HeroClass == "HERO_CLASS_NONE")
            {
                if (_raceConnectedBases.ContainsKey(skill.BasicSkill))
                {
                    // Probably we're dealing with daemons/demons
                    var townType = _raceConnectedBases[skill.BasicSkill];

                    wheelMappings[townType]
                        .Add(new SkillWheelMappingModel
                        {
                            SkillId = skill.GameId,
                            Comment = string.Empty,
                            DepthLevel = 1,
                            SectionId = baseSkillsSections[skill.BasicSkill]
                        });
                    return;
                }

                // Its not magical skill connected to some race, so it probably applies for more than one class
                foreach (TownType townType in Enum.GetValues(typeof(TownType)))
                {
                    if (townType == TownType.TOWN_NEUTRAL)
                        continue;

                    // Determine class of this town
                    var thisTownClass =
                        _heroClassToRaceMapping.Single(kvp => kvp.Value == townType).Key;

                    if (heroClassModels.Find(cl => cl.GameId == thisTownClass)!.SkillsProbs
                        .Any(s => s.SkillID == skill.BasicSkill))
                    {
                        // This class have it
                        wheelMappings[townType].Add(new SkillWheelMappingModel
                        {
                            SkillId = skill.GameId,
                            Comment = string.Empty,
                            DepthLevel = 1,
                            SectionId = baseSkillsSections[skill.BasicSkill]
                        });
                    }
                }
            }
            else
            {
                // There is base skill and hero class -> specialized skill
                if (skill.Id == "HERO_SKILL_RAISE_ARCHERS" || !_raceSkills.Contains(skill.BasicSkill))
                    return;

                // Throws KeyNotFoundException if HeroClass is not one of the eight mapped classes.
                var townType = _heroClassToRaceMapping[skill.HeroClass];

                // SectionId is fixed at 0, the section shared by the race skills, rather than
                // looked up from BasicSkill.
                wheelMappings[townType].Add(new SkillWheelMappingModel
                {
                    SkillId = skill.GameId,
                    Comment = string.Empty,
                    DepthLevel = 1,
                    SectionId = 0
                });
            }
        }

        /// <summary>
        /// When id is itself a key of baseSkillsSections, returns its chance from the SkillsProbs
        /// of the town's class, e.g. "(10%)" for a Prob of 10; any other id gives an empty string.
        /// For a base id, the class must have a SkillsProbs entry for it, or the null entry is
        /// dereferenced.
        /// </summary>
        private string TryGetChanceComment(TownType town, string id)
        {
            if (baseSkillsSections.ContainsKey(id))
            {
                var heroClass =
                    _heroClassToRaceMapping.Single(kvp => kvp.Value == town).Key;

                var skillprob = heroClassModels.Find(cl => cl.GameId == heroClass)!.SkillsProbs
                    .Find(p => p.SkillID == id);

                return $"({skillprob!.Prob}%)";
            }

            return string.Empty;
        }
    }
}
