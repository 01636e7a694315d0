// Stand-in for Outlook's host part: reads a mailbox file, makes the stand-in Outlook from it, starts the
// add-in as VSTO does, then carries out the steps of the command line, printing what Outlook shows.
// OutlookHost.exe MAILBOX.json [click "LABEL" | open "SUBJECT" | send] ...
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Newtonsoft.Json.Linq;

namespace OutlookHost
{
    /// <summary>
    /// Runs the add-in inside an Outlook object model built from a mailbox JSON file, drives it
    /// through command-line steps and prints each window opened and the front window's ribbon
    /// buttons.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Built by MakeOutlook; Run reads its Inspectors after every step, so MakeOutlook must run
        /// before the first Run.
        /// </summary>
        private static Application outlook;
        private static QuaroTro.ThisAddIn addIn;
        /// <summary>
        /// The explorer after start, then whichever inspector opened last; click looks up its
        /// ribbons and send needs it to be an Inspector.
        /// </summary>
        private static object frontWindow;
        /// <summary>
        /// Ribbons loaded per window, keyed by the explorer or inspector object they were loaded
        /// for.
        /// </summary>
        private static readonly Dictionary<object, List<RibbonBase>> ribbons = new Dictionary<object, List<RibbonBase>>();
        /// <summary>
        /// How many inspectors have already been reported; Run treats inspectors past this count as
        /// newly opened.
        /// </summary>
        private static int inspectorsShown;

        public static int Main(string[] args)
        {
            // Without a mailbox path the usage line is printed and exit code 2 returned.
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: OutlookHost.exe MAILBOX.json [click \"LABEL\" | open \"SUBJECT\" | send] ...");
                return 2;
            }
            // The whole parsed mailbox is kept so that only calendar.appointments is replaced on
            // exit and every other key is written back as read.
            var mailbox = JObject.Parse(File.ReadAllText(args[0]));
            var calendar = MakeOutlook(mailbox);

            // The add-in gets the Application through this service container rather than from a
            // running Outlook.
            var services = new ServiceContainer();
            services.AddService(typeof(Application), outlook);
            addIn = new QuaroTro.ThisAddIn(new Microsoft.Office.Tools.Outlook.Factory(), services);
            // Start runs the entry point's three initialization calls in order, then loads the
            // explorer ribbons; if any of it throws, Run prints the error and the steps still run.
            Run("start", () =>
            {
                IEntryPoint entryPoint = addIn;
                entryPoint.Initialize();
                entryPoint.InitializeDataBindings();
                entryPoint.FinishInitialization();
                frontWindow = outlook.ActiveExplorer();
                ribbons[frontWindow] = addIn.LoadRibbons(frontWindow, "Microsoft.Outlook.Explorer");
            });

            for (int i = 1; i < args.Length; i++)
            {
                string step = args[i];
                // send takes no argument, the last token gets null, any other step consumes the
                // next token: for click New send open Weekly, i=1 takes New, i=3 is send, i=4
                // takes Weekly.
                string argument = step == "send" || i + 1 == args.Length ? null : args[++i];
                Run(argument == null ? step : $"{step} \"{argument}\"", () => Step(step, argument, calendar));
            }

