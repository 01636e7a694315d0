/*
 * Builds one Outlook session with a signed-in user, a second address-book entry and an explorer on
 * a calendar view, then starts the add-in through its host entry point and loads its explorer
 * ribbon. It then reads connectorUrl from the add-in's own config file and starts a connector
 * server on that address, writing all its output to ConnectorOutput. Test classes share the
 * instance through the "add-in" collection. SignIn takes the one-time password back out of that
 * output, and StopConnector and StartConnector let a test take the connector down or bring it back
 * with another newest version.
 */
using System;
using System.ComponentModel.Design;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Connector;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using QuaroTro.Models;
using QuaroTro.Requests;
using Xunit;

namespace QuaroTro.Tests
{
    /// <summary>
    /// Outlook with the add-in started in it as the host starts it, and the connector on connectorUrl.
    /// Globals can be set once per process, so every test shares this one.
    /// </summary>
    public sealed class AddInFixture : IDisposable
    {
        public const string User = "dana@lanteno.example";
        public Application Application { get; }
        public ThisAddIn AddIn { get; }
        public RibbonBase CalendarRibbon { get; }
        public StringWriter ConnectorOutput { get; } = new StringWriter();
        public string ConnectorUrl { get; }
        private ConnectorServer connector;

        public AddInFixture()
        {
            var session = new NameSpace { CurrentUser = new Recipient(new AddressEntry { Name = "Dana Levi", Address = User }, User) };
            session.AddressEntries.Add(new AddressEntry { Name = "Omer Katz", Address = "omer@lanteno.example" });
            var explorer = new Explorer { CurrentFolder = new MAPIFolder { Name = "Calendar", StoreID = "00000000A1B2C3D4E5F60718293A4B5C6D7E8F900000" } };
            Application = new Application(session, explorer);
            // The view is set only after Application exists, because the view holds a reference to
            // it.
            explorer.CurrentView = new CalendarView { Name = "Calendar", Application = Application };

            var services = new ServiceContainer();
            services.AddService(typeof(Application), Application);
            AddIn = new ThisAddIn(new Microsoft.Office.Tools.Outlook.Factory(), services);
            // The three entry-point calls run in the order the host runs them, and LoadRibbons
            // follows them; Single throws unless exactly one ribbon is loaded for the explorer
            // type.
            IEntryPoint entryPoint = AddIn;
            entryPoint.Initialize();
            entryPoint.InitializeDataBindings();
            entryPoint.FinishInitialization();
            CalendarRibbon = AddIn.LoadRibbons(explorer, "Microsoft.Outlook.Explorer").Single();

            // The config is read from the file beside the add-in assembly, so the connector
            // listens on the address set there for the add-in.
            var configPath = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ThisAddIn).Assembly.CodeBase).LocalPath), "QuaroTro.dll.config");
            var config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configPath }, ConfigurationUserLevel.None);
            ConnectorUrl = config.AppSettings.Settings["connectorUrl"].Value;
            // The connector starts by reporting 1.4.0 as the newest version; the update-check test
            // relies on that and later restarts it with the plugin's own version.
            StartConnector("1.4.0");
        }

        public void StartConnector(string newestVersion)
        {
            // Only User is a known account. The same writer is handed to every restart, so output
            // from all runs piles up in it.
            connector = new ConnectorServer(ConnectorUrl, new[] { User }, newestVersion, ConnectorOutput);
            connector.Start();
        }

        public void Dispose() => connector.Stop();

        public void StopConnector() => connector.Stop();

        /// <summary>Signs in as the add-in does: verifyJwt, then the mailed one-time password.</summary>
        public void SignIn()
        {
            // Dropping the token first makes CheckJWT start a fresh two-step sign-in, which has
            // the connector write a new one-time password.
            Auth.Jwt = null;
            AuthorizationRequest.GetInstance.CheckJWT();
            Auth.Jwt = AuthorizationRequest.GetInstance.GetJWT(LastOneTimePassword()).Jwt;
        }

        /// <summary>
        /// Takes the last four-digit match, so the newest password wins over older ones in the
        /// shared output; Last throws InvalidOperationException when none has been written yet.
        /// </summary>
        public string LastOneTimePassword() =>
            Regex.Matches(ConnectorOutput.ToString(), "one-time password for [^:]+: (\\d{4})").Cast<Match>().Last().Groups[1].Value;
    }

    [CollectionDefinition("add-in")]
    public class AddInCollection : ICollectionFixture<AddInFixture> { }
}
