/*
 * Marker exception deriving from OutlookException, optionally carrying a message; adds no
 * behaviour.
 */
namespace QuaroTro.Exceptions
{
    class ActiveExplorerException : OutlookException
    {
        public ActiveExplorerException()
        {
        }

        public ActiveExplorerException(string message)
           : base(message)
        {

        }
    }
}
