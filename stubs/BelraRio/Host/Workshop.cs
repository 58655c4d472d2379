// Stand-in for the slide editor's running host: the workshop and its services, and the start that loads
// the add-ins in the editor's order. Plain code; it draws nothing (there is no renderer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using BelraRio.Documents;

namespace BelraRio.Framework
{
    /// <summary>
    /// One open document with its services.
    /// </summary>
    public class Workshop : IWorkshop
    {
        readonly Dictionary<string, Media> medias = new Dictionary<string, Media>();

        public Workshop(DocumentManager documents, DrawToolService tools)
        {
            Service = new ServiceManager(this, Env.Services);
            Documents = documents;
            Tools = tools;
            Pads = new PadService();
            Verbs = new VerbService(this);
            Selection = new SelectionService();
            Text = new TextService(Selection);
        }

        public ServiceManager Service { get; private set; }

        public DocumentManager Documents { get; private set; }

        public DrawToolService Tools { get; private set; }

        public PadService Pads { get; private set; }

        public VerbService Verbs { get; private set; }

        public SelectionService Selection { get; private set; }

        public TextService Text { get; private set; }

        /// <summary>
        /// The part of the main window that takes the keyboard, set by the ActiveArea verb.
        /// </summary>
        public MainWindowArea ActiveArea { get; internal set; }

        public T GetService<T>() where T : class
        {
            return Service.GetService<T>();
        }

        /// <summary>
        /// The workshop's own media first, then the media shared by all workshops.
        /// </summary>
        public Media GetMedia(string link)
        {
            Media media;
            return medias.TryGetValue(link, out media) ? media : Env.GetService<GlobalMediaService>().Get(link);
        }

        internal void AddMedia(Media media)
        {
            medias[media.Link] = media;
        }

        /// <summary>
        /// Starts the workshop as the editor does: loads the add-ins, registers the host services,
        /// creates the pads, then the spare services (all registered before any is initialized), then
        /// the workshop components, makes the first slide active and activates the first pad.
        /// </summary>
        public void Start(params Assembly[] addIns)
        {
            Env.Load(typeof(Workshop).Assembly);
            foreach (Assembly assembly in addIns)
            {
                Env.Load(assembly);
            }

            Env.Services.Add(typeof(GlobalMediaService), new GlobalMediaService());
            Env.Services.Add(typeof(IDrawToolService), Tools);
            Service.Add(typeof(IDocumentManager), Documents);
            Service.Add(typeof(IPadService), Pads);
            Service.Add(typeof(IVerbService), Verbs);
            Service.Add(typeof(ISelectionService), Selection);
            Service.Add(typeof(ITextService), Text);
            Service.Add(typeof(IUIService), new UIService());
            Service.Add(typeof(IBrushConvertionService), new BrushConvertionService(this));
            Service.Add(typeof(IWorkspace), new Workspace(Documents));

            foreach (Pad pad in Env.GetAddIns<Pad>())
            {
                pad.Initialize(Service);
                Pads.Add(pad);
            }

            SpareService[] spares = Env.GetAddIns<SpareService>();
            foreach (SpareService spare in spares)
            {
                foreach (Type type in spare.GetType().GetInterfaces().Where(t => t != typeof(IDisposable)))
                {
                    Service.Add(type, spare);
                }
            }
            foreach (SpareService spare in spares)
            {
                spare.Initialize(this);
            }

            foreach (WorkshopComponent component in Env.GetAddIns<WorkshopComponent>())
            {
                component.Initialize(this);
            }

            Documents.Activate(0, 0);
            Pads.Activate(Pads.Pads.OfType<Pad>().First());
        }
    }

    public class PadService : IPadService
    {
        readonly List<IPad> pads = new List<IPad>();

        public IEnumerable<IPad> Pads
        {
            get { return pads; }
        }

        public IPad ActivePad { get; private set; }

        public event EventHandler Updated;

        public void Add(IPad pad)
        {
            pads.Add(pad);
        }

        public void Activate(Pad pad)
        {
            ActivePad = pad;
            pad.Activate();
            if (Updated != null)
            {
                Updated(this, EventArgs.Empty);
            }
        }
    }

    public class SelectionService : ISelectionService
    {
        List<string> selections = new List<string>();

        public int SelectionCount
        {
            get { return selections.Count; }
        }

