// Stand-in for the VSTO runtime (Microsoft.Office.Tools, Microsoft.Office.Tools.Outlook and
// Microsoft.VisualStudio.Tools.Applications.Runtime): the add-in's life cycle as Outlook runs it, the host
// items it hands over, the ribbons it makes for a window, the task-pane and form-region collections.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index) { Index = index; }

        public int Index { get; }
    }

    /// <summary>The calls by which the host runs an add-in.</summary>
    public interface IEntryPoint
    {
        void Initialize();
        void InitializeDataBindings();
        void FinishInitialization();
        void OnShutdown();
    }
}

namespace Microsoft.Office.Tools
{
    public sealed class CustomTaskPaneCollection : IDisposable
    {
        public bool IsInitializing { get; private set; }
        public void BeginInit() => IsInitializing = true;
        public void EndInit() => IsInitializing = false;
        public void Dispose() { }
    }

    /// <summary>The add-in's cached data; an Outlook add-in caches none.</summary>
    public sealed class CachedDataHost
    {
        private readonly HashSet<string> cached = new HashSet<string>();
        public bool IsCacheInitialized => false;
        public void FillCachedData(object hostItem) { }
        public void StartCaching(object hostItem, string memberName) => cached.Add(memberName);
        public void StopCaching(object hostItem, string memberName) => cached.Remove(memberName);
        public bool IsCached(object hostItem, string memberName) => cached.Contains(memberName);
        public bool NeedsFill(object hostItem, string memberName) => false;
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    using Microsoft.Office.Tools;
    using Microsoft.VisualStudio.Tools.Applications.Runtime;

    public interface IFormRegion { }

    public abstract class FormRegionCollectionBase : List<IFormRegion>
    {
        protected FormRegionCollectionBase(IList<IFormRegion> list) : base(list) { }
    }

    public class Factory
    {
        private readonly RibbonFactory ribbonFactory = new RibbonFactory();

        public RibbonFactory GetRibbonFactory() => ribbonFactory;

        public CustomTaskPaneCollection CreateCustomTaskPaneCollection(object host, object container, string primaryCookie, string identifier, object hostItem) =>
            new CustomTaskPaneCollection();
    }

    /// <summary>The base of an Outlook add-in: the host runs it through IEntryPoint and hands over its items.</summary>
    public abstract class OutlookAddInBase : IEntryPoint
    {
        private readonly IServiceProvider serviceProvider;

        protected OutlookAddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.serviceProvider = serviceProvider;
        }

        public event EventHandler Startup;
        public event EventHandler Shutdown;
        public bool IsInitializing { get; private set; }
        protected CachedDataHost DataHost { get; } = new CachedDataHost();

        protected virtual void Initialize() { }
        protected virtual void InitializeDataBindings() { }
        protected virtual void FinishInitialization() { }
        protected virtual void OnStartup() => Startup?.Invoke(this, EventArgs.Empty);
        protected virtual void OnShutdown() => Shutdown?.Invoke(this, EventArgs.Empty);
        protected void BeginInit() => IsInitializing = true;
        protected void EndInit() => IsInitializing = false;

        protected T GetHostItem<T>(Type type, string name) => (T)serviceProvider.GetService(type);

        public object GetFormRegions(object window, Type type) =>
            Activator.CreateInstance(type, new object[] { new List<IFormRegion>() });

        /// <summary>Makes the add-in's ribbons whose RibbonType names the window's kind and loads them on the window.</summary>
        public List<RibbonBase> LoadRibbons(object window, string ribbonId)
        {
            Type[] types;
            try
            {
                types = GetType().Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types; // types that cannot load here (WPF windows) are left out
            }
            var ribbons = types
                .Where(t => t != null && t.IsSubclassOf(typeof(RibbonBase)) && !t.IsAbstract)
                .Select(t => (RibbonBase)Activator.CreateInstance(t))
                .Where(r => r.RibbonType.Split(',').Select(s => s.Trim()).Contains(ribbonId))
                .ToList();
            ribbons.ForEach(r => r.LoadOn(window));
            return ribbons;
        }

        void IEntryPoint.Initialize() => Initialize();
        void IEntryPoint.InitializeDataBindings() => InitializeDataBindings();
        void IEntryPoint.FinishInitialization() => FinishInitialization();
        void IEntryPoint.OnShutdown() => OnShutdown();
    }
}
