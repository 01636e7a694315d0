/*
 * Builds a flat camelCase JSON model of a scheduled meeting. The constructor takes top-level
 * fields from scheduleMeeting and most options from scheduleMeeting.Settings, and adds the link
 * identifiers from a TURLDetail. It picks the creator and host from the calendar selection when
 * one is set, and converts the start time to a UTC string. JbhTime and the recurrence properties
 * are not assigned by the constructor, so they keep their defaults unless a caller sets them.
 */
using System;
using Newtonsoft.Json;
using QuaroTro.Enums;

namespace QuaroTro.Models
{
    public class ScheduleMeetingConnector
    {
        [JsonProperty("turlId")]
        public string TurlId { get; set; }

        [JsonProperty("turl")]
        public string Turl { get; set; }

        [JsonProperty("creatorEmail")]
        public string CreatorEmail { get; set; }

        [JsonProperty("timezone")]
        public string Timezone { get; set; }

        [JsonProperty("agenda")]
        public string Agenda { get; set; }

        [JsonProperty("meetingType")]
        public MeetingType MeetingType { get; set; }

        [JsonProperty("isHostVideoOn")]
        public bool IsHostVideoOn { get; set; }

        [JsonProperty("isParticipantsVideoOn")]
        public bool IsParticipantsVideoOn { get; set; }

        [JsonProperty("isCNMeeting")]
        public bool IsCNMeeting { get; set; }

        [JsonProperty("isINMeeting")]
        public bool IsINMeeting { get; set; }

        [JsonProperty("jbhTime")]
        public JbhTime JbhTime { get; set; } 

        /// <summary>
        /// The initializer runs before the constructor body, which always overwrites this at its
        /// end with Settings.IsCanJoinBeforeHost.
        /// </summary>
        [JsonProperty("canJoinBeforeHost")]
        public bool IsCanJoinBeforeHost { get; set; } = true;

        [JsonProperty("isMutedUponEntry")]
        public bool IsMutedUponEntry { get; set; }

        [JsonProperty("shouldShowWatermark")]
        public bool IsWatermarkShown { get; set; }

        [JsonProperty("isUsePmi")]
        public bool IsUsePmi { get; set; }

        [JsonProperty("approvalType")]
        public ApprovalType ApprovalType { get; set; }

        /// <summary>
        /// Nullable, so a request without a registration type is written as null rather than the
        /// enum's zero value.
        /// </summary>
        [JsonProperty("registrationType")]
        public RegistrationType? RegistrationType { get; set; }

        [JsonProperty("audioMode")]
        public Audio AudioMode { get; set; }

        [JsonProperty("autoRecordingMode")]
        public AutoRecording AutoRecordingMode { get; set; }

        [JsonProperty("meetingHost")]
        public string MeetingHost { get; set; }

        [JsonProperty("alternativeHosts")]
        public string AlternativeHosts { get; set; }

        [JsonProperty("isWaitingRoom")]
        public bool IsWaitingRoom { get; set; }

        /// <summary>
        /// Holds the start time as a UTC string produced by GetUtcDateTime, not a DateTime.
        /// </summary>
        [JsonProperty("nextMeetingDate")]
        public string NextMeetingDate { get; set; }

        [JsonProperty("isRecurring")]
        public bool IsRecurring { get; set; }

        [JsonProperty("recurrentDelay")]
        public string RecurrentDelay { get; set; }

        [JsonProperty("recurrentUntil")]
        public string RecurrentUntil { get; set; }

        [JsonProperty("duration")]
        public int Duration { get; set; }

        [JsonProperty("topic")]
        public string Topic { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }

        [JsonProperty("contactName")]
        public string ContactName { get; set; }

        [JsonProperty("contactEmail")]
        public string ContactEmail { get; set; }

        [JsonProperty("isSendingRegistrationEmail")]
        public bool IsSendingRegistrationEmail { get; set; }

        [JsonProperty("isSendingConfirmationEmail")]
        public bool IsSendingConfirmationEmail { get; set; }

        [JsonProperty("isMeetingAuthentication")]
        public bool IsMeetingAuthentication { get; set; }

        [JsonProperty("authenticationOption")]
        public string AuthenticationOption { get; set; }

        [JsonProperty("authenticationDomains")]
        public string AuthenticationDomains { get; set; }

        [JsonProperty("isShareButtonShown")]
        public bool IsShareButtonShown { get; set; }

        [JsonProperty("isMultipleDevicesAllowed")]
        public bool IsMultipleDevicesAllowed { get; set; }

