/*
 * Wraps the form regions of one Explorer or Inspector window, passing the list straight to
 * FormRegionCollectionBase.
 */
namespace QuaroTro
{
    using System.Collections.Generic;
    
    [System.Diagnostics.DebuggerNonUserCode]
    internal sealed class WindowFormRegionCollection : Microsoft.Office.Tools.Outlook.FormRegionCollectionBase
    {
        
        public WindowFormRegionCollection(System.Collections.Generic.IList<Microsoft.Office.Tools.Outlook.IFormRegion> list) : 
                base(list)
        {
        }
    }
}
