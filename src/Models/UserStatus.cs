namespace QuaroTro.Models
{
    /// <summary>
    /// Outcome of a connector action: whether it was handled, whether it succeeded, and whether the
    /// user chose to go on without it.
    /// </summary>
    public class UserStatus
    {
        public bool IsHandled { get; }
        public bool IsActionSucceeded { get; }
        public bool IsShouldContinue { get; }

        public UserStatus(bool isHandled, bool isActionSucceeded, bool isShouldContinue)
        {
            IsHandled = isHandled;
            IsActionSucceeded = isActionSucceeded;
            IsShouldContinue = isShouldContinue;
        }
    }
}
