// Stand-in for the slide editor's control library (assembly Controls, namespace BelraRio.Controls): plain
// WPF controls in code, no art. A value set from code raises no change event; a user's choice does.
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BelraRio.Controls
{
    public interface ITextPropsValueControl
    {
        event EventHandler ValueChanged;
    }

    /// <summary>
    /// A section heading.
    /// </summary>
    public class Title : Label
    {
    }

    /// <summary>
    /// Offers the save command.
    /// </summary>
    public class SaveControl : UserControl
    {
        public SaveControl()
        {
            var button = new Button { Content = "Save" };
            button.Click += (s, e) => OnSaved(this, EventArgs.Empty);
            Content = button;
        }

        public event EventHandler Saved;

        void OnSaved(object sender, EventArgs e)
        {
            if (Saved != null)
            {
                Saved(sender, e);
            }
        }
    }

    /// <summary>
    /// A list of choices, each carrying its value. The value set from code is kept even when no
    /// choice matches it, and selects the matching choice without raising anything.
    /// </summary>
    public class ChoiceControl : UserControl
    {
        protected readonly ComboBox Box = new ComboBox();
        object current;
        bool isSelfSet;

        public ChoiceControl()
        {
            Box.SelectionChanged += Box_SelectionChanged;
            Content = Box;
        }

        public event EventHandler ValueChanged;

        protected object Current
        {
            get { return current; }
            set
            {
                current = value;
                isSelfSet = true;
                Box.SelectedItem = Box.Items.Cast<ComboBoxItem>().FirstOrDefault(i => IsMatch(i.Tag, value));
                isSelfSet = false;
            }
        }

        protected void Add(object content, object value)
        {
            Box.Items.Add(new ComboBoxItem { Content = content, Tag = value });
        }

        protected virtual bool IsMatch(object choice, object value)
        {
            return Equals(choice, value);
        }

        protected virtual void OnChosen()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }

        void Box_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = Box.SelectedItem as ComboBoxItem;
            if (!isSelfSet && item != null)
            {
                current = item.Tag;
                OnChosen();
            }
        }
    }

    /// <summary>
    /// A swatch of the current colour beside the named colours, with "None" first while
    /// CanSelectNone is set.
    /// </summary>
    public class ColorSelectorControl : ChoiceControl, ITextPropsValueControl
    {
        readonly Border swatch = new Border { Width = 16, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1) };
        readonly ComboBoxItem none = new ComboBoxItem { Content = "None" };

        public ColorSelectorControl()
        {
            foreach (PropertyInfo property in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                var color = (System.Windows.Media.Color)property.GetValue(null, null);
                var content = new StackPanel { Orientation = Orientation.Horizontal };
                content.Children.Add(new Rectangle { Width = 12, Height = 12, Margin = new Thickness(0, 0, 4, 0), Fill = new SolidColorBrush(color) });
                content.Children.Add(new TextBlock { Text = property.Name });
                Add(content, color);
            }

            var panel = new DockPanel();
            Content = panel;
            panel.Children.Add(swatch);
            panel.Children.Add(Box);
        }

        public System.Windows.Media.Color? Color
        {
            get { return (System.Windows.Media.Color?)Current; }
            set
            {
                Current = value;
                ShowSwatch();
            }
        }

        public bool CanSelectNone
        {
            get { return Box.Items.Contains(none); }
            set
            {
                if (value && !CanSelectNone)
                {
                    Box.Items.Insert(0, none);
                }
                else if (!value)
                {
                    Box.Items.Remove(none);
                }
            }
        }

        public event EventHandler ColorChanged;

        public event EventHandler NoneColorSelected;

        /// <summary>
        /// No fill, mixed fills or another kind of fill set from code choose no item, so a user's
        /// "None" is always a change.
        /// </summary>
        protected override bool IsMatch(object choice, object value)
        {
            return value != null && base.IsMatch(choice, value);
        }

        protected override void OnChosen()
        {
            ShowSwatch();
            EventHandler handler = Current == null ? NoneColorSelected : ColorChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            base.OnChosen();
        }

        void ShowSwatch()
        {
            swatch.Background = Current == null ? null : new SolidColorBrush((System.Windows.Media.Color)Current);
        }
    }

    /// <summary>
    /// The direction of a linear fill in degrees, as Vector.AngleBetween gives it back.
    /// </summary>
    public class AngleSelectorControl : ChoiceControl
    {
        public AngleSelectorControl()
        {
            foreach (double angle in new[] { 0.0, 45, 90, 135, 180, -135, -90, -45 })
            {
                Add(angle + "°", angle);
            }
        }

        public double Angle
        {
            get { return Current == null ? 0.0 : (double)Current; }
            set { Current = value; }
        }

        public event EventHandler AngleChanged;

        protected override void OnChosen()
        {
            if (AngleChanged != null)
            {
                AngleChanged(this, EventArgs.Empty);
            }
        }
    }

    public class FontNameControl : ChoiceControl, ITextPropsValueControl
    {
        public FontNameControl()
        {
            foreach (string name in Fonts.SystemFontFamilies.Select(f => f.Source).OrderBy(n => n))
            {
                Add(name, name);
            }
        }

        public string FontName
        {
            get { return (string)Current; }
            set { Current = value; }
        }
    }

    /// <summary>
    /// Font size in points; 0 stands for mixed sizes.
    /// </summary>
    public class FontSizeControl : ChoiceControl, ITextPropsValueControl
    {
        public FontSizeControl()
        {
            foreach (double size in new[] { 8.0, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 32, 36, 48, 72 })
            {
                Add(size, size);
            }
        }

        public new double FontSize
        {
            get { return Current == null ? 0.0 : (double)Current; }
            set { Current = value; }
        }
    }

    public class FontWeightControl : ChoiceControl, ITextPropsValueControl
    {
        public FontWeightControl()
        {
            foreach (FontWeight weight in new[] { FontWeights.Light, FontWeights.Normal, FontWeights.SemiBold, FontWeights.Bold })
            {
                Add(weight, weight);
            }
        }

        public FontWeight? Value
        {
            get { return (FontWeight?)Current; }
            set { Current = value; }
        }
    }

    public class FontStyleControl : ChoiceControl, ITextPropsValueControl
    {
        public FontStyleControl()
        {
            foreach (FontStyle style in new[] { FontStyles.Normal, FontStyles.Italic, FontStyles.Oblique })
            {
                Add(style, style);
            }
        }

        public FontStyle? Value
        {
            get { return (FontStyle?)Current; }
            set { Current = value; }
        }
    }

    /// <summary>
    /// No decoration or one of the four; a collection matches a choice by the location of its one
    /// decoration.
    /// </summary>
    public class TextDecorationsControl : ChoiceControl, ITextPropsValueControl
    {
        public TextDecorationsControl()
        {
            Add("None", new TextDecorationCollection());
            Add("Underline", TextDecorations.Underline);
            Add("Strikethrough", TextDecorations.Strikethrough);
            Add("Overline", TextDecorations.OverLine);
            Add("Baseline", TextDecorations.Baseline);
        }

        public TextDecorationCollection Value
        {
            get { return (TextDecorationCollection)Current; }
            set { Current = value; }
        }

        protected override bool IsMatch(object choice, object value)
        {
            var a = choice as TextDecorationCollection;
            var b = value as TextDecorationCollection;
            return a != null && b != null && a.Count == b.Count && (a.Count == 0 || a[0].Location == b[0].Location);
        }
    }

    public class BaselineAlignmentControl : ChoiceControl
    {
        public BaselineAlignmentControl()
        {
            foreach (BaselineAlignment alignment in Enum.GetValues(typeof(BaselineAlignment)))
            {
                Add(alignment, alignment);
            }
        }

        public BaselineAlignment? Value
        {
            get { return (BaselineAlignment?)Current; }
            set { Current = value; }
        }
    }

    public class TextAlignmentControl : ChoiceControl, ITextPropsValueControl
    {
        public TextAlignmentControl()
        {
            foreach (TextAlignment alignment in Enum.GetValues(typeof(TextAlignment)))
            {
                Add(alignment, alignment);
            }
        }

        public TextAlignment? Value
        {
            get { return (TextAlignment?)Current; }
            set { Current = value; }
        }
    }

    /// <summary>
    /// Line spacing as a multiple of the font's line height.
    /// </summary>
    public class LineHeightControl : ChoiceControl, ITextPropsValueControl
    {
        public LineHeightControl()
        {
            foreach (double height in new[] { 1.0, 1.15, 1.5, 2.0, 2.5, 3.0 })
            {
                Add(height, height);
            }
        }

        public double Value
        {
            get { return Current == null ? 1.0 : (double)Current; }
            set { Current = value; }
        }
    }
}
