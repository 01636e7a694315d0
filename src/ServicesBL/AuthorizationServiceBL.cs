/*
 * Runs the sign-in check that comes before meeting create, update and delete, and resumes the
 * interrupted action once a token is obtained. CheckAuthorization asks the server about the
 * current JWT. A 200 stores the token, a 201 opens the PIN screen and returns PENDING, and other
 * statuses or exceptions show an error form. GetAuthorization exchanges the entered PIN for a JWT
 * and, on 201, calls RepeatConnectorAction. That method dispatches on ConnectorAction to open the
 * schedule screen, reopen it for editing, or delete the appointment. The static fields keep the
 * meeting data and screens shared between these steps across calls.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using System.Windows;
using QuaroTro.Enums;
using QuaroTro.Handlers;
using QuaroTro.Helpers;
using QuaroTro.Models;
using QuaroTro.Requests;
using QuaroTro.Services;
using QuaroTro.Views;

namespace QuaroTro.ServicesBL
{
    class AuthorizationServiceBL
    {
        private static log4net.ILog log = LogHelper.GetLogger(LogHelper.GetCurrentPath());

        /// <summary>
        /// Kept static so the PIN screen opened by either path stays referenced after the opening
        /// method returns.
        /// </summary>
        private static TemporaryPasswordScreen temporaryPasswordScreen;
        private const string SETTING_JSON_PATH = "Settings.json";
        /// <summary>
        /// Data for meeting schedule
        /// </summary>
        public static ScheduleMeeting scheduleMeeting;

        /// <summary>
        /// Extra data for meeting schedule
        /// </summary>
        private static ScheduleMeetingOutlook scheduleMeetingOutlook;

        /// <summary>
        /// The screen that shows meeting items for user to edit or initiate 
        /// </summary>
        private static ScheduleMeetingScreen scheduleMeetingScreen;
        private static MeetingServiceBL meetingServiceBL = new MeetingServiceBL();
        private static MeetingHandler meetingHandler = new MeetingHandler();

        /// <summary>
        /// get the authentication user            
        /// </summary>
        public void GetAuthorization(string authenticationNumber, ConnectorAction connectorAction, Microsoft.Office.Interop.Outlook.AppointmentItem existOutlookAppointment)
        {
            // A successful PIN exchange is signalled here by 201 Created, unlike the JWT check,
            // where 200 means authorized.
            ConnectorResponse connectorResponse = AuthorizationRequest.GetInstance.GetJWT(authenticationNumber);
            log.Info(string.Format("Get authorization response status {0}", connectorResponse.Status));

            if (connectorResponse.Status == HttpStatusCode.Created)
            {           
                Auth.Jwt = connectorResponse.Jwt;
                RepeatConnectorAction(connectorAction, existOutlookAppointment);

            }
            else
            {
                AuthorizationFailedScreen authorizationFailedScreen = new AuthorizationFailedScreen();
                authorizationFailedScreen.ShowDialog();

                // On retry the PIN screen opens again with the same action and appointment, so a
                // later success resumes the same work; declining clears
                // TemporaryPassword.IsActive.
                if (authorizationFailedScreen.ShouldContinue) {  
                    log.Info("Clicked 'try again' ,get pin code frame  again");

                    temporaryPasswordScreen = new TemporaryPasswordScreen(connectorAction, existOutlookAppointment);

                    TemporaryPassword.IsActive = true;
                    // Show is used rather than ShowDialog, so this method returns while the PIN
                    // screen stays open.
                    temporaryPasswordScreen.Show();
                }
                else { TemporaryPassword.IsActive = false; }


            }
        }

        /// <summary>
        /// check that user is authorized
        /// </summary>
        public static AuthorizationType CheckAuthorization(Microsoft.Office.Interop.Outlook.AppointmentItem outlookAppointment,
                                                           ConnectorAction connectorAction)
        {
            log.Info("CheckAuthorization()");
            try
            {
                ConnectorResponse connectorResponse = AuthorizationRequest.GetInstance.CheckJWT();
                // A 200 means the stored token is still accepted, and the reply carries the JWT to
                // keep.
                if (connectorResponse.Status == HttpStatusCode.OK)
                {
                    log.Info(string.Format("Authorization status is {0}", connectorResponse.Status));
                    
                    Auth.Jwt = connectorResponse.Jwt;

                    return AuthorizationType.AUTHORIZED;
                }
                else if (connectorResponse.Status == HttpStatusCode.Created)
                {
                    // A 201 means a PIN step is needed. The screen opens without blocking, and
                    // PENDING tells the caller that the action will be resumed from the PIN flow
                    // rather than now.
                    log.Info("Created, will open PIN code window");
                    temporaryPasswordScreen = new TemporaryPasswordScreen(connectorAction, outlookAppointment);
                    
                    TemporaryPassword.IsActive = true;
                    temporaryPasswordScreen.Show();

                    return AuthorizationType.PENDING;
                }

                // Any other status, for example 401 or 403, ends here and shows the not-authorized
                // message modally.
                log.Info("Unauthorized");

                ErrorMessageForm unAuthorizedRequestForm = new ErrorMessageForm("You are not Authorized, \nplease contact system administrator.");
                unAuthorizedRequestForm.ShowDialog();
                
                return AuthorizationType.NOT_AUTHORIZED;

            }
            catch (Exception e)
            {
                // Any exception from the request is only logged. It is reported to the user
                // through a modal message and to the caller as NO_CONNECTION.
                log.Info("err: " + e.ToString());
                ErrorMessageForm connectionErrorForm = new ErrorMessageForm("Cannot check for Authorization, \nplease try again or contact system administrator.");
                connectionErrorForm.ShowDialog();

                return AuthorizationType.NO_CONNECTION;
            }
        }

        /// <summary>
        /// check that user is authorized without the PIN code step
        /// </summary>
        public static AuthorizationType CheckAuthorizationWithoutTwoStep(Microsoft.Office.Interop.Outlook.AppointmentItem outlookAppointment,
                                                           ConnectorAction connectorAction)
        {
            log.Info("CheckAuthorizationWithoutTwoStep()");
            try
            {
                // Works like CheckAuthorization but has no PIN branch and shows no dialogs: 201
                // and every other status except 200 give NOT_AUTHORIZED, and exceptions give
                // NO_CONNECTION.
                ConnectorResponse connectorResponse = AuthorizationRequest.GetInstance.CheckJWTWithoutTwoStep();
                if (connectorResponse.Status == HttpStatusCode.OK)
                {
                    log.Info(string.Format("Authorization status is {0}", connectorResponse.Status));
                    
                    Auth.Jwt = connectorResponse.Jwt;

                    return AuthorizationType.AUTHORIZED;
                }

                return AuthorizationType.NOT_AUTHORIZED;
            }
            catch (Exception e)
            {
                log.Info("err: " + e.ToString());

                return AuthorizationType.NO_CONNECTION;
            }
        }

        /// <summary>
        /// So after PIN code, we try again to the action that we failed at
        /// </summary>
        public static void RepeatConnectorAction(ConnectorAction connectorAction, Microsoft.Office.Interop.Outlook.AppointmentItem existOutlookAppointment)
        {
            log.Info(string.Format("Repeat connector Action is {0}", connectorAction));
            // Only these three actions are resumed; any other value is just logged.
            if (connectorAction == ConnectorAction.getTURL)
            {
                CreateAppointmentWithEnteredData(existOutlookAppointment);
            }
            else if (connectorAction == ConnectorAction.updateMeeting)
            {
                UpdateAppointmentWithEnteredData(existOutlookAppointment);
            }
            else if (connectorAction == ConnectorAction.deleteMeeting)
            {
                DeleteCurrentAppointment(existOutlookAppointment);
            }
            else
            {
                log.Info("canceling Repeat connector Action");
            }
        }


        /// <summary>
        /// Deletes the appointment locally or through the server, depending on the organizer
        /// </summary>
        private static void DeleteCurrentAppointment(Microsoft.Office.Interop.Outlook.AppointmentItem existOutlookAppointment)
        {
            log.Info("DeleteCurrentAppointment(), appointment id: " + existOutlookAppointment.GlobalAppointmentID);
            TURLDetail turlDetails = CurrentAppointmentProvider.GetTurlDetail(existOutlookAppointment);

            // Without stored details, the id and the link string are empty.
            string turlId = turlDetails != null ? turlDetails.Id : string.Empty;
            string turlString = turlDetails != null ? turlDetails.Turl : string.Empty;

            // AppointmentDataFromSelection.Name is compared with the signed-in user's name to tell
            // whether that user is the named organizer.
            bool meetingOrganizerOnBehalf = CheckIfOwnerIsOnBehalf(AppointmentDataFromSelection.Name);
            bool hasPrivilage = MeetingHandler.isMeetingOrgenizerPrivillage(existOutlookAppointment);
            bool isOnBeHalf = CurrentAppointmentProvider.IsOnBeHalf(existOutlookAppointment);

            bool isOneOccurence = CurrentAppointmentProvider.IsOneOccurence(existOutlookAppointment);

            /**
              Checking that the logged user is the available organizer && is not the meeting organizer && the organizer is someone else
              or the logged user is the meeting organizer and he isn't on behalft
              or it is one occurance miting to delete => only for local deletion
            */
            if ((hasPrivilage && !meetingOrganizerOnBehalf && !isOnBeHalf ||
                 meetingOrganizerOnBehalf && !hasPrivilage) ||
                 isOneOccurence)
            {
                // These cases delete only locally and never contact the server. For example,
                // hasPrivilage true with meetingOrganizerOnBehalf and isOnBeHalf false makes the
                // first clause true, so the meeting is removed locally. With hasPrivilage and
                // meetingOrganizerOnBehalf both true, only isOneOccurence can select this branch.
                meetingHandler.DeleteAppointmentLocallyForAuthUser(existOutlookAppointment, turlString);
            } else {
                // The server delete uses the stored id, which is empty when no details were found;
                // its status then decides whether the local removal happens.
                UserStatus userStatus = meetingServiceBL.TryDeleteMeetingAndResponseStatus(turlId, DeleteAction.pressCancellation);
                DeleteActionsWithStatus(existOutlookAppointment, turlString, userStatus);
            }

        }

        /// <summary>
        /// checking if the meeting organizer is on behalf
        /// </summary>
        private static bool CheckIfOwnerIsOnBehalf(string name)
        {
            log.Info("CheckIfOwnerIsOnBehalf(), name: " + name);

            // For Exchange ("EX") entries the name comes from the Exchange user, otherwise from
            // the address entry itself; Equals compares ordinally and is case-sensitive, so the
            // names must match exactly.
            string currentUserName = Globals.ThisAddIn.Application.Session.CurrentUser.AddressEntry.Type == "EX" ?
                                     Globals.ThisAddIn.Application.Session.CurrentUser.AddressEntry.GetExchangeUser().Name :
                                     Globals.ThisAddIn.Application.Session.CurrentUser.AddressEntry.Name;

            return currentUserName.Equals(name);
        }

        /// <summary>
        /// after PIN we update the data with full data we entered
        /// </summary>
        private static void UpdateAppointmentWithEnteredData(Microsoft.Office.Interop.Outlook.AppointmentItem existOutlookAppointment)
        {

            log.Info("UpdateAppointmentWithEnteredData(), appointment id:: " + existOutlookAppointment.GlobalAppointmentID);
            // Rebuilds the meeting data from the appointment and passes in whether it is a single
            // occurrence.
            scheduleMeeting = ScheduleMeetingScreen.GetScheduleMeeting(CurrentAppointmentProvider.IsOneOccurence(existOutlookAppointment),
                                                                       existOutlookAppointment);

            // This static flag is set before the screen opens so the data is handled as an edit of
            // an existing item.
            ScheduleMeeting.isUpdateAppointmentItem = true;

            // The extra Outlook-side data is kept as JSON in the appointment's Mileage property
            // and is read back from there.
            scheduleMeetingOutlook = JsonConvert.DeserializeObject<ScheduleMeetingOutlook>(existOutlookAppointment.Mileage) ;
            scheduleMeetingScreen = new ScheduleMeetingScreen(scheduleMeeting, scheduleMeetingOutlook);
            scheduleMeetingScreen.Show();
        }

        /// <summary>
        /// after PIN we add the data we entered
        /// </summary>
        private static void CreateAppointmentWithEnteredData(Microsoft.Office.Interop.Outlook.AppointmentItem existOutlookAppointment)
        {
            log.Info("CreateAppointmentWithEnteredData()");
            scheduleMeeting = new ScheduleMeeting();
            // Without an appointment, the topic keeps the default of a new ScheduleMeeting.
            if (existOutlookAppointment != null)
            {
                scheduleMeeting.Topic = GetSubject(existOutlookAppointment);
            }
            scheduleMeetingOutlook = new ScheduleMeetingOutlook();

            // The settings' don't-show-again flag decides whether to create directly or to open
            // the screen first.
            CheckIfShowSettingsAndShowRelevantWindow(scheduleMeeting.Settings.isDontShowAgain, existOutlookAppointment);
        }

        public static void DeleteActionsWithStatus(Microsoft.Office.Interop.Outlook.AppointmentItem existOutlookAppointment, string turlString, UserStatus userStatus)
        {
            log.Info("DeleteActionsWithStatus()");
            // Local removal and the ribbon reset happen when the server delete succeeded or the
            // user chose to continue; otherwise the appointment and buttons are left unchanged.
            if (userStatus.IsActionSucceeded || userStatus.IsShouldContinue)
            {

                meetingHandler.DeleteAppointmentLocallyForAuthUser(existOutlookAppointment, turlString);
                // Clearing the ribbon's appointment and swapping the buttons puts the ribbon back
                // in its schedule state: cancel and change are hidden, and schedule is shown.
                LantenoMeetingRibbon.outlookAppointment = null;

                LantenoMeetingRibbon.CancelationButton.Visible = false;
                LantenoMeetingRibbon.ChangeMeetingButton.Visible = false;
                LantenoMeetingRibbon.scheduleMeetingButton.Visible = true;

            }

        }

        /// <summary>
        /// getting the subject of the appointment
        /// </summary>
        private static string GetSubject(Microsoft.Office.Interop.Outlook.AppointmentItem existOutlookAppointment)
        {
            log.Info("Subject is : " + existOutlookAppointment.Subject);

            return existOutlookAppointment.Subject;
        }

        /// <summary>
        /// This will be used for Dont show this again checkbox, that will let us to go directly to the create method
        /// </summary>
        private static void CheckIfShowSettingsAndShowRelevantWindow(bool isDontShowAgain, Microsoft.Office.Interop.Outlook.AppointmentItem existOutlookAppointment)
        {
            if (isDontShowAgain)
            {
                log.Info("Unshow update settings form ");
                // Settings.json is a relative path, so it resolves against the process's current
                // directory; the stored settings replace the in-memory ones before the create
                // runs.
                var json = System.IO.File.ReadAllText(SETTING_JSON_PATH);
                ApplicationSettings.Instance.Settings = JsonConvert.DeserializeObject<Settings>(json);

                TUrlServiceBL tUrlServiceBL = new TUrlServiceBL();
                tUrlServiceBL.CreateTUrl(scheduleMeeting, scheduleMeetingOutlook , existOutlookAppointment);
                
                // Returning here keeps the settings screen from opening on the direct-create path.
                return;
            }
        
            log.Info("Show update settings form");
            // With an appointment the screen receives the prepared data; without one it starts
            // from its parameterless constructor.
            scheduleMeetingScreen = existOutlookAppointment != null ?
                new ScheduleMeetingScreen(scheduleMeeting, scheduleMeetingOutlook) :
                new ScheduleMeetingScreen();

            scheduleMeetingScreen.Show();
        }

    }
}
