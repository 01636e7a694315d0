/*
 * Window that shows a message passed to SetErrorMessage and closes when a button is pressed,
 * leaving ShouldContinue true after OK and false after cancel.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace QuaroTro.Views
{
    /// <summary>
    /// Interaction logic for CreateMeetingFailedForm.xaml
    /// </summary>
    public partial class CreateMeetingFailedForm : Window
    {
        /// <summary>
        /// Only the OK handler sets this to true; any other way of closing keeps it false.
        /// </summary>
        public bool ShouldContinue = false;

        public CreateMeetingFailedForm()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            this.ShouldContinue = true;
            this.Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.ShouldContinue = false;
            this.Close();
        }

        public void SetErrorMessage(string message)
        {
            this.ErrorMessage.Text = message;
        }
    }
}
