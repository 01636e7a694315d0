/*
 * Drives the appointment and read-mail ribbon: it decides which Lanteno buttons show when the
 * ribbon loads, and it handles their clicks. Each handler first stores the current Outlook item in
 * the static outlookAppointment field, then asks AuthorizationServiceBL for a result for one
 * connector action, and runs that action through RepeatConnectorAction only when the result is
 * AUTHORIZED. Load chooses visibility from the item's TURL detail, its recurrence state, its
 * response status and the organizer privilege. The buttons are static fields, so visibility set by
 * one ribbon instance applies to every instance.
 */
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;
using System;
using QuaroTro.Helpers;
using QuaroTro.Models;
using QuaroTro.ServicesBL;
using log4net;
using QuaroTro.Handlers;
using QuaroTro.Enums;
using QuaroTro.Views;
using System.Reflection;
using System.Configuration;
using System.IO;

namespace QuaroTro
{
    public partial class LantenoMeetingRibbon
    {
        /// <summary>
        /// Shared by all ribbon instances and overwritten by every click and load. LantenoRibbon
        /// also resets it to null before its own schedule flow.
        /// </summary>
        public static AppointmentItem outlookAppointment = null;
        public static TURLDetail tUrlDetail;
        ILog log = LogHelper.GetLogger();
        /// <summary>
        /// assemblyFolder is static, so it is already set when this instance initializer builds the
        /// map to the config file beside the assembly.
        /// </summary>
        ExeConfigurationFileMap configFile = new ExeConfigurationFileMap { ExeConfigFilename = assemblyFolder };
        /// <summary>
        /// CodeBase is a file: URI. After GetDirectoryName normalizes it, Remove(0, 6) drops the
        /// leading "file:\" prefix (six characters), leaving a plain directory to which
        /// QuaroTro.dll.config is appended.
        /// </summary>
        private static string assemblyFolder = (Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase) + @"\QuaroTro.dll.config").Remove(0, 6);


        private void CancelationButton_Click(object sender, RibbonControlEventArgs e)
        {
            log.Info("CancelationButton_Click");
            LantenoMeetingRibbon.outlookAppointment = CurrentAppointmentProvider.GetCurrentData(sender);
            // Uses the check without the two-step flow. A result other than the three cases below
            // does nothing, with no message.
            switch (AuthorizationServiceBL.CheckAuthorizationWithoutTwoStep(LantenoMeetingRibbon.outlookAppointment, ConnectorAction.deleteMeeting))
            {
                case AuthorizationType.AUTHORIZED:
                    log.Info("AUTHORIZED");
                    // Runs the delete action against the appointment captured just above, not
                    // against one stored by an earlier load.
                    AuthorizationServiceBL.RepeatConnectorAction(ConnectorAction.deleteMeeting, LantenoMeetingRibbon.outlookAppointment);
                    break;
                case AuthorizationType.NOT_AUTHORIZED:
                    log.Info("NOT_AUTHORIZED");
                    ErrorMessageForm errorMessageForm = new ErrorMessageForm("You are not Authorized, \nplease contact system administrator.");
                    errorMessageForm.ShowDialog();
                    break;
                case AuthorizationType.NO_CONNECTION:
                    log.Info("NO CONNECTION");
                    ErrorMessageForm connectionErrorForm = new ErrorMessageForm("Cannot check for Authorization, \nplease try again or contact system administrator.");
                    connectionErrorForm.ShowDialog();
                    break;
            }
        }

