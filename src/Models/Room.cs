using Newtonsoft.Json;

namespace QuaroTro.Models
{
    /// <summary>
    /// One breakout room and the addresses of its participants.
    /// </summary>
    public class Room
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("participants")]
        public string[] Participants { get; set; }
    }
}