            // Shutdown runs even after failed steps, before the calendar is written back.
            Run("shutdown", () => ((IEntryPoint)addIn).OnShutdown());
            // Only AppointmentItems are written; any other item in the folder is dropped from the
            // file.
            mailbox["calendar"]["appointments"] = new JArray(calendar.Items.OfType<AppointmentItem>().Select(Write));
            File.WriteAllText(args[0], mailbox.ToString());
            Console.WriteLine($"mailbox written to {args[0]}");
            return 0;
        }

        private static MAPIFolder MakeOutlook(JObject mailbox)
        {
            var session = new NameSpace { CurrentUser = new Recipient(mailbox["currentUser"].ToObject<AddressEntry>(), null) };
            session.AddressEntries.AddRange(mailbox["addressEntries"].ToObject<List<AddressEntry>>());
            var data = mailbox["calendar"];
            var calendar = new MAPIFolder { Name = (string)data["name"], StoreID = (string)data["storeId"] };
            var explorer = new Explorer { CurrentFolder = calendar };
            // The Application is created before the view because the CalendarView refers back to
            // it.
            outlook = new Application(session, explorer);
            explorer.CurrentView = new CalendarView
            {
                Name = "Calendar", Application = outlook,
                SelectedStartTime = (DateTime)data["selectedStart"], SelectedEndTime = (DateTime)data["selectedEnd"],
            };
            // The user's own calendar goes selected into the My Folders group, shared calendars
            // into the People group.
            var myCalendars = new NavigationGroup { GroupType = OlGroupType.olMyFoldersGroup };
            myCalendars.NavigationFolders.Add(new NavigationFolder { DisplayName = calendar.Name, IsSelected = true });
            var shared = new NavigationGroup { GroupType = OlGroupType.olPeopleFoldersGroup };
            shared.NavigationFolders.AddRange(mailbox["sharedCalendars"].ToObject<List<NavigationFolder>>());
            explorer.NavigationPane.Modules.Calendar.NavigationGroups.AddRange(new[] { myCalendars, shared });

            foreach (JObject item in data["appointments"])
            {
                var appointment = item.ToObject<AppointmentItem>();
                // Application and Parent are set before the item joins the folder; a recurrence
                // pattern is attached only when the JSON has a recurrence key.
                appointment.Application = outlook;
                appointment.Parent = calendar;
                if (item["recurrence"] != null)
                {
                    appointment.SetRecurrencePattern(item["recurrence"].ToObject<RecurrencePattern>());
                }
                calendar.Items.Add(appointment);
            }
            // Prints every save; a saved item that is not an appointment prints a blank subject.
            outlook.ItemSaved += item => Console.WriteLine($"  saved: {(item as AppointmentItem)?.Subject}");
            return calendar;
        }

        /// <summary>
        /// Only these fields, plus the pattern for a series master, go back to the file;
        /// occurrences and exceptions are not written separately.
        /// </summary>
        private static JObject Write(AppointmentItem appointment)
        {
            var item = JObject.FromObject(new
            {
                appointment.Subject, appointment.Start, appointment.End, appointment.Organizer, appointment.Location,
                appointment.Body, appointment.Mileage, appointment.ResponseStatus, appointment.GlobalAppointmentID,
            });
            if (appointment.RecurrenceState == OlRecurrenceState.olApptMaster)
            {
                var pattern = appointment.GetRecurrencePattern();
                item["recurrence"] = JObject.FromObject(new { pattern.RecurrenceType, pattern.Interval, pattern.PatternStartDate, pattern.PatternEndDate, pattern.StartTime, pattern.Duration });
            }
            return item;
        }

        private static void Step(string step, string argument, MAPIFolder calendar)
        {
            switch (step)
            {
                case "click":
                    // Takes the first visible button with exactly this label across all ribbons of
                    // the front window; hidden buttons never match, and a front window with no
                    // loaded ribbons makes the dictionary lookup throw.
                    var button = ribbons[frontWindow].SelectMany(r => r.Controls).OfType<RibbonButton>().FirstOrDefault(b => b.Label == argument && b.Visible)
                        ?? throw new ArgumentException($"no visible button \"{argument}\" on the front window");
                    button.PerformClick();
                    break;
                case "open":
                    // The first appointment with this exact subject is opened; for a series master
                    // the occurrence at the pattern's first day plus its time of day is opened
                    // instead, for example the first day's 09:30 meeting for a 09:30 series.
                    var appointment = calendar.Items.OfType<AppointmentItem>().FirstOrDefault(a => a.Subject == argument)
                        ?? throw new ArgumentException($"no appointment \"{argument}\" in the calendar");
                    if (appointment.RecurrenceState == OlRecurrenceState.olApptMaster)
                    {
                        var pattern = appointment.GetRecurrencePattern();
                        appointment = pattern.GetOccurrence(pattern.PatternStartDate.Date.Add(pattern.StartTime.TimeOfDay));
                    }
                    // Non-modal display; Run picks up the inspector this opens once the step
                    // returns.
                    appointment.Display(false);
                    break;
                case "send":
                    // Send needs the front window to be an inspector showing an appointment;
                    // Send's result decides between sent and cancelled.
                    var meeting = (frontWindow as Inspector)?.CurrentItem as AppointmentItem
                        ?? throw new InvalidOperationException("no meeting is open");
                    Console.WriteLine(meeting.Send() ? "  sent" : "  send cancelled");
                    break;
                default:
                    // Unknown steps throw here and, like every step error, are printed by Run
                    // without stopping the run.
                    throw new ArgumentException($"unknown step {step}");
            }
        }

        /// <summary>Runs one step, then prints the windows it opened and the front window's ribbon.</summary>
        private static void Run(string name, System.Action step)
        {
            Console.WriteLine($"> {name}");
            try
            {
                // Any exception from the step is caught, so later steps and shutdown always run.
                step();
            }
            catch (System.Exception e)
            {
                Console.WriteLine($"  add-in threw {e.GetType().Name}: {e.Message}");
            }
            // Inspectors beyond the previous count are the ones this step opened; the count is
            // then advanced.
            var opened = outlook.Inspectors.Skip(inspectorsShown).ToList();
            inspectorsShown = outlook.Inspectors.Count;
            foreach (var inspector in opened)
            {
                Show(inspector.CurrentItem);
                // Each new inspector becomes the front window, so the last one opened wins.
                frontWindow = inspector;
                if (inspector.CurrentItem is AppointmentItem)
                {
                    try
                    {
                        // Only appointment inspectors get ribbons, of the Appointment type; after
                        // a mail window opens no buttons are printed and click finds none.
                        ribbons[inspector] = addIn.LoadRibbons(inspector, "Microsoft.Outlook.Appointment");
                    }
                    catch (System.Exception e)
                    {
                        Console.WriteLine($"  add-in threw {e.GetType().Name} loading the ribbon: {e.Message}");
                    }
                }
            }
            // Dictionary throws on a null key, so a missing front window is looked up by a key
            // that is never stored.
            if (ribbons.TryGetValue(frontWindow ?? "", out var shown))
            {
                foreach (var button in shown.SelectMany(r => r.Controls).OfType<RibbonButton>())
                {
                    // Split buttons are RibbonButtons too, so they are listed with the rest and
                    // only labelled differently.
                    Console.WriteLine($"  {(button is RibbonSplitButton ? "split button" : "button")} \"{button.Label}\": {(button.Visible ? "visible" : "hidden")}");
                }
            }
        }

        /// <summary>
        /// Prints mail and appointment windows; any other item type prints nothing.
        /// </summary>
        private static void Show(object item)
        {
            if (item is MailItem mail)
            {
                Console.WriteLine($"  window opened: mail to {mail.To}, subject \"{mail.Subject}\", importance {mail.Importance}");
                // Body line breaks are indented to line up under the body label.
                Console.WriteLine("    body: " + mail.Body.Replace("\n", "\n          "));
                foreach (Attachment attachment in mail.Attachments)
                {
                    Console.WriteLine($"    attachment: {attachment.FileName} ({attachment.Size} bytes)");
                }
            }
            else if (item is AppointmentItem appointment)
            {
                Console.WriteLine($"  window opened: meeting \"{appointment.Subject}\" at {appointment.Start:s} for {appointment.Duration} minutes, organizer {appointment.Organizer}, {appointment.RecurrenceState}");
                Console.WriteLine($"    location: {appointment.Location}");
                Console.WriteLine($"    body: {appointment.Body?.Replace("\n", "\n          ")}");
                // Mileage carries the meeting data the add-in stores as JSON on the appointment.
                Console.WriteLine($"    link data: {appointment.Mileage}");
            }
        }
    }
}
