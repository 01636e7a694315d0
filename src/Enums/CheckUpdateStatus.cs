namespace QuaroTro.Enums
{
    /// <summary>
    /// Outcome of the update check: AUTHORIZED when the connector offers a newer version than the
    /// installed one, NOT_AUTHORIZED when it does not, NO_CONNECTION when it gave no version.
    /// </summary>
    public enum CheckUpdateStatus
    {
        AUTHORIZED,
        NOT_AUTHORIZED,
        NO_CONNECTION
    }
}
