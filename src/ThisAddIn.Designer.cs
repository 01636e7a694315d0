namespace QuaroTro {
    public sealed partial class ThisAddIn {

        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes;
        internal Microsoft.Office.Interop.Outlook.Application Application;

        /// <summary>
        /// The add-in has no form regions.
        /// </summary>
        internal static System.Collections.Generic.IList<Microsoft.Office.Tools.Outlook.IFormRegion> GetFormRegions() {
            return new System.Collections.Generic.List<Microsoft.Office.Tools.Outlook.IFormRegion>();
        }
    }
}
