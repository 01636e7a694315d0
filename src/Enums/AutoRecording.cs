/*
 * Recording choices in declared order; local is 0 and so the default.
 */
namespace QuaroTro.Enums
{
    public enum AutoRecording
    {
        local,
        cloud,
        none
    }
}
