/*
 * A button used as a title that raises Actived on click and exposes its active state through a
 * Checked dependency property. IsActive writes through to Checked, and the click handler is wired
 * once during initialization.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelraRio.Properties
{
    /// <summary>
    /// PropertyTitleControl.xaml 的交互逻辑
    /// </summary>
    public partial class PropertyTitleControl : Button
    {
        /// <summary>
        /// Guards OnInitialized so the Click handler is attached only once.
        /// </summary>
        private bool isInit = false;
        private bool isActive = false;
        private LinearGradientBrush activeBrush;

        public PropertyTitleControl()
        {
            InitializeComponent();

            // Vertical gradient: start and end share the same X, so colors change only from top to
            // bottom.
            this.activeBrush = new LinearGradientBrush();
            this.activeBrush.StartPoint = new Point(0.604332, 0.0457958);
            this.activeBrush.EndPoint = new Point(0.604332, 1.08769);
            this.activeBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 234, 242, 250), 0.00456621));
            this.activeBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 217, 228, 240), 0.238988));
            this.activeBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 200, 214, 231), 0.438356));
            this.activeBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 217, 228, 240), 0.238988));
            this.activeBrush.GradientStops.Add(new GradientStop(Color.FromArgb(255, 200, 214, 231), 0.438356));
        }

        /// <summary>
        /// Defaults to false, and is read and written through the Checked wrapper property.
        /// </summary>
        private static DependencyProperty CheckedProperty =
            DependencyProperty.Register("Checked", typeof(bool), typeof(PropertyTitleControl),
            new PropertyMetadata(false));

        public String HeaderName { get; set; }
        /// <summary>
        /// Setting IsActive also sets Checked to the same value, but setting Checked directly
        /// leaves IsActive unchanged.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return isActive;
            }
            set
            {
                this.isActive = value;
                if (isActive)
                {
                    this.Checked = true;
                }
                else
                {
                    this.Checked = false;
                }
            }
        }

        public bool Checked
        {
            get
            {
                return (bool)this.GetValue(CheckedProperty);
            }
            set
            {
                this.SetValue(CheckedProperty, value);
            }
        }

        /// <summary>
        /// Raised from Button_Click with this control as sender and empty arguments.
        /// </summary>
        public event EventHandler Actived;

        /// <summary>
        /// Runs after XAML initialization. isInit keeps a repeated call from subscribing
        /// Button_Click a second time, which would raise Actived twice per click.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.ApplyTemplate();
            if (!isInit)
            {
                Click += new RoutedEventHandler(Button_Click);
                this.isInit = true;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            OnActived(this, EventArgs.Empty);
        }

        private void OnActived(object sender, EventArgs e)
        {
            if (Actived != null)
            {
                Actived(sender, e);
            }
        }
    }
}
