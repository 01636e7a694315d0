/*
 * One dial-in entry mapped from snake_case JSON fields; every value, including the number, stays a
 * string, so nothing is parsed or validated here.
 */
using Newtonsoft.Json;
using System;

namespace QuaroTro.Models
{
    public class GlobalDialInNumbers
    {
        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("country_name")]
        public string CountryName { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("number")]
        public string Number { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
