namespace QuaroTro.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("QuaroTro.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap CancelMeetingIcon {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("CancelMeetingIcon")));
            }
        }
        
        internal static System.Drawing.Bitmap ChangeMeetingIcon {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ChangeMeetingIcon")));
            }
        }
        
        internal static System.Drawing.Bitmap ScheduleMeetingIcon {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ScheduleMeetingIcon")));
            }
        }
        
        internal static System.Drawing.Bitmap bug_report {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("bug_report")));
            }
        }
    }
}
