/*
 * Shows a dialog that edits the settings of a new or existing meeting and then saves it. The
 * parameterless constructor takes start time and duration from the current calendar selection,
 * while the other builds from models passed in; both then mirror ScheduleMeeting.Settings and
 * ScheduleMeetingOutlook into the controls. Click handlers write each control straight back into
 * those two models. Save writes the shared ApplicationSettings to Settings.json, then either
 * creates a new meeting link or rewrites the JSON held in the Outlook appointment's Mileage field
 * and updates or recreates the appointment by its recurrence state; Cancel reloads that file
 * instead.
 */
using log4net;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using QuaroTro.Enums;
using QuaroTro.Handlers;
using QuaroTro.Helpers;
using QuaroTro.Models;
using QuaroTro.ServicesBL;


namespace QuaroTro.Views
{
    /// <summary>
    /// An UI for creating a new meeting.
    /// </summary>
    public partial class ScheduleMeetingScreen : Window
    {
        private ILog log = LogHelper.GetLogger();
        private TUrlServiceBL turlServiceBL = new TUrlServiceBL();
        /// <summary>
        /// A relative path, so File reads and writes resolve it against the process's current
        /// working directory, not the assembly folder.
        /// </summary>
        const string SETTING_JSON_PATH = "Settings.json";
        /// <summary>
        /// CodeBase is a file URI, so after taking its directory and appending the config file
        /// name, Remove(0, 6) drops the first six characters, the scheme prefix, to leave a plain
        /// file path for the config map below.
        /// </summary>
        private static string assemblyFolder = (Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase) + "\\QuaroTro.dll.config").Remove(0, 6);
        private static ExeConfigurationFileMap configFile = new ExeConfigurationFileMap { ExeConfigFilename = assemblyFolder };
        /// <summary>
        /// The meeting model the controls edit; in the update path of SaveButton_Click it is
        /// replaced by AuthorizationServiceBL.scheduleMeeting.
        /// </summary>
        public ScheduleMeeting ScheduleMeeting;
        public ScheduleMeetingOutlook ScheduleMeetingOutlook;
        /// <summary>
        /// Set false by Cancel and true by Save, so the opener can tell after the dialog closes
        /// whether the user saved.
        /// </summary>
        public bool isSaved;
        /// <summary>
        /// Not set by either constructor; it is taken from LantenoMeetingRibbon.outlookAppointment
        /// when Save is clicked.
        /// </summary>
        public AppointmentItem outlookAppointment;
        private string settingsJson = string.Empty;
        /// <summary>
        /// Window and advanced-panel heights in device-independent pixels for the expanded and
        /// collapsed states; WINDOW_OFFSET is how far the window moves up once loaded.
        /// </summary>
        private const int WINDOW_SIZE_WITH_ADVANCED_OPTIONS = 800;
        private const int WINDOW_SIZE_WITHOUT_ADVANCED_OPTIONS = 600;
        private const int PANEL_SIZE_WITH_ADVANCED_OPTIONS = 200;
        private const int PANEL_SIZE_WITHOUT_ADVANCED_OPTIONS = 20;
        private const int WINDOW_OFFSET = 100;

        /// <summary>
        /// Schedule a new meeting with Zoom.
        /// </summary>
        public ScheduleMeetingScreen()
        {
            InitializeComponent();
            ScheduleMeeting = new ScheduleMeeting();
            ScheduleMeetingOutlook = new ScheduleMeetingOutlook();
            this.Loaded += MyWindow_Loaded;

            // Subtract computes start minus end, so the span is negative for a normal selection
            // and Math.Abs below makes the minute count positive. For example 10:00 to 10:45 gives
            // -2700 seconds, -45 after dividing by 60 and truncating to int, and 45 after
            // Math.Abs.
            var startTime = AppointmentDataFromSelection.calendarView.SelectedStartTime;
            var endTime = AppointmentDataFromSelection.calendarView.SelectedEndTime;
            TimeSpan duration = startTime.Subtract(endTime);

            ScheduleMeeting.StartTime = startTime.ToString();
            ScheduleMeeting.Duration = Math.Abs((int)(duration.TotalSeconds / 60));
            // The ScheduleFor fields are copied only when the selection carries a name; otherwise
            // they keep the new model's defaults.
            if (AppointmentDataFromSelection.Name != null)
            {
                ScheduleMeeting.ScheduleFor = AppointmentDataFromSelection.ScheduleFor;
                ScheduleMeeting.ScheduleForName = AppointmentDataFromSelection.Name;
            }
            log.Info($"Schedule meeting ORGANIZER is {ScheduleMeeting.ScheduleFor} OWNER {ScheduleMeeting.ScheduleFor}");
            InitializeScheduleMeetingScreen();
        }

