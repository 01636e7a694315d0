/*
 * A VSTO ribbon collection whose base class is handed the ribbon factory given to the constructor.
 */
namespace QuaroTro
{
    internal sealed partial class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
    {
        internal ThisRibbonCollection(Microsoft.Office.Tools.Ribbon.RibbonFactory factory) :
                base(factory)
        {
        }
    }
}
