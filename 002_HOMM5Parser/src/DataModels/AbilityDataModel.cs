/*
 * One ability's ids with its name and description, each text kept beside the path it belongs to.
 */
namespace HOMM5.Parser.DataModels;

public class AbilityDataModel
{
    public string Id { get; set; }
    public string GameId { get; set; }
    public string NamePath { get; set; }
    public string Name { get; set; }
    public string DescPath { get; set; }
    public string Desc { get; set; }
}
