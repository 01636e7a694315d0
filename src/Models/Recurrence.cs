using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;
using System;

namespace QuaroTro.Models
{
    /// <summary>
    /// A series' recurrence, read from its Outlook pattern. The series' first day, last day, time
    /// of day and length in minutes are kept statically for the send that reads them.
    /// </summary>
    public class Recurrence
    {
        public static DateTime RecurrenceDelay;
        public static DateTime RecurrentUntil;
        public static TimeSpan StartTime;
        public static int Duration;

        [JsonProperty("type")]
        public int Type { get; set; }

        [JsonProperty("repeat_interval")]
        public int RepeatInterval { get; set; }

        [JsonProperty("end_times")]
        public int EndTimes { get; set; }

        [JsonProperty("end_date_time")]
        public string EndDateTime { get; set; }

        public Recurrence() { }

        public Recurrence(RecurrencePattern recurrencePattern, bool isRecurring)
        {
            RecurrenceDelay = recurrencePattern.PatternStartDate.Date;
            RecurrentUntil = recurrencePattern.PatternEndDate.Date;
            StartTime = recurrencePattern.StartTime.TimeOfDay;
            Duration = recurrencePattern.Duration;

            Type = (int)recurrencePattern.RecurrenceType;
            RepeatInterval = recurrencePattern.Interval;
            EndTimes = isRecurring ? recurrencePattern.Occurrences : 1;
            EndDateTime = RecurrentUntil.Add(StartTime).ToString("s");
        }
    }
}
