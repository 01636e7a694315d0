namespace QuaroTro.Enums
{
    /// <summary>
    /// How many minutes before the start participants may join ahead of the host.
    /// </summary>
    public enum JbhTime
    {
        anyTime = 0,
        fiveMinutes = 5,
        tenMinutes = 10
    }
}
