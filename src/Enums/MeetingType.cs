/*
 * Meeting kinds with explicit values 1, 2, 3 and 8; 0 names no member.
 */
namespace QuaroTro.Enums
{
    public enum MeetingType
    {
        instant = 1,
        scheduled = 2,
        recurringNoFixedTime = 3,
        recurringFixedTime = 8
    }
}
