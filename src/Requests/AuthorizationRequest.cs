/*
 * Lazily created singleton wrapping the connector's three authentication endpoints. Each call
 * builds a new SendRequests, which reads the connector URL from config and attaches the current
 * Authorization header, and returns the ConnectorResponse unchanged.
 */
using log4net;
using Newtonsoft.Json;
using QuaroTro.Helpers;
using QuaroTro.Models;

namespace QuaroTro.Requests
{
    public class AuthorizationRequest
    {
        private const string PATH_GET_JWT = "api/auth/verifyTwoWayAuth";
        private const string PATH_CHECK_JWT = "api/auth/verifyJwt";
        private const string PATH_CHECK_JWT_WITHOUT_TWO_STEP = "api/auth/verifyJwtWithoutTwoStepAuth";

        private static AuthorizationRequest Instance;
        private ILog log = LogHelper.GetLogger();

        private AuthorizationRequest()
        {
        }

        public static AuthorizationRequest GetInstance
        {
            get
            {
                if (Instance == null)
                {
                    Instance = new AuthorizationRequest();
                }
                return Instance;
            }
        }

        /// <summary>
        /// Sends the user-entered authorization number, wrapped in TwoWayAuth, as the POST body;
        /// PostRequest also parses this body as JSON for its log line.
        /// </summary>
        public ConnectorResponse GetJWT(string authorizationNumber)
        {
            string path = PATH_GET_JWT;
            log.Info("GetJWT " + path);
            string jsonBody = JsonConvert.SerializeObject(new TwoWayAuth(authorizationNumber));
            var request = new SendRequests();
            return request.PostRequest(path, jsonBody);
        }

        public ConnectorResponse CheckJWT()
        {
            string path = PATH_CHECK_JWT;
            log.Info("CheckJWT " + path);
            var request = new SendRequests();
            return request.GetRequest(path);
        }

        /// <summary>
        /// Same flow as CheckJWT against the endpoint that skips the two-step check; the log text
        /// does not distinguish the two calls.
        /// </summary>
        public ConnectorResponse CheckJWTWithoutTwoStep()
        {
            string path = PATH_CHECK_JWT_WITHOUT_TWO_STEP;
            log.Info("CheckJWT " + path);
            var request = new SendRequests();
            return request.GetRequest(path);
        }
    }
}
