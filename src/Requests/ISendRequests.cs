/*
 * Connector calls by path: GET, POST, PUT and DELETE return a ConnectorResponse, the version calls
 * plain strings.
 */
using QuaroTro.Models;

namespace QuaroTro.Requests
{
    public interface ISendRequests
    {
        ConnectorResponse GetRequest(string path);
        string GetPluginVersionRequest(string path);
        string UpdateVersionRequest();
        ConnectorResponse PostRequest(string path, string body);
        ConnectorResponse PutRequest(string path, string body);
        ConnectorResponse DeleteRequest(string path);
    }
}
