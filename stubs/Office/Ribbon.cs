// Stand-in for the VSTO ribbon designer runtime (Microsoft.Office.Tools.Ribbon) and Office core's ribbon
// types (Microsoft.Office.Core): tabs, groups, buttons and split buttons, with Load and Click raised by the host.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Microsoft.Office.Core
{
    public enum RibbonControlSize { RibbonControlSizeRegular = 0, RibbonControlSizeLarge = 1 }

    public interface IRibbonUI { }

    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    using Microsoft.Office.Core;

    public enum RibbonControlIdType { Custom = 0, Office = 1 }

    public class RibbonControlEventArgs : EventArgs { }
    public class RibbonUIEventArgs : EventArgs { }
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }
        public string OfficeId { get; set; }
    }

    /// <summary>Every ribbon part knows the ribbon it belongs to, as Ribbon.</summary>
    public abstract class RibbonComponent : IDisposable
    {
        public string Name { get; set; }
        public virtual RibbonBase Ribbon { get; internal set; }
        internal virtual IEnumerable<RibbonComponent> Children => Enumerable.Empty<RibbonComponent>();
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }
        public void Dispose() => Dispose(true);
        protected virtual void Dispose(bool disposing) { }
    }

    public abstract class RibbonControl : RibbonComponent
    {
        public string Label { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class RibbonButton : RibbonControl
    {
        public RibbonControlSize ControlSize { get; set; }
        public Image Image { get; set; }
        public bool ShowImage { get; set; }
        public event RibbonControlEventHandler Click;

        /// <summary>What Outlook does when the user clicks the button.</summary>
        public void PerformClick() => Click?.Invoke(this, new RibbonControlEventArgs());
    }

    public class RibbonSplitButton : RibbonButton
    {
        public List<RibbonControl> Items { get; } = new List<RibbonControl>();
        internal override IEnumerable<RibbonComponent> Children => Items;
    }

    public class RibbonGroup : RibbonControl
    {
        public List<RibbonControl> Items { get; } = new List<RibbonControl>();
        internal override IEnumerable<RibbonComponent> Children => Items;
    }

    public class RibbonTab : RibbonControl
    {
        public RibbonControlId ControlId { get; } = new RibbonControlId();
        public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
        internal override IEnumerable<RibbonComponent> Children => Groups;
    }

    public class RibbonFactory
    {
        public RibbonTab CreateRibbonTab() => new RibbonTab();
        public RibbonGroup CreateRibbonGroup() => new RibbonGroup();
        public RibbonButton CreateRibbonButton() => new RibbonButton();
        public RibbonSplitButton CreateRibbonSplitButton() => new RibbonSplitButton();
    }

    /// <summary>A designer ribbon. RibbonType names the windows it is made for; Context is the window it is on.</summary>
    public abstract class RibbonBase : RibbonComponent
    {
        protected RibbonBase(RibbonFactory factory) { Factory = factory; }

        public RibbonFactory Factory { get; }
        public string RibbonType { get; set; }
        public object Context { get; private set; }
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
        public event RibbonUIEventHandler Load;
        public override RibbonBase Ribbon => this;
        internal override IEnumerable<RibbonComponent> Children => Tabs;

        /// <summary>Every control of the ribbon, tabs and groups first.</summary>
        public IEnumerable<RibbonControl> Controls => All(this).OfType<RibbonControl>();

        private static IEnumerable<RibbonComponent> All(RibbonComponent component) =>
            component.Children.SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>Puts the ribbon on a window and raises Load, as Outlook does when the window opens.</summary>
        public void LoadOn(object window)
        {
            Context = window;
            foreach (var control in Controls)
            {
                control.Ribbon = this;
            }
            Load?.Invoke(this, new RibbonUIEventArgs());
        }
    }

    public abstract class RibbonCollectionBase
    {
        protected RibbonCollectionBase(RibbonFactory factory) { Factory = factory; }

        public RibbonFactory Factory { get; }
    }
}
