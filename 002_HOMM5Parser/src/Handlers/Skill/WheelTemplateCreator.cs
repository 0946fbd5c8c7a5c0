/*
 * Turns parsed skills into spell.json entries and PNG icons under path/skills_icons, then passes
 * the entries to WheelFormGenerator. HERO_SKILL_NONE is skipped. A skill with more than one name
 * gets one entry per name, with a mastery postfix on its id and BaseId set to the skill's id. Any
 * other skill gets a single entry with its bare id and a null BaseId. Entries build up in an
 * instance field that is never cleared, so every Process call writes and passes on the entries of
 * earlier calls as well.
 */
using System.Collections.Generic;
using System.IO;
using DDSReader;
using HOMM5.Parser.DataModels;
using HOMM5.Parser.XmlObjects;
using Newtonsoft.Json;

namespace HOMM5.Parser.Handlers.Skill;

public class WheelTemplateCreator
{
    private readonly List<WheelSkillTemplate> wheelSkillTemplates = new();

    private string infoPath;

    private string iconsPath;

    /// <summary>
    /// Indexed by name position: index 0 is the bare id and index 3 is _EXTRA_EXPERT. A multi-level
    /// skill may therefore have at most four names.
    /// </summary>
    private readonly IReadOnlyList<string> baseSkillsPostfixes = new List<string>
    {
        "",
        "_ADVANCED",
        "_EXPERT",
        "_EXTRA_EXPERT",
    };

    public void Process(string path, GameMode gameMode, List<SkillDataModel> skills, List<HeroClassDataModel> heroes)
    {
        this.infoPath = path;
        // Ends with a separator because the icon file names are concatenated onto it.
        this.iconsPath = Path.Combine(path, "skills_icons") + Path.DirectorySeparatorChar;

        if (!Directory.Exists(this.infoPath))
        {
            Directory.CreateDirectory(this.infoPath);
        }

        if (!Directory.Exists(this.iconsPath))
        {
            Directory.CreateDirectory(this.iconsPath);
        }

        foreach (var skillModel in skills)
        {
            if (skillModel.GameId == "HERO_SKILL_NONE")
            {
                continue;
            }

            // For example, three names on skill S give the ids S, S_ADVANCED and S_EXPERT, each
            // with its own icon and description.
            if (skillModel.Names.Count > 1)
            {
                for (var index = 0; index < skillModel.Names.Count; index++)
                {
                    var name = skillModel.Names[index].FixStringLeadingBytes();
                    var comment = string.Empty;
                    // Descs and Icons must have at least as many entries as Names, since all three
                    // lists are read with the same index.
                    var description = skillModel.Descs[index].FixStringLeadingBytes();
                    var image = $"{skillModel.GameId}{this.baseSkillsPostfixes[index]}.png";
                    
                    var milesBurDds = new DDSImage(skillModel.Icons[index]);
                    milesBurDds.Save(this.iconsPath + skillModel.GameId + this.baseSkillsPostfixes[index] + ".png");

                    this.wheelSkillTemplates.Add(new WheelSkillTemplate
                    {
                        Id = skillModel.GameId + this.baseSkillsPostfixes[index],
                        Name = name,
                        Description = description,
                        Image = $"{gameMode}/{image}",
                        Comment = comment,
                        BaseId = skillModel.GameId,
                    });
                }
            }
            else
            {
                // With no names or descriptions the texts become empty, but Icons[0] below must
                // still exist.
                var name = skillModel.Names.Count > 0 ? skillModel.Names[0].FixStringLeadingBytes() : string.Empty;
                var comment = string.Empty;
                var description = skillModel.Descs.Count > 0 ? skillModel.Descs[0].FixStringLeadingBytes() : string.Empty;
                var image = $"{skillModel.GameId}.png";
                
                var milesBurDds = new DDSImage(skillModel.Icons[0]);
                milesBurDds.Save(this.iconsPath + skillModel.GameId + ".png");

                this.wheelSkillTemplates.Add(new WheelSkillTemplate
                {
                    Id = skillModel.GameId,
                    Name = name,
                    Description = description,
                    Image = $"{gameMode}/{image}",
                    Comment = comment,
                    BaseId = null,
                });
            }
        }

        var jsonResult = JsonConvert.SerializeObject(this.wheelSkillTemplates, Formatting.Indented);
        // infoPath gets no separator added here, so the path passed in must end with one.
        File.WriteAllText(this.infoPath + "spell.json", jsonResult);

        // The generator gets the raw skills and classes as well as the templates, including
        // BaseId, which is not in the JSON.
        var wheelFormGenerator = new WheelFormGenerator(this.infoPath, this.wheelSkillTemplates, skills, heroes);
        wheelFormGenerator.Process();
    }
}