        private void ChangeMeetingButton_Click(object sender, RibbonControlEventArgs e)
        {
            log.Info("ChangeMeetingButton_Click");
            LantenoMeetingRibbon.outlookAppointment = CurrentAppointmentProvider.GetCurrentData(sender);
            // Same flow as cancellation, but checks and runs updateMeeting.
            switch (AuthorizationServiceBL.CheckAuthorizationWithoutTwoStep(LantenoMeetingRibbon.outlookAppointment, ConnectorAction.updateMeeting))
            {
                case AuthorizationType.AUTHORIZED:
                    log.Info("AUTHORIZED");
                    AuthorizationServiceBL.RepeatConnectorAction(ConnectorAction.updateMeeting, LantenoMeetingRibbon.outlookAppointment);
                    break;
                case AuthorizationType.NOT_AUTHORIZED:
                    log.Info("NOT_AUTHORIZED");
                    ErrorMessageForm errorMessageForm = new ErrorMessageForm("You are not Authorized, \nplease contact system administrator.");
                    errorMessageForm.ShowDialog();
                    break;
                case AuthorizationType.NO_CONNECTION:
                    log.Info("NO CONNECTION");
                    ErrorMessageForm connectionErrorForm = new ErrorMessageForm("Cannot check for Authorization, \nplease try again or contact system administrator.");
                    connectionErrorForm.ShowDialog();
                    break;
            }
        }
        private void ScheduleMeetingButton_Click(object sender, RibbonControlEventArgs e)
        {
            log.Info("Version " + Globals.ThisAddIn.Application.Version);
            LantenoMeetingRibbon.outlookAppointment = CurrentAppointmentProvider.GetCurrentData(sender);
            // A null subject is logged as an empty string. A null outlookAppointment, however,
            // throws here before authorization is checked.
            log.Info(LantenoMeetingRibbon.outlookAppointment.Subject ?? "");
            // Scheduling uses the full CheckAuthorization, and only AUTHORIZED is acted on. Other
            // results show nothing from this handler.
            switch (AuthorizationServiceBL.CheckAuthorization(LantenoMeetingRibbon.outlookAppointment, ConnectorAction.getTURL))
            {
                case AuthorizationType.AUTHORIZED:
                    AuthorizationServiceBL.RepeatConnectorAction(ConnectorAction.getTURL, LantenoMeetingRibbon.outlookAppointment);
                    break;
            }
        }

        private void LantenoMeetingRibbon_Load(object sender, RibbonUIEventArgs e)
        {

            log.Info("LantenoMeetingRibbon_Load");
            try
            {
                // Runs before the current item is read, so the shared state is initialized first
                // and then the field is overwritten with this window's item.
                ThisAddIn.setInitAppointment();
                outlookAppointment = CurrentAppointmentProvider.GetCurrentData(sender);
                tUrlDetail = CurrentAppointmentProvider.GetTurlDetail(outlookAppointment);

                log.Info($"Load Current Item start on {outlookAppointment.Start}, tUrlDetail: {tUrlDetail}, RecurrenceState: {outlookAppointment.RecurrenceState} ");
                // First branch: there is no TURL detail, or the item is anything but one
                // occurrence of a recurring series (for example a plain single meeting). In both
                // cases only Schedule shows. The single | evaluates both sides, but the right side
                // does its own null check.
                if ((tUrlDetail == null | (tUrlDetail != null && outlookAppointment.RecurrenceState != OlRecurrenceState.olApptOccurrence)))
                {
                    CancelationButton.Visible = false;
                    ChangeMeetingButton.Visible = false;
                    scheduleMeetingButton.Visible = true;
                }
                else if (tUrlDetail != null && outlookAppointment.RecurrenceState == OlRecurrenceState.olApptOccurrence && outlookAppointment.ResponseStatus == OlResponseStatus.olResponseNotResponded)
                {
                    // Reached only for a linked occurrence the user has not responded to. All
                    // buttons hide, and the method returns before the debug log.
                    CancelationButton.Visible = false;
                    ChangeMeetingButton.Visible = false;
                    scheduleMeetingButton.Visible = false;
                    log.Info("not apper yet, return");
                    return;
                }
                else if (!MeetingHandler.isMeetingOrgenizerPrivillage(outlookAppointment))
                {
                    // The item is a linked, responded occurrence, but the user lacks organizer
                    // privilege, so every button hides.
                    CancelationButton.Visible = false;
                    ChangeMeetingButton.Visible = false;
                    scheduleMeetingButton.Visible = false;
                    log.Info("not the orgenizer, return");
                    return;
                }
                else
                {
                    // The organizer of a linked occurrence sees Cancel and Change; Schedule hides.
                    CancelationButton.Visible = true;
                    ChangeMeetingButton.Visible = true;
                    scheduleMeetingButton.Visible = false;
                }
                log.Debug($@"Show buttons: Cancel Button {CancelationButton.Visible}," +
                        $"Change Button {ChangeMeetingButton.Visible} and Schedule Meeting Button {scheduleMeetingButton.Visible}");
            }
            catch (System.Exception ex)
            {
                log.Error("An error happened on load", ex);
                // Any failure during load falls back to showing only Schedule. For example, a null
                // current item fails at the latest when Start is read for the log.
                scheduleMeetingButton.Visible = true;
                CancelationButton.Visible = false;
                ChangeMeetingButton.Visible = false;

                log.Debug("Start with quarotro");
            }
        }
    }
}
