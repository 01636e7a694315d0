/*
 * Snapshot of a scheduled meeting kept as JSON with the Outlook appointment: it merges the meeting
 * request fields, the link identifiers from a TURLDetail and the Outlook-side invite options into
 * one flat object. CurrentAppointmentProvider.IsOnBeHalf deserializes this shape from the
 * appointment's Mileage property and reads ScheduleForName, so the snake_case names here must stay
 * readable from values already stored on appointments.
 */
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;
using System;
using System.Resources;
using QuaroTro.Enums;

namespace QuaroTro.Models
{
    internal class OutlookMeetingInformation
    {
        [JsonProperty("topic")]
        public string Topic { get; set; }

        [JsonProperty("type")]
        public MeetingType Type { get; set; }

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

        [JsonProperty("settings")]
        public Settings Settings { get; set; }

        [JsonProperty("template_id")]
        public string TemplateId { get; set; }

        /// <summary>
        /// Uses the same turlId JSON name as TURLDetail.Id, so
        /// CurrentAppointmentProvider.GetTurlDetail can read Id and Turl back from the same stored
        /// JSON.
        /// </summary>
        [JsonProperty("turlId")]
        public string Id { get; set; }

        [JsonProperty("turl")]
        public string Turl { get; set; }

        [JsonProperty("invite_link")]
        public bool IsInviteLink { get; set; }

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
        /// Parameterless constructor lets JsonConvert create the object when reading stored meeting
        /// JSON.
        /// </summary>
        public OutlookMeetingInformation() { }

        /// <summary>
        /// Copies values field by field; scheduleMeeting, scheduleMeetingOutlook and turlDetail
        /// must be non-null, or the first access to a null one throws NullReferenceException.
        /// </summary>
        public OutlookMeetingInformation(ScheduleMeeting scheduleMeeting, ScheduleMeetingOutlook scheduleMeetingOutlook, TURLDetail turlDetail, AppointmentItem existOutlookAppointment)
        {
            Topic = scheduleMeeting.Topic;
            Type = scheduleMeeting.Type;
            IsPreSchedule = scheduleMeeting.IsPreSchedule;
            StartTime = scheduleMeeting.StartTime;
            Duration = scheduleMeeting.Duration;
            ScheduleFor = scheduleMeeting.ScheduleFor;
            // A name captured from the calendar selection takes precedence over the requested
            // ScheduleForName; IsOnBeHalf later matches this value against ThisAddIn.onBeHalf.
            ScheduleForName = AppointmentDataFromSelection.Name != null ? AppointmentDataFromSelection.Name : scheduleMeeting.ScheduleForName;
            Timezone = scheduleMeeting.Timezone;
            Password = scheduleMeeting.Password;
            Agenda = scheduleMeeting.Agenda;
            TrackingFields = scheduleMeeting.TrackingFields;
            Recurrence = scheduleMeeting.Recurrence;
            Settings = scheduleMeeting.Settings;
            TemplateId = scheduleMeeting.TemplateId;
            Id = turlDetail.Id;
            Turl = turlDetail.Turl;
            // Outlook-only invite and sending options come from scheduleMeetingOutlook, not from
            // the meeting request.
            IsInviteLink = scheduleMeetingOutlook.IsInviteLink;
            IsInviteLanguage = scheduleMeetingOutlook.IsInviteLanguage;
            Language = scheduleMeetingOutlook.Language;
            IsSendOperation = scheduleMeetingOutlook.IsSendOperation;
            SendingType = scheduleMeetingOutlook.SendingType;
            IsSent = scheduleMeetingOutlook.IsSent;
        }
    }
}