        /// <summary>
        /// Schedule an existing meeting with Zoom.
        /// </summary>
        /// <param name="scheduleMeeting">contains the information of the existing meeting</param>
        public ScheduleMeetingScreen(ScheduleMeeting scheduleMeeting, ScheduleMeetingOutlook scheduleMeetingOutlook)
        {
            InitializeComponent();
            this.Loaded += MyWindow_Loaded;

            // The dialog edits models built from the arguments through their constructors rather
            // than holding the argument references themselves.
            ScheduleMeeting = new ScheduleMeeting(scheduleMeeting);
            ScheduleMeetingOutlook = new ScheduleMeetingOutlook(scheduleMeetingOutlook);
            log.Info($"Schedule meeting is for {ScheduleMeeting.ScheduleFor}," +
                $"Schedule Meeting IsSent is {ScheduleMeetingOutlook.IsSent}," +
                $"Schedule Meeting subject is: {scheduleMeeting.Topic}");

            InitializeScheduleMeetingScreen();
        }

        /// <summary>
        /// Runs once the window has been laid out and placed, shifting it up by WINDOW_OFFSET and
        /// locking its size; the height still changes through the arrow buttons.
        /// </summary>
        private void MyWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.Top -= WINDOW_OFFSET;
            this.ResizeMode = ResizeMode.NoResize;
        }

        #region Private methods

        /// <summary>
        /// Pushes model values into the controls, starts with the advanced panel collapsed in every
        /// case, and selects the first language entry.
        /// </summary>
        private void InitializeScheduleMeetingScreen()
        {
            InitializeHostVideo();
            InitializeParticipantVideo();
            InitializeAudio();
            InitializeAllowPaticipntsJoin();
            InitializeMuteUponEntry();
            InitializeAutoRecording();
            InitializeInviteLink();
            InitializeApproveOrBlock();
            HideAdvancedOptions();
            InitializeDontShowAgain();
            LanguagesComboBox.SelectedIndex = 0;
        }

        private void InitializeDontShowAgain()
        {
            if (ScheduleMeeting.Settings.isDontShowAgain)
            {
                DontShowCheckBox.IsChecked = true;
            }
            else
                DontShowCheckBox.IsChecked = false;
        }

        private void InitializeHostVideo()
        {
            if (ScheduleMeeting.Settings.IsHostVideo)
            {
                HostOnRadioButton.IsChecked = true;
            }
            else
                HostOffRadioButton.IsChecked = true;
        }

        private void InitializeParticipantVideo()
        {
            if (ScheduleMeeting.Settings.IsParticipantVideo)
            {
                ParticipantsOnRadioButton.IsChecked = true;
            }
            else
                ParticipantsOffRadioButton.IsChecked = true;
        }

        private void InitializeAudio()
        {
             // Ignores any stored audio choice and sets both on each initialization.
             ScheduleMeeting.Settings.Audio = Enums.Audio.both;
        }

        private void InitializeAllowPaticipntsJoin()
        {
            if (ScheduleMeeting.Settings.IsCanJoinBeforeHost)
            {
                AllowPaticipntsJoinCheckBox.IsChecked = true;
            }
            else
                AllowPaticipntsJoinCheckBox.IsChecked = false;
        }

        private void InitializeMuteUponEntry()
        {
            if (ScheduleMeeting.Settings.IsMuteUponEntry)
            {
                MuteUponEntryCheckBox.IsChecked = true;
            }
            else
                MuteUponEntryCheckBox.IsChecked = false;
        }

        private void InitializeAutoRecording()
        {
            // Only local recording checks the box; any other AutoRecording value shows it
            // unchecked.
            if (ScheduleMeeting.Settings.AutoRecording == AutoRecording.local)
            {
                AutoRecordingCheckBox.IsChecked = true;
            }
            else
                AutoRecordingCheckBox.IsChecked = false;
        }

        private void InitializeInviteLink()
        {
            if (ScheduleMeetingOutlook.IsInviteLink)
            {
                IncludeInviteLinkCheckBox.IsChecked = true;
            }
            else
                IncludeInviteLinkCheckBox.IsChecked = false;
        }

        private void InitializeApproveOrBlock()
        {
            // A null country list counts as disabled.
            ApproveOrBlockCheckBox.IsChecked =
                ScheduleMeeting.Settings.ApprovedOrDeniedCountriesOrRegions != null &&
                ScheduleMeeting.Settings.ApprovedOrDeniedCountriesOrRegions.IsEnable == true;
        }

        private void HideAdvancedOptions()
        {
            // Collapsing the up arrow leaves only the down arrow to expand the panel; the arrow
            // click handlers re-show the opposite arrow each time.
            AdvancedOptionsPanel.Visibility = Visibility.Collapsed;
            ArrowUpButton.Visibility = Visibility.Collapsed;
        }

        private void DisplayAdvancedOptions()
        {
            AdvancedOptionsPanel.Visibility = Visibility.Visible;
            ArrowDownButton.Visibility = Visibility.Collapsed;
        }
        #endregion
        #region Events

        private void ArrowDownButton_Click(object sender, RoutedEventArgs e)
        {
            // Expanding shows the up arrow, lets DisplayAdvancedOptions hide the down arrow, and
            // grows the panel to 200 and the window to 800.
            ArrowUpButton.Visibility = Visibility.Visible;
            DisplayAdvancedOptions();
            AdvancedOptions.Height = PANEL_SIZE_WITH_ADVANCED_OPTIONS;
            this.Height = WINDOW_SIZE_WITH_ADVANCED_OPTIONS;
        }

        private void ArrowUpButton_Click(object sender, RoutedEventArgs e)
        {
            // Collapsing reverses the expand step: panel back to 20 and window back to 600.
            ArrowDownButton.Visibility = Visibility.Visible;
            HideAdvancedOptions();
            AdvancedOptions.Height = PANEL_SIZE_WITHOUT_ADVANCED_OPTIONS;
            this.Height = WINDOW_SIZE_WITHOUT_ADVANCED_OPTIONS;
        }
        private void HostOnRadioButton_Click(object sender, RoutedEventArgs e)
        {
            // Each radio handler acts only when its own button ended up checked, so a click writes
            // IsHostVideo once.
            if (HostOnRadioButton.IsChecked == true)
            {
                ScheduleMeeting.Settings.IsHostVideo = true;
            }
        }

        private void HostOffRadioButton_Click(object sender, RoutedEventArgs e)
        {
            if (HostOffRadioButton.IsChecked == true)
            {
                ScheduleMeeting.Settings.IsHostVideo = false;
            }
        }

        private void ParticipantsOnRadioButton_Click(object sender, RoutedEventArgs e)
        {
            if (ParticipantsOnRadioButton.IsChecked == true)
            {
                ScheduleMeeting.Settings.IsParticipantVideo = true;
            }
        }

        private void ParticipantsOffRadioButton_Click(object sender, RoutedEventArgs e)
        {
            if (ParticipantsOffRadioButton.IsChecked == true)
            {
                ScheduleMeeting.Settings.IsParticipantVideo = false;
            }
        }

        private void AllowPaticipntsJoinCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (AllowPaticipntsJoinCheckBox.IsChecked == true)
            {
                ScheduleMeeting.Settings.IsCanJoinBeforeHost = true;
            }
            else
                ScheduleMeeting.Settings.IsCanJoinBeforeHost = false;
        }

        private void MuteUponEntryCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // The explicit false test leaves the setting untouched if the box reports null, the
            // indeterminate state.
            if (MuteUponEntryCheckBox.IsChecked == true)
            {
                ScheduleMeeting.Settings.IsMuteUponEntry = true;
            }
            else if (MuteUponEntryCheckBox.IsChecked == false)
            {
                ScheduleMeeting.Settings.IsMuteUponEntry = false;
            }
        }

        private void AutoRecordingCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (AutoRecordingCheckBox.IsChecked == true)
            {
                ScheduleMeeting.Settings.AutoRecording = AutoRecording.local;
            }
            else if (AutoRecordingCheckBox.IsChecked == false)
            {
                ScheduleMeeting.Settings.AutoRecording = AutoRecording.none;
            }
        }

        private void IncludeInviteLinkCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (IncludeInviteLinkCheckBox.IsChecked == true)
            {
                ScheduleMeetingOutlook.IsInviteLink = true;
            }
            else if (IncludeInviteLinkCheckBox.IsChecked == false)
            {
                ScheduleMeetingOutlook.IsInviteLink = false;
            }
        }

        private void LanguagesComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The null-conditional keeps Language null when nothing is selected instead of
            // throwing.
            ScheduleMeetingOutlook.Language = LanguagesComboBox.SelectedItem?.ToString();
        }

        private void ApproveOrBlockCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Checking opens the country dialog only when no enabled list exists yet; if one is
            // already enabled the click changes nothing.
            if (ApproveOrBlockCheckBox.IsChecked == true)
            {
                if (ScheduleMeeting.Settings.ApprovedOrDeniedCountriesOrRegions == null || ScheduleMeeting.Settings.ApprovedOrDeniedCountriesOrRegions.IsEnable == false)
                {
                    var approveOrDeniedCountryScreen = new ApproveOrDeniedCountriesScreen(ScheduleMeeting.Settings.ApprovedOrDeniedCountriesOrRegions);
                    approveOrDeniedCountryScreen.ShowDialog();
                    // A saved dialog replaces the list with a new object built from the dialog's
                    // result; closing without saving unchecks the box and disables any existing
                    // list so model and box agree.
                    if (approveOrDeniedCountryScreen.IsSave)
                    {
                        ScheduleMeeting.Settings.ApprovedOrDeniedCountriesOrRegions = new ApprovedOrDeniedCountriesOrRegions(approveOrDeniedCountryScreen.ApprovedOrDeniedCountriesOrRegionsScreen);

                    }
                    else
                    {
                        ApproveOrBlockCheckBox.IsChecked = false;
                        if (ScheduleMeeting.Settings.ApprovedOrDeniedCountriesOrRegions != null)
                        {
                            ScheduleMeeting.Settings.ApprovedOrDeniedCountriesOrRegions.IsEnable = false;
                        }
                    }
                }
            }
            else if (ApproveOrBlockCheckBox.IsChecked == false)
            {
                // Unchecking only disables the list and keeps its entries, which are passed back
                // into the dialog on the next check.
                if (ScheduleMeeting.Settings.ApprovedOrDeniedCountriesOrRegions != null)
                {
                    ScheduleMeeting.Settings.ApprovedOrDeniedCountriesOrRegions.IsEnable = false;
                }
            }
        }

        private void DontShowCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (DontShowCheckBox.IsChecked == true)
            {
                ScheduleMeeting.Settings.isDontShowAgain = true;
            }
            else
            {
                ScheduleMeeting.Settings.isDontShowAgain = false;
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            log.Info("Cancel button is clicked");
            // Drops in-memory edits of the shared settings by reloading the copy last written to
            // Settings.json; if the file is missing, ReadAllText throws before the window closes.
            settingsJson = File.ReadAllText(SETTING_JSON_PATH);
            ApplicationSettings.Instance.Settings = JsonConvert.DeserializeObject<Settings>(settingsJson);
            isSaved = false;
            this.Close();
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            log.Info("Save settings is clicked");
            // The shared ApplicationSettings are persisted first; the same JSON string is reused
            // below as the settings node of the appointment.
            settingsJson = JsonConvert.SerializeObject(ApplicationSettings.Instance.Settings); 
            File.WriteAllText(SETTING_JSON_PATH, settingsJson);
            // Close does not end this method; the remaining steps still run after the window is
            // closed.
            this.Close();
            isSaved = true;

            outlookAppointment = LantenoMeetingRibbon.outlookAppointment;
            // A false flag means a new meeting, so only a link is created; otherwise the existing
            // appointment is rewritten.
            if (ScheduleMeeting.isUpdateAppointmentItem == false)
            {
                log.Info("Save settings is clicked, not updated appointment");
                turlServiceBL.CreateTUrl(ScheduleMeeting, ScheduleMeetingOutlook, outlookAppointment);
            }
            else
            {
                log.Info("Save settings is clicked, updated appointment");
                var isOneOccurence = CurrentAppointmentProvider.IsOneOccurence(outlookAppointment);

                // From here ScheduleMeeting refers to the model held by AuthorizationServiceBL,
                // not the one the controls edited.
                this.ScheduleMeeting = AuthorizationServiceBL.scheduleMeeting;
                // Mileage holds the meeting as JSON: its settings node is replaced with the
                // just-saved settings, the result is written back, then reread as the Outlook
                // model so both agree.
                var meeting = JsonConvert.DeserializeObject<JObject>(outlookAppointment.Mileage);
                meeting["settings"] = (JToken)JsonConvert.DeserializeObject(settingsJson);
                outlookAppointment.Mileage = meeting.ToString();
                ScheduleMeetingOutlook = JsonConvert.DeserializeObject<Models.ScheduleMeetingOutlook>(outlookAppointment.Mileage);
                var appointmentState = outlookAppointment.RecurrenceState;
                var tUrlDetail = LantenoMeetingRibbon.tUrlDetail;
                MeetingHandler meetingHandler = new MeetingHandler();
                // Single meetings and recurrence masters are changed in place.
                if (appointmentState == OlRecurrenceState.olApptMaster || appointmentState == OlRecurrenceState.olApptNotRecurring)
                {
                    var meetingInfo = new OutlookMeetingInformation(this.ScheduleMeeting, this.ScheduleMeetingOutlook, tUrlDetail, outlookAppointment);
                    meetingHandler.ChangeAppointment(meetingInfo, outlookAppointment);
                }
                else if (isOneOccurence)
                {
                    // A recurring occurrence or exception is handled only when it is a single
                    // occurrence: its local copy is deleted and a new link created; otherwise only
                    // the Mileage rewrite above takes effect.
                    meetingHandler.DeleteAppointmentLocallyForAuthUser(outlookAppointment, tUrlDetail.Turl.ToString());
                    turlServiceBL.CreateTUrl(ScheduleMeeting, ScheduleMeetingOutlook, outlookAppointment);
                }

            }
            // Resets the flag on whichever object ScheduleMeeting now refers to, so the next save
            // counts as a new meeting unless the flag is set again.
            ScheduleMeeting.isUpdateAppointmentItem = false;
        }

        /// <summary>
        /// A single occurrence starts from a default model; any other appointment is rebuilt from
        /// the JSON in its Mileage field.
        /// </summary>
        public static ScheduleMeeting GetScheduleMeeting(bool isOneOccurence, AppointmentItem outlookAppointment)
        {
            if (isOneOccurence)
            {
                return new ScheduleMeeting();
            }

            return JsonConvert.DeserializeObject<ScheduleMeeting>(outlookAppointment.Mileage);
        }

        private void Schedule_Meeting_Frame_Drag(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be down, hence the check before moving the
            // window.
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
            log.Debug("Drag meeting frame");
        }
        #endregion
    }
}
