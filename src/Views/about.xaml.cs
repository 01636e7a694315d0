/*
 * Builds its text at construction: the installed version from Auth, then one update check whose
 * status picks the message and whether Update is enabled. Update sends the update request and
 * closes the window.
 */
using System.Windows;
using QuaroTro.Enums;
using QuaroTro.Handlers;
using QuaroTro.Models;
using QuaroTro.Requests;

namespace QuaroTro.Views
{
    /// <summary>
    /// Shows the installed version and whether the connector offers a newer one to update to.
    /// </summary>
    public partial class about : Window
    {
        public about()
        {
            InitializeComponent();
            var checkUpdateHandler = new CheckUpdateHandler();
            var status = checkUpdateHandler.shouldUpdateVersion();

            VersionText.Text = "Installed version: " + Auth.GetInstance.pluginVersion;
            // AUTHORIZED means a newer version is offered and NOT_AUTHORIZED that none is; any
            // other status counts as a failed check.
            UpdateText.Text = status == CheckUpdateStatus.AUTHORIZED ? "Version " + checkUpdateHandler.NewestVersion + " is available." :
                              status == CheckUpdateStatus.NOT_AUTHORIZED ? "You have the newest version." :
                              "Cannot check for updates, \nplease try again later.";
            UpdateButton.IsEnabled = status == CheckUpdateStatus.AUTHORIZED;
        }

        private void UpdateButton_Click(object sender, RoutedEventArgs e)
        {
            new SendRequests().UpdateVersionRequest();
            this.Close();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
