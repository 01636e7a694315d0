/*
 * Key and value string pair, serialized to JSON as lowercase key and value.
 */
using Newtonsoft.Json;

namespace QuaroTro.Models
{
    public class CustomKey
    {
        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
