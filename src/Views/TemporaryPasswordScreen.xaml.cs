/*
 * Collects a four-character code in four single-character boxes and hands it to
 * AuthorizationServiceBL for the chosen action and appointment. Focus moves forward as each box
 * fills, Ctrl+V spreads the clipboard across the boxes, and Confirm is enabled only while all four
 * are filled. Confirm and Cancel both close the window and clear TemporaryPassword.IsActive; only
 * Confirm requests authorization.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuaroTro.Enums;
using QuaroTro.Models;
using QuaroTro.ServicesBL;



namespace QuaroTro.Views
{
    /// <summary>
    /// An UI for getting Authorization code for existing meeting.
    /// </summary>
    public partial class TemporaryPasswordScreen

    {
        /// <summary>
        /// Built from the four boxes when Confirm is clicked.
        /// </summary>
        private string authenticationNumber;
        private Microsoft.Office.Interop.Outlook.AppointmentItem existOutlookAppointment;
        private ConnectorAction connectorAction;

        /// <summary>
        /// Leaves connectorAction at its default and the appointment null, and Confirm passes those
        /// values on unchanged.
        /// </summary>
        public TemporaryPasswordScreen()
        {
            InitializeComponent();
            Digit1.Focus();
            ConfirmButton.IsEnabled = false;

        }


        public TemporaryPasswordScreen(ConnectorAction connectorAction, Microsoft.Office.Interop.Outlook.AppointmentItem appointment)
        {
            InitializeComponent();
            Digit1.Focus();
            ConfirmButton.IsEnabled = false;
            this.connectorAction = connectorAction;
            this.existOutlookAppointment = appointment;
        }

        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            // Read before Close; boxes holding 4, 8, 2 and 1 give "4821".
            authenticationNumber = Digit1.Text + Digit2.Text + Digit3.Text + Digit4.Text;
            Close();
            TemporaryPassword.IsActive = false;
            AuthorizationServiceBL authorazationService = new AuthorizationServiceBL();
            authorazationService.GetAuthorization(authenticationNumber, this.connectorAction, this.existOutlookAppointment);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
            TemporaryPassword.IsActive = false;
        }

        #region Private methods

        private void Update_Pasted_Code()
        {
            // Copies the first four clipboard characters into the boxes in order; shorter text
            // fills only the leading boxes and leaves the rest as they were, longer text is cut at
            // four. For example "93" sets Digit1 to 9 and Digit2 to 3.
            var text = Clipboard.GetText();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            int length = text.Length;
            if (length > 0)
            {
                Digit1.Text = text[0].ToString();
            }
            if (length > 1)
            {
                Digit2.Text = text[1].ToString();
            }
            if (length > 2)
            {
                Digit3.Text = text[2].ToString();
            }
            if (length > 3)
            {
                Digit4.Text = text[3].ToString();
            }
        }

        private bool IsPaste_Clicked()
        {
            // Reads the live keyboard state, so a paste is recognised only while Ctrl and V are
            // still held when TextChanged fires; other ways of pasting take the normal
            // one-character path.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (Keyboard.IsKeyDown(Key.V))
                    return true;
            }

            return false;
        }

        private void Digit1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A paste spreads the clipboard over all boxes; otherwise a single character moves
            // focus to the next box. The Confirm state is rechecked after every change.
            if (Clipboard.ContainsText() && IsPaste_Clicked())
            {
                Update_Pasted_Code();
            }
            else if (Digit1.Text.Length == 1)
            {
                Digit2.Focus();
            }

            SetEnabledConfirmButton();
        }

        private void Digit2_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Clipboard.ContainsText() && IsPaste_Clicked())
            {
                Update_Pasted_Code();
            }
            else if (Digit2.Text.Length == 1)
            {
                Digit3.Focus();
            }

            SetEnabledConfirmButton();
        }

        private void Digit3_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Clipboard.ContainsText() && IsPaste_Clicked())
            {
                Update_Pasted_Code();
            }
            else if (Digit3.Text.Length == 1)
            {
                Digit4.Focus();
            }

            SetEnabledConfirmButton();
        }

        private void Digit4_TextChanged(object sender, TextChangedEventArgs e)
        {

            // The last box has no next box to focus and no paste handling, so only the Confirm
            // state is updated.
            SetEnabledConfirmButton();
        }

        private void SetEnabledConfirmButton()
        {
            // Only emptiness is checked; the boxes' content is not tested for being digits.
            if (!string.IsNullOrEmpty(Digit1.Text) && !string.IsNullOrEmpty(Digit2.Text) &&
                !string.IsNullOrEmpty(Digit3.Text) && !string.IsNullOrEmpty(Digit4.Text))
            {
                ConfirmButton.IsEnabled = true;
            }
            else
                ConfirmButton.IsEnabled = false;
        }
        private void Password_Frame_Drag(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }
        #endregion

    }
}
