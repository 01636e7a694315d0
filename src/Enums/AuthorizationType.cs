/*
 * Four authorization states, implicitly numbered 0 to 3 in declared order.
 */
namespace QuaroTro.Enums
{
    public enum AuthorizationType
    {
        AUTHORIZED,
        NOT_AUTHORIZED,
        NO_CONNECTION,
        PENDING
    }
}
