/*
 * Holds one hero entry of heroes.json, with its texts, portrait path and default skill ids.
 * Nullable analysis is off for this file.
 */
#nullable disable
using System.Collections.Generic;

namespace HOMM5.Parser.Handlers.Hero;

public class HeroTsModel
{
    public string Id { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public string Comment { get; set; }

    public string Image { get; set; }

    public List<string> DefaultSkillIds { get; set; }
}
