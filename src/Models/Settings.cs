/*
 * Each property is read and written under its snake_case JSON name, so Settings.json and the
 * meeting data stored on appointments share these names; a renamed JSON name makes values written
 * under the old name read back as defaults.
 */
using Newtonsoft.Json;
using QuaroTro.Enums;

namespace QuaroTro.Models
{
    /// <summary>
    /// The meeting settings that the Schedule Meeting screen edits, kept in Settings.json and in the
    /// meeting data.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// Booleans missing from the JSON read as false.
        /// </summary>
        [JsonProperty("host_video")]
        public bool IsHostVideo { get; set; }

        [JsonProperty("participant_video")]
        public bool IsParticipantVideo { get; set; }

        [JsonProperty("cn_meeting")]
        public bool IsCnMeeting { get; set; }

        [JsonProperty("in_meeting")]
        public bool IsInMeeting { get; set; }

        [JsonProperty("join_before_host")]
        public bool IsCanJoinBeforeHost { get; set; }

        [JsonProperty("mute_upon_entry")]
        public bool IsMuteUponEntry { get; set; }

        [JsonProperty("watermark")]
        public bool IsWatermark { get; set; }

        [JsonProperty("use_pmi")]
        public bool IsUsePmi { get; set; }

        /// <summary>
        /// Stored with the enum's explicit values 0, 1 and 2.
        /// </summary>
        [JsonProperty("approval_type")]
        public ApprovalType ApprovalType { get; set; }

        /// <summary>
        /// Nullable, so a meeting may have no registration type; its members start at 1.
        /// </summary>
        [JsonProperty("registration_type")]
        public RegistrationType? RegistrationType { get; set; }

        /// <summary>
        /// Missing from the JSON, this reads as both, the enum's value 0.
        /// </summary>
        [JsonProperty("audio")]
        public Audio Audio { get; set; }

        /// <summary>
        /// Missing from the JSON, this reads as local, the enum's value 0.
        /// </summary>
        [JsonProperty("auto_recording")]
        public AutoRecording AutoRecording { get; set; }

        [JsonProperty("alternative_hosts")]
        public string AlternativeHosts { get; set; }

        [JsonProperty("waiting_room")]
        public bool IsWaitingRoom { get; set; }

        [JsonProperty("contact_name")]
        public string ContactName { get; set; }

        [JsonProperty("contact_email")]
        public string ContactEmail { get; set; }

        [JsonProperty("registrants_email_notification")]
        public bool IsRegistrantsEmailNotification { get; set; }

        [JsonProperty("registrants_confirmation_email")]
        public bool IsRegistrantsConfirmationEmail { get; set; }

        [JsonProperty("meeting_authentication")]
        public bool IsMeetingAuthentication { get; set; }

        [JsonProperty("authentication_option")]
        public string AuthenticationOption { get; set; }

        [JsonProperty("authentication_domains")]
        public string AuthenticationDomains { get; set; }

        [JsonProperty("show_share_button")]
        public bool IsShowShareButton { get; set; }

        [JsonProperty("allow_multiple_devices")]
        public bool IsAllowMultipleDevices { get; set; }

        [JsonProperty("encryption_type")]
        public string EncryptionType { get; set; }

        [JsonProperty("alternative_hosts_email_notification")]
        public bool IsAlternativeHostsEmailNotification { get; set; }

        [JsonProperty("approved_or_denied_countries_or_regions")]
        public ApprovedOrDeniedCountriesOrRegions ApprovedOrDeniedCountriesOrRegions { get; set; }

        /// <summary>
        /// Held with the meeting settings, so it is saved in Settings.json and the meeting data
        /// alongside them.
        /// </summary>
        [JsonProperty("dont_show_again")]
        public bool isDontShowAgain { get; set; }
    }
}
