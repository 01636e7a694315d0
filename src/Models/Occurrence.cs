using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;

namespace QuaroTro.Models
{
    /// <summary>
    /// One occurrence of a series: when it starts and how long it lasts.
    /// </summary>
    public class Occurrence
    {
        [JsonProperty("start_time")]
        public string StartTime { get; set; }

        [JsonProperty("duration")]
        public int Duration { get; set; }

        public Occurrence() { }

        public Occurrence(Recurrence recurrence, AppointmentItem occurrenceItem, bool isRecurring)
        {
            StartTime = occurrenceItem.Start.ToString("s");
            Duration = isRecurring ? Recurrence.Duration : occurrenceItem.Duration;
        }
    }
}
