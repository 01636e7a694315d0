/*
 * Builds and sends the two server calls for an existing meeting: an update sent as PUT with the
 * connector object serialized to JSON, and a delete sent as DELETE. Each call addresses the
 * meeting by appending the turlId to a fixed resource prefix. A single shared instance is handed
 * out through GetInstance. Each call makes a new SendRequests and returns its ConnectorResponse to
 * the caller without inspecting it.
 */
using Newtonsoft.Json;
using System.Windows.Media.Animation;
using QuaroTro.Helpers;
using QuaroTro.Models;
using QuaroTro.Requests;

namespace QuaroTro.RestfulController
{
    public sealed class MeetingRequests : IMeetingRequest
    {
        private log4net.ILog log = LogHelper.GetLogger(LogHelper.GetCurrentPath());

        /// <summary>
        /// Both prefixes end in a slash, so the appended turlId becomes the last path segment; for
        /// example turlId "42" gives "api/reservations/42" for a delete.
        /// </summary>
        private const string PATH_UPDATE_MEETING = "api/reservations/updateReservation/";
        private const string PATH_DELETE_MEETING = "api/reservations/";
        private static MeetingRequests Instance;

        private MeetingRequests()
        {
        }

        public static MeetingRequests GetInstance
        {
            get
            {
                // The instance is created on first access only, and later reads return that same
                // object.
                if (Instance == null)
                {
                    Instance = new MeetingRequests();
                }

                return Instance;
            }
        }

        /// <summary>
        /// request that update a meeting details
        /// </summary>
        public ConnectorResponse UpdateMeetingRequest(ScheduleMeetingConnector scheduleMeetingConnector, string turlId)
        {
            log.Info("UpdateMeetingRequest, turlId: " + turlId);
            string resource = PATH_UPDATE_MEETING + turlId;

            string body = JsonConvert.SerializeObject(scheduleMeetingConnector);
            // NextMeetingDate and Duration are logged beside the full body so the start and length
            // can be checked quickly in the log.
            log.Info(string.Format("Doing UPDATE , body is : {0}\nstart time is {1}\n duration:{2}", body, scheduleMeetingConnector.NextMeetingDate.ToString(), scheduleMeetingConnector.Duration));

            SendRequests requests = new SendRequests();

            return requests.PutRequest(resource, body);
        }

        /// <summary>
        /// request that delete a meeting
        /// </summary>
        public ConnectorResponse DeleteMeetingRequest(string turlId)
        {
            log.Info("DeleteMeetingRequest, turlId: " + turlId);
            string resource = PATH_DELETE_MEETING + turlId;

            SendRequests requests = new SendRequests();

            return requests.DeleteRequest(resource);
        }
    }
}
