/*
 * Wraps one checkable selector as a boolean IsExtend option. The property reads and writes the
 * selector's checked state directly. A user click raises IsExtendChanged, but setting IsExtend
 * from code does not.
 */
namespace BelraRio.Properties {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// Interaction logic for IsExtendControl.xaml
    /// </summary>
    public partial class IsExtendControl : UserControl {

        public IsExtendControl() {
            this.InitializeComponent();
        }

        public bool IsExtend {
            get {
                // A null checked state counts as false.
                return IsExtendSelector.IsChecked == true;
            }
            set {
                IsExtendSelector.IsChecked = value;
            }
        }

        public event EventHandler IsExtendChanged;

        protected override void OnInitialized(EventArgs e) {
            base.OnInitialized(e);
            ApplyTemplate();
            IsExtendSelector.Click += IsExtendSelector_Click;
        }

        private void IsExtendSelector_Click(object sender, RoutedEventArgs e) {
            // Every click raises the event, whichever way it toggled the state.
            this.OnIsExtendChanged(this, EventArgs.Empty);
        }

        private void OnIsExtendChanged(object sender, EventArgs e) {
            if (IsExtendChanged != null) { IsExtendChanged.Invoke(sender, e); }
        }
    }
}
