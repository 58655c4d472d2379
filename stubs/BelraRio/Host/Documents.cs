// Stand-in for the slide editor's running host: the open document with its slides and the live shapes of
// the workspace. Plain code; it draws nothing (there is no renderer): a shape that is updated asks its
// slide to be redrawn, which raises the slide's Updated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BelraRio.Documents
{
    public class DocumentManager : IDocumentManager
    {
        public DocumentManager()
        {
            Groups = new List<ISlideGroup>();
        }

        public IList<ISlideGroup> Groups { get; private set; }

        public IShapeSlide ActiveSlide { get; private set; }

        public int ActiveGroupIndex { get; private set; }

        public int ActiveSlideIndex { get; private set; }

        public event EventHandler ActiveChanging;

        public event EventHandler ActiveChanged;

        public void Activate(int group, int slide)
        {
            Raise(ActiveChanging);
            ActiveGroupIndex = group;
            ActiveSlideIndex = slide;
            ActiveSlide = Groups[group].Slides[slide];
            Raise(ActiveChanged);
        }

        void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    public class SlideGroup : ISlideGroup
    {
        public SlideGroup(params IShapeSlide[] slides)
        {
            Slides = new List<IShapeSlide>(slides);
        }

        public IList<IShapeSlide> Slides { get; private set; }
    }

    public class ShapeSlide : IShapeSlide
    {
        readonly SlideContext context = new SlideContext();

        public ShapeSlide(Slide slide)
        {
            Slide = slide;
            Shapes = slide.Shapes.Select(Create).ToList();
        }

        public Slide Slide { get; private set; }

        public Size SlideSize
        {
            get { return Slide.Size; }
        }

        public ISlideContext Context
        {
            get { return context; }
        }

        /// <summary>
        /// The shapes at the top of the slide; groups hold their members.
        /// </summary>
        public IList<IShape> Shapes { get; private set; }

        public event EventHandler Updated;

        public IShape GetShape(string id)
        {
            return GetShape(id, true);
        }

        /// <summary>
        /// Recursive looks within groups too; otherwise only the top shapes are searched.
        /// </summary>
        public IShape GetShape(string id, bool recursive)
        {
            IEnumerable<IShape> shapes = recursive ? Shapes.SelectMany(s => s.GetAllShapes()) : Shapes;
            return shapes.FirstOrDefault(s => s.Element.ID == id);
        }

        /// <summary>
        /// Adds a drawn shape and ends the drawing's context.
        /// </summary>
        public void Add(ShapeElement element)
        {
            Slide.Shapes.Add(element);
            Shapes.Add(Create(element));
            Update();
            context.End();
        }

        public void Update()
        {
            if (Updated != null)
            {
                Updated(this, EventArgs.Empty);
            }
        }

        public void UpdateBackground()
        {
            Update();
        }

        internal IShape Create(ShapeElement element)
        {
            var group = element as GroupShapeElement;
            if (group != null)
            {
                return new GroupSlideShape(this, group);
            }
            return element.Properties is TextProperties ? new TextSlideShape(this, element) : new SlideShape(this, element);
        }

        class SlideContext : ISlideContext
        {
            public event EventHandler Ended;

            public void End()
            {
                if (Ended != null)
                {
                    Ended(this, EventArgs.Empty);
                }
            }
        }
    }

    /// <summary>
    /// A live shape; it has no designers, since the stand-in shows no adorners.
    /// </summary>
    class SlideShape : IShape, IShapeSite
    {
        readonly ShapeSlide slide;

        public SlideShape(ShapeSlide slide, ShapeElement element)
        {
            this.slide = slide;
            Element = element;
            Designers = new List<IDesigner>();
        }

        public ShapeElement Element { get; private set; }

        public IShapeSite Site
        {
            get { return this; }
        }

        public IList<IDesigner> Designers { get; private set; }

        public void Update(bool recursive)
        {
            slide.Update();
        }

        public void UpdateFillProperty()
        {
            slide.Update();
        }

        /// <summary>
        /// Copies what the element holds beside its properties and its members.
        /// </summary>
        public void CopyData(ShapeElement element)
        {
            Element.Locked = element.Locked;
        }

        public virtual IEnumerable<IShape> GetAllShapes()
        {
            yield return this;
        }
    }

    class GroupSlideShape : SlideShape, IGroupShape
    {
        public GroupSlideShape(ShapeSlide slide, GroupShapeElement element)
            : base(slide, element)
        {
            Shapes = element.Shapes.Select(slide.Create).ToList();
        }

        public IList<IShape> Shapes { get; private set; }

        public override IEnumerable<IShape> GetAllShapes()
        {
            return base.GetAllShapes().Concat(Shapes.SelectMany(s => s.GetAllShapes()));
        }
    }

    class TextSlideShape : SlideShape, ITextShape
    {
        public TextSlideShape(ShapeSlide slide, ShapeElement element)
            : base(slide, element)
        {
        }

        public void ApplyProperties()
        {
            Update(false);
        }

        public void UpdateBody()
        {
            Update(false);
        }
    }
}
