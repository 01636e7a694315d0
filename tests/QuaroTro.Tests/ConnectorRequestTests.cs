/*
 * Drives the add-in's request singletons against the live connector from the shared fixture: the
 * two-step sign-in, refusal of a wrong password or unknown user, creating, updating and deleting a
 * meeting link, and the update check. The token lives in static Auth state shared by every test,
 * so each test clears it or signs in before relying on it.
 */
using System.Net;
using System.Reflection;
using Newtonsoft.Json;
using QuaroTro.Enums;
using QuaroTro.Handlers;
using QuaroTro.Models;
using QuaroTro.Requests;
using QuaroTro.RestfulController;
using Xunit;

namespace QuaroTro.Tests
{
    [Collection("add-in")]
    public class ConnectorRequestTests
    {
        private readonly AddInFixture outlook;

        public ConnectorRequestTests(AddInFixture outlook) { this.outlook = outlook; }

        [Fact]
        public void SignInAsksForThePinThenTheTokenIsAccepted()
        {
            Auth.Jwt = null;
            // With no token the first check answers Created, while the check without the two-step
            // still answers Unauthorized until a password is exchanged.
            Assert.Equal(HttpStatusCode.Created, AuthorizationRequest.GetInstance.CheckJWT().Status);
            Assert.Equal(HttpStatusCode.Unauthorized, AuthorizationRequest.GetInstance.CheckJWTWithoutTwoStep().Status);

            var response = AuthorizationRequest.GetInstance.GetJWT(outlook.LastOneTimePassword());
            Assert.Equal(HttpStatusCode.Created, response.Status);
            Assert.False(string.IsNullOrEmpty(response.Jwt));

            Auth.Jwt = response.Jwt;
            var check = AuthorizationRequest.GetInstance.CheckJWT();
            Assert.Equal(HttpStatusCode.OK, check.Status);
            // The token returned by the check replaces the one just issued before the second check
            // is made.
            Auth.Jwt = check.Jwt;
            Assert.Equal(HttpStatusCode.OK, AuthorizationRequest.GetInstance.CheckJWTWithoutTwoStep().Status);
        }

        [Fact]
        public void AWrongPinOrAnUnknownUserIsRefused()
        {
            Auth.Jwt = null;
            AuthorizationRequest.GetInstance.CheckJWT();
            // Picks a four-digit value that can never equal the issued password.
            string wrong = outlook.LastOneTimePassword() == "0000" ? "1111" : "0000";
            Assert.Equal(HttpStatusCode.Unauthorized, AuthorizationRequest.GetInstance.GetJWT(wrong).Status);

            var user = outlook.Application.Session.CurrentUser.AddressEntry;
            // Auth keeps a private static Instance; clearing it makes the next call build a new
            // one that sees the changed address. The finally clears it again so later tests
            // rebuild it with the fixture user.
            var instance = typeof(Auth).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static);
            user.Address = "stranger@elsewhere.example";
            instance.SetValue(null, null);
            try
            {
                Assert.Equal(HttpStatusCode.Unauthorized, AuthorizationRequest.GetInstance.CheckJWT().Status);
            }
            finally
            {
                user.Address = AddInFixture.User;
                instance.SetValue(null, null);
            }
        }

        [Fact]
        public void ALinkIsMadeUpdatedAndDeleted()
        {
            outlook.SignIn();
            var response = TUrlRequest.GetInstance.GetTURL();
            Assert.Equal(HttpStatusCode.OK, response.Status);
            var turlDetail = JsonConvert.DeserializeObject<TURLDetail>(response.Content);
            // The link handed out must sit under the connector's own address.
            Assert.StartsWith(outlook.ConnectorUrl, turlDetail.Turl);

            var meeting = new ScheduleMeeting { Topic = "Design review", StartTime = "2026-12-15T10:00:00", Duration = 45 };
            var body = new ScheduleMeetingConnector(meeting, turlDetail);
            Assert.Equal(HttpStatusCode.OK, MeetingRequests.GetInstance.UpdateMeetingRequest(body, turlDetail.Id).Status);
            // The update body reaches the connector as JSON, which shows up in its logged output.
            Assert.Contains("\"topic\":\"Design review\"", outlook.ConnectorOutput.ToString());
            Assert.Equal(HttpStatusCode.OK, MeetingRequests.GetInstance.DeleteMeetingRequest(turlDetail.Id).Status);

            // Once the link is deleted, both updating and deleting it again answer NotFound.
            Assert.Equal(HttpStatusCode.NotFound, MeetingRequests.GetInstance.UpdateMeetingRequest(body, turlDetail.Id).Status);
            Assert.Equal(HttpStatusCode.NotFound, MeetingRequests.GetInstance.DeleteMeetingRequest(turlDetail.Id).Status);
        }

        [Fact]
        public void TheUpdateCheckComparesTheConnectorsVersionWithThePlugin()
        {
            Assert.Equal(CheckUpdateStatus.AUTHORIZED, new CheckUpdateHandler().shouldUpdateVersion());
            // With the connector stopped the check reports NO_CONNECTION; the finally restarts it
            // so the tests that follow still have a connector.
            outlook.StopConnector();
            try
            {
                Assert.Equal(CheckUpdateStatus.NO_CONNECTION, new CheckUpdateHandler().shouldUpdateVersion());
            }
            finally
            {
                outlook.StartConnector(Auth.GetInstance.pluginVersion);
            }
            // Once the connector is back and reports the plugin's own version as newest, the check
            // answers NOT_AUTHORIZED.
            Assert.Equal(CheckUpdateStatus.NOT_AUTHORIZED, new CheckUpdateHandler().shouldUpdateVersion());
        }
    }
}
