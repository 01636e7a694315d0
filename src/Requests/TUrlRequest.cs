/*
 * Lazily created singleton that asks the connector to generate a TURL with an authenticated GET,
 * returning the raw ConnectorResponse.
 */
using log4net;
using QuaroTro.Helpers;
using QuaroTro.Models;

namespace QuaroTro.Requests
{
    public class TUrlRequest : ITurlRequest
    {
        private const string PATH_GET_TURL = "api/reservations/generateTURL";
        private static TUrlRequest Instance;

        private TUrlRequest()
        {
        }

        public static TUrlRequest GetInstance
        {
            get
            {
                if (Instance == null)
                {
                    Instance = new TUrlRequest();
                }
                return Instance;
            }
        }

        public ConnectorResponse GetTURL()
        {
            // A new SendRequests per call rereads the connector URL from config.
            string path = PATH_GET_TURL;
            var request = new SendRequests();
            return request.GetRequest(path);
        }
    }
}
