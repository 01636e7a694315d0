/*
 * Checks that the add-in, already started by a shared fixture, set up three things: a root file
 * log appender whose file exists, the add-in's handler in the ItemSend delegate, and the calendar
 * ribbon group with its split button.
 */
using System.IO;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;
using Xunit;

namespace QuaroTro.Tests
{
    [Collection("add-in")]
    public class StartTests
    {
        private readonly AddInFixture outlook;

        public StartTests(AddInFixture outlook) { this.outlook = outlook; }

        [Fact]
        public void StartupConfiguresTheLogRegistersItemSendAndShowsTheCalendarButtons()
        {
            // Single() fails the test if the root logger has zero file appenders or more than one.
            var appender = ((Hierarchy)LogManager.GetRepository()).Root.Appenders.OfType<FileAppender>().Single();
            Assert.EndsWith("QuaroTro.log", appender.File);
            Assert.True(File.Exists(appender.File));

            // Reads the non-public instance field named ItemSend by reflection to get the delegate
            // whose invocation list is checked next.
            var itemSend = (System.Delegate)typeof(Application).GetField("ItemSend", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(outlook.Application);
            // The handler must be bound to the fixture's add-in instance, not merely have the
            // right method name.
            Assert.Contains(itemSend.GetInvocationList(), d => d.Method.Name == "ThisAddIn_ItemSend" && d.Target == outlook.AddIn);

            var splitButton = outlook.CalendarRibbon.Controls.OfType<RibbonSplitButton>().Single();
            Assert.Equal("Lanteno", outlook.CalendarRibbon.Controls.OfType<RibbonGroup>().Single().Label);
            // Assert.Equal compares the labels as sequences, so their order matters.
            Assert.Equal(new[] { "Schedule A Meeting", "Report A Problem", "Check updates" }, splitButton.Items.Select(b => b.Label));
            Assert.NotNull(splitButton.Image);
        }
    }
}
