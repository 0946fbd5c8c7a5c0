/*
 * Holds per-town resource totals, serialized by Newtonsoft.Json under the Russian resource names
 * given in each JsonProperty attribute instead of the C# property names.
 */
using Newtonsoft.Json;

namespace HOMM5.Parser.Handlers.TownBuilding
{
    public class ResourceOutputForm
    {
        [JsonProperty("Золото")]
        public int Gold { get; set; }

        [JsonProperty("Дерево")]
        public int Wood { get; set; }
        
        [JsonProperty("Руда")]
        public int Ore { get; set; }

        [JsonProperty("Кристаллы")]
        public int Crystal { get; set; }

        [JsonProperty("Самоцветы")]
        public int Gem { get; set; }

        [JsonProperty("Сера")]
        public int Sulfur { get; set; }

        [JsonProperty("Ртуть")]
        public int Mercury { get; set; }
    }
}
