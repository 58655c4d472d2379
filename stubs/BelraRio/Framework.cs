// Stand-in for the slide editor's framework (namespace BelraRio.Framework): the workshop, its services,
// pads, verbs and undoable actions, as the add-in calls them. The running implementations are in Host/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using BelraRio.Documents;

namespace BelraRio.Framework
{
    /// <summary>
    /// Services by type. A workshop's services know their workshop and the application's services.
    /// </summary>
    public class ServiceManager
    {
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public ServiceManager(IWorkshop workshop, ServiceManager appService)
        {
            Workshop = workshop;
            AppService = appService;
        }

        public IWorkshop Workshop { get; private set; }

        public ServiceManager AppService { get; private set; }

        public T GetService<T>() where T : class
        {
            object service;
            return services.TryGetValue(typeof(T), out service) ? (T)service : null;
        }

        public void Add(Type type, object service)
        {
            services[type] = service;
        }
    }

    /// <summary>
    /// One open document with its services.
    /// </summary>
    public interface IWorkshop
    {
        ServiceManager Service { get; }

        T GetService<T>() where T : class;

        Media GetMedia(string link);
    }

    /// <summary>
    /// A workshop service loaded from an add-in; the host registers it, then initializes it.
    /// </summary>
    public abstract class SpareService : IDisposable
    {
        public abstract string ID { get; }

        public IWorkshop Workshop { get; private set; }

        public void Initialize(IWorkshop workshop)
        {
            Workshop = workshop;
            OnInitialize();
        }

        protected virtual void OnInitialize()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    /// <summary>
    /// A part of the workshop loaded from an add-in after the services.
    /// </summary>
    public abstract class WorkshopComponent : IDisposable
    {
        public IWorkshop Workshop { get; private set; }

        public void Initialize(IWorkshop workshop)
        {
            Workshop = workshop;
            OnInitialize();
        }

        protected abstract void OnInitialize();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public interface IPad
    {
        string ID { get; }

        event EventHandler Actived;
    }

    /// <summary>
    /// A dockable window of the editor; Actived is raised when the pad service activates it.
    /// </summary>
    public abstract class Pad : IPad, IDisposable
    {
        public string ID { get; protected set; }

        public string Icon { get; protected set; }

        public string Text { get; protected set; }

        public abstract FrameworkElement Content { get; }

        public ServiceManager Service { get; private set; }

        public event EventHandler Actived;

        public void Initialize(ServiceManager service)
        {
            Service = service;
            OnInitalize();
        }

        protected virtual void OnInitalize()
        {
        }

        internal void Activate()
        {
            if (Actived != null)
            {
                Actived(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public interface IPadService
    {
        IEnumerable<IPad> Pads { get; }

        IPad ActivePad { get; }

        event EventHandler Updated;
    }

    public class VerbID
    {
        public VerbID(string group, string name)
        {
            Group = group;
            Name = name;
        }

        public string Group { get; private set; }

        public string Name { get; private set; }
    }

    /// <summary>
    /// Names the verb a WorkshopVerb class carries out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class VerbAttribute : Attribute
    {
        public VerbAttribute(string group, string name)
        {
            Group = group;
            Name = name;
        }

        public string Group { get; private set; }

        public string Name { get; private set; }
    }

    public interface IVerbService
    {
        void Execute(VerbID id, object arg);
    }

    /// <summary>
    /// A command of the workshop. Execute returns the undoable action, which the verb service applies
    /// with Redo, or null when nothing is to be undone.
    /// </summary>
    public abstract class WorkshopVerb
    {
        protected WorkshopVerb(VerbID id)
        {
            ID = id;
        }

        public VerbID ID { get; private set; }

        public ServiceManager Service { get; internal set; }

        public IAction Execute(object arg)
        {
            return ExecuteCore(arg);
        }

        protected abstract IAction ExecuteCore(object arg);

        protected T GetSpareService<T>() where T : class
        {
            return Service.Workshop.GetService<T>();
        }
    }

    public interface IAction
    {
        void Redo();

        void Undo();
    }

    public abstract class Action : IAction
    {
        public abstract void Redo();

        public abstract void Undo();
    }

    public interface ISelectionService
    {
        int SelectionCount { get; }

        IEnumerable<string> Selections { get; }

        event EventHandler Changed;

        void Change(string[] ids);
    }

    public class TextEventArgs : EventArgs
    {
        public TextEventArgs(object source)
        {
            Source = source;
        }

        public object Source { get; private set; }
    }

    /// <summary>
    /// Editing of a text shape; PropertiesChanged carries the source of the change.
    /// </summary>
    public interface ITextService
    {
        bool IsEditing { get; }

        TextProperties Properties { get; }

        event EventHandler EditingChanged;

        event EventHandler<TextEventArgs> PropertiesChanged;

        void SetProperties(object source, TextProperties properties);
    }

    /// <summary>
    /// A tool that draws shapes like its element; a saved tool keeps its settings the next time it is
    /// chosen.
    /// </summary>
    public class DrawTool
    {
        ShapeElement saved;

        public DrawTool(string name, ShapeElement element, bool isNonSavable)
        {
            Name = name;
            saved = element;
            IsNonSavable = isNonSavable;
            Reset();
        }

        public string Name { get; private set; }

        public ShapeElement Element { get; internal set; }

        public bool IsNonSavable { get; private set; }

        internal void Reset()
        {
            Element = Helper.Clone(saved);
        }

        internal void Save()
        {
            saved = Helper.Clone(Element);
        }
    }

    public class DrawToolGroup
    {
        public DrawToolGroup(params DrawTool[] tools)
        {
            Tools = tools;
        }

        public IList<DrawTool> Tools { get; private set; }
    }

    public interface IDrawToolService
    {
        DrawTool ActiveTool { get; }

        DrawToolGroup ActiveGroup { get; }

        event EventHandler ToolChanged;

        event EventHandler ToolUpdated;

        void Update(ShapeProperties properties);
    }

    public interface IUIService
    {
        T GetWindow<T>() where T : class;
    }

    public interface IMainWindowWrapper
    {
        Window Window { get; }
    }

    public interface IOpenFileWindowWrapper
    {
        string Filter { get; set; }

        bool Multiselect { get; set; }

        string FileName { get; }

        bool? ShowDialog(IMainWindowWrapper owner);
    }

    public static class FileFilters
    {
        public const string Image = "Pictures|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.tif;*.tiff";
    }

    public interface IBrushConvertionService
    {
        ExBrush CreateBrush(System.Windows.Media.Brush brush);

        System.Windows.Media.Brush CreateBrush(ExBrush brush);
    }

    public enum ResourceType
    {
        Background,
        IMAGE
    }

    public static class ResourceHelper
    {
        /// <summary>
        /// The path of the named picture in the editor's resource folder; the file may be absent.
        /// </summary>
        public static string GetResource(ResourceType type, string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", type.ToString(), (name ?? string.Empty) + ".png");
        }
    }

    public enum MainWindowArea
    {
        Workspace,
        SetLineWidth
    }

    public interface IWorkspace
    {
        void Update();
    }
}
