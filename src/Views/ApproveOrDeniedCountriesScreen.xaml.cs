/*
 * Fills the list box from a fresh CountryViewModel and, when earlier settings are given, checks
 * Deny and selects the countries whose names appear in the list for that method. Save turns the
 * selection into new settings and sets IsSave before closing; Cancel closes with IsSave false and
 * leaves the result field as it was.
 */
using System.Linq;
using System.Windows;
using QuaroTro.Models;
using QuaroTro.ViewModels;

namespace QuaroTro.Views
{
    /// <summary>
    /// Lets the user approve or block entry from chosen countries and regions; Save hands the
    /// choice back in ApprovedOrDeniedCountriesOrRegionsScreen.
    /// </summary>
    public partial class ApproveOrDeniedCountriesScreen : Window
    {
        public bool IsSave = false;
        public ApprovedOrDeniedCountriesOrRegions ApprovedOrDeniedCountriesOrRegionsScreen;

        public ApproveOrDeniedCountriesScreen(ApprovedOrDeniedCountriesOrRegions approvedOrDeniedCountriesOrRegions)
        {
            InitializeComponent();
            var countryViewModel = new CountryViewModel();
            CountriesListBox.ItemsSource = countryViewModel.Countries;

            if (approvedOrDeniedCountriesOrRegions != null)
            {
                DenyRadioButton.IsChecked = approvedOrDeniedCountriesOrRegions.Method == "deny";
                // A method other than "deny" reads the approved list, and a missing list becomes
                // empty, so nothing is preselected; names must match exactly.
                var chosen = (approvedOrDeniedCountriesOrRegions.Method == "deny" ? approvedOrDeniedCountriesOrRegions.DeniedList : approvedOrDeniedCountriesOrRegions.ApprovedList) ?? new string[0];
                foreach (var country in countryViewModel.Countries.Where(c => chosen.Contains(c.Name)))
                {
                    CountriesListBox.SelectedItems.Add(country);
                }
            }
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            var names = CountriesListBox.SelectedItems.Cast<Country>().Select(c => c.Name).ToArray();
            bool isDeny = DenyRadioButton.IsChecked == true;
            // Only the list of the chosen method is kept and the other is null; IsEnable is true
            // even when no country is selected, which gives an empty array.
            ApprovedOrDeniedCountriesOrRegionsScreen = new ApprovedOrDeniedCountriesOrRegions
            {
                IsEnable = true,
                Method = isDeny ? "deny" : "approve",
                ApprovedList = isDeny ? null : names,
                DeniedList = isDeny ? names : null
            };
            IsSave = true;
            this.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            IsSave = false;
            this.Close();
        }
    }
}
