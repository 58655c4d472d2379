// The host's part, in one short program: opens a small document, hands in the host's shape descriptors
// and an updater that makes the background group extendable, starts the workshop with the property pad
// add-in and shows the pad beside the slide's shapes. It starts on Windows; elsewhere it only builds.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio.Framework;
using BelraRio.Properties;

namespace BelraRio.Example
{
    static class Program
    {
        /// <summary>
        /// WPF windows and Application need a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            var slide = new Slide(new Size(1024, 768));
            slide.Background = new Background { Fill = Solid(Colors.White), Width = 1024, Height = 768 };
            slide.Transition = new Transition();
            slide.Shapes.Add(Shape("Rectangle", Solid(Colors.SteelBlue), Colors.Black, 2, 40, 40));
            slide.Shapes.Add(Shape("Ellipse", new ExLinearGradientBrush(Argb(Colors.Gold), Argb(Colors.OrangeRed), new Point(0, 0), new Point(1, 0)), Colors.DarkRed, 3, 260, 40));
            // A null fill prints as "none". The LineElement type makes LineDescriptor match this
            // shape, and ShapeDescriptor, which requires the exact ShapeElement type, does not.
            var arrow = new LineElement("Arrow", Shape2D(null, Colors.Black, 2, 40, 200));
            // This end prints as "Arrow,3,3".
            arrow.Properties.LineProperties.End = new LineEndProperties(3, 3, LineEnd.Arrow);
            slide.Shapes.Add(arrow);
            var text = new TextProperties { FontName = "Arial", FontSize = 24, Foreground = Solid(Colors.Black) };
            // Place fills in the TextProperties in place, so its return value is not needed here.
            Place(text, Solid(Colors.LightYellow), Solid(Colors.Gray), 1, 480, 40);
            // TextBoxDescriptor matches this shape through its TextProperties. ShapeDescriptor
            // does not, because the properties are not Shape2DProperties.
            slide.Shapes.Add(new ShapeElement("Text box", text));
            // None of the descriptors in this file match a GroupShapeElement.
            slide.Shapes.Add(new GroupShapeElement("Group", Shape2D(null, Colors.Black, 1, 40, 300),
                Shape("Group member 1", Solid(Colors.SeaGreen), Colors.Black, 1, 0, 0),
                Shape("Group member 2", Solid(Colors.Plum), Colors.Black, 1, 140, 0)));
            // A plain ShapeElement with Shape2DProperties, so ShapeDescriptor matches it; Locked
            // adds " (locked)" to its list text.
            slide.Shapes.Add(new ShapeElement("Locked", Shape2D(Solid(Colors.Silver), Colors.Black, 1, 480, 300)) { Locked = true });

            var documents = new DocumentManager();
            documents.Groups.Add(new SlideGroup(new ShapeSlide(slide)));
            var tools = new DrawToolService();
            // These template elements are what Draw_Click clones. The Pen's template is a
            // StrokeElement with no fill and a pattern-brush line.
            tools.Groups.Add(new DrawToolGroup(
                new DrawTool("Rectangle tool", Shape("tool", Solid(Colors.Orange), Colors.Black, 1, 0, 0), false),
                new DrawTool("Pen", new StrokeElement("pen", Place(new Shape2DProperties(), null, new ExPatternBrush("Pencil"), 2, 0, 0)), true)));

            // Run shows the window and blocks until the application shuts down.
            var application = new Application();
            var workshop = new Workshop(documents, tools);
            // MainWindow reads workshop.Pads in its constructor, so Start runs before the window
            // is built. Assembly.Load throws when no assembly named "Properties" can be found.
            workshop.Start(Assembly.Load("Properties"), typeof(Program).Assembly);
            application.Run(new MainWindow(workshop));
        }

        static ShapeElement Shape(string id, ExBrush fill, Color line, double width, double x, double y)
        {
            return new ShapeElement(id, Shape2D(fill, line, width, x, y));
        }

        static ShapeProperties Shape2D(ExBrush fill, Color line, double width, double x, double y)
        {
            return Place(new Shape2DProperties(), fill, Solid(line), width, x, y);
        }

