/*
 * Exposes the add-in's form regions as a list, with indexers that fetch the regions of one
 * Explorer or Inspector window from Globals.ThisAddIn and cast them to WindowFormRegionCollection.
 */
namespace QuaroTro
{
    using System.Collections.Generic;
    using Microsoft.Office.Interop.Outlook;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal sealed class ThisFormRegionCollection : Microsoft.Office.Tools.Outlook.FormRegionCollectionBase
    {
        
        public ThisFormRegionCollection(System.Collections.Generic.IList<Microsoft.Office.Tools.Outlook.IFormRegion> list) : 
                base(list)
        {
        }

        internal WindowFormRegionCollection this[Microsoft.Office.Interop.Outlook.Explorer explorer]
        {
            get
            {
                // Not cached: each read asks the add-in again for this window's regions.
                return (WindowFormRegionCollection)(Globals.ThisAddIn.GetFormRegions(explorer, typeof(WindowFormRegionCollection)));
            }
        }

        internal WindowFormRegionCollection this[Microsoft.Office.Interop.Outlook.Inspector inspector]
        {
            get
            {
                return (WindowFormRegionCollection)(Globals.ThisAddIn.GetFormRegions(inspector, typeof(WindowFormRegionCollection)));
            }
        }
    }
}
