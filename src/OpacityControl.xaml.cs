/*
 * Implements an opacity picker whose value control, OpacityValue, actually holds transparency (1
 * minus opacity); the Opacity property converts in both directions. The setter rounds to one
 * decimal and updates the icon, percent text, value and step buttons while IsSelfSet is raised, so
 * only changes not made through the setter raise OpacityChanged.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace BelraRio.Properties
{
    /// <summary>
    /// OpacityControl.xaml 的交互逻辑
    /// </summary>
    public partial class OpacityControl
    {
        private bool IsSelfSet = false;

        #region properties

        public double Opacity
        {
            get { return 1 - this.OpacityValue.Value; }
            set
            {
                IsSelfSet = true;

                // For example, 0.73 gives transparency Math.Round(0.27, 1) = 0.3, icon opacity 0.7
                // and text "30%".
                double transparency = Math.Round(1.0 - value, 1);
                this.OpacityIcon.Opacity = 1 - transparency;
                this.OpacityText.Text = ((int)(transparency * 100)).ToString() + "%";
                this.OpacityValue.Value = transparency;

                // Disables each step button at its end of the 0 to 1 range.
                this.Decrease.IsEnabled = (transparency > 0);
                this.Increase.IsEnabled = (transparency < 1);

                IsSelfSet = false;
            }
        }
        #endregion

        #region creator

        public OpacityControl()
        {
            InitializeComponent();
        }

        #endregion

        #region event

        /// <summary>
        /// opacity changed
        /// </summary>
        public event System.EventHandler OpacityChanged;

        #endregion



        #region Overrides

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.ApplyTemplate();
        }

        #endregion

        private void OpacityValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!IsSelfSet)
            {
                OnOpacityChanged(this, EventArgs.Empty);
            }
        }

        private void Decrease_Click(object sender, RoutedEventArgs e)
        {
            // Changes the value directly with IsSelfSet false, so OpacityValue_ValueChanged treats
            // it as a user change and raises OpacityChanged.
            this.OpacityValue.Value -= 0.2;
        }

        private void Increase_Click(object sender, RoutedEventArgs e)
        {
            this.OpacityValue.Value += 0.2;
        }

        private void OnOpacityChanged(object sender, EventArgs e)
        {
            if (OpacityChanged != null)
            {
                OpacityChanged(sender, e);
            }
        }
    }
}
