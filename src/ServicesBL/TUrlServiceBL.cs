/*
 * Requests a TURL from the connector and, when the result is authorized, opens the meeting
 * creation screen with it. On success the returned token replaces the stored JWT. On any other
 * status the stored JWT is cleared, a modal failure dialog is shown, and the user's choice there
 * becomes ShouldContinue. The TURL detail is also published to LantenoMeetingRibbon.tUrlDetail.
 */
using log4net;
using Newtonsoft.Json;
using System.Net;
using QuaroTro.Handlers;
using QuaroTro.Helpers;
using QuaroTro.Models;
using QuaroTro.Requests;
using QuaroTro.Views;
using Microsoft.Office.Interop.Outlook;

namespace QuaroTro.ServicesBL
{
    public class TUrlServiceBL
    {
        /// <summary>
        /// Set only as a side effect of GenerateTURL, so CreateTUrl must call it before passing the
        /// flag on.
        /// </summary>
        bool ShouldContinue;
        private TURLDetail turlDetail;
        private ILog log = LogHelper.GetLogger();
        private CreateMeetingFailedForm createMeetingFailedForm = new CreateMeetingFailedForm();
        private ErrorConnectorResponseBL errorConnectorResponse = new ErrorConnectorResponseBL();
        private MeetingHandler meetingHandler = new MeetingHandler();

        public void CreateTUrl(ScheduleMeeting scheduleMeeting, ScheduleMeetingOutlook scheduleMeetingOutlook, AppointmentItem existOutlookAppointment)
        {
            turlDetail = GenerateTURL(scheduleMeeting, scheduleMeetingOutlook, existOutlookAppointment);

            LantenoMeetingRibbon.tUrlDetail = turlDetail;

            if (turlDetail.IsAuthorize)
            {
                var outlookMeetingInformation = new OutlookMeetingInformation(scheduleMeeting, scheduleMeetingOutlook, turlDetail, existOutlookAppointment);
                meetingHandler.CreateMeetingScreen(outlookMeetingInformation, ShouldContinue, existOutlookAppointment);
            }
        }
        
        public TURLDetail GenerateTURL(ScheduleMeeting scheduleMeeting, ScheduleMeetingOutlook scheduleMeetingOutlook, AppointmentItem existOutlookAppointment)
        {
            var response = TUrlRequest.GetInstance.GetTURL();
            if (response.Status == HttpStatusCode.OK)
            {
                turlDetail = SuccessResponseHandler(response);
                ShouldContinue = true;
                log.Info($"GenerateTURL response status is {response.Status}, and IsAuthorize TRUE");
                return turlDetail;
            }

            ShouldContinue = ErrorResponseHandler(response.Status);
            // On failure the detail comes from TURLDetail(true) rather than from the response
            // body.
            turlDetail = new TURLDetail(true);
            log.Info($"GenerateTURL ShouldContinue is {ShouldContinue}");

            return turlDetail;
        }
            
 

        private bool ErrorResponseHandler(HttpStatusCode statusCode)
        {
            // Clears the stored token, so later headers carry an empty jwt value.
            Auth.Jwt = null;
            createMeetingFailedForm.SetErrorMessage(errorConnectorResponse.GetErrorResponseMessage(statusCode));
            // ShowDialog blocks until the user closes the form; its ShouldContinue is read
            // afterwards.
            createMeetingFailedForm.ShowDialog();

            log.Info($"ErrorResponseHandler {createMeetingFailedForm.ShouldContinue}");
            return createMeetingFailedForm.ShouldContinue;
        }

        private TURLDetail SuccessResponseHandler(ConnectorResponse response)
        {
            var tUrlDetails = JsonConvert.DeserializeObject<TURLDetail>(response.Content);
            tUrlDetails.IsAuthorize = true;

            // response.Jwt is the server's Authorization header value, or the previously stored
            // token when the server sent none.
            Auth.Jwt = response.Jwt;
            return tUrlDetails;
        }
    }
}
