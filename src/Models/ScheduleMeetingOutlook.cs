/*
 * Outlook-side invite and sending options for a meeting, stored alongside it in
 * OutlookMeetingInformation.
 */
using Newtonsoft.Json;

namespace QuaroTro.Models
{
    public class ScheduleMeetingOutlook
    {
        [JsonProperty("invite_link")]
        public bool IsInviteLink { get; set; } = true;

        [JsonProperty("show_language")]
        public bool IsInviteLanguage { get; set; }

        [JsonProperty("language")]
        public string Language { get; set; }

        [JsonProperty("send_operation")]
        public bool IsSendOperation { get; set; }

        [JsonProperty("sending_type")]
        public string SendingType { get; set; }

        [JsonProperty("sent")]
        public bool IsSent { get; set; }

        /// <summary>
        /// New options default to English, with the invite link included and nothing marked sent or
        /// sending.
        /// </summary>
        public ScheduleMeetingOutlook()
        {
            Language = "English";
            IsSent = false;
            IsSendOperation = false;
        }

        /// <summary>
        /// Copies only the three display options; IsSendOperation, IsSent and SendingType start at
        /// false or null, so a copy never carries over sending state.
        /// </summary>
        public ScheduleMeetingOutlook(ScheduleMeetingOutlook scheduleMeetingOutlook)
        {
            IsInviteLink = scheduleMeetingOutlook.IsInviteLink;
            IsInviteLanguage = scheduleMeetingOutlook.IsInviteLanguage;
            Language = scheduleMeetingOutlook.Language;
        }
    }
}
