/*
 * Link id and link text stored as appointment JSON, plus an IsAuthorize flag without JsonProperty,
 * which Newtonsoft writes under its own name.
 */
using Newtonsoft.Json;

namespace QuaroTro.Models
{
    /// <summary>
    /// Holds TURLDetails.
    /// </summary>
    public class TURLDetail
    {
        [JsonProperty("turlId")]
        public string Id { get; set; }

        [JsonProperty("turl")]
        public string Turl { get; set; }

        public bool IsAuthorize { get; set; }

        public TURLDetail() { }

        public TURLDetail(bool isAuthorize)
        {
            IsAuthorize = isAuthorize;
        }

    }
}
