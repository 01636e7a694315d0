/*
 * JSON model for breakout rooms: an enable flag and the array of rooms.
 */
using Newtonsoft.Json;

namespace QuaroTro.Models
{
    public class BreakoutRoom
    {
        public BreakoutRoom()
        {

        }

        [JsonProperty("enable")]
        public bool IsEnable { get; set; }

        [JsonProperty("rooms")]
        public Room[] Rooms { get; set; }
    }
       
}