        [JsonProperty("encyptionType")]
        public string EncyptionType { get; set; }

        [JsonProperty("isSendingNotificationsToAlternativeHosts")]
        public bool IsSendingNotificationsToAlternativeHosts { get; set; }

        /// <summary>
        /// Requires non-null scheduleMeeting, scheduleMeeting.Settings and tURLDetail; StartTime
        /// must parse with Convert.ToDateTime under the current culture, else FormatException stops
        /// construction.
        /// </summary>
        public ScheduleMeetingConnector(ScheduleMeeting scheduleMeeting, TURLDetail tURLDetail)
        {
            // When a selection name exists, the selection's ScheduleFor (even if null) replaces
            // the request's value; the result feeds both CreatorEmail and MeetingHost.
            string scheduleFor = AppointmentDataFromSelection.Name != null ? AppointmentDataFromSelection.ScheduleFor : scheduleMeeting.ScheduleFor;

            TurlId = tURLDetail.Id;
            Turl = tURLDetail.Turl;
            CreatorEmail = scheduleFor;
            Timezone = scheduleMeeting.Timezone;
            Agenda = scheduleMeeting.Agenda;
            MeetingType = scheduleMeeting.Type;
            // From here most values are copied from Settings under renamed JSON names, e.g.
            // IsMuteUponEntry becomes isMutedUponEntry.
            IsHostVideoOn = scheduleMeeting.Settings.IsHostVideo;
            IsParticipantsVideoOn = scheduleMeeting.Settings.IsParticipantVideo;
            IsCNMeeting = scheduleMeeting.Settings.IsCnMeeting;
            IsINMeeting = scheduleMeeting.Settings.IsInMeeting;
            IsMutedUponEntry = scheduleMeeting.Settings.IsMuteUponEntry;
            IsWatermarkShown = scheduleMeeting.Settings.IsWatermark;
            IsUsePmi = scheduleMeeting.Settings.IsUsePmi;
            ApprovalType = scheduleMeeting.Settings.ApprovalType;
            RegistrationType = scheduleMeeting.Settings.RegistrationType;
            AudioMode = scheduleMeeting.Settings.Audio;
            AutoRecordingMode = scheduleMeeting.Settings.AutoRecording;
            // Same value as CreatorEmail, so the creator is always set as the meeting host.
            MeetingHost = scheduleFor;
            AlternativeHosts = scheduleMeeting.Settings.AlternativeHosts;
            IsWaitingRoom = scheduleMeeting.Settings.IsWaitingRoom;
            // StartTime is read as local clock time and shifted to UTC, e.g. 10:00 on a machine at
            // UTC+2 yields a string ending T08:00:00.
            NextMeetingDate = GetUtcDateTime(Convert.ToDateTime(scheduleMeeting.StartTime));
            Duration = scheduleMeeting.Duration;
            Topic = scheduleMeeting.Topic;
            Password = scheduleMeeting.Password;
            ContactName = scheduleMeeting.Settings.ContactName;
            ContactEmail = scheduleMeeting.Settings.ContactEmail;
            IsSendingRegistrationEmail = scheduleMeeting.Settings.IsRegistrantsEmailNotification;
            IsSendingConfirmationEmail = scheduleMeeting.Settings.IsRegistrantsConfirmationEmail;
            IsMeetingAuthentication = scheduleMeeting.Settings.IsMeetingAuthentication;
            AuthenticationOption = scheduleMeeting.Settings.AuthenticationOption;
            AuthenticationDomains = scheduleMeeting.Settings.AuthenticationDomains;
            IsShareButtonShown = scheduleMeeting.Settings.IsShowShareButton;
            IsMultipleDevicesAllowed = scheduleMeeting.Settings.IsAllowMultipleDevices;
            EncyptionType = scheduleMeeting.Settings.EncryptionType;
            IsSendingNotificationsToAlternativeHosts = scheduleMeeting.Settings.IsAlternativeHostsEmailNotification;
            IsCanJoinBeforeHost = scheduleMeeting.Settings.IsCanJoinBeforeHost;
        }

        /// <summary>
        /// Converts a time in this machine's local zone to UTC and formats it to the second, with
        /// no zone suffix and no fractions; an invalid local time, such as one skipped by a
        /// daylight-saving change, makes ConvertTimeToUtc throw ArgumentException.
        /// </summary>
        public static string GetUtcDateTime(DateTime dateTime)
        {
            return TimeZoneInfo.ConvertTimeToUtc(dateTime, TimeZoneInfo.Local).ToString("yyyy-MM-ddTHH:mm:ss");
        }
    }
}
