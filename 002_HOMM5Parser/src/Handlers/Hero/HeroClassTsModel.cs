/*
 * Holds one hero class entry of heroes-by-race.json: its id, race name, class name and the
 * internal names of its heroes.
 */
using System.Collections.Generic;

namespace HOMM5.Parser.Handlers.Hero;

public class HeroClassTsModel
{
    public string id { get; set; }

    public string raceName { get; set; }

    public string heroName { get; set; }

    public List<string> heroIds { get; set; }
}
