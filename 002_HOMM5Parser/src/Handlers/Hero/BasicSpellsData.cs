/*
 * Holds the icon, name and description paths of one hero base spell.
 */
namespace HOMM5.Parser.Handlers.Hero;

public class BasicSpellsData
{
    public string Icon { get; set; }

    public string Name { get; set; }

    public string Desc { get; set; }
}