        /// <summary>
        /// Every shape gets the same 120 x 80 size. Transform is a pure translation, so x = 260 and
        /// y = 40 give "1,0,0,1,260,40". Returning the same instance lets callers use Place inline
        /// or only for its effect.
        /// </summary>
        static ShapeProperties Place(ShapeProperties properties, ExBrush fill, ExBrush line, double width, double x, double y)
        {
            properties.Fill = fill;
            properties.LineProperties = new LineProperties { Fill = line, Width = width };
            properties.Size = new Size(120, 80);
            properties.Transform = string.Format("1,0,0,1,{0},{1}", x, y);
            return properties;
        }

        static ExSolidColorBrush Solid(Color color)
        {
            return new ExSolidColorBrush(Argb(color));
        }

        /// <summary>
        /// Copies the four channel bytes of the WPF colour unchanged.
        /// </summary>
        static ExARGBColor Argb(Color color)
        {
            return new ExARGBColor(color.A, color.R, color.G, color.B);
        }
    }

    /// <summary>
    /// A straight line: it has no fill, and ends.
    /// </summary>
    class LineElement : ShapeElement
    {
        public LineElement(string id, ShapeProperties properties)
            : base(id, properties)
        {
        }
    }

    /// <summary>
    /// A stroke of the pen, drawn in a line style preset.
    /// </summary>
    class StrokeElement : ShapeElement
    {
        public StrokeElement(string id, ShapeProperties properties)
            : base(id, properties)
        {
        }
    }

    /// <summary>
    /// [AddIn] lets Env.GetAddIns&lt;IShapeDescriptor&gt; create this class from a loaded assembly.
    /// </summary>
    [AddIn("Example.Descriptor.Shape")]
    class ShapeDescriptor : IShapeDescriptor
    {
        public IEnumerable<string> SupportProperties
        {
            get { return new[] { "Fill", "Opacity", "Line.Fill", "Line.Width", "Line.Dash" }; }
        }

        public bool IsSupport(ShapeElement element)
        {
            // The exact type check excludes LineElement, StrokeElement and GroupShapeElement. The
            // properties check excludes TextProperties.
            return element.GetType() == typeof(ShapeElement) && element.Properties is Shape2DProperties;
        }
    }

    [AddIn("Example.Descriptor.TextBox")]
    class TextBoxDescriptor : IShapeDescriptor
    {
        public IEnumerable<string> SupportProperties
        {
            // Differs from ShapeDescriptor by naming "Fill.SolidColor" instead of "Fill", and by
            // adding "Text".
            get { return new[] { "Fill.SolidColor", "Opacity", "Line.Fill", "Line.Width", "Line.Dash", "Text" }; }
        }

        public bool IsSupport(ShapeElement element)
        {
            // Matches by properties alone, whatever the element type.
            return element.Properties is TextProperties;
        }
    }

    [AddIn("Example.Descriptor.Line")]
    class LineDescriptor : IShapeDescriptor
    {
        public IEnumerable<string> SupportProperties
        {
            // Lists no fill property and adds "Line.End".
            get { return new[] { "Opacity", "Line.Fill", "Line.Width", "Line.Dash", "Line.End" }; }
        }

        public bool IsSupport(ShapeElement element)
        {
            // Uses is, so classes derived from LineElement match too.
            return element is LineElement;
        }
    }

    [AddIn("Example.Descriptor.Stroke")]
    class StrokeDescriptor : IShapeDescriptor
    {
        public IEnumerable<string> SupportProperties
        {
            // The only list with "Line.Creation"; it has neither "Line.Fill" nor "Line.Dash".
            get { return new[] { "Opacity", "Line.Width", "Line.Creation" }; }
        }

        public bool IsSupport(ShapeElement element)
        {
            return element is StrokeElement;
        }
    }

    /// <summary>
    /// This host lets a picture background extend the slide.
    /// </summary>
    [AddIn("Example.Updater.Background")]
    class BackgroundExtendable : IPropertyItemUpdater
    {
        public bool IsMatch(IPropertyItem item)
        {
            return item is IBackgroundPropertyItem;
        }

        /// <summary>
        /// The cast holds only for items that IsMatch accepted; any other item throws
        /// InvalidCastException.
        /// </summary>
        public void Update(IPropertyItem item)
        {
            ((IBackgroundPropertyItem)item).UpdateBackgroundIsExtendable(true);
        }
    }
}
