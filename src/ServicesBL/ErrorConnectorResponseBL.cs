/*
 * Maps the HTTP status of a failed server call to the text shown in the error dialog. Seven
 * statuses have their own message, and every other status falls back to a generic one.
 */
using System.Net;

namespace QuaroTro.ServicesBL
{
    public class ErrorConnectorResponseBL
    {
        const string BAD_REQUEST_ERROR_MESSAGE = "Something went wrong, \nplease try again or contact the system administrator.";
        const string UNAUTHORIZED_ERROR_MESSAGE = "Authentication failed, \nplease contact the system administrator.";
        const string FORBIDDEN_ERROR_MESSAGE = "You can not do this operation, \nthis is forbidden for you, please contact the system administrator.";
        const string ID_NOT_FOUND_ERROR_MESSAGE = "Collaboration link for this meeting is Invalid.";
        /// <summary>
        /// Used for 405 MethodNotAllowed, which this mapping reads as a meeting that has already
        /// started.
        /// </summary>
        const string MEETING_ALREADY_STARTED_ERROR_MESSAGE = "Meeting has already started.\nCanceling the meeting will not stop the meeting.";
        const string INTERNAL_SERVER_MESSAGE = "Connection to collaboration system could not be established.";
        const string SERVICE_UNAVAILABLE = "The service is not available, \nplease try later or contact system administrator.";
        public string GetErrorResponseMessage(HttpStatusCode statusCode)
        {

            switch (statusCode)
            {
                case HttpStatusCode.BadRequest:
                    return BAD_REQUEST_ERROR_MESSAGE;

                case HttpStatusCode.Unauthorized:
                    return UNAUTHORIZED_ERROR_MESSAGE;

                case HttpStatusCode.Forbidden:
                    return FORBIDDEN_ERROR_MESSAGE;

                // A 404 is reported as an invalid link for the meeting; setAuthError in
                // MeetingServiceBL also sends unknown authorization outcomes here.
                case HttpStatusCode.NotFound:
                    return ID_NOT_FOUND_ERROR_MESSAGE;

                case HttpStatusCode.MethodNotAllowed:
                    return MEETING_ALREADY_STARTED_ERROR_MESSAGE;

                case HttpStatusCode.InternalServerError:
                    return INTERNAL_SERVER_MESSAGE;

                case HttpStatusCode.ServiceUnavailable:
                    return SERVICE_UNAVAILABLE;

                // Covers success codes and every status not listed above, with wording close to
                // the 400 message.
                default:
                    return "Something went wrong, \nplease try again or contact system administrator.";
            }
        }
    }
}
