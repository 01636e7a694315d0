namespace QuaroTro
{
    partial class LantenoMeetingRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        private System.ComponentModel.IContainer components;

        [System.Obsolete]
        public LantenoMeetingRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            this.InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Obsolete]
        private void InitializeComponent()
        {
            this.AppointmentTab = this.Factory.CreateRibbonTab();
            LantenoGroup = this.Factory.CreateRibbonGroup();
            this.CancelationButton = this.Factory.CreateRibbonButton();
            this.ChangeMeetingButton = this.Factory.CreateRibbonButton();
            this.scheduleMeetingButton = this.Factory.CreateRibbonButton();
            this.AppointmentTab.SuspendLayout();
            LantenoGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // AppointmentTab
            // 
            this.AppointmentTab.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.AppointmentTab.ControlId.OfficeId = "TabAppointment";
            this.AppointmentTab.Groups.Add(LantenoGroup);
            this.AppointmentTab.Label = "TabAppointment";
            this.AppointmentTab.Name = "AppointmentTab";
            // 
            // LantenoGroup
            // 
            LantenoGroup.Items.Add(this.CancelationButton);
            LantenoGroup.Items.Add(this.ChangeMeetingButton);
            LantenoGroup.Items.Add(this.scheduleMeetingButton);
            LantenoGroup.Label = "Lanteno";
            LantenoGroup.Name = "LantenoGroup";
            // 
            // CancelationButton
            // 
            this.CancelationButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.CancelationButton.Image = global::QuaroTro.Properties.Resources.CancelMeetingIcon;
            this.CancelationButton.Label = "Cancel Link";
            this.CancelationButton.Name = "CancelationButton";
            this.CancelationButton.ShowImage = true;
            this.CancelationButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.CancelationButton_Click);
            // 
            // ChangeMeetingButton
            // 
            this.ChangeMeetingButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.ChangeMeetingButton.Image = global::QuaroTro.Properties.Resources.ChangeMeetingIcon;
            this.ChangeMeetingButton.Label = "Change Setting";
            this.ChangeMeetingButton.Name = "ChangeMeetingButton";
            this.ChangeMeetingButton.ShowImage = true;
            this.ChangeMeetingButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ChangeMeetingButton_Click);
            // 
            // scheduleMeetingButton
            // 
            this.scheduleMeetingButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.scheduleMeetingButton.Image = global::QuaroTro.Properties.Resources.ScheduleMeetingIcon;
            this.scheduleMeetingButton.Label = "Lanteno - Schedule a Meeting";
            this.scheduleMeetingButton.Name = "scheduleMeetingButton";
            this.scheduleMeetingButton.ShowImage = true;
            this.scheduleMeetingButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ScheduleMeetingButton_Click);
            // 
            // LantenoMeetingRibbon
            // 
            this.Name = "LantenoMeetingRibbon";
            this.RibbonType = "Microsoft.Outlook.Appointment, Microsoft.Outlook.Mail.Read";
            this.Tabs.Add(this.AppointmentTab);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.LantenoMeetingRibbon_Load);
            this.AppointmentTab.ResumeLayout(false);
            this.AppointmentTab.PerformLayout();
            LantenoGroup.ResumeLayout(false);
            LantenoGroup.PerformLayout();
            this.CancelationButton.ResumeLayout(false);
            this.CancelationButton.PerformLayout();
            this.ChangeMeetingButton.ResumeLayout(false);
            this.ChangeMeetingButton.PerformLayout();
            this.scheduleMeetingButton.ResumeLayout(false);
            this.scheduleMeetingButton.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab AppointmentTab;
        public static Microsoft.Office.Tools.Ribbon.RibbonGroup LantenoGroup;
    }
}
