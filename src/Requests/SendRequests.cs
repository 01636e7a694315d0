/*
 * Sends GET, POST, PUT and DELETE calls to the connector service through RestSharp. Each adds the
 * Authorization header from Auth and wraps the body, status code and a JWT into a
 * ConnectorResponse. The JWT is the one the server returned in an Authorization response header,
 * or else the currently stored one, so callers can store the result back. A separate GET without
 * authentication fetches plugin version text, and the update call opens the installer download URL
 * through the shell.
 */
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using QuaroTro.Helpers;
using QuaroTro.Models;

namespace QuaroTro.Requests
{
    /// <summary>
    /// Every instance reads connectorUrl from QuaroTro.dll.config next to the assembly; a missing
    /// key throws in the constructor.
    /// </summary>
    public class SendRequests : ISendRequests
    {
        /// <summary>
        /// Used both as the outgoing header name and as the response header searched for a new
        /// token.
        /// </summary>
        private const string AUTH = "Authorization";
        private ILog log = LogHelper.GetLogger();

        string assemblyFolder;
        ExeConfigurationFileMap configFile;
        System.Configuration.Configuration config;
        string connectorUrl;

        public SendRequests()
        {
            log.Info("assemblyFolder before trim:   " + System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase) + "\\QuaroTro.dll.config");
            // CodeBase is a file URI; its local path names the assembly, beside which the config lies.
            assemblyFolder = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new System.Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath), "QuaroTro.dll.config");
            log.Info("assemblyFolder after trim:   " + assemblyFolder);
            configFile = new ExeConfigurationFileMap();
            configFile.ExeConfigFilename = assemblyFolder;
            config = ConfigurationManager.OpenMappedExeConfiguration(configFile, ConfigurationUserLevel.None);
            // A fresh RestClient is built from this URL for each request.
            connectorUrl = config.AppSettings.Settings["connectorUrl"].Value;
        }

        public ConnectorResponse GetRequest(string path)
        {
            var client = new RestClient(connectorUrl);
            // Transport failures throw rather than being captured in the response; Timeout is 8000
            // ms.
            client.ThrowOnAnyError = true;
            client.Timeout = 8000;
            var request = new RestRequest(path, Method.GET) { RequestFormat = DataFormat.Json };
            request.AddHeader(AUTH, Auth.GetInstance.AuthorizationHeader);
            var response = client.Execute(request);

            log.Info($"GET {path} , response status is {response.StatusCode}");
            return new ConnectorResponse(response.Content.ToString(), response.StatusCode, GetJwtFromHeaders(response.Headers));
        }

        /// <summary>
        /// Sends no Authorization header and uses a 3000 ms timeout; any exception yields null
        /// instead of text.
        /// </summary>
        public string GetPluginVersionRequest(string path)
        {
            try
            {
                var client = new RestClient(connectorUrl);
                client.ThrowOnAnyError = true;
                client.Timeout = 3000;
                var request = new RestRequest(path, Method.GET) { RequestFormat = DataFormat.Json };
                var response = client.Execute(request);

                log.Info($"GET {path} , response status is {response.StatusCode}");
                return response.Content.ToString();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Hands the installer URL to the shell to open; returns null whether or not starting it
        /// throws.
        /// </summary>
        public string UpdateVersionRequest()
        {
            try
            {
                System.Diagnostics.Process.Start(connectorUrl + "/downloadFile/SetupQuaroTro.msi");
            }
            catch (Exception e)
            {
                return null;
            }

            return null;
        }

        public ConnectorResponse PostRequest(string path, string body)
        {
            var client = new RestClient(connectorUrl);
            client.ThrowOnAnyError = true;
            client.Timeout = 8000;
            var request = new RestRequest(path, Method.POST) { RequestFormat = DataFormat.Json };
            request.AddHeader(AUTH, Auth.GetInstance.AuthorizationHeader);
            request.AddJsonBody(body);
            IRestResponse response = client.Execute(request);


            // The body is parsed back as JSON only for logging, so it must be JSON object text; a
            // missing userName key logs as empty.
            var responseObj = JsonConvert.DeserializeObject<JObject>(body);
            log.Debug($"POST {path} for user {responseObj["userName"]} and response status is {response.StatusCode}");
            return new ConnectorResponse(response.Content.ToString(), response.StatusCode, GetJwtFromHeaders(response.Headers));
        }

        public ConnectorResponse PutRequest(string path, string body)
        {
            // Unlike GET and POST, no ThrowOnAnyError or Timeout is set, so RestSharp defaults
            // apply.
            var client = new RestClient(connectorUrl);
            var request = new RestRequest(path, Method.PUT) { RequestFormat = DataFormat.Json };
            request.AddHeader(AUTH, Auth.GetInstance.AuthorizationHeader);
            request.AddJsonBody(body);
            IRestResponse response = client.Execute(request);

            // Logged by creatorEmail, so the body must likewise be JSON object text.
            var responseObj = JsonConvert.DeserializeObject<JObject>(body);
            log.Info($"PUT {path} for user {responseObj["creatorEmail"]} and response status is {response.StatusCode}");
            return new ConnectorResponse(response.Content.ToString(), response.StatusCode, GetJwtFromHeaders(response.Headers));
        }

        public ConnectorResponse DeleteRequest(string path)
        {
            // Same shape as PUT: default client settings and no body.
            var client = new RestClient(connectorUrl);
            var request = new RestRequest(path, Method.DELETE) { RequestFormat = DataFormat.Json };
            request.AddHeader(AUTH, Auth.GetInstance.AuthorizationHeader);
            IRestResponse response = client.Execute(request);

            log.Info($"DELETE {path} and response status is {response.StatusCode}");
            return new ConnectorResponse(response.Content.ToString(), response.StatusCode, GetJwtFromHeaders(response.Headers));
        }

        /// <summary>
        /// Round-trips the header parameters through JSON to get name/value dictionaries, then
        /// returns the Value of the first one named exactly "Authorization" (ordinal comparison).
        /// If none matches, the stored Auth.Jwt is returned, so a response without that header
        /// keeps the current token.
        /// </summary>
        private string GetJwtFromHeaders(IList<Parameter> headersResponse)
        {
            var Headers = JsonConvert.DeserializeObject<List<JObject>>(JsonConvert.SerializeObject(headersResponse)).Select(x => x?.ToObject<Dictionary<string, string>>()).ToList();

            if (Headers.Count > 0)
            {
                foreach (var dic in Headers)
                {
                    if (dic["Name"] == AUTH)
                    {
                        log.Info("new jwt received");
                        return dic["Value"];
                    }
                }
            }

            return Auth.Jwt;
        }
    }
}
