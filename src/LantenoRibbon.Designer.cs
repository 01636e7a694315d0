namespace QuaroTro
{
    partial class LantenoRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        private System.ComponentModel.IContainer components;

        public LantenoRibbon()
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
        private void InitializeComponent()
        {
            this.CalendarTab = this.Factory.CreateRibbonTab();
            this.groupLanteno = this.Factory.CreateRibbonGroup();
            this.scheduleMeetingSplitButton = this.Factory.CreateRibbonSplitButton();
            this.scheduleMeetingButton = this.Factory.CreateRibbonButton();
            this.reportBugButton = this.Factory.CreateRibbonButton();
            this.updateButton = this.Factory.CreateRibbonButton();
            this.CalendarTab.SuspendLayout();
            this.groupLanteno.SuspendLayout();
            this.SuspendLayout();
            // 
            // CalendarTab
            // 
            this.CalendarTab.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.CalendarTab.ControlId.OfficeId = "TabCalendar";
            this.CalendarTab.Groups.Add(this.groupLanteno);
            this.CalendarTab.Label = "TabCalendar";
            this.CalendarTab.Name = "CalendarTab";
            // 
            // groupLanteno
            // 
            this.groupLanteno.Items.Add(this.scheduleMeetingSplitButton);
            this.groupLanteno.Label = "Lanteno";
            this.groupLanteno.Name = "groupLanteno";
            // 
            // scheduleMeetingSplitButton
            // 
            this.scheduleMeetingSplitButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.scheduleMeetingSplitButton.Image = global::QuaroTro.Properties.Resources.ScheduleMeetingIcon;
            this.scheduleMeetingSplitButton.Items.Add(this.scheduleMeetingButton);
            this.scheduleMeetingSplitButton.Items.Add(this.reportBugButton);
            this.scheduleMeetingSplitButton.Items.Add(this.updateButton);
            this.scheduleMeetingSplitButton.Label = "Schedule A Meeting";
            this.scheduleMeetingSplitButton.Name = "scheduleMeetingSplitButton";
            this.scheduleMeetingSplitButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ScheduleMeetingButton_Click);
            // 
            // scheduleMeetingButton
            // 
            this.scheduleMeetingButton.Image = global::QuaroTro.Properties.Resources.ScheduleMeetingIcon;
            this.scheduleMeetingButton.Label = "Schedule A Meeting";
            this.scheduleMeetingButton.Name = "scheduleMeetingButton";
            this.scheduleMeetingButton.ShowImage = true;
            this.scheduleMeetingButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ScheduleMeetingButton_Click);
            // 
            // reportBugButton
            // 
            this.reportBugButton.Image = global::QuaroTro.Properties.Resources.bug_report;
            this.reportBugButton.Label = "Report A Problem";
            this.reportBugButton.Name = "reportBugButton";
            this.reportBugButton.ShowImage = true;
            this.reportBugButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.onReportButton_Clicked);
            // 
            // updateButton
            // 
            this.updateButton.Label = "Check updates";
            this.updateButton.Name = "updateButton";
            this.updateButton.ShowImage = false;
            this.updateButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.onUpdateButton_Clicked);
            // 
            // LantenoRibbon
            // 
            this.Name = "LantenoRibbon";
            this.RibbonType = "Microsoft.Outlook.Explorer, Microsoft.Outlook.Mail.Read";
            this.Tabs.Add(this.CalendarTab);
            this.CalendarTab.ResumeLayout(false);
            this.CalendarTab.PerformLayout();
            this.groupLanteno.ResumeLayout(false);
            this.groupLanteno.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab CalendarTab;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupLanteno;
        internal Microsoft.Office.Tools.Ribbon.RibbonSplitButton scheduleMeetingSplitButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton scheduleMeetingButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton reportBugButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton updateButton;
    }
}
