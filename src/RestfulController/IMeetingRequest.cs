/*
 * Updates or deletes the connector meeting identified by its link id, returning the connector's
 * reply.
 */
using QuaroTro.Models;

namespace QuaroTro.RestfulController
{
    public interface IMeetingRequest
    {
        ConnectorResponse UpdateMeetingRequest(ScheduleMeetingConnector scheduleMeetingConnector, string turlId);
        ConnectorResponse DeleteMeetingRequest(string turlId);
    }
}
