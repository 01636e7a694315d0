using log4net;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using QuaroTro.Enums;
using QuaroTro.Handlers;
using QuaroTro.Helpers;
using QuaroTro.Models;
using QuaroTro.Services;
using QuaroTro.ServicesBL;
using Microsoft.Office.Tools.Outlook;
using Newtonsoft.Json;

namespace QuaroTro {
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0)]
    [System.Security.Permissions.PermissionSetAttribute(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.Outlook.OutlookAddInBase {

        private ILog log = LogHelper.GetLogger();
        private Recurrence recurrence = new Recurrence();
        private Occurrence occurrence = new Occurrence();
        private List<string> sendRecipientsOriginalList = new List<string>();
        private object missing = Type.Missing;

        public static DateTime selectedStartTime = DateTime.Now;
        public static DateTime selectedEndTime = DateTime.Now;
        public static List<string> onBeHalf = new List<string>();

        private const string CANCELED_SEND_STATUS = "IPM.Schedule.Meeting.Canceled";
        private const string REQUEST_SEND_STATUS = "IPM.Schedule.Meeting.Request";
        private TURLDetail turlDetail;
        private bool isRecurring;

        public static void setInitAppointment() {
            ILog log = LogHelper.GetLogger();
            log.Info("setInitAppointment");

            try {
                // Get the Outlook Explorer object associated with the main window
                Microsoft.Office.Interop.Outlook.Explorer outlookExplorer = Globals.ThisAddIn.Application.ActiveExplorer();
                Microsoft.Office.Interop.Outlook.MAPIFolder selectedFolder = outlookExplorer.CurrentFolder;
                log.Info($"folder type: {selectedFolder.DefaultItemType}, folder name: {selectedFolder.Name}");

                Microsoft.Office.Interop.Outlook.View view = outlookExplorer.CurrentView;

                log.Info($"view type: {view.ViewType}, view name: {view.Name}");

                CalendarView calView = view as CalendarView;

                if (calView == null) {
                    log.Info("calView is null, not setting appointment data");
                    return;
                }

                log.Info($"InitAppointmentDataFromSelection()1, calendar: {calView.Name}");
                InitAppointmentDataFromSelection(calView, selectedFolder);

                CalendarModule calendarModule = (CalendarModule)outlookExplorer.NavigationPane.Modules.GetNavigationModule(OlNavigationModuleType.olModuleCalendar);

                foreach (NavigationGroup group in calendarModule.NavigationGroups) {
                    if (group.GroupType != OlGroupType.olMyFoldersGroup) {
                        foreach (NavigationFolder folder in group.NavigationFolders) {
                            onBeHalf = GetListSelectedOnBeHalf(folder);
                            if (folder.IsSelected) {
                                log.Info($"InitAppointmentDataFromSelection()2, calendar: {calView.Name}");
                                InitAppointmentDataFromSelection(calView, selectedFolder);
                            }
                        }
                    }
                }

            }
            catch (System.Exception ex) {
                log.Info(ex.ToString());
            }
        }

        public static List<string> GetListSelectedOnBeHalf(NavigationFolder folder) {
            if (folder.IsSelected) {
                if (!onBeHalf.Contains(folder.DisplayName)) {
                    onBeHalf.Add(folder.DisplayName);
                }
            }
            else {
                onBeHalf.Remove(folder.DisplayName);
            }
            return onBeHalf;
        }

        public static void InitAppointmentDataFromSelection(CalendarView calView, MAPIFolder selectedFolder) {
            new AppointmentDataFromSelection(calView, selectedFolder);

            selectedStartTime = AppointmentDataFromSelection.calendarView.SelectedStartTime;
            selectedEndTime = AppointmentDataFromSelection.calendarView.SelectedEndTime;
        }

        private void ThisAddIn_Startup(object sender, System.EventArgs e) {
            log4net.Config.XmlConfigurator.Configure(new System.IO.FileInfo(new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath + ".config"));
            log.Info("ThisAddIn_Startup");
            Application.ItemSend += new ApplicationEvents_11_ItemSendEventHandler(ThisAddIn_ItemSend);
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e) {
            // Note: Outlook no longer raises this event. If you have code that 
            //    must run when Outlook shuts down, see https://go.microsoft.com/fwlink/?LinkId=506785
        }

        private void ThisAddIn_ItemSend(object Item, ref bool Cancel) {
            MeetingItem meetingItem = Item as MeetingItem;

            if (meetingItem != null) {

                log.Info($"ThisAddIn_ItemSend()\nis cancel: {Cancel}\nMessageClass is: {meetingItem.MessageClass}");

                if (meetingItem.MessageClass == CANCELED_SEND_STATUS) {
                    return;
                }

                AppointmentItem appointmentItem = meetingItem.GetAssociatedAppointment(false);
                if (!String.IsNullOrEmpty(appointmentItem.Mileage)) {

                    if (!MeetingHandler.isMeetingOrgenizerPrivillage(appointmentItem)) {
                        log.Info($"not the orgenizer, not updating anything in related to connector");
                        return;
                    }

                    UpdatePrivateDataWithMeetingItemData(meetingItem);
                    turlDetail = JsonConvert.DeserializeObject<TURLDetail>(meetingItem.GetAssociatedAppointment(false).Mileage);
                    UpdatePrivateDataWithMeetingItemData(meetingItem);

                    log.Info($"checking authorization");
                    AuthorizationType authType = CheckAuth(meetingItem);
                    MeetingServiceBL meetingServiceBL = new MeetingServiceBL();

                    if (authType != AuthorizationType.AUTHORIZED) {
                        log.Info($"user is NOT authorized, notify the user");
                        UserStatus ifUserWantToContinue = meetingServiceBL.setAuthError(authType);
                        if (ifUserWantToContinue.IsShouldContinue) {
                            log.Info($"user want to continue, delete the turl localy");
                            MeetingHandler meetingHandler = new MeetingHandler();
                            meetingHandler.DeleteAppointmentLocallyForAuthUser(meetingItem.GetAssociatedAppointment(false), turlDetail.Turl);
                            meetingItem.GetAssociatedAppointment(false).Close(OlInspectorClose.olSave);
                            return;
                        }
                        log.Info($"user dont want to continue, stopping the outlook send request!");
                        RestoreLinkedTime(appointmentItem);
                        appointmentItem.Save();
                        Cancel = true;
                        return;
                    }

                    log.Info($"user is authorized, moving to update request!");
                    log.Info($"SendRequestByBtnActions(): {meetingItem.MessageClass}");

                    if (meetingItem.MessageClass == REQUEST_SEND_STATUS) {
                        OutlookMeetingInformation outlookMeetingInformation = UpdateMeetingInformation(meetingItem);
                        UserStatus updateStatus = SendRequestByBtnActions(meetingItem, meetingServiceBL);
                        if (updateStatus.IsActionSucceeded) {
                            log.Info($"action succeeded!");
                            outlookMeetingInformation.IsSent = true;
                            meetingItem.GetAssociatedAppointment(false).Mileage = JsonConvert.SerializeObject(outlookMeetingInformation);
                            meetingItem.GetAssociatedAppointment(false).Close(OlInspectorClose.olSave);
                            return;
                        }
                        log.Info($"action not succeeded!");
                        if (updateStatus.IsShouldContinue) {
                            log.Info($"user want to continue, delete the turl localy");
                            MeetingHandler meetingHandler = new MeetingHandler();
                            meetingHandler.DeleteAppointmentLocallyForAuthUser(meetingItem.GetAssociatedAppointment(false), turlDetail.Turl);
                            meetingItem.GetAssociatedAppointment(false).Close(OlInspectorClose.olSave);
                            return;
                        }
                        log.Info($"user dont want to continue, stopping the outlook send request!");
                        RestoreLinkedTime(appointmentItem);
                        appointmentItem.Save();
                        Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Puts the meeting back at the time that its link data holds, the one the connector was last given.
        /// </summary>
        private void RestoreLinkedTime(AppointmentItem appointmentItem) {
            OutlookMeetingInformation linkedInformation = JsonConvert.DeserializeObject<OutlookMeetingInformation>(appointmentItem.Mileage);
            if (!String.IsNullOrEmpty(linkedInformation.StartTime)) {
                appointmentItem.Start = Convert.ToDateTime(linkedInformation.StartTime);
                appointmentItem.Duration = linkedInformation.Duration;
            }
        }

        private AuthorizationType CheckAuth(MeetingItem meetingItem) {
            log.Info($"CheckAuthAndSend()");
            return AuthorizationServiceBL.CheckAuthorizationWithoutTwoStep(meetingItem.GetAssociatedAppointment(false), ConnectorAction.checkAuthorization);
        }

        private UserStatus SendRequestByBtnActions(MeetingItem meetingItem, MeetingServiceBL meetingServiceBL) {
            ScheduleMeeting scheduleMeeting = UpdateScheduleMeetingObj(meetingItem);
            ScheduleMeetingConnector scheduleMeetingConnector = UpdateScheduleMeetingConnector(scheduleMeeting, turlDetail);
            return meetingServiceBL.UpdateMeetingStatus(scheduleMeetingConnector, turlDetail.Id, meetingItem);
        }

        private OutlookMeetingInformation UpdateMeetingInformation(MeetingItem meetingItem) {
            OutlookMeetingInformation outlookMeetingInformation = JsonConvert.DeserializeObject<OutlookMeetingInformation>(meetingItem.GetAssociatedAppointment(false).Mileage);

            log.Info($"UpdateMeetingInformation()\n ****meetingItem time is: {meetingItem.GetAssociatedAppointment(false).Start}\n calendar start time is {selectedStartTime}");
            outlookMeetingInformation.IsSendOperation = true;
            outlookMeetingInformation.StartTime = meetingItem.GetAssociatedAppointment(false).Start.ToString();
            outlookMeetingInformation.Duration = meetingItem.GetAssociatedAppointment(false).Duration;
            outlookMeetingInformation.Topic = meetingItem.GetAssociatedAppointment(false).Subject;

            return outlookMeetingInformation;
        }

        private void UpdatePrivateDataWithMeetingItemData(MeetingItem meetingItem) {
            log.Info($"UpdatePrivateDataWithMeetingItemData()\n ****meetingItem time is: {meetingItem.GetAssociatedAppointment(false).Start}\n calendar start time is {selectedStartTime}");
            isRecurring = meetingItem.GetAssociatedAppointment(false).IsRecurring;

            if (meetingItem.GetAssociatedAppointment(false).RecurrenceState == OlRecurrenceState.olApptMaster) {

                recurrence = new Recurrence(meetingItem.GetAssociatedAppointment(false).GetRecurrencePattern(), isRecurring);
                DateTime dateTimeOccurrence = Recurrence.RecurrenceDelay.Add(Recurrence.StartTime);
                occurrence = new Occurrence(recurrence, meetingItem.GetAssociatedAppointment(false).GetRecurrencePattern().GetOccurrence(dateTimeOccurrence), isRecurring);
            }
            sendRecipientsOriginalList = GetParticipants(meetingItem.Recipients);
        }

        private ScheduleMeetingConnector UpdateScheduleMeetingConnector(ScheduleMeeting scheduleMeeting, TURLDetail turlDetail) {
            log.Info($"UpdateScheduleMeetingConnector(), turlDetail: {turlDetail.Turl}");
            return new ScheduleMeetingConnector(scheduleMeeting, turlDetail) {
                IsRecurring = isRecurring,
                RecurrentDelay = isRecurring ? Recurrence.RecurrenceDelay.Add(Recurrence.StartTime).ToString("s") : null,
                RecurrentUntil = isRecurring ? Recurrence.RecurrentUntil.Add(Recurrence.StartTime).ToString("s") : null,
            };
        }

        private ScheduleMeeting UpdateScheduleMeetingObj(MeetingItem meetingItem) {
            log.Info($"UpdateScheduleMeetingObj()");
            ScheduleMeeting scheduleMeeting = JsonConvert.DeserializeObject<ScheduleMeeting>(meetingItem.GetAssociatedAppointment(false).Mileage);
            scheduleMeeting.Topic = meetingItem.GetAssociatedAppointment(false).Subject;

            scheduleMeeting.Recurrence = isRecurring ? recurrence : null;
            log.Info($"UpdateScheduleMeetingObj()\n ****meetingItem time is: {meetingItem.GetAssociatedAppointment(false).Start}\n calendar start time is {selectedStartTime}");
            scheduleMeeting.StartTime = isRecurring ? meetingItem.GetAssociatedAppointment(false).Start.Date.Add(Recurrence.StartTime).ToString("s") : meetingItem.GetAssociatedAppointment(false).Start.ToString();
            scheduleMeeting.Duration = isRecurring ? Recurrence.Duration : meetingItem.GetAssociatedAppointment(false).Duration;
            return scheduleMeeting;
        }

        private List<string> GetParticipants(Recipients recipients) {
            sendRecipientsOriginalList.Clear();
            foreach (Recipient recipient in recipients) {
                if (!sendRecipientsOriginalList.Contains(recipient.Address)) {
                    sendRecipientsOriginalList.Add(recipient.Address);
                }
            }
            return sendRecipientsOriginalList;
        }

        #region VSTO generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup() {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        public ThisAddIn(Microsoft.Office.Tools.Outlook.Factory factory, System.IServiceProvider serviceProvider) :
                base(factory, serviceProvider, "AddIn", "ThisAddIn") {
            Globals.Factory = factory;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void Initialize() {
            base.Initialize();
            this.Application = this.GetHostItem<Microsoft.Office.Interop.Outlook.Application>(typeof(Microsoft.Office.Interop.Outlook.Application), "Application");
            Globals.ThisAddIn = this;
            System.Windows.Forms.Application.EnableVisualStyles();
            this.InitializeCachedData();
            this.InitializeControls();
            this.InitializeComponents();
            this.InitializeData();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void FinishInitialization() {
            this.InternalStartup();
            this.OnStartup();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void InitializeDataBindings() {
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeCachedData() {
            if (this.DataHost == null) {
                return;
            }
            if (this.DataHost.IsCacheInitialized) {
                this.DataHost.FillCachedData(this);
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeData() {
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private void BindToData() {
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StartCaching(string MemberName) {
            this.DataHost.StartCaching(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StopCaching(string MemberName) {
            this.DataHost.StopCaching(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool IsCached(string MemberName) {
            return this.DataHost.IsCached(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private void BeginInitialization() {
            this.BeginInit();
            this.CustomTaskPanes.BeginInit();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private void EndInitialization() {
            this.CustomTaskPanes.EndInit();
            this.EndInit();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeControls() {
            this.CustomTaskPanes = Globals.Factory.CreateCustomTaskPaneCollection(null, null, "CustomTaskPanes", "CustomTaskPanes", this);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeComponents() {
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool NeedsFill(string MemberName) {
            return this.DataHost.NeedsFill(this, MemberName);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        protected override void OnShutdown() {
            this.CustomTaskPanes.Dispose();
            base.OnShutdown();
        }

        #endregion
    }
}
