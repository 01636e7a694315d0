/*
 * Turns server replies for meeting update and delete into UserStatus values that the callers act
 * on. An update that returns 200 stores the refreshed JWT in Auth and reports success. Any other
 * update status, and any authorization failure passed to setAuthError, goes through
 * ErrorResponseHandler. That handler shows a modal error form whose text comes from
 * ErrorConnectorResponseBL, and it takes the user's continue choice from the form. Delete shows no
 * form: it reports success or failure, and the third UserStatus argument is true in both cases.
 */
using System;
using System.Linq;
using System.Net;
using QuaroTro.Helpers;
using QuaroTro.Models;
using QuaroTro.RestfulController;
using QuaroTro.ServicesBL;
using QuaroTro.Views;

namespace QuaroTro.Services
{
    public class MeetingServiceBL : IMeetingServiceBL
    {
        private log4net.ILog log = LogHelper.GetLogger(LogHelper.GetCurrentPath());

        private ErrorMessageForm errorMessageForm = new ErrorMessageForm();
        private ErrorConnectorResponseBL errorConnectorResponse = new ErrorConnectorResponseBL();
        private CreateMeetingFailedForm updateMeetingFailedForm = new CreateMeetingFailedForm();
        /// <summary>
        /// Holds the last status built by update or error handling, and is overwritten on each of
        /// those calls.
        /// </summary>
        private UserStatus userStatus;

        public UserStatus UpdateMeetingStatus(ScheduleMeetingConnector scheduleMeetingConnector, string turlId, Microsoft.Office.Interop.Outlook.MeetingItem meetingItem)
        {

            ConnectorResponse connectorResponse = MeetingRequests.GetInstance.UpdateMeetingRequest(scheduleMeetingConnector, turlId);

            if (connectorResponse.Status == HttpStatusCode.OK)
            {
                // Only a successful update refreshes the stored token; on an error Auth.Jwt keeps
                // its earlier value.
                Auth.Jwt = connectorResponse.Jwt;

                userStatus = new UserStatus(true, true, true);
                log.Info(string.Format("Request UPDATE meeting on DB and status is {0}", connectorResponse.Status));
                
                return userStatus;
            }
            log.Error(string.Format("Update meeting has error {0}", connectorResponse.Status));
            return ErrorResponseHandler(connectorResponse.Status, updateMeetingFailedForm);
        }

        /// <summary>
        /// Maps an authorization outcome to an HTTP status so that the same messages apply:
        /// NOT_AUTHORIZED becomes 401, NO_CONNECTION becomes 500, and anything else becomes 404.
        /// </summary>
        public UserStatus setAuthError(Enums.AuthorizationType authorization)
        {
            switch (authorization)
            {
                case Enums.AuthorizationType.NOT_AUTHORIZED:
                    log.Info("NOT_AUTHORIZED");
                    return ErrorResponseHandler(HttpStatusCode.Unauthorized, updateMeetingFailedForm);
                case Enums.AuthorizationType.NO_CONNECTION:
                    log.Info("NO CONNECTION");
                    return ErrorResponseHandler(HttpStatusCode.InternalServerError, updateMeetingFailedForm);
                default:
                    return ErrorResponseHandler(HttpStatusCode.NotFound, updateMeetingFailedForm);
            }
        }

        public UserStatus TryDeleteMeetingAndResponseStatus(string turlId, Enums.DeleteAction deleteAction)
        {

            UserStatus userStatus = null;

            ConnectorResponse connectorResponse = MeetingRequests.GetInstance.DeleteMeetingRequest(turlId);
            log.Info(string.Format("Request delete meeting from DB and status is {0}", connectorResponse.Status));
            
            if (connectorResponse.Status == HttpStatusCode.OK)
            {
                userStatus = new UserStatus(true, true, true);
                log.Info("DELETE meeting from DB successfully");
            }
            else { 
                log.Error(string.Format("Delete meeting has error {0}", connectorResponse.Status));
                // Only the second constructor argument differs from the success case; the first
                // and third stay true.
                userStatus = new UserStatus(true, false, true);
            }

            return userStatus;
        }

        /// <summary>
        /// errorForm is dynamic, so SetErrorMessage, ShowDialog and ShouldContinue are resolved at
        /// run time on whatever form is passed; every call here passes the same
        /// CreateMeetingFailedForm instance. ShowDialog is called before ShouldContinue is read, so
        /// the returned status carries the choice the user made in the dialog.
        /// </summary>
        private UserStatus ErrorResponseHandler(HttpStatusCode statusCode, dynamic errorForm)
        {

            string statusMessage = errorConnectorResponse.GetErrorResponseMessage(statusCode);

            errorForm.SetErrorMessage(statusMessage);
            errorForm.ShowDialog();

            userStatus = new UserStatus(true, false, errorForm.ShouldContinue);

            log.Info("ErrorResponseHandler " + statusMessage);
            return userStatus;
        }

    }
}
