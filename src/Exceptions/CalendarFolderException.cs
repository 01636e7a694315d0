/*
 * Internal marker exception deriving from OutlookException, with an optional message and nothing
 * more.
 */
namespace QuaroTro.Exceptions
{
    internal class CalendarFolderException : OutlookException
    {
        public CalendarFolderException()
        {
        }

        public CalendarFolderException(string message) : base(message)
        {
        }
    }
}
