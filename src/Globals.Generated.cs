/*
 * Holds process-wide static references to the running add-in and the Office tools factory, plus
 * lazily built collections of ribbons and form regions. ThisAddIn and Factory are write-once, and
 * Factory must be assigned before Ribbons is first read, because that getter asks the factory for
 * a ribbon factory.
 */
namespace QuaroTro
{
    using System;
    using Microsoft.Office.Interop.Outlook;
    using Microsoft.Office.Tools.Outlook;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        private static global::QuaroTro.ThisAddIn _ThisAddIn;

        internal static global::QuaroTro.ThisAddIn ThisAddIn
        {
            get
            {
                return _ThisAddIn;
            }
            set
            {
                // Once a non-null add-in is stored, any later assignment throws, even of the same
                // instance. Assigning null while unset leaves the field unset, so a later value is
                // still accepted.
                if ((_ThisAddIn == null))
                {
                    _ThisAddIn = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        private static global::Microsoft.Office.Tools.Outlook.Factory _factory;

        internal static global::Microsoft.Office.Tools.Outlook.Factory Factory
        {
            get
            {
                return _factory;
            }
            set
            {
                // Same write-once rule as ThisAddIn: the first non-null factory sticks and later
                // assignments throw.
                if ((_factory == null))
                {
                    _factory = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        private static QuaroTro.ThisRibbonCollection _ThisRibbonCollection;

        internal static QuaroTro.ThisRibbonCollection Ribbons
        {
            get
            {
                // Built on first read and then cached. If Factory has not been assigned yet,
                // _factory is null and this call throws NullReferenceException.
                if ((_ThisRibbonCollection == null))
                {
                    _ThisRibbonCollection = new QuaroTro.ThisRibbonCollection(_factory.GetRibbonFactory());
                }
                return _ThisRibbonCollection;
            }
        }

        private static QuaroTro.ThisFormRegionCollection _ThisFormRegionCollection;

        internal static QuaroTro.ThisFormRegionCollection FormRegions
        {
            get
            {
                // Cached after the first read. GetFormRegions is called here as a static member of
                // ThisAddIn, not through the Globals.ThisAddIn instance.
                if ((_ThisFormRegionCollection == null))
                {
                    _ThisFormRegionCollection = new QuaroTro.ThisFormRegionCollection(global::QuaroTro.ThisAddIn.GetFormRegions());
                }
                return _ThisFormRegionCollection;
            }
        }
    }
}
