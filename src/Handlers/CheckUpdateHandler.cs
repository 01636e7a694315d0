using System;
using QuaroTro.Enums;
using QuaroTro.Models;
using QuaroTro.Requests;

namespace QuaroTro.Handlers
{
    /// <summary>
    /// Asks the connector for the newest plugin version and compares it with the installed one.
    /// </summary>
    public class CheckUpdateHandler
    {
        private const string PATH_PLUGIN_VERSION = "api/plugin/version";

        public string NewestVersion { get; private set; }

        public CheckUpdateStatus shouldUpdateVersion()
        {
            NewestVersion = new SendRequests().GetPluginVersionRequest(PATH_PLUGIN_VERSION)?.Trim();
            if (!Version.TryParse(NewestVersion, out Version newest))
            {
                return CheckUpdateStatus.NO_CONNECTION;
            }
            return newest > Version.Parse(Auth.GetInstance.pluginVersion) ? CheckUpdateStatus.AUTHORIZED : CheckUpdateStatus.NOT_AUTHORIZED;
        }
    }
}
