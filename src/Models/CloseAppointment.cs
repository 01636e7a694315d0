/*
 * Lazily created singleton with no instance state; the MeetingItem it carries is a static
 * property, so it is shared whether or not GetInstance is ever called.
 */
using Microsoft.Office.Interop.Outlook;

namespace QuaroTro.Models
{
    class CloseAppointment
    {
        public static MeetingItem Appointment { get; set; }

        private static CloseAppointment Instance;

        private CloseAppointment()
        {
        }

        public static CloseAppointment GetInstance

        {
            get
            {
                if (Instance == null)
                {
                    Instance = new CloseAppointment();
                }
                return Instance;
            }
        }
    }
   
}
