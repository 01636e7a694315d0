/*
 * Handles the explorer ribbon's split button: schedule a meeting, report a problem, and check for
 * updates. Scheduling clears the shared appointment and reinitializes it through ThisAddIn. It
 * then checks authorization for getTURL and runs that action, and afterwards may show the about
 * dialog depending on the update check. Reporting opens a prefilled support mail with the log4net
 * log file attached when one is configured.
 */
namespace QuaroTro
{
    using System;
    using System.Linq;
    using System.Security;
    using global::QuaroTro.Handlers;
    using global::QuaroTro.Models;
    using global::QuaroTro.Properties;
    using global::QuaroTro.ServicesBL;
    using log4net;
    using log4net.Appender;
    using log4net.Repository;
    using log4net.Repository.Hierarchy;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Outlook;
    using Microsoft.Office.Tools.Ribbon;
    using QuaroTro.Helpers;
    using Application = Microsoft.Office.Interop.Outlook.Application;

    public partial class LantenoRibbon
    {

        ILog log = LogHelper.GetLogger();

        private void ScheduleMeetingButton_Click(object sender, RibbonControlEventArgs e)
        {
            // Clears any appointment left by an inspector ribbon so the authorization call runs
            // with no current item; setInitAppointment is expected to supply the state afterward.
            LantenoMeetingRibbon.outlookAppointment = null;
            log.Info("ScheduleMeetingButton_Click");
            ThisAddIn.setInitAppointment();
            // Checks whatever appointment setInitAppointment left in the shared field, which may
            // be null.
            switch (AuthorizationServiceBL.CheckAuthorization(LantenoMeetingRibbon.outlookAppointment, Enums.ConnectorAction.getTURL))
            {
                case Enums.AuthorizationType.AUTHORIZED:
                    {
                        AuthorizationServiceBL.RepeatConnectorAction(Enums.ConnectorAction.getTURL, LantenoMeetingRibbon.outlookAppointment);
                        var update = new Handlers.CheckUpdateHandler();
                        // The update check runs only after an authorized getTURL. The about dialog
                        // opens only for AUTHORIZED, and every other status returns silently.
                        switch (update.shouldUpdateVersion())
                        {
                            case Enums.CheckUpdateStatus.AUTHORIZED:
                            {
                                new QuaroTro.Views.about().ShowDialog();
                                break;
                            }
                            default:
                                {                                  
                                    return;
                                }
                        }
                        break;
                    }
                default:
                    {
                        return;
                    }
            }
        }

        private void onReportButton_Clicked(object sender, RibbonControlEventArgs e)
        {
            log.Info("onReportButton_Clicked");
            // Searches only the root logger's appenders and takes the first FileAppender. With
            // none found, the path is empty.
            var fileAppender = ((Hierarchy)LogManager.GetRepository())
                                                 .Root.Appenders.OfType<FileAppender>()
                                                 .FirstOrDefault();
            string logFile = fileAppender != null ? fileAppender.File : String.Empty;

            CreateMailItem(logFile);
        }

        private void onUpdateButton_Clicked(object sender, RibbonControlEventArgs e)
        {
            new QuaroTro.Views.about().ShowDialog();
        }


        private void CreateMailItem(string fileName)
        {

            // Builds a new, unsent mail with the plugin and Outlook versions in the body, so a
            // report carries them without the user typing them.
            MailItem mailItem = (MailItem)Globals.ThisAddIn.Application.CreateItem(OlItemType.olMailItem);
            mailItem.To = "plugin.support@mail.example";
            mailItem.Subject = "Problem report from Lanteno Zoom plugin";
            mailItem.Body = "Description:" + "\n" + "Plugin version: " + Auth.GetInstance.pluginVersion + "\n" + "Outlook Version: " + Globals.ThisAddIn.Application.Version + "\n";
            mailItem.Importance = OlImportance.olImportanceLow;
            // Without a log file the report opens with no attachment.
            if (!String.IsNullOrEmpty(fileName))
            {
                mailItem.Attachments.Add(fileName);
            }
            // Display(false) opens the mail without blocking Outlook. The user edits and sends it;
            // nothing is sent from here.
            mailItem.Display(false);
        }
    }
    
}
