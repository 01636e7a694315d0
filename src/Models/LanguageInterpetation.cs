/*
 * Interpretation switch from JSON enable, plus the interpreters array, which stays null when the
 * field is absent.
 */
using Newtonsoft.Json;

namespace QuaroTro.Models
{
    public class LanguageInterpetation
    {
        [JsonProperty("enable")]
        public bool IsEnable { get; set; }

        [JsonProperty("interpreters")]
        public Interpreter[] Interpreters { get; set; }
    }
}
