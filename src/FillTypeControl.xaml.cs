/*
 * Turns four radio buttons into a single selected fill type, identified by each button's Tag. A
 * user click on a checked button stores its Tag in SelectedType and raises SelectedTypeChanged.
 * Select sets the type and the checked button from code without raising that event, so callers
 * must update dependent controls themselves.
 */
namespace BelraRio.Properties {
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// Interaction logic for FillTypeControl.xaml
    /// </summary>
    public partial class FillTypeControl : UserControl {
        /// <summary>
        /// Created ahead of InitializeComponent so it exists when OnInitialized adds the selectors.
        /// </summary>
        private Dictionary<string, RadioButton> TypeSelectors;

        public FillTypeControl() {
            this.TypeSelectors = new Dictionary<string,RadioButton>();
            this.InitializeComponent();
        }

        /// <summary>
        /// Null until Select finds a known type or a selector is clicked.
        /// </summary>
        public string SelectedType {
            get;
            private set;
        }

        public event EventHandler SelectedTypeChanged;

        protected override void OnInitialized(EventArgs e) {
            base.OnInitialized(e);
            this.ApplyTemplate();
            this.SolidSelector.Click += this.Selector_Click;
            this.TypeSelectors.Add((string)this.SolidSelector.Tag, SolidSelector);
            this.LinearSelector.Click += this.Selector_Click;
            this.TypeSelectors.Add((string)this.LinearSelector.Tag, LinearSelector);
            this.PatternSelector.Click += this.Selector_Click;
            this.TypeSelectors.Add((string)this.PatternSelector.Tag, PatternSelector);
            this.ImageSelector.Click += this.Selector_Click;
            this.TypeSelectors.Add((string)this.ImageSelector.Tag, ImageSelector);
        }


        public void Select(string type) {
            // An unknown type is ignored and leaves SelectedType and the checked button unchanged.
            if (this.TypeSelectors.ContainsKey(type)) {
                this.SelectedType = type;
                this.TypeSelectors[type].IsChecked = true;
            }
        }

        private void Selector_Click(object sender, System.Windows.RoutedEventArgs e) {
            var selector = (RadioButton)sender;
            // IsChecked is a nullable bool, so it is compared with true; an unchecked or null
            // state raises nothing.
            if (selector.IsChecked == true) {
                this.SelectedType = (string)selector.Tag;
                this.OnSelectedTypeChanged(this, EventArgs.Empty);
            }
        }

        private void OnSelectedTypeChanged(object sender, EventArgs e) {
            if (SelectedTypeChanged != null) { SelectedTypeChanged(sender, e); }
        }
    }
}
