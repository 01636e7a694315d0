using log4net;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;
using System;
using QuaroTro.Helpers;
using QuaroTro.Models;

namespace QuaroTro.Handlers
{
    /// <summary>
    /// Puts a meeting link and its data on Outlook appointments and takes them off again.
    /// </summary>
    internal class MeetingHandler
    {
        private ILog log = LogHelper.GetLogger();

        /// <summary>
        /// The current user may act on the meeting when they organize it, when it has no organizer
        /// yet, or when its organizer is a calendar they have selected on behalf.
        /// </summary>
        public static bool isMeetingOrgenizerPrivillage(AppointmentItem appointment)
        {
            string organizer = appointment.Organizer;
            string currentUserName = Globals.ThisAddIn.Application.Session.CurrentUser.AddressEntry.Name;

            return string.IsNullOrEmpty(organizer) || organizer == currentUserName || ThisAddIn.onBeHalf.Contains(organizer);
        }

        /// <summary>
        /// Opens the meeting with its link: the given appointment, or a new one at the meeting's
        /// start and duration, or at the calendar selection when it has no start. Without a link
        /// the meeting opens with no link data; without a topic it keeps its subject.
        /// </summary>
        public void CreateMeetingScreen(OutlookMeetingInformation outlookMeetingInformation, bool shouldContinue, AppointmentItem appointment)
        {
            log.Info($"CreateMeetingScreen(), shouldContinue: {shouldContinue}");
            if (!shouldContinue)
            {
                return;
            }

            if (appointment == null)
            {
                appointment = Globals.ThisAddIn.Application.CreateItem(OlItemType.olAppointmentItem);
                if (string.IsNullOrEmpty(outlookMeetingInformation.StartTime))
                {
                    appointment.Start = ThisAddIn.selectedStartTime;
                    appointment.End = ThisAddIn.selectedEndTime;
                }
                else
                {
                    appointment.Start = Convert.ToDateTime(outlookMeetingInformation.StartTime);
                    appointment.Duration = outlookMeetingInformation.Duration;
                }
            }

            if (!string.IsNullOrEmpty(outlookMeetingInformation.Topic))
            {
                appointment.Subject = outlookMeetingInformation.Topic;
            }
            if (!string.IsNullOrEmpty(outlookMeetingInformation.Turl))
            {
                appointment.Location = outlookMeetingInformation.Turl;
                if (outlookMeetingInformation.IsInviteLink)
                {
                    appointment.Body = AddLink(appointment.Body, outlookMeetingInformation.Turl);
                }
                appointment.Mileage = JsonConvert.SerializeObject(outlookMeetingInformation);
            }

            appointment.Save();
            appointment.Display(false);
        }

        /// <summary>
        /// Takes the link out of the location and the body and clears the meeting data.
        /// </summary>
        public void DeleteAppointmentLocallyForAuthUser(AppointmentItem appointment, string turl)
        {
            log.Info("DeleteAppointmentLocallyForAuthUser()");
            if (!string.IsNullOrEmpty(turl))
            {
                appointment.Location = appointment.Location?.Replace(turl, string.Empty);
                appointment.Body = RemoveLink(appointment.Body, turl);
            }
            appointment.Mileage = null;
            appointment.Save();
        }

        /// <summary>
        /// Rewrites the meeting data, with the link in the body only when it is to be included.
        /// </summary>
        public void ChangeAppointment(OutlookMeetingInformation outlookMeetingInformation, AppointmentItem appointment)
        {
            log.Info("ChangeAppointment()");
            appointment.Mileage = JsonConvert.SerializeObject(outlookMeetingInformation);
            appointment.Location = outlookMeetingInformation.Turl;
            appointment.Body = outlookMeetingInformation.IsInviteLink ?
                AddLink(appointment.Body, outlookMeetingInformation.Turl) :
                RemoveLink(appointment.Body, outlookMeetingInformation.Turl);
            appointment.Save();
        }

        private static string AddLink(string body, string turl)
        {
            return string.IsNullOrEmpty(body) ? turl : body.Contains(turl) ? body : body + Environment.NewLine + turl;
        }

        private static string RemoveLink(string body, string turl)
        {
            return body?.Replace(Environment.NewLine + turl, string.Empty).Replace(turl, string.Empty);
        }
    }
}
