/*
 * Tests the add-in's model and service classes one by one: reading link data and occurrence and
 * delegate flags from an appointment, building the connector's request body from the calendar
 * selection, the error text for each status code, loading and updating settings, and reading a
 * recurrence. Several of these keep static state (selection fields, onBeHalf, the settings
 * instance), so each test saves it first and restores it in a finally.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using Microsoft.Office.Interop.Outlook;
using QuaroTro.Enums;
using QuaroTro.Models;
using QuaroTro.ServicesBL;
using Xunit;

namespace QuaroTro.Tests
{
    [Collection("add-in")]
    public class ModelTests
    {
        private readonly AddInFixture outlook;

        public ModelTests(AddInFixture outlook) { this.outlook = outlook; }

        [Fact]
        public void TheLinkDataOfAnAppointmentTellsItsLinkItsOccurrenceAndItsDelegate()
        {
            AppointmentItem appointment = outlook.Application.CreateItem(OlItemType.olAppointmentItem);
            // Both a null item and an appointment without link data give null.
            Assert.Null(CurrentAppointmentProvider.GetTurlDetail(null));
            Assert.Null(CurrentAppointmentProvider.GetTurlDetail(appointment));

            // Link data is JSON in Mileage with turlId, turl and schedule_for_name keys.
            appointment.Mileage = "{\"turlId\":\"3\",\"turl\":\"http://localhost:8089/j/3\",\"schedule_for_name\":\"Noa Ben-David\"}";
            Assert.Equal("http://localhost:8089/j/3", CurrentAppointmentProvider.GetTurlDetail(appointment).Turl);
            Assert.False(CurrentAppointmentProvider.IsOneOccurence(appointment));

            var pattern = new RecurrencePattern { PatternStartDate = appointment.Start.Date, PatternEndDate = appointment.Start.Date.AddDays(7), StartTime = appointment.Start, Duration = 30 };
            appointment.SetRecurrencePattern(pattern);
            // Giving the master a recurrence does not make it an occurrence; only an item taken
            // from the pattern with GetOccurrence counts as one.
            Assert.False(CurrentAppointmentProvider.IsOneOccurence(appointment));
            Assert.True(CurrentAppointmentProvider.IsOneOccurence(pattern.GetOccurrence(appointment.Start)));

            // IsOnBeHalf turns true only once the schedule_for_name value is in onBeHalf; Clear
            // empties the shared set afterwards.
            Assert.False(CurrentAppointmentProvider.IsOnBeHalf(appointment));
            ThisAddIn.onBeHalf.Add("Noa Ben-David");
            try
            {
                Assert.True(CurrentAppointmentProvider.IsOnBeHalf(appointment));
            }
            finally
            {
                ThisAddIn.onBeHalf.Clear();
            }
        }

        [Fact]
        public void TheConnectorGetsTheSelectionsOwnerAndTheStartInUtc()
        {
            var start = new DateTime(2026, 12, 15, 10, 0, 0);
            var meeting = new ScheduleMeeting { Topic = "Plan", StartTime = start.ToString(), Duration = 30 };
            var turlDetail = new TURLDetail { Id = "4", Turl = "http://localhost:8089/j/4" };
            // The selection fields are static, so both are saved here and put back in the finally.
            string name = AppointmentDataFromSelection.Name, scheduleFor = AppointmentDataFromSelection.ScheduleFor;
            try
            {
                // With no Name from the selection, CreatorEmail falls back to the session's
                // current user address.
                AppointmentDataFromSelection.Name = null;
                Assert.Equal(AddInFixture.User, new ScheduleMeetingConnector(meeting, turlDetail).CreatorEmail);

                AppointmentDataFromSelection.Name = "Noa Ben-David";
                AppointmentDataFromSelection.ScheduleFor = "noa@lanteno.example";
                // With a name selected, the ScheduleFor address becomes both creator and host.
                var connector = new ScheduleMeetingConnector(meeting, turlDetail);
                Assert.Equal("noa@lanteno.example", connector.CreatorEmail);
                Assert.Equal("noa@lanteno.example", connector.MeetingHost);
                // NextMeetingDate is the local start converted to UTC and written without an
                // offset; with the machine at UTC+2, a 10:00 start is sent as 08:00.
                Assert.Equal(TimeZoneInfo.ConvertTimeToUtc(start, TimeZoneInfo.Local).ToString("yyyy-MM-ddTHH:mm:ss"), connector.NextMeetingDate);
            }
            finally
            {
                AppointmentDataFromSelection.Name = name;
                AppointmentDataFromSelection.ScheduleFor = scheduleFor;
            }
        }

        [Fact]
        public void EachConnectorErrorHasItsMessage()
        {
            // Each status code maps to its own message, and Conflict falls through to a general
            // one.
            var errors = new ErrorConnectorResponseBL();

            Assert.StartsWith("Authentication failed", errors.GetErrorResponseMessage(HttpStatusCode.Unauthorized));
            Assert.Equal("Collaboration link for this meeting is Invalid.", errors.GetErrorResponseMessage(HttpStatusCode.NotFound));
            Assert.StartsWith("Meeting has already started", errors.GetErrorResponseMessage(HttpStatusCode.MethodNotAllowed));
            Assert.StartsWith("Connection to collaboration system", errors.GetErrorResponseMessage(HttpStatusCode.InternalServerError));
            Assert.StartsWith("Something went wrong", errors.GetErrorResponseMessage(HttpStatusCode.Conflict));
        }

        [Fact]
        public void SettingsComeFromSettingsJsonOrTheDefaultsAndTakeAnUpdate()
        {
            // InitSettings is private, so it is called through reflection to reload from
            // Settings.json in the working directory; the current settings are kept and put back
            // at the end.
            var init = typeof(ApplicationSettings).GetMethod("InitSettings", BindingFlags.NonPublic | BindingFlags.Instance);
            var kept = ApplicationSettings.Instance.Settings;
            File.Delete("Settings.json");
            try
            {
                // With no file present the settings fall back to the defaults asserted below.
                init.Invoke(ApplicationSettings.Instance, null);
                var defaults = ApplicationSettings.Instance.Settings;
                Assert.Equal(Audio.both, defaults.Audio);
                Assert.Equal(ApprovalType.noRegistrationNeeded, defaults.ApprovalType);
                Assert.Equal(RegistrationType.registerOnceAttendAny, defaults.RegistrationType);
                Assert.Equal(AutoRecording.none, defaults.AutoRecording);
                Assert.True(defaults.IsCanJoinBeforeHost);
                Assert.False(defaults.isDontShowAgain);

                // A file with only some keys is still read; auto_recording 0 maps to
                // AutoRecording.local.
                File.WriteAllText("Settings.json", "{\"host_video\":true,\"auto_recording\":0,\"dont_show_again\":true}");
                init.Invoke(ApplicationSettings.Instance, null);
                var saved = ApplicationSettings.Instance.Settings;
                Assert.True(saved.IsHostVideo);
                Assert.Equal(AutoRecording.local, saved.AutoRecording);
                Assert.True(saved.isDontShowAgain);

                // UpdateSettings replaces the whole object, so the new flag is read back from
                // Instance.Settings.
                ApplicationSettings.Instance.UpdateSettings(new Settings { IsMuteUponEntry = true, RegistrationType = RegistrationType.registerOnceAttendAny });
                Assert.True(ApplicationSettings.Instance.Settings.IsMuteUponEntry);
            }
            finally
            {
                File.Delete("Settings.json");
                ApplicationSettings.Instance.Settings = kept;
            }
        }

        [Fact]
        public void ARecurrenceGivesTheSeriesDaysTimeAndLengthAsTheSendUsesThem()
        {
            AppointmentItem master = outlook.Application.CreateItem(OlItemType.olAppointmentItem);
            var pattern = new RecurrencePattern { RecurrenceType = OlRecurrenceType.olRecursWeekly, Interval = 1, PatternStartDate = new DateTime(2026, 12, 16), PatternEndDate = new DateTime(2027, 1, 6), StartTime = new DateTime(2026, 12, 16, 9, 30, 0), Duration = 40 };
            master.SetRecurrencePattern(pattern);

            // The constructor fills Recurrence's static properties from the pattern, which is why
            // they are read through the type and not the instance.
            var recurrence = new Recurrence(master.GetRecurrencePattern(), true);

            Assert.Equal(new DateTime(2026, 12, 16), Recurrence.RecurrenceDelay);
            Assert.Equal(new DateTime(2027, 1, 6), Recurrence.RecurrentUntil);
            Assert.Equal(new TimeSpan(9, 30, 0), Recurrence.StartTime);
            Assert.Equal(40, Recurrence.Duration);
            // A weekly series with interval 1 whose last day is 21 days after the first counts day
            // 0, 7, 14 and 21, giving four occurrences.
            Assert.Equal(4, recurrence.EndTimes);
            // Adding StartTime to RecurrenceDelay lands exactly on the first occurrence's start.
            Assert.Equal(new DateTime(2026, 12, 16, 9, 30, 0), pattern.GetOccurrence(Recurrence.RecurrenceDelay.Add(Recurrence.StartTime)).Start);
        }
    }
}
