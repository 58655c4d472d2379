/*
 * Edits text formatting through a set of child controls and converts between them and a
 * TextProperties object. The Properties getter builds a fresh TextProperties from the current
 * control values, and the setter pushes a TextProperties back into the controls. Change
 * notifications from the child controls, subscribed in OnInitialized, are funneled into one
 * PropertiesChanged event, so listeners can read Properties again after any edit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BelraRio.Documents;
using BelraRio.Controls;

namespace BelraRio.Properties
{
    /// <summary>
    /// TextPropertyControl.xaml 的交互逻辑
    /// </summary>
    public partial class TextPropertyControl : UserControl
    {
        /// <summary>
        /// The sender is the changed child control for the baseline and foreground controls, and
        /// this control for the ones wired through ApplyEvent.
        /// </summary>
        public event EventHandler PropertiesChanged;

        public TextPropertyControl()
        {
            InitializeComponent();
        }

        public TextProperties Properties
        {
            // Each read allocates a new object, so callers get a snapshot that later edits do not
            // change.
            get
            {
                TextProperties props = new TextProperties();
                props.FontName = FontNameControl.FontName;
                props.FontSize = FontSizeControl.FontSize;
                props.SetFontStyle(FontStyleControl.Value);
                props.SetFontWeight(FontWeightControl.Value);
                props.TextDecorations = TextDecorationsControl.Value;
                props.TextAlignment = TextAlignmentControl.Value;
                props.BaselineAlignment = BaselineAlignmentControl.Value;
                props.LineHeight = LineHeightControl.Value;

                // A control without a color leaves Background at whatever a new TextProperties
                // holds. A color becomes a solid brush with the same four channels.
                if (this.BackgroundControl.Color.HasValue)
                {
                    Color color = this.BackgroundControl.Color.Value;
                    props.Background = new ExSolidColorBrush(new ExARGBColor(color.A, color.R, color.G, color.B));
                }

                if (ForegroundControl.Color.HasValue)
                {
                    Color color = ForegroundControl.Color.Value;
                    props.Foreground = new ExSolidColorBrush(new ExARGBColor(color.A, color.R, color.G, color.B));
                }

                return props;
            }
            // value is dereferenced at once, so it must not be null.
            set
            {
                FontNameControl.FontName = value.FontName;
                FontSizeControl.FontSize = value.FontSize;
                FontWeightControl.Value = value.GetFontWeight();
                FontStyleControl.Value = value.GetFontStyle();
                TextDecorationsControl.Value = value.TextDecorations;
                TextAlignmentControl.Value = value.TextAlignment;
                BaselineAlignmentControl.Value = value.BaselineAlignment;
                LineHeightControl.Value = value.LineHeight;

                // Only solid brushes are shown; any other brush, or none, clears the color
                // control. A solid brush's Color must be an ExARGBColor, or the cast below throws.
                if (value.Background != null && value.Background is ExSolidColorBrush)
                {
                    ExARGBColor color = (ExARGBColor)(value.Background as ExSolidColorBrush).Color;
                    this.BackgroundControl.Color = Color.FromArgb(color.A, color.R, color.G, color.B);
                }
                else
                {
                    this.BackgroundControl.Color = null;
                }

                if (value.Foreground != null && value.Foreground is ExSolidColorBrush)
                {
                    ExARGBColor color = (ExARGBColor)(value.Foreground as ExSolidColorBrush).Color;
                    ForegroundControl.Color = Color.FromArgb(color.A, color.R, color.G, color.B);
                }
                else
                {
                    ForegroundControl.Color = null;
                }
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // These two are subscribed directly through their own events; the rest go through
            // ApplyEvent by name.
            this.BaselineAlignmentControl.ValueChanged += OnPropertiesChanged;
            this.ForegroundControl.ColorChanged += OnPropertiesChanged;

            this.ApplyEvent("FontNameControl");
            this.ApplyEvent("FontSizeControl");
            this.ApplyEvent("FontWeightControl");
            this.ApplyEvent("FontStyleControl");
            this.ApplyEvent("TextDecorationsControl");
            this.ApplyEvent("BackgroundControl");
            this.ApplyEvent("TextAlignmentControl");
            this.ApplyEvent("LineHeightControl");
        }

        /// <summary>
        /// Looks the control up by its XAML name. A name that is not found, or a control without
        /// ITextPropsValueControl, is skipped without error.
        /// </summary>
        private void ApplyEvent(String name)
        {
            Object o = this.FindName(name);
            if (o is ITextPropsValueControl)
            {
                (o as ITextPropsValueControl).ValueChanged += this.TextPropsValueControl_ValueChanged;
            }
        }

        /// <summary>
        /// Replaces the child sender with this control before re-raising.
        /// </summary>
        private void TextPropsValueControl_ValueChanged(object sender, EventArgs e)
        {
            this.OnPropertiesChanged(this, EventArgs.Empty);
        }

        private void OnPropertiesChanged(object sender, EventArgs e)
        {
            if (PropertiesChanged != null)
            {
                PropertiesChanged(sender, e);
            }
        }
    }
}
