/*
 * A field name and its value, under the JSON names field and value.
 */
using Newtonsoft.Json;

namespace QuaroTro.Models
{
    public class TrackingField
    {
        [JsonProperty("field")]
        public string Field { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
