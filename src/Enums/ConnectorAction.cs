/*
 * Four connector actions, implicitly numbered 0 to 3 in declared order.
 */
namespace QuaroTro.Enums
{
    public enum ConnectorAction
    {
        getTURL,
        updateMeeting,
        deleteMeeting,
        checkAuthorization
    }
}
