/*
 * Registration approval modes, explicitly numbered 0, 1 and 2 in declared order.
 */
namespace QuaroTro.Enums
{
    public enum ApprovalType
    {
        automaticallyApprove = 0,
        manuallyApprove = 1,
        noRegistrationNeeded = 2
    }
}
