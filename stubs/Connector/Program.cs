// Stand-in for the connector: starts ConnectorServer from the command line.
// Connector.exe URL NEWEST_VERSION USER [USER ...]
using System;
using System.Linq;
using System.Threading;

namespace Connector
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: Connector.exe URL NEWEST_VERSION USER [USER ...]");
                Environment.Exit(2);
            }
            new ConnectorServer(args[0], args.Skip(2), args[1], Console.Out).Start();
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
