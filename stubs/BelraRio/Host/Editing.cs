// Stand-in for the slide editor's running host: verbs with undo and redo, the host's own verbs the add-in
// calls, text editing and the draw tools. Plain code; it draws nothing (there is no renderer).
using System;
using System.Collections.Generic;
using System.Linq;
using BelraRio.Documents;

namespace BelraRio.Framework
{
    /// <summary>
    /// Runs the [Verb] class named by a VerbID and keeps the actions it returns for undo and redo.
    /// </summary>
    public class VerbService : IVerbService
    {
        readonly IWorkshop workshop;
        readonly Stack<IAction> undos = new Stack<IAction>();
        readonly Stack<IAction> redos = new Stack<IAction>();

        public VerbService(IWorkshop workshop)
        {
            this.workshop = workshop;
        }

        public void Execute(VerbID id, object arg)
        {
            Type type = Env.GetAddInTypes(typeof(WorkshopVerb)).FirstOrDefault(t => t.GetCustomAttributes(typeof(VerbAttribute), false)
                .Cast<VerbAttribute>().Any(v => v.Group == id.Group && v.Name == id.Name));
            if (type == null)
            {
                throw new BelraRioException("No verb " + id.Group + "/" + id.Name);
            }

            var verb = (WorkshopVerb)Activator.CreateInstance(type, id);
            verb.Service = workshop.Service;
            IAction action = verb.Execute(arg);
            if (action != null)
            {
                action.Redo();
                undos.Push(action);
                redos.Clear();
            }
        }

        public void Undo()
        {
            if (undos.Count > 0)
            {
                IAction action = undos.Pop();
                action.Undo();
                redos.Push(action);
            }
        }

        public void Redo()
        {
            if (redos.Count > 0)
            {
                IAction action = redos.Pop();
                action.Redo();
                undos.Push(action);
            }
        }
    }

    [AddIn("Verbs.Slide.UpdateTransition")]
    [Verb("Slide", "UpdateTransition")]
    class UpdateTransitionVerb : WorkshopVerb
    {
        public UpdateTransitionVerb(VerbID id)
            : base(id)
        {
        }

        protected override IAction ExecuteCore(object arg)
        {
            IShapeSlide slide = GetSpareService<IDocumentManager>().ActiveSlide;
            return new UpdateTransitionAction(slide, slide.Slide.Transition, (Transition)arg);
        }

        class UpdateTransitionAction : Action
        {
            readonly IShapeSlide slide;
            readonly Transition oldTransition;
            readonly Transition newTransition;

            public UpdateTransitionAction(IShapeSlide slide, Transition oldTransition, Transition newTransition)
            {
                this.slide = slide;
                this.oldTransition = oldTransition;
                this.newTransition = newTransition;
            }

            public override void Redo()
            {
                slide.Slide.Transition = newTransition;
                slide.Update();
            }

            public override void Undo()
            {
                slide.Slide.Transition = oldTransition;
                slide.Update();
            }
        }
    }

    /// <summary>
    /// Shows the active slide as its transition ends; the stand-in has no renderer to animate it.
    /// </summary>
    [AddIn("Verbs.Slide.PreviewTransition")]
    [Verb("Slide", "PreviewTransition")]
    class PreviewTransitionVerb : WorkshopVerb
    {
        public PreviewTransitionVerb(VerbID id)
            : base(id)
        {
        }

        protected override IAction ExecuteCore(object arg)
        {
            GetSpareService<IDocumentManager>().ActiveSlide.Update();
            return null;
        }
    }

    [AddIn("Verbs.Workshop.ActiveArea")]
    [Verb("Workshop", "ActiveArea")]
    class ActiveAreaVerb : WorkshopVerb
    {
        public ActiveAreaVerb(VerbID id)
            : base(id)
        {
        }

        protected override IAction ExecuteCore(object arg)
        {
            ((Workshop)Service.Workshop).ActiveArea = (MainWindowArea)arg;
            return null;
        }
    }

    [AddIn("Verbs.Workshop.SaveActiveDrawTool")]
    [Verb("Workshop", "SaveActiveDrawTool")]
    class SaveActiveDrawToolVerb : WorkshopVerb
    {
        public SaveActiveDrawToolVerb(VerbID id)
            : base(id)
        {
        }

        protected override IAction ExecuteCore(object arg)
        {
            ((DrawToolService)Service.AppService.GetService<IDrawToolService>()).SaveActiveTool();
            return null;
        }
    }

    /// <summary>
    /// Editing of one text shape. Ending the edit selects the shape that was edited.
    /// </summary>
    public class TextService : ITextService
    {
        readonly ISelectionService selection;
        ITextShape editing;

        public TextService(ISelectionService selection)
        {
            this.selection = selection;
        }

        public bool IsEditing
        {
            get { return editing != null; }
        }

        public TextProperties Properties
        {
            get { return editing == null ? null : (TextProperties)editing.Element.Properties; }
        }

        public event EventHandler EditingChanged;

        public event EventHandler<TextEventArgs> PropertiesChanged;

        /// <summary>
        /// The caret enters the text, so its formatting is reported by the text service itself.
        /// </summary>
        public void BeginEdit(ITextShape shape)
        {
            editing = shape;
            OnEditingChanged();
            OnPropertiesChanged(this);
        }

        public void EndEdit()
        {
            string id = editing.Element.ID;
            editing = null;
            OnEditingChanged();
            selection.Change(new[] { id });
        }

        /// <summary>
        /// Applies the text formatting to the edited shape, leaving its other properties as they are.
        /// </summary>
        public void SetProperties(object source, TextProperties properties)
        {
            TextProperties text = Properties;
            text.FontName = properties.FontName;
            text.FontSize = properties.FontSize;
            text.TextDecorations = properties.TextDecorations;
            text.SetFontStyle(properties.GetFontStyle());
            text.SetFontWeight(properties.GetFontWeight());
            text.TextAlignment = properties.TextAlignment;
            text.BaselineAlignment = properties.BaselineAlignment;
            text.LineHeight = properties.LineHeight;
            text.Background = properties.Background;
            text.Foreground = properties.Foreground;
            editing.ApplyProperties();
            OnPropertiesChanged(source);
        }

        void OnEditingChanged()
        {
            if (EditingChanged != null)
            {
                EditingChanged(this, EventArgs.Empty);
            }
        }

        void OnPropertiesChanged(object source)
        {
            if (PropertiesChanged != null)
            {
                PropertiesChanged(this, new TextEventArgs(source));
            }
        }
    }

    /// <summary>
    /// The application's draw tools. Choosing a tool starts it from its saved settings; Update changes
    /// the active tool at once.
    /// </summary>
    public class DrawToolService : IDrawToolService
    {
        public DrawToolService()
        {
            Groups = new List<DrawToolGroup>();
        }

        public IList<DrawToolGroup> Groups { get; private set; }

        public DrawTool ActiveTool { get; private set; }

        public DrawToolGroup ActiveGroup { get; private set; }

        public event EventHandler ToolChanged;

        public event EventHandler ToolUpdated;

        public void Select(DrawTool tool)
        {
            if (tool != null)
            {
                tool.Reset();
            }
            ActiveTool = tool;
            ActiveGroup = tool == null ? null : Groups.First(g => g.Tools.Contains(tool));
            Raise(ToolChanged);
        }

        public void Update(ShapeProperties properties)
        {
            ActiveTool.Element.Properties = properties;
            Raise(ToolUpdated);
        }

        internal void SaveActiveTool()
        {
            ActiveTool.Save();
        }

        void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
