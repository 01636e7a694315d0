// Stand-in for Outlook and its object model (Microsoft.Office.Interop.Outlook): an in-memory mailbox
// with only the members that the add-in calls. Plain classes stand where Outlook has COM interfaces.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0, olAppointmentItem = 1 }
    public enum OlImportance { olImportanceLow = 0, olImportanceNormal = 1, olImportanceHigh = 2 }
    public enum OlInspectorClose { olSave = 0, olDiscard = 1, olPromptForSave = 2 }
    public enum OlRecurrenceState { olApptNotRecurring = 0, olApptMaster = 1, olApptOccurrence = 2, olApptException = 3 }
    public enum OlResponseStatus { olResponseNone = 0, olResponseOrganized = 1, olResponseTentative = 2, olResponseAccepted = 3, olResponseDeclined = 4, olResponseNotResponded = 5 }
    public enum OlRecurrenceType { olRecursDaily = 0, olRecursWeekly = 1, olRecursMonthly = 2, olRecursYearly = 5 }
    public enum OlNavigationModuleType { olModuleMail = 0, olModuleCalendar = 1 }
    public enum OlGroupType { olCustomFoldersGroup = 0, olMyFoldersGroup = 1, olPeopleFoldersGroup = 2, olOtherFoldersGroup = 3 }
    public enum OlViewType { olTableView = 0, olCalendarView = 2 }

    public delegate void ApplicationEvents_11_ItemSendEventHandler(object Item, ref bool Cancel);

    /// <summary>The running Outlook: its session, main window, open inspectors and the ItemSend event.</summary>
    public class Application
    {
        public Application(NameSpace session, Explorer explorer)
        {
            Session = session;
            session.Application = this;
            this.explorer = explorer;
            explorer.Application = this;
        }

        private readonly Explorer explorer;
        /// <summary>
        /// A fixed default here, while Outlook reports the build that is actually running.
        /// </summary>
        public string Version { get; set; } = "16.0.0.0";
        public NameSpace Session { get; }
        public List<Inspector> Inspectors { get; } = new List<Inspector>();
        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;
        public event Action<object> ItemSaved;

        /// <summary>
        /// Always the explorer passed to the constructor here, while Outlook's ActiveExplorer gives
        /// null when no explorer window is open.
        /// </summary>
        public Explorer ActiveExplorer() => explorer;

        public dynamic CreateItem(OlItemType itemType)
        {
            if (itemType == OlItemType.olMailItem)
            {
                return new MailItem(this);
            }
            return new AppointmentItem { Application = this, Organizer = Session.CurrentUser.Name };
        }

        internal void Saved(object item) => ItemSaved?.Invoke(item);

        internal void Open(object item) => Inspectors.Add(new Inspector { CurrentItem = item });

        /// <summary>Raises ItemSend as Outlook does before an item goes out; true when it was not cancelled.</summary>
        internal bool Send(object item)
        {
            bool cancel = false;
            ItemSend?.Invoke(item, ref cancel);
            return !cancel;
        }
    }

    public class NameSpace
    {
        public Application Application { get; internal set; }
        public Recipient CurrentUser { get; set; }
        public List<AddressEntry> AddressEntries { get; } = new List<AddressEntry>();

        internal AddressEntry Resolve(string nameOrAddress) =>
            AddressEntries.Concat(new[] { CurrentUser.AddressEntry }).FirstOrDefault(a =>
                string.Equals(a.Address, nameOrAddress, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(a.Name, nameOrAddress, StringComparison.OrdinalIgnoreCase) ||
                string.Equals(a.GetExchangeUser()?.PrimarySmtpAddress, nameOrAddress, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>An address book entry; Type "EX" is an Exchange user, any other type holds a plain address.</summary>
    public class AddressEntry
    {
        public string Name { get; set; }
        public string Address { get; set; }
        public string Type { get; set; } = "SMTP";
        public string PrimarySmtpAddress { get; set; }

        public ExchangeUser GetExchangeUser() =>
            Type == "EX" ? new ExchangeUser { Name = Name, PrimarySmtpAddress = PrimarySmtpAddress } : null;
    }

    public class ExchangeUser
    {
        public string Name { get; set; }
        public string PrimarySmtpAddress { get; set; }
    }

    public class Recipient
    {
        public Recipient(AddressEntry entry, string typed)
        {
            AddressEntry = entry ?? new AddressEntry { Name = typed, Address = typed };
        }

        public AddressEntry AddressEntry { get; }
        public string Name => AddressEntry.Name;
        public string Address => AddressEntry.Address;
    }

    /// <summary>Recipients are resolved against the session's address entries when added.</summary>
    public class Recipients : IEnumerable
    {
        private readonly NameSpace session;
        private readonly List<Recipient> list = new List<Recipient>();

        internal Recipients(NameSpace session) { this.session = session; }

        public Recipient Add(string name)
        {
            // Outlook, unlike this stub, leaves a recipient added this way unresolved until
            // Resolve or ResolveAll is called.
            var recipient = new Recipient(session.Resolve(name), name);
            list.Add(recipient);
            return recipient;
        }

        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }

    public class Attachment
    {
        public string FileName { get; internal set; }
        public int Size { get; internal set; }
    }

    /// <summary>Attachments read the file they are given, as Outlook does.</summary>
    public class Attachments : IEnumerable
    {
        private readonly List<Attachment> list = new List<Attachment>();

        public Attachment Add(object source)
        {
            // Only a file path works here; Outlook's Add also takes an Outlook item as the source,
            // which this cast rejects with InvalidCastException.
            string path = (string)source;
            byte[] bytes;
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                bytes = new byte[stream.Length];
                stream.Read(bytes, 0, bytes.Length);
            }
            var attachment = new Attachment { FileName = Path.GetFileName(path), Size = bytes.Length };
            list.Add(attachment);
            return attachment;
        }

        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }

    public class MailItem
    {
        private readonly Application application;

        internal MailItem(Application application)
        {
            this.application = application;
            Recipients = new Recipients(application.Session);
        }

        /// <summary>
        /// To is a plain string here, apart from Recipients, while Outlook derives it from the To
        /// recipients and changes them when it is set.
        /// </summary>
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public OlImportance Importance { get; set; } = OlImportance.olImportanceNormal;
        public Recipients Recipients { get; }
        public Attachments Attachments { get; } = new Attachments();

        /// <summary>
        /// Modal is ignored: the call only adds an inspector and returns at once, where Outlook
        /// with Modal true waits until the window closes.
        /// </summary>
        public void Display(object Modal = null) => application.Open(this);
    }

    /// <summary>A calendar item: a single meeting, the master of a series or one occurrence of it.</summary>
    public class AppointmentItem
    {
        private Recipients recipients;
        private RecurrencePattern pattern;

        public Application Application { get; set; }
        public MAPIFolder Parent { get; set; }
        public string GlobalAppointmentID { get; set; } = Guid.NewGuid().ToString("N").ToUpperInvariant();
        public string Subject { get; set; }
        public string Location { get; set; }
        public string Body { get; set; }
        public string Mileage { get; set; }
        public string Organizer { get; set; }
        public DateTime Start { get; set; } = DateTime.Today.AddHours(9);
        public DateTime End { get; set; } = DateTime.Today.AddHours(9).AddMinutes(30);
        public OlResponseStatus ResponseStatus { get; set; } = OlResponseStatus.olResponseOrganized;
        public OlRecurrenceState RecurrenceState { get; set; }
        public bool IsRecurring => RecurrenceState != OlRecurrenceState.olApptNotRecurring;
        public Recipients Recipients => recipients ?? (recipients = new Recipients(Application.Session));

        public int Duration
        {
            get => (int)(End - Start).TotalMinutes;
            set => End = Start.AddMinutes(value);
        }

        /// <summary>The series' pattern; asking a single meeting for it makes it the master of a series.</summary>
        public RecurrencePattern GetRecurrencePattern()
        {
            if (pattern == null)
            {
                pattern = new RecurrencePattern { Master = this, PatternStartDate = Start.Date, PatternEndDate = Start.Date, StartTime = Start, Duration = Duration };
                RecurrenceState = OlRecurrenceState.olApptMaster;
            }
            return pattern;
        }

        public void SetRecurrencePattern(RecurrencePattern recurrencePattern)
        {
            pattern = recurrencePattern;
            pattern.Master = this;
            RecurrenceState = OlRecurrenceState.olApptMaster;
        }

        /// <summary>Saving puts a new item into the calendar.</summary>
        public void Save()
        {
            var calendar = Parent ?? Application.ActiveExplorer().CurrentFolder;
            // A saved occurrence changes nothing here, while Outlook stores a changed occurrence
            // as an exception of its series.
            if (RecurrenceState != OlRecurrenceState.olApptOccurrence && !calendar.Items.Contains(this))
            {
                calendar.Items.Add(this);
                Parent = calendar;
            }
            Application.Saved(this);
        }

        public void Close(OlInspectorClose SaveMode)
        {
            // olPromptForSave asks nothing here and closes without saving, while Outlook prompts
            // the user.
            if (SaveMode == OlInspectorClose.olSave)
            {
                Save();
            }
            Application.Inspectors.RemoveAll(i => i.CurrentItem == this);
        }

        public void Display(object Modal = null) => Application.Open(this);

        /// <summary>Sends the meeting request to its recipients; false when an ItemSend handler cancelled it.</summary>
        public bool Send() => Application.Send(new MeetingItem(this));
    }

    public class MeetingItem
    {
        private readonly AppointmentItem appointment;

        public MeetingItem(AppointmentItem appointment, string messageClass = "IPM.Schedule.Meeting.Request")
        {
            this.appointment = appointment;
            MessageClass = messageClass;
        }

        public string MessageClass { get; }
        public Recipients Recipients => appointment.Recipients;

        /// <summary>
        /// AddToCalendar is ignored and the sending appointment itself comes back, while Outlook
        /// with true adds the meeting to the calendar.
        /// </summary>
        public AppointmentItem GetAssociatedAppointment(bool AddToCalendar) => appointment;
    }

    /// <summary>A series' pattern: its occurrences fall from PatternStartDate to PatternEndDate at StartTime's time of day.</summary>
    public class RecurrencePattern
    {
        public AppointmentItem Master { get; internal set; }
        public OlRecurrenceType RecurrenceType { get; set; } = OlRecurrenceType.olRecursWeekly;
        public int Interval { get; set; } = 1;
        public DateTime PatternStartDate { get; set; }
        public DateTime PatternEndDate { get; set; }
        public DateTime StartTime { get; set; }
        public int Duration { get; set; }

        public int Occurrences => Dates().Count();

        private IEnumerable<DateTime> Dates()
        {
            for (int i = 0; ; i++)
            {
                int step = i * Interval;
                // Weekly series fall only on the start date's weekday, as there is no
                // DayOfWeekMask, while Outlook can repeat a weekly series on several days.
                DateTime day = RecurrenceType == OlRecurrenceType.olRecursDaily ? PatternStartDate.AddDays(step)
                    : RecurrenceType == OlRecurrenceType.olRecursWeekly ? PatternStartDate.AddDays(7 * step)
                    : RecurrenceType == OlRecurrenceType.olRecursMonthly ? PatternStartDate.AddMonths(step)
                    : PatternStartDate.AddYears(step);
                if (day.Date > PatternEndDate.Date)
                {
                    yield break;
                }
                yield return day.Date.Add(StartTime.TimeOfDay);
            }
        }

        /// <summary>The occurrence that starts at the given time; Outlook refuses a time that is not one.</summary>
        public AppointmentItem GetOccurrence(DateTime StartDate)
        {
            if (!Dates().Contains(StartDate))
            {
                throw new ArgumentException("No occurrence of the series starts at " + StartDate);
            }
            return new AppointmentItem
            {
                Application = Master.Application, Parent = Master.Parent, GlobalAppointmentID = Master.GlobalAppointmentID,
                Subject = Master.Subject, Location = Master.Location, Body = Master.Body, Mileage = Master.Mileage,
                Organizer = Master.Organizer, ResponseStatus = Master.ResponseStatus,
                RecurrenceState = OlRecurrenceState.olApptOccurrence, Start = StartDate, End = StartDate.AddMinutes(Duration),
            };
        }
    }

    /// <summary>
    /// Zero-based here, while Outlook's Items collection is indexed from 1.
    /// </summary>
    public class Items : List<object> { }

    public class MAPIFolder
    {
        public string Name { get; set; }
        public string StoreID { get; set; }
        public OlItemType DefaultItemType { get; set; } = OlItemType.olAppointmentItem;
        public Items Items { get; } = new Items();
    }

    public class View
    {
        public string Name { get; set; }
        public virtual OlViewType ViewType => OlViewType.olTableView;
    }

    /// <summary>The calendar view with the time slot the user selected.</summary>
    public class CalendarView : View
    {
        public Application Application { get; set; }
        public DateTime SelectedStartTime { get; set; }
        public DateTime SelectedEndTime { get; set; }
        public override OlViewType ViewType => OlViewType.olCalendarView;
    }

    public class NavigationFolder
    {
        public string DisplayName { get; set; }
        public bool IsSelected { get; set; }
    }

    public class NavigationGroup
    {
        public OlGroupType GroupType { get; set; }
        public List<NavigationFolder> NavigationFolders { get; } = new List<NavigationFolder>();
    }

    public class NavigationModule { }

    /// <summary>The navigation pane's calendar module: my calendars and the shared ones, selected or not.</summary>
    public class CalendarModule : NavigationModule
    {
        public List<NavigationGroup> NavigationGroups { get; } = new List<NavigationGroup>();
    }

    public class NavigationModules
    {
        public CalendarModule Calendar { get; } = new CalendarModule();

        public NavigationModule GetNavigationModule(OlNavigationModuleType ModuleType) =>
            ModuleType == OlNavigationModuleType.olModuleCalendar ? Calendar : new NavigationModule();
    }

    public class NavigationPane
    {
        public NavigationModules Modules { get; } = new NavigationModules();
    }

    /// <summary>The main window: the folder and view it shows and its navigation pane.</summary>
    public class Explorer
    {
        public Application Application { get; internal set; }
        public MAPIFolder CurrentFolder { get; set; }
        public View CurrentView { get; set; }
        public NavigationPane NavigationPane { get; } = new NavigationPane();
    }

    /// <summary>A window that shows one item.</summary>
    public class Inspector
    {
        public object CurrentItem { get; set; }
    }
}
