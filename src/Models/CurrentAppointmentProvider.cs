using log4net;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using QuaroTro.Enums;
using QuaroTro.Helpers;

namespace QuaroTro.Models
{
    /// <summary>
    /// Provides the instance of the current appointment from the selected meeting in the calendar.
    /// </summary>
    public class CurrentAppointmentProvider
    {
        private static readonly ILog log = LogHelper.GetLogger();
        /// <summary>
        /// CodeBase is a file URI, so the first six characters are removed to leave a local path;
        /// the config file is expected beside the add-in assembly.
        /// </summary>
        static string assemblyFolder = (Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase) + "\\QuaroTro.dll.config").Remove(0, 6);
        
        /// <summary>
        /// Maps the add-in's own config file, since an add-in does not get one loaded the way an
        /// executable does.
        /// </summary>
        static ExeConfigurationFileMap configFile = new ExeConfigurationFileMap()
        {
            ExeConfigFilename = assemblyFolder
        };

        /// <summary>
        /// Gets the instance of the current appointment from the selected meeting in the calendar.
        /// </summary>
        /// <param name="sender"></param>
        /// <returns>Instance of <see cref="AppointmentItem"/>.</returns>
        public static AppointmentItem GetCurrentData(object sender)
        {
            // Ribbon and Context are read by reflection, so the sender must expose a Ribbon
            // property whose Context is an Inspector; any other sender fails with a null reference
            // here.
            object ribbon = sender.GetType().GetProperty("Ribbon").GetValue(sender);
            var inspector = ribbon.GetType().GetProperty("Context").GetValue(ribbon) as Inspector;
            return (AppointmentItem)inspector.CurrentItem;
        }

        /// <summary>
        /// Checks if the current appointment is oneTime.
        /// </summary>
        /// <param name="outlookAppointment"></param>
        /// <returns>True if the appointment is oneTime, False if the appointment is recurring.</returns>
        public static bool IsOneOccurence(AppointmentItem outlookAppointment)
        {
            // True only for a single occurrence of a recurring series with stored meeting data;
            // the series master and non-recurring items both give false.
            return CheckIfAppointmentNotEmpty(outlookAppointment) && outlookAppointment.IsRecurring && outlookAppointment.RecurrenceState != OlRecurrenceState.olApptMaster;
        }

        /// <summary>
        /// Deserializes Mileage field of the <paramref name="outlookAppointment"/> and converts it to a <see cref="TURLDetail"/>.
        /// </summary>
        /// <param name="outlookAppointment"></param>
        /// <returns>Value of the TURL file from the appointment.</returns>
        public static TURLDetail GetTurlDetail(AppointmentItem outlookAppointment)
        {
            // Returns null when there is no appointment or no stored data in Mileage.
            return CheckIfAppointmentNotEmpty(outlookAppointment) ? JsonConvert.DeserializeObject<TURLDetail>(outlookAppointment.Mileage) : null;
        }

        /// <summary>
        /// Mileage holds the serialized meeting data, so a null Mileage means the appointment has
        /// none.
        /// </summary>
        private static bool CheckIfAppointmentNotEmpty(AppointmentItem outlookAppointment)
        {
            return outlookAppointment != null && outlookAppointment.Mileage != null;
        }

        /// <summary>
        /// Check if the user is a delegate and his mailbox selected in the calendar view.
        /// </summary>
        /// <param name="outlookAppointment"></param>
        /// <returns>Returns true if the setting of selected meeting began with delegate attribute.</returns>
        public static bool IsOnBeHalf(AppointmentItem outlookAppointment)
        {
            // Unlike the other members, this does not guard against a null appointment or empty
            // Mileage.
            var meetingInformation = JsonConvert.DeserializeObject<OutlookMeetingInformation>(outlookAppointment.Mileage);

            // Matches the stored schedule-for display name against the add-in's list of delegated
            // mailboxes.
            var isOnBeHalf = ThisAddIn.onBeHalf.Contains(meetingInformation.ScheduleForName);

            log.Info($"IsOnBeHalf(): {isOnBeHalf}");
            return isOnBeHalf;
        }
    }
}
