/*
 * Internal marker exception deriving from OutlookException, carrying an optional message and no
 * data.
 */
namespace QuaroTro.Exceptions
{
    internal class CurrentStoreException : OutlookException
    {
        public CurrentStoreException()
        {
        }
        public CurrentStoreException(string message)
            : base(message)
        {
        }
    }
}
