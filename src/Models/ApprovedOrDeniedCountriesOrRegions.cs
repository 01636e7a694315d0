/*
 * JSON model of a country or region approve/deny rule with its two lists.
 */
using Newtonsoft.Json;

namespace QuaroTro.Models
{
    public class ApprovedOrDeniedCountriesOrRegions
    {
        [JsonProperty("enable")]
        public bool IsEnable { get; set; }

        [JsonProperty("Method")]
        public string Method { get; set; }

        [JsonProperty("approved_list")]
        public string[] ApprovedList { get; set; }

        [JsonProperty("denied_list")]
        public string[] DeniedList { get; set; }

        public ApprovedOrDeniedCountriesOrRegions()
        {

        }

        /// <summary>
        /// Copies IsEnable and Method, then only the list that matches Method: "approve" takes
        /// ApprovedList, "deny" takes DeniedList, and any other value leaves both null. The array
        /// reference is shared, not cloned.
        /// </summary>
        public ApprovedOrDeniedCountriesOrRegions(ApprovedOrDeniedCountriesOrRegions approvedOrDeniedCountriesOrRegions)
        {
            IsEnable = approvedOrDeniedCountriesOrRegions.IsEnable;
            Method = approvedOrDeniedCountriesOrRegions.Method;

            if (Method == "approve")
            {
                ApprovedList = approvedOrDeniedCountriesOrRegions.ApprovedList;
            }
            else if (Method == "deny")
            {
                DeniedList = approvedOrDeniedCountriesOrRegions.DeniedList;
            }
        }
    }
   
}
