/*
 * Error window whose text comes either from the one-argument constructor or from SetErrorMessage;
 * OK closes it with ShouldContinue true, and cancel closes it with ShouldContinue false.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace QuaroTro.Views
{
    /// <summary>
    /// Interaction logic for ErrorMessageForm.xaml
    /// </summary>
    public partial class ErrorMessageForm : Window
    {
        public bool ShouldContinue = false;

        public ErrorMessageForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The text is set after InitializeComponent because the named ErrorMessage element is only
        /// connected by that call.
        /// </summary>
        public ErrorMessageForm(String errorMessage)
        {
            InitializeComponent();
            ErrorMessage.Text = errorMessage;
        }

        public void SetErrorMessage(String errorMessage)
        {
            ErrorMessage.Text = errorMessage;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.ShouldContinue = true;
            this.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.ShouldContinue = false;
            this.Close();
        }
    }
}
