/*
 * Registration modes numbered 1 to 3; the default value 0 names no member.
 */
namespace QuaroTro.Enums
{
    public enum RegistrationType
    {
        registerOnceAttendAny = 1,
        registerEachTime = 2,
        registerOnceChooseOccurrences = 3
    }
}