        public IEnumerable<string> Selections
        {
            get { return selections.ToArray(); }
        }

        public event EventHandler Changed;

        public void Change(string[] ids)
        {
            selections = new List<string>(ids);
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }

    public class UIService : IUIService
    {
        public T GetWindow<T>() where T : class
        {
            if (typeof(T) == typeof(IMainWindowWrapper))
            {
                return (T)(object)new MainWindowWrapper(Application.Current.MainWindow);
            }
            if (typeof(T) == typeof(IOpenFileWindowWrapper))
            {
                return (T)(object)new OpenFileWindowWrapper();
            }
            return null;
        }

        class MainWindowWrapper : IMainWindowWrapper
        {
            public MainWindowWrapper(Window window)
            {
                Window = window;
            }

            public Window Window { get; private set; }
        }

        class OpenFileWindowWrapper : IOpenFileWindowWrapper
        {
            readonly OpenFileDialog dialog = new OpenFileDialog();

            public string Filter
            {
                get { return dialog.Filter; }
                set { dialog.Filter = value; }
            }

            public bool Multiselect
            {
                get { return dialog.Multiselect; }
                set { dialog.Multiselect = value; }
            }

            public string FileName
            {
                get { return dialog.FileName; }
            }

            public bool? ShowDialog(IMainWindowWrapper owner)
            {
                return dialog.ShowDialog(owner.Window);
            }
        }
    }

    /// <summary>
    /// Converts between the WPF brushes of the controls and the brushes of the document: solid,
    /// two-stop linear and picture. A picture is kept as PNG media of the workshop, linked by its hash.
    /// </summary>
    public class BrushConvertionService : IBrushConvertionService
    {
        readonly Workshop workshop;

        public BrushConvertionService(Workshop workshop)
        {
            this.workshop = workshop;
        }

        public ExBrush CreateBrush(Brush brush)
        {
            var solid = brush as SolidColorBrush;
            if (solid != null)
            {
                return new ExSolidColorBrush(ToEx(solid.Color));
            }
            var linear = brush as LinearGradientBrush;
            if (linear != null && linear.GradientStops.Count == 2)
            {
                return new ExLinearGradientBrush(ToEx(linear.GradientStops[0].Color), ToEx(linear.GradientStops[1].Color), linear.StartPoint, linear.EndPoint);
            }
            var image = brush as ImageBrush;
            var source = image == null ? null : image.ImageSource as BitmapSource;
            if (source != null)
            {
                var encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(source));
                using (var stream = new MemoryStream())
                using (var sha = SHA1.Create())
                {
                    encoder.Save(stream);
                    byte[] data = stream.ToArray();
                    string link = BitConverter.ToString(sha.ComputeHash(data)).Replace("-", string.Empty);
                    workshop.AddMedia(new Media(link, data));
                    return new ExImageBrush(link);
                }
            }
            return null;
        }

        /// <summary>
        /// Patterns have no WPF brush without their art, so they give null, as no brush does.
        /// </summary>
        public Brush CreateBrush(ExBrush brush)
        {
            var solid = brush as ExSolidColorBrush;
            if (solid != null)
            {
                return new SolidColorBrush(ToWpf(solid.Color));
            }
            var linear = brush as ExLinearGradientBrush;
            if (linear != null)
            {
                return new LinearGradientBrush(ToWpf(linear.StartColor), ToWpf(linear.EndColor), linear.StartPoint, linear.EndPoint);
            }
            var image = brush as ExImageBrush;
            Media media = image == null ? null : workshop.GetMedia(image.Link);
            if (media != null)
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = new MemoryStream(media.Data);
                bitmap.EndInit();
                return new ImageBrush(bitmap);
            }
            return null;
        }

        static ExARGBColor ToEx(Color color)
        {
            return new ExARGBColor(color.A, color.R, color.G, color.B);
        }

        static Color ToWpf(ExARGBColor color)
        {
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }

    public class Workspace : IWorkspace
    {
        readonly IDocumentManager documents;

        public Workspace(IDocumentManager documents)
        {
            this.documents = documents;
        }

        /// <summary>
        /// Redraws every slide, as after a change of the slide size.
        /// </summary>
        public void Update()
        {
            foreach (IShapeSlide slide in documents.Groups.SelectMany(g => g.Slides))
            {
                slide.Update();
            }
        }
    }
}
