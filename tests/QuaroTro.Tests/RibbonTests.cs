/*
 * Checks the add-in's ribbons in the fixture's Outlook: that the calendar ribbon's Report A
 * Problem button opens a support mail, which buttons an appointment window shows for each kind of
 * item and link, and that GetCustomUI returns the ribbon XML. Buttons are found through
 * RibbonBase.Controls and clicked with PerformClick.
 */
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;
using Xunit;

namespace QuaroTro.Tests
{
    [Collection("add-in")]
    public class RibbonTests
    {
        /// <summary>
        /// Link data whose schedule_for_name is the signed-in user's name.
        /// </summary>
        private const string Link = "{\"turlId\":\"5\",\"turl\":\"http://localhost:8089/j/5\",\"schedule_for_name\":\"Dana Levi\"}";
        private readonly AddInFixture outlook;

        public RibbonTests(AddInFixture outlook) { this.outlook = outlook; }

        [Fact]
        public void ReportAProblemOpensAMailToSupportWithVersionsAndTheLog()
        {
            // Single throws unless exactly one button carries this label.
            outlook.CalendarRibbon.Controls.OfType<RibbonButton>().Single(b => b.Label == "Report A Problem").PerformClick();

            var mail = (MailItem)outlook.Application.Inspectors.Last().CurrentItem;
            Assert.Equal("plugin.support@mail.example", mail.To);
            // The body must name plugin version 1.3.5 and the running Outlook's version, and the
            // log file must be the only attachment.
            Assert.Contains("Plugin version: 1.3.5", mail.Body);
            Assert.Contains("Outlook Version: " + outlook.Application.Version, mail.Body);
            Assert.Equal("QuaroTro.log", mail.Attachments.Cast<Attachment>().Single().FileName);
        }

        [Theory]
        [InlineData("no link", "Lanteno - Schedule a Meeting")]
        [InlineData("link on a single meeting", "Lanteno - Schedule a Meeting")]
        [InlineData("link on an occurrence not responded to", "")]
        [InlineData("link on an occurrence organized by another", "")]
        [InlineData("link on an occurrence organized by the user", "Cancel Link,Change Setting")]
        [InlineData("not an appointment", "Lanteno - Schedule a Meeting")]
        public void AnAppointmentWindowShowsTheButtonsItsLinkAllows(string item, string visible)
        {
            AppointmentItem appointment = outlook.Application.CreateItem(OlItemType.olAppointmentItem);
            // Every case except "no link" stores the same link data.
            appointment.Mileage = item == "no link" ? null : Link;
            object shown = appointment;
            if (item.Contains("occurrence"))
            {
                // Occurrence cases give the appointment a two-week recurrence and show the
                // occurrence at its start, with response status and organizer chosen by the case
                // text.
                appointment.SetRecurrencePattern(new RecurrencePattern { PatternStartDate = appointment.Start.Date, PatternEndDate = appointment.Start.Date.AddDays(14), StartTime = appointment.Start, Duration = 30 });
                var occurrence = appointment.GetRecurrencePattern().GetOccurrence(appointment.Start);
                occurrence.ResponseStatus = item.Contains("not responded") ? OlResponseStatus.olResponseNotResponded : OlResponseStatus.olResponseAccepted;
                occurrence.Organizer = item.Contains("another") ? "Omer Katz" : "Dana Levi";
                shown = occurrence;
            }
            else if (item == "not an appointment")
            {
                shown = outlook.Application.CreateItem(OlItemType.olMailItem);
            }

            // Loading the appointment ribbon on an inspector for the chosen item raises Load,
            // which sets each button's visibility.
            var ribbon = outlook.AddIn.LoadRibbons(new Inspector { CurrentItem = shown }, "Microsoft.Outlook.Appointment").Single();

            // Visible labels are joined in control order with commas, so an empty string means no
            // button is shown.
            Assert.Equal(visible, string.Join(",", ribbon.Controls.OfType<RibbonButton>().Where(b => b.Visible).Select(b => b.Label)));
        }

        [Fact]
        public void GetCustomUIReturnsTheEmbeddedRibbon()
        {
            string xml = new Ribbon().GetCustomUI("Microsoft.Outlook.Explorer");

            Assert.Contains("<customUI", xml);
            Assert.Contains("onLoad=\"Ribbon_Load\"", xml);
        }
    }
}
