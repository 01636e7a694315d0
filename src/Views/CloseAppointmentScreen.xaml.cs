/*
 * Confirmation window that closes on either button, storing true in ShouldContinue for OK and
 * false for cancel.
 */
using System.Windows;
using System.Windows.Controls;


namespace QuaroTro.Views
{
    /// <summary>
    /// Interaction logic for CloseAppointmentScreen.xaml
    /// </summary>
    public partial class CloseAppointmentScreen : Window
    {
        /// <summary>
        /// Defaults to false, so a window closed without pressing a button gives the same result as
        /// cancel.
        /// </summary>
        public bool ShouldContinue = false;

        public CloseAppointmentScreen()
        {
            InitializeComponent();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.ShouldContinue = false;
            this.Close();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.ShouldContinue = true;
            this.Close();
        }
    }
}
