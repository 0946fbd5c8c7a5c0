/*
 * Holds one skill entry of spell.json, with its id, texts and image path. BaseId ties a mastery
 * level entry to its base skill.
 */
using Newtonsoft.Json;

namespace HOMM5.Parser.Handlers.Skill;

public class WheelSkillTemplate
{
    public string Id { get; set; }

    /// <summary>
    /// Kept in memory only: JsonIgnore leaves it out of the JSON output.
    /// </summary>
    [JsonIgnore]
    public string BaseId { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public string Comment { get; set; }

    public string Image { get; set; }
}
