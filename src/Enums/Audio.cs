/*
 * Audio choices with implicit values, so both is 0 and the default.
 */
namespace QuaroTro.Enums
{
    public enum Audio
    {
        both,
        telephony,
        voip
    }
}
