/*
 * Checks how setInitAppointment reads the active explorer: the selected calendar slot, the mailbox
 * owner taken from the current folder's store ID, and calendars selected in shared navigation
 * groups. It writes into static fields on ThisAddIn and AppointmentDataFromSelection, so each test
 * changes the explorer, calls it, and restores the explorer and calls it again or clears the set.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Outlook;
using QuaroTro.Models;
using Xunit;

namespace QuaroTro.Tests
{
    [Collection("add-in")]
    public class SelectionTests
    {
        private readonly AddInFixture outlook;

        public SelectionTests(AddInFixture outlook) { this.outlook = outlook; }

        /// <summary>An Exchange store ID whose mailbox entry names the given address.</summary>
        private static string ExchangeStoreId(string address)
        {
            // Starts with four zero bytes and two 64-bit constants, each written by BitConverter
            // in the machine's byte order, giving a 20-byte prefix.
            var bytes = new byte[4].Concat(BitConverter.GetBytes(0x1A10E50510BBA138)).Concat(BitConverter.GetBytes(0xC2562A2B0008BBA1)).ToList();
            // Pads with bytes of value 1 up to 60 bytes; after the 20-byte prefix that is 40
            // bytes.
            bytes.AddRange(Enumerable.Repeat((byte)1, 60 - bytes.Count));
            bytes.AddRange(Encoding.ASCII.GetBytes("SRV\0DN\0"));
            bytes.AddRange(BitConverter.GetBytes(0xF43246E9));
            bytes.AddRange(new byte[8]);
            bytes.AddRange(BitConverter.GetBytes(16));
            // The address goes last as UTF-16 with a terminating null character.
            bytes.AddRange(Encoding.Unicode.GetBytes(address + "\0"));
            // Each byte becomes two uppercase hex digits, so the ID is twice as many characters as
            // bytes.
            return string.Concat(bytes.Select(b => b.ToString("X2")));
        }

        [Fact]
        public void TheSelectedSlotAndTheMailboxOwnerAreTaken()
        {
            var explorer = outlook.Application.ActiveExplorer();
            var view = (CalendarView)explorer.CurrentView;
            view.SelectedStartTime = new DateTime(2026, 12, 21, 10, 0, 0);
            view.SelectedEndTime = new DateTime(2026, 12, 21, 10, 45, 0);

            // On the plain store, ScheduleFor and Name come from the session's current user.
            ThisAddIn.setInitAppointment();
            Assert.Equal(view.SelectedStartTime, ThisAddIn.selectedStartTime);
            Assert.Equal(view.SelectedEndTime, ThisAddIn.selectedEndTime);
            Assert.Equal(AddInFixture.User, AppointmentDataFromSelection.ScheduleFor);
            Assert.Equal("Dana Levi", AppointmentDataFromSelection.Name);

            string plainStore = explorer.CurrentFolder.StoreID;
            // With a store ID naming the other address-book entry, that address becomes
            // ScheduleFor and its entry's name becomes Name, while CurrentUserName stays the
            // signed-in user.
            explorer.CurrentFolder.StoreID = ExchangeStoreId("omer@lanteno.example");
            try
            {
                ThisAddIn.setInitAppointment();
                Assert.Equal("omer@lanteno.example", AppointmentDataFromSelection.ScheduleFor);
                Assert.Equal("Omer Katz", AppointmentDataFromSelection.Name);
                Assert.Equal("Dana Levi", AppointmentDataFromSelection.CurrentUserName);
            }
            finally
            {
                // Putting the store back and calling setInitAppointment again leaves the static
                // fields as the other tests expect.
                explorer.CurrentFolder.StoreID = plainStore;
                ThisAddIn.setInitAppointment();
            }
        }

        [Fact]
        public void ACalendarSelectedOnBehalfIsKept()
        {
            // A people-folders group with one selected and one unselected folder: only the
            // selected folder's display name goes into onBeHalf.
            var groups = outlook.Application.ActiveExplorer().NavigationPane.Modules.Calendar.NavigationGroups;
            var shared = new NavigationGroup { GroupType = OlGroupType.olPeopleFoldersGroup };
            shared.NavigationFolders.Add(new NavigationFolder { DisplayName = "Noa Ben-David", IsSelected = true });
            shared.NavigationFolders.Add(new NavigationFolder { DisplayName = "Omer Katz", IsSelected = false });
            groups.Add(shared);
            try
            {
                ThisAddIn.setInitAppointment();
                Assert.Contains("Noa Ben-David", ThisAddIn.onBeHalf);
                Assert.DoesNotContain("Omer Katz", ThisAddIn.onBeHalf);
            }
            finally
            {
                // The group is removed and onBeHalf cleared so later tests see no extra delegate.
                groups.Remove(shared);
                ThisAddIn.onBeHalf.Clear();
            }
        }
    }
}
