/*
 * Credentials payload pairing the current Outlook user's address with a one-time password.
 */
using Newtonsoft.Json;

namespace QuaroTro.Models
{
    public class TwoWayAuth
    {
        [JsonProperty("userName")]
        public string Username;

        [JsonProperty("oneTimePassword")]
        public string TemporaryPassword { get; set; }
        public TwoWayAuth(string temporaryPassword)
        {
            // Exchange entries (type EX) expose an internal address, so the primary SMTP address
            // is read from the Exchange user instead; other entries use Address directly.
            Username = Globals.ThisAddIn.Application.Session.CurrentUser.AddressEntry.Type == "EX" ? Globals.ThisAddIn.Application.Session.CurrentUser.AddressEntry.GetExchangeUser().PrimarySmtpAddress : Globals.ThisAddIn.Application.Session.CurrentUser.AddressEntry.Address;
            TemporaryPassword = temporaryPassword;
        }
    }
}
