/*
 * Holds four fill editors (solid color, linear, pattern and image) in tabs and tracks which one is
 * active. OnInitialized indexes the editors by their Tag strings and subscribes to their events.
 * Select picks the tab whose Tag matches the type and makes the matching editor active. Fill reads
 * from the active editor. Events are passed on with the editor itself as sender.
 */
namespace BelraRio.Properties {
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// Interaction logic for FillContentControl.xaml
    /// </summary>
    public partial class FillContentControl : UserControl {
        /// <summary>
        /// Keys come from the editors' Tags and must match the TabItem Tags, because Select looks
        /// up the editor by the tab's Tag.
        /// </summary>
        private Dictionary<string, FillItemControl> FillItems;
        private FillItemControl ActiveItem;

        public FillContentControl() {
            this.InitializeComponent();
        }

        public object Fill {
            get {
                // ActiveItem is null until Select has matched a tab.
                return this.ActiveItem.Fill;
            }
            set {
                // Only the active editor keeps a fill: after Select("Image"), setting Fill gives
                // the value to the image editor and sets Fill to null on the other three.
                foreach (var item in this.FillItems.Values) {
                    item.Fill = (item == this.ActiveItem ? value : null);
                }
            }
        }

        public event EventHandler ImageSelected;

        public event EventHandler FillChanged;

        protected override void OnInitialized(EventArgs e) {
            base.OnInitialized(e);
            this.ApplyTemplate();
            // Dictionary.Add throws on a repeated key, so each editor needs a distinct Tag.
            this.FillItems = new Dictionary<string, FillItemControl>();
            this.SolidColorFillControl.FillChanged += this.OnFillChanged;
            this.FillItems.Add((string)this.SolidColorFillControl.Tag, this.SolidColorFillControl);
            this.LinearFillControl.FillChanged += this.OnFillChanged;
            this.FillItems.Add((string)this.LinearFillControl.Tag, this.LinearFillControl);
            this.PatternFillControl.FillChanged += this.OnFillChanged;
            this.FillItems.Add((string)this.PatternFillControl.Tag, this.PatternFillControl);
            this.ImageFillControl.ImageSelected += this.OnImageSelected;
            this.ImageFillControl.FillChanged += this.OnFillChanged;
            this.FillItems.Add((string)this.ImageFillControl.Tag, this.ImageFillControl);
        }

        public void SetCanSelectNone(bool value) {
            this.SolidColorFillControl.SetCanSelectNone(value);
            // The linear editor is always passed false, whatever value is given.
            this.LinearFillControl.SetCanSelectNone(false);
        }

        public void Select(string type) {
            // If no tab has a matching Tag, ActiveItem and the selected tab stay as they were.
            foreach (TabItem tabItem in this.FillContent.Items) {
                if ((string)tabItem.Tag == type) {
                    this.ActiveItem = this.FillItems[type];
                    this.FillContent.SelectedItem = tabItem;
                    break;
                }
            }
        }

        private void OnImageSelected(object sender, System.EventArgs e) {
            // The editor's own sender is passed on unchanged; the parent controls replace it with
            // themselves.
            if (ImageSelected != null) { ImageSelected(sender, e); }
        }

        private void OnFillChanged(object sender, System.EventArgs e) {
            if (FillChanged != null) { FillChanged(sender, e); }
        }
    }
}
