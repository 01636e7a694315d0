/*
 * Interpreter name with their languages, which arrive as one string, not a list.
 */
using Newtonsoft.Json;

namespace QuaroTro.Models
{
    public class Interpreter
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("languages")]
        public string Languages { get; set; }
    }
}
