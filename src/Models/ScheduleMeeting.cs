using Newtonsoft.Json;
using QuaroTro.Enums;

namespace QuaroTro.Models
{
    /// <summary>
    /// The meeting as the Schedule Meeting screen fills it; stored with the appointment under the
    /// same JSON names as OutlookMeetingInformation.
    /// </summary>
    public class ScheduleMeeting
    {
        /// <summary>
        /// True while the screen edits an existing appointment instead of making a new one.
        /// </summary>
        public static bool isUpdateAppointmentItem;

        [JsonProperty("topic")]
        public string Topic { get; set; }

        [JsonProperty("type")]
        public MeetingType Type { get; set; } = MeetingType.scheduled;

        [JsonProperty("pre_schedule")]
        public bool IsPreSchedule { get; set; }

        [JsonProperty("start_time")]
        public string StartTime { get; set; }

        [JsonProperty("duration")]
        public int Duration { get; set; }

        [JsonProperty("schedule_for")]
        public string ScheduleFor { get; set; }

        [JsonProperty("schedule_for_name")]
        public string ScheduleForName { get; set; }

        [JsonProperty("timezone")]
        public string Timezone { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }

        [JsonProperty("agenda")]
        public string Agenda { get; set; }

        [JsonProperty("tracking_fields")]
        public TrackingField[] TrackingFields { get; set; }

        [JsonProperty("recurrence")]
        public Recurrence Recurrence { get; set; }

        /// <summary>
        /// Replaced, not filled, when read from JSON, so reading a meeting leaves the shared
        /// settings as they are.
        /// </summary>
        [JsonProperty("settings", ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public Settings Settings { get; set; }

        [JsonProperty("template_id")]
        public string TemplateId { get; set; }

        /// <summary>
        /// A new meeting is scheduled for the current user with the shared application settings.
        /// </summary>
        public ScheduleMeeting()
        {
            var addressEntry = Globals.ThisAddIn.Application.Session.CurrentUser.AddressEntry;
            ScheduleFor = addressEntry.Type == "EX" ? addressEntry.GetExchangeUser().PrimarySmtpAddress : addressEntry.Address;
            ScheduleForName = addressEntry.Name;
            Settings = ApplicationSettings.Instance.Settings;
        }

        /// <summary>
        /// The copy edits the shared application settings, which take the meeting's settings.
        /// </summary>
        public ScheduleMeeting(ScheduleMeeting scheduleMeeting)
        {
            Topic = scheduleMeeting.Topic;
            Type = scheduleMeeting.Type;
            IsPreSchedule = scheduleMeeting.IsPreSchedule;
            StartTime = scheduleMeeting.StartTime;
            Duration = scheduleMeeting.Duration;
            ScheduleFor = scheduleMeeting.ScheduleFor;
            ScheduleForName = scheduleMeeting.ScheduleForName;
            Timezone = scheduleMeeting.Timezone;
            Password = scheduleMeeting.Password;
            Agenda = scheduleMeeting.Agenda;
            TrackingFields = scheduleMeeting.TrackingFields;
            Recurrence = scheduleMeeting.Recurrence;
            Settings = ApplicationSettings.Instance.Settings = scheduleMeeting.Settings;
            TemplateId = scheduleMeeting.TemplateId;
        }
    }
}
