/*
 * Window that records the user's button choice in ShouldContinue and then closes itself: try-again
 * sets it to true, cancel sets it to false.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace QuaroTro.Views
{
    /// <summary>
    /// Interaction logic for AuthorizationFailedScreen.xaml
    /// </summary>
    public partial class AuthorizationFailedScreen : Window
    {
        /// <summary>
        /// Starts false, so closing the window without either button leaves the same value as
        /// cancel.
        /// </summary>
        public bool ShouldContinue = false;

        public AuthorizationFailedScreen()
        {
            InitializeComponent();
        }

        private void TryAgainButton_Click(object sender, EventArgs e)
        {
            this.ShouldContinue = true;
            this.Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.ShouldContinue = false;
            this.Close();
        }
    }
}
