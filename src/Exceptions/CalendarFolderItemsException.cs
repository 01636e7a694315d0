/*
 * Internal exception deriving from OutlookException; both constructors only pass an optional
 * message through.
 */
namespace QuaroTro.Exceptions
{
    internal class CalendarFolderItemsException : OutlookException
    {
        public CalendarFolderItemsException()
        {
        }
        public CalendarFolderItemsException(string message)
            : base(message)
        {
        }
    }
}
