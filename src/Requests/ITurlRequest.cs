/*
 * Fetches a meeting link from the connector as a ConnectorResponse.
 */
using QuaroTro.Models;

namespace QuaroTro.Requests
{
    public interface ITurlRequest
    {
        ConnectorResponse GetTURL();
    }
}
