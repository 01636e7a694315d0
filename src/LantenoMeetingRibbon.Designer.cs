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
            CancelationButton = this.Factory.CreateRibbonButton();
            ChangeMeetingButton = this.Factory.CreateRibbonButton();
            scheduleMeetingButton = this.Factory.CreateRibbonButton();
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
            LantenoGroup.Items.Add(CancelationButton);
            LantenoGroup.Items.Add(ChangeMeetingButton);
            LantenoGroup.Items.Add(scheduleMeetingButton);
            LantenoGroup.Label = "Lanteno";
            LantenoGroup.Name = "LantenoGroup";
            // 
            // CancelationButton
            // 
            CancelationButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            CancelationButton.Image = global::QuaroTro.Properties.Resources.CancelMeetingIcon;
            CancelationButton.Label = "Cancel Link";
            CancelationButton.Name = "CancelationButton";
            CancelationButton.ShowImage = true;
            CancelationButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(CancelationButton_Click);
            // 
            // ChangeMeetingButton
            // 
            ChangeMeetingButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            ChangeMeetingButton.Image = global::QuaroTro.Properties.Resources.ChangeMeetingIcon;
            ChangeMeetingButton.Label = "Change Setting";
            ChangeMeetingButton.Name = "ChangeMeetingButton";
            ChangeMeetingButton.ShowImage = true;
            ChangeMeetingButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(ChangeMeetingButton_Click);
            // 
            // scheduleMeetingButton
            // 
            scheduleMeetingButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            scheduleMeetingButton.Image = global::QuaroTro.Properties.Resources.ScheduleMeetingIcon;
            scheduleMeetingButton.Label = "Lanteno - Schedule a Meeting";
            scheduleMeetingButton.Name = "scheduleMeetingButton";
            scheduleMeetingButton.ShowImage = true;
            scheduleMeetingButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ScheduleMeetingButton_Click);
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
            CancelationButton.ResumeLayout(false);
            CancelationButton.PerformLayout();
            ChangeMeetingButton.ResumeLayout(false);
            ChangeMeetingButton.PerformLayout();
            scheduleMeetingButton.ResumeLayout(false);
            scheduleMeetingButton.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab AppointmentTab;
        public static Microsoft.Office.Tools.Ribbon.RibbonGroup LantenoGroup;
        public static Microsoft.Office.Tools.Ribbon.RibbonButton CancelationButton;
        public static Microsoft.Office.Tools.Ribbon.RibbonButton ChangeMeetingButton;
        public static Microsoft.Office.Tools.Ribbon.RibbonButton scheduleMeetingButton;
    }
}
