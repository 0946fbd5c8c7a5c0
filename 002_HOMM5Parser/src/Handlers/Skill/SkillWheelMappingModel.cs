/*
 * Holds one placement on a town's skill wheel: the skill id, its section, its depth, required
 * skill ids and a free-text comment.
 */
namespace HOMM5.Parser.Handlers.Skill
{
    public class SkillWheelMappingModel
    {
        public string SkillId { get; set; }
        public string Comment { get; set; }

        public int SectionId { get; set; }
        
        public int DepthLevel { get; set; }

        public List<string> RequiredSkillIds { get; set; } = new();
    }
}
