/*
 * Exercises MeetingHandler on appointments in the fixture's Outlook: opening a new meeting window
 * from link information, adding a link to an existing appointment, writing and removing the link
 * data kept as JSON in Mileage, and the organizer check. After each call the newest inspector is
 * taken to be the window that call opened.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json.Linq;
using QuaroTro.Handlers;
using QuaroTro.Models;
using Xunit;

namespace QuaroTro.Tests
{
    [Collection("add-in")]
    public class MeetingHandlerTests
    {
        /// <summary>
        /// The id 12 matches the TURLDetail built in Information, so link data read back can be
        /// checked by id.
        /// </summary>
        private const string Turl = "http://localhost:8089/j/12";
        private readonly AddInFixture outlook;
        private readonly MeetingHandler meetingHandler = new MeetingHandler();

        public MeetingHandlerTests(AddInFixture outlook) { this.outlook = outlook; }

        /// <summary>
        /// Gives a topic, a fixed start and a 50-minute length. Passing isInviteLink false keeps
        /// the link text out of the body, as the later tests show.
        /// </summary>
        private OutlookMeetingInformation Information(string turl, bool isInviteLink = true)
        {
            var scheduleMeeting = new ScheduleMeeting { Topic = "Roadmap", StartTime = new DateTime(2026, 12, 18, 13, 0, 0).ToString(), Duration = 50 };
            return new OutlookMeetingInformation(scheduleMeeting, new ScheduleMeetingOutlook { IsInviteLink = isInviteLink }, new TURLDetail { Id = "12", Turl = turl }, null);
        }

        [Fact]
        public void ANewMeetingOpensAtItsStartWithTheLinkAndItsData()
        {
            var information = Information(Turl);
            _ = new OutlookMeetingInformation(new ScheduleMeeting(), new ScheduleMeetingOutlook(), new TURLDetail { Id = "13", Turl = Turl }, null);
            meetingHandler.CreateMeetingScreen(information, true, null);

            // The last inspector is the window CreateMeetingScreen just opened; the appointment
            // must also be in the current folder's items.
            var appointment = (AppointmentItem)outlook.Application.Inspectors.Last().CurrentItem;
            Assert.Contains(appointment, outlook.Application.ActiveExplorer().CurrentFolder.Items);
            Assert.Equal(new DateTime(2026, 12, 18, 13, 0, 0), appointment.Start);
            Assert.Equal(50, appointment.Duration);
            Assert.Equal("Roadmap", appointment.Subject);
            Assert.Equal(Turl, appointment.Location);
            Assert.Contains(Turl, appointment.Body);
            Assert.Equal("12", CurrentAppointmentProvider.GetTurlDetail(appointment).Id);
        }

        [Fact]
        public void ANewMeetingWithoutAStartOpensAtTheCalendarSelection()
        {
            // The selection is set on the calendar view, and setInitAppointment copies it into the
            // add-in's static fields before the handler reads them.
            var view = (CalendarView)outlook.Application.ActiveExplorer().CurrentView;
            view.SelectedStartTime = new DateTime(2026, 12, 22, 15, 0, 0);
            view.SelectedEndTime = new DateTime(2026, 12, 22, 15, 40, 0);
            ThisAddIn.setInitAppointment();

            var information = new OutlookMeetingInformation(new ScheduleMeeting(), new ScheduleMeetingOutlook(), new TURLDetail { Id = "12", Turl = Turl }, null);
            meetingHandler.CreateMeetingScreen(information, true, null);

            var appointment = (AppointmentItem)outlook.Application.Inspectors.Last().CurrentItem;
            // With no start in the meeting information, start and end come from the calendar
            // selection.
            Assert.Equal(view.SelectedStartTime, appointment.Start);
            Assert.Equal(view.SelectedEndTime, appointment.End);
        }

        [Fact]
        public void AnExistingMeetingKeepsItsTimeAndGetsTheLinkOnlyWhenToldToGoOn()
        {
            AppointmentItem appointment = outlook.Application.CreateItem(OlItemType.olAppointmentItem);
            appointment.Body = "Notes";
            var start = appointment.Start;
            int windows = outlook.Application.Inspectors.Count;

            // With false as the second argument, no window opens and no link data is written.
            meetingHandler.CreateMeetingScreen(Information(Turl), false, appointment);
            Assert.Equal(windows, outlook.Application.Inspectors.Count);
            Assert.Null(appointment.Mileage);

            // With true the same appointment is shown again; its start and body stay, while
            // location and link data are set even though isInviteLink is false.
            meetingHandler.CreateMeetingScreen(Information(Turl, isInviteLink: false), true, appointment);
            Assert.Same(appointment, outlook.Application.Inspectors.Last().CurrentItem);
            Assert.Equal(start, appointment.Start);
            Assert.Equal("Notes", appointment.Body);
            Assert.Equal(Turl, appointment.Location);
            Assert.NotNull(appointment.Mileage);

            var withoutTopic = new OutlookMeetingInformation(new ScheduleMeeting(), new ScheduleMeetingOutlook(), new TURLDetail { Id = "12", Turl = Turl }, null);
            // Meeting information with no topic leaves the subject set by the earlier call in
            // place.
            meetingHandler.CreateMeetingScreen(withoutTopic, true, appointment);
            Assert.Equal("Roadmap", appointment.Subject);
        }

        [Fact]
        public void WithoutALinkTheMeetingOpensWithNoLinkData()
        {
            // A null link still gives the subject, but no link data is stored.
            meetingHandler.CreateMeetingScreen(Information(null), true, null);

            var appointment = (AppointmentItem)outlook.Application.Inspectors.Last().CurrentItem;
            Assert.Equal("Roadmap", appointment.Subject);
            Assert.Null(appointment.Mileage);
            Assert.Null(CurrentAppointmentProvider.GetTurlDetail(appointment));
        }

        [Fact]
        public void TheLinkComesOffLocallyAndChangesFollowTheInviteChoice()
        {
            AppointmentItem appointment = outlook.Application.CreateItem(OlItemType.olAppointmentItem);
            appointment.Body = "Notes";
            meetingHandler.ChangeAppointment(Information(Turl), appointment);
            Assert.Contains(Turl, appointment.Body);
            // Mileage holds JSON whose keys include topic and invite_link.
            Assert.Equal("Roadmap", (string)JObject.Parse(appointment.Mileage)["topic"]);

            // Turning isInviteLink off takes the link text back out of the body, leaving only the
            // original notes, and stores invite_link as false.
            meetingHandler.ChangeAppointment(Information(Turl, isInviteLink: false), appointment);
            Assert.Equal("Notes", appointment.Body);
            Assert.False((bool)JObject.Parse(appointment.Mileage)["invite_link"]);

            meetingHandler.ChangeAppointment(Information(Turl), appointment);
            // The local delete leaves the body as it was, empties the location and clears the link
            // data.
            meetingHandler.DeleteAppointmentLocallyForAuthUser(appointment, Turl);
            Assert.Equal("Notes", appointment.Body);
            Assert.Equal(string.Empty, appointment.Location);
            Assert.Null(CurrentAppointmentProvider.GetTurlDetail(appointment));
        }

        /// <summary>
        /// The signed-in user's name, an empty organizer and a name listed in onBeHalf may change
        /// the link; the other address-book entry may not.
        /// </summary>
        [Theory]
        [InlineData("Dana Levi", true)]
        [InlineData("", true)]
        [InlineData("Noa Ben-David", true)]
        [InlineData("Omer Katz", false)]
        public void OnlyTheOrganizerOrOneActingOnItsBehalfMayChangeTheLink(string organizer, bool mayChange)
        {
            AppointmentItem appointment = outlook.Application.CreateItem(OlItemType.olAppointmentItem);
            appointment.Organizer = organizer;
            // onBeHalf is a static set shared by every test, so the name is removed again in the
            // finally.
            ThisAddIn.onBeHalf.Add("Noa Ben-David");
            try
            {
                Assert.Equal(mayChange, MeetingHandler.isMeetingOrgenizerPrivillage(appointment));
            }
            finally
            {
                ThisAddIn.onBeHalf.Remove("Noa Ben-David");
            }
        }
    }
}
