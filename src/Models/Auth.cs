/*
 * Lazily created singleton that builds the Authorization header value sent with connector
 * requests: a JSON text holding the user's address, the stored JWT and a fixed plugin version. The
 * JWT lives in the application's user settings, so every read and write goes through
 * Properties.Settings.Default.
 */
using log4net;
using Newtonsoft.Json;
using System.Configuration;
using QuaroTro.Helpers;
using QuaroTro.Properties;

namespace QuaroTro.Models
{
    public sealed class Auth
    {
        /// <summary>
        /// Drops the first six characters of the CodeBase-derived directory before appending the
        /// config file name.
        /// </summary>
        private static string assemblyFolder = (System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase) + "\\QuaroTro.dll.config").Remove(0, 6);
        private static ExeConfigurationFileMap configFile = new ExeConfigurationFileMap() { ExeConfigFilename = assemblyFolder };
        private static System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(configFile, ConfigurationUserLevel.None);
        
        
        private static Auth Instance = null;

        [JsonProperty("username")]
        private readonly string Username;

        [JsonProperty("pluginVersion")]
        public readonly string pluginVersion;

        [JsonProperty("jwt")]
        public static string Jwt
        {
            get
            {
                var save = Properties.Settings.Default.jwt;
                // A stored "0" reads back as no token.
                if (save == "0")
                {
                    return null;
                }
                return save;
            }
            set
            {
                Properties.Settings.Default.jwt = value;
                // Saved immediately, so a new token persists across sessions without a separate
                // save call.
                Properties.Settings.Default.Save();
            }
        }

        private Auth()
        {
            // Read once at construction; later account changes in the session are not reflected.
            Username = Globals.ThisAddIn.Application.Session.CurrentUser.AddressEntry.Type == "EX" ? Globals.ThisAddIn.Application.Session.CurrentUser.AddressEntry.GetExchangeUser().PrimarySmtpAddress : Globals.ThisAddIn.Application.Session.CurrentUser.AddressEntry.Address;

            pluginVersion = "1.3.5";
        }

        public static Auth GetInstance
        {
            get
            {
                if (Instance == null)
                {
                    Instance = new Auth();
                }
                return Instance;
            }
        }

        public string AuthorizationHeader
        {
            get
            {
                // Values are concatenated without JSON escaping, and a null Jwt becomes an empty
                // string, giving "jwt":"" in the text.
                string authorizationHeader = "{\"username\":\"" + Username + "\",\"jwt\":\"" + Jwt + "\",\"pluginVersion\":\"" + pluginVersion + "\"}";
                LogHelper.GetLogger().Info("AuthorizationHeader built for user: " + Username + ", pluginVersion: " + pluginVersion);
                return authorizationHeader;
            }
        }
    }
}
