using System.Net;

namespace QuaroTro.Models
{
    /// <summary>
    /// A connector reply: its body, its status and the token it carried (or the one kept before).
    /// </summary>
    public class ConnectorResponse
    {
        public string Content { get; }
        public HttpStatusCode Status { get; }
        public string Jwt { get; }

        public ConnectorResponse(string content, HttpStatusCode status, string jwt)
        {
            Content = content;
            Status = status;
            Jwt = jwt;
        }
    }
}
