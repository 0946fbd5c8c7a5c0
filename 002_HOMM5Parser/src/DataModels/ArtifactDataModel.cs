/*
 * One artifact: type, slot and cost, with name, description and icon each beside a path. An unset
 * Type or Slot reads as its 0 member, ARTF_CLASS_MINOR or PRIMARY.
 */
namespace HOMM5.Parser.DataModels;

public class ArtifactDataModel
{
    public string Id { get; set; }
    public string GameId { get; set; }
    public ArtifactType Type { get; set; }
    public ArtifactSlot Slot { get; set; }
    public int Cost { get; set; }
    public string NamePath { get; set; }
    public string Name { get; set; }
    public string DescPath { get; set; }
    public string Desc { get; set; }
    public string IconPath { get; set; }
    public byte[] Icon { get; set; }
}
