/*
 * Turns connector outcomes into a UserStatus: updating a meeting from a meeting item, reporting an
 * authorization state, and deleting a meeting.
 */
using QuaroTro.Enums;
using QuaroTro.Models;

namespace QuaroTro.Services
{
    public interface IMeetingServiceBL
    {
        UserStatus UpdateMeetingStatus(ScheduleMeetingConnector scheduleMeetingConnector, string turlId, Microsoft.Office.Interop.Outlook.MeetingItem meetingItem);
        UserStatus setAuthError(AuthorizationType authorization);
        UserStatus TryDeleteMeetingAndResponseStatus(string turlId, DeleteAction deleteAction);
    }
}
