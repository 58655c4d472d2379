// Stand-in for the slide editor's document model (namespace BelraRio.Documents): slides, backgrounds,
// shapes and their properties, brushes and the live shapes of the workspace, as the add-in calls them.
// The running document manager is in Host/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace BelraRio.Documents
{
    public interface IDocumentManager
    {
        IShapeSlide ActiveSlide { get; }

        IList<ISlideGroup> Groups { get; }

        int ActiveGroupIndex { get; }

        int ActiveSlideIndex { get; }

        event EventHandler ActiveChanging;

        event EventHandler ActiveChanged;
    }

    public interface ISlideGroup
    {
        IList<IShapeSlide> Slides { get; }
    }

    /// <summary>
    /// A slide as the workspace shows it: its data, its live shapes and its editing context.
    /// </summary>
    public interface IShapeSlide
    {
        Slide Slide { get; }

        Size SlideSize { get; }

        ISlideContext Context { get; }

        event EventHandler Updated;

        IShape GetShape(string id);

        IShape GetShape(string id, bool recursive);

        void Update();

        void UpdateBackground();
    }

    /// <summary>
    /// Ended is raised when an edit of the slide, such as drawing a shape, is committed.
    /// </summary>
    public interface ISlideContext
    {
        event EventHandler Ended;
    }

    public interface IDesigner
    {
        bool IsInitialized { get; }

        void Update();
    }

    public interface IShapeSite
    {
        IList<IDesigner> Designers { get; }
    }

    /// <summary>
    /// A live shape of the workspace over its element.
    /// </summary>
    public interface IShape
    {
        ShapeElement Element { get; }

        IShapeSite Site { get; }

        void Update(bool recursive);

        void UpdateFillProperty();

        void CopyData(ShapeElement element);

        /// <summary>
        /// The shape itself and every shape within it.
        /// </summary>
        IEnumerable<IShape> GetAllShapes();
    }

    public interface IGroupShape : IShape
    {
        IList<IShape> Shapes { get; }
    }

    public interface ITextShape : IShape
    {
        void ApplyProperties();

        void UpdateBody();
    }

    public class Slide
    {
        public Slide(Size size)
        {
            Size = size;
            Shapes = new List<ShapeElement>();
        }

        public Background Background { get; set; }

        public Transition Transition { get; set; }

        public Size Size { get; set; }

        public List<ShapeElement> Shapes { get; private set; }
    }

    public class Background : ICloneable
    {
        public ExBrush Fill { get; set; }

        public TileMode Mode { get; set; }

        public bool NeedExtend { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public object Clone()
        {
            var background = (Background)MemberwiseClone();
            background.Fill = Helper.Clone(Fill);
            return background;
        }
    }

    public class Transition
    {
    }

    public class ShapeElement : ICloneable
    {
        public ShapeElement(string id, ShapeProperties properties)
        {
            ID = id;
            Properties = properties;
        }

        public string ID { get; set; }

        public ShapeProperties Properties { get; set; }

        public bool Locked { get; set; }

        public bool IsLocked()
        {
            return Locked;
        }

        public virtual object Clone()
        {
            var element = (ShapeElement)MemberwiseClone();
            element.Properties = Helper.Clone(Properties);
            return element;
        }
    }

    public class GroupShapeElement : ShapeElement
    {
        public GroupShapeElement(string id, ShapeProperties properties, params ShapeElement[] shapes)
            : base(id, properties)
        {
            Shapes = new List<ShapeElement>(shapes);
        }

        public List<ShapeElement> Shapes { get; private set; }

        public override object Clone()
        {
            var group = (GroupShapeElement)base.Clone();
            group.Shapes = Shapes.Select(s => (ShapeElement)s.Clone()).ToList();
            return group;
        }
    }

    public class NonVisualProperties : ICloneable
    {
        public bool IsInfinityClone { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    public abstract class ShapeProperties : ICloneable
    {
        protected ShapeProperties()
        {
            Opacity = 1.0;
            Transform = "Identity";
            ScaleX = 1.0;
            ScaleY = 1.0;
        }

        public ExBrush Fill { get; set; }

        public double Opacity { get; set; }

        public LineProperties LineProperties { get; set; }

        public Size Size { get; set; }

        /// <summary>
        /// The shape's matrix in the form Matrix.Parse reads.
        /// </summary>
        public string Transform { get; set; }

        public double ScaleX { get; set; }

        public double ScaleY { get; set; }

        public NonVisualProperties NonVisualProperties { get; set; }

        public virtual object Clone()
        {
            var properties = (ShapeProperties)MemberwiseClone();
            properties.Fill = Helper.Clone(Fill);
            properties.LineProperties = Helper.Clone(LineProperties);
            properties.NonVisualProperties = Helper.Clone(NonVisualProperties);
            return properties;
        }
    }

    public class Shape2DProperties : ShapeProperties
    {
    }

    /// <summary>
    /// The properties of a text shape: the shape's own and the formatting of its text. Weight, style
    /// and alignments are null where they are mixed.
    /// </summary>
    public class TextProperties : ShapeProperties
    {
        FontStyle? fontStyle;
        FontWeight? fontWeight;

        public TextProperties()
        {
            TextAlignment = System.Windows.TextAlignment.Left;
            LineHeight = 1.0;
        }

        public string FontName { get; set; }

        public double FontSize { get; set; }

        public TextDecorationCollection TextDecorations { get; set; }

        public TextAlignment? TextAlignment { get; set; }

        public BaselineAlignment? BaselineAlignment { get; set; }

        public double LineHeight { get; set; }

        public ExBrush Background { get; set; }

        public ExBrush Foreground { get; set; }

        public FontStyle? GetFontStyle()
        {
            return fontStyle;
        }

        public void SetFontStyle(FontStyle? value)
        {
            fontStyle = value;
        }

        public FontWeight? GetFontWeight()
        {
            return fontWeight;
        }

        public void SetFontWeight(FontWeight? value)
        {
            fontWeight = value;
        }

        public override object Clone()
        {
            var properties = (TextProperties)base.Clone();
            properties.TextDecorations = TextDecorations == null ? null : TextDecorations.Clone();
            properties.Background = Helper.Clone(Background);
            properties.Foreground = Helper.Clone(Foreground);
            return properties;
        }
    }

    public class LineProperties : ICloneable
    {
        public LineProperties()
        {
            DashStops = new List<DashStop>();
        }

        public ExBrush Fill { get; set; }

        public double Width { get; set; }

        public List<DashStop> DashStops { get; set; }

        public LineEndProperties Head { get; set; }

        public LineEndProperties End { get; set; }

        /// <summary>
        /// Dash stops and line ends cannot change, so the copy shares them.
        /// </summary>
        public object Clone()
        {
            var properties = (LineProperties)MemberwiseClone();
            properties.Fill = Helper.Clone(Fill);
            properties.DashStops = DashStops == null ? null : new List<DashStop>(DashStops);
            return properties;
        }
    }

    /// <summary>
    /// One dash of a line: its length and the space after it, NaN for a trailing length.
    /// </summary>
    public class DashStop
    {
        public DashStop(double length, double space)
        {
            Length = length;
            Space = space;
        }

        public double Length { get; private set; }

        public double Space { get; private set; }
    }

    public enum LineEnd
    {
        None,
        Arrow,
        Triangle,
        Diamond,
        Oval
    }

    public class LineEndProperties
    {
        public LineEndProperties(double width, double height, LineEnd type)
        {
            Width = width;
            Height = height;
            Type = type;
        }

        public double Width { get; private set; }

        public double Height { get; private set; }

        public LineEnd Type { get; private set; }

        /// <summary>
        /// "Type,width,height", for example "Arrow,3,3".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0},{1},{2}", Type, Width, Height);
        }
    }

    /// <summary>
    /// A brush of the document. The brushes hold only values that cannot change, so a member-wise copy
    /// is a deep one.
    /// </summary>
    public abstract class ExBrush : ICloneable
    {
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    public class ExARGBColor
    {
        public ExARGBColor(byte a, byte r, byte g, byte b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public byte A { get; private set; }

        public byte R { get; private set; }

        public byte G { get; private set; }

        public byte B { get; private set; }
    }

    public class ExSolidColorBrush : ExBrush
    {
        public ExSolidColorBrush(ExARGBColor color)
        {
            Color = color;
        }

        public ExARGBColor Color { get; private set; }
    }

    public class ExLinearGradientBrush : ExBrush
    {
        public ExLinearGradientBrush(ExARGBColor startColor, ExARGBColor endColor, Point startPoint, Point endPoint)
        {
            StartColor = startColor;
            EndColor = endColor;
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public ExARGBColor StartColor { get; private set; }

        public ExARGBColor EndColor { get; private set; }

        public Point StartPoint { get; private set; }

        public Point EndPoint { get; private set; }
    }

    /// <summary>
    /// A preset pattern or line style, named by its preset class.
    /// </summary>
    public class ExPatternBrush : ExBrush
    {
        public ExPatternBrush(string presetClass)
        {
            PresetClass = presetClass;
        }

        public string PresetClass { get; set; }
    }

    /// <summary>
    /// A picture fill; the link names the workshop's media that holds the picture.
    /// </summary>
    public class ExImageBrush : ExBrush
    {
        public ExImageBrush(string link)
        {
            Link = link;
        }

        public string Link { get; private set; }
    }
}
