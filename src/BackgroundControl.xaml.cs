/*
 * Combines a fill-type selector, a fill content panel, a tile-mode control and an extend checkbox
 * into one background editor. Fill, TileMode and IsExtend are not stored here; they read and write
 * the child controls. Child events are raised again with this control as sender. A type change
 * moves the content panel to the matching tab and then calls UpdateControl, which shows the
 * tile-mode and extend controls only for the "Image" type.
 */
namespace BelraRio.Properties {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for BackgroundControl.xaml
    /// </summary>
    public partial class BackgroundControl : UserControl {

        public BackgroundControl() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Reads and writes the content panel's active editor, so a type must have been selected
        /// first through Select or a click on the type selector.
        /// </summary>
        public object Fill {
            get {
                return this.FillContentControl.Fill;
            }
            set {
                this.FillContentControl.Fill = value;
            }
        }

        public TileMode TileMode {
            get {
                return this.TileModeControl.TileMode;
            }
            set {
                this.TileModeControl.TileMode = value;
            }
        }

        public bool IsExtend {
            get {
                return this.IsExtendControl.IsExtend;
            }
            set {
                this.IsExtendControl.IsExtend = value;
            }
        }

        /// <summary>
        /// A plain flag that only UpdateControl reads, so changing it has no visible effect until
        /// the next Select or type change.
        /// </summary>
        public bool IsExtendable {
            get;
            set;
        }

        public event EventHandler ImageSelected;

        public event EventHandler FillChanged;

        protected override void OnInitialized(EventArgs e) {
            base.OnInitialized(e);
            // Handlers are attached here because the named child controls exist once
            // initialization has run.
            FillTypeControl.SelectedTypeChanged += this.FillTypeControl_SelectedTypeChanged;
            FillContentControl.ImageSelected += this.FillContentControl_ImageSelected;
            FillContentControl.FillChanged += this.FillContentControl_FillChanged;
            TileModeControl.TileModeChanged += this.TileModeControl_TileModeChanged;
            IsExtendControl.IsExtendChanged += this.IsExtendControl_IsExtendChanged;
        }

        public void SetCanSelectNone(bool value) {
            FillContentControl.SetCanSelectNone(value);
        }

        /// <summary>
        /// FillTypeControl.Select raises no SelectedTypeChanged, so the content panel is selected
        /// directly and the visibility is refreshed here.
        /// </summary>
        public void Select(string type) {
            FillTypeControl.Select(type);
            FillContentControl.Select(type);
            UpdateControl();
        }

        private void FillTypeControl_SelectedTypeChanged(object sender, EventArgs e) {
            FillContentControl.Select(FillTypeControl.SelectedType);
            UpdateControl();
        }

        private void UpdateControl() {
            // Both the tile-mode title and the control depend on the type alone; for example
            // "Solid" collapses both, while "Image" shows them.
            this.TileModeTitle.Visibility = TileModeControl.Visibility = (FillTypeControl.SelectedType == "Image" ? Visibility.Visible : Visibility.Collapsed);
            // Needs both conditions: with type "Image" but IsExtendable false, the extend checkbox
            // stays collapsed.
            IsExtendControl.Visibility = (FillTypeControl.SelectedType == "Image" && IsExtendable ? Visibility.Visible : Visibility.Collapsed);
        }

        private void FillContentControl_ImageSelected(object sender, EventArgs e) {
            // The sender becomes this control rather than the content panel.
            this.OnImageSelected(this, EventArgs.Empty);
        }

        private void FillContentControl_FillChanged(object sender, EventArgs e) {
            this.OnFillChanged(this, EventArgs.Empty);
        }

        private void TileModeControl_TileModeChanged(object sender, EventArgs e) {
            // A tile-mode change counts as a fill change only when a fill exists; with a null Fill
            // no FillChanged is raised.
            if (Fill != null) {
                this.OnFillChanged(this, EventArgs.Empty);
            }
        }

        private void IsExtendControl_IsExtendChanged(object sender, EventArgs e) {
            // Same rule as for tile mode: no event while Fill is null.
            if (Fill != null) {
                this.OnFillChanged(this, EventArgs.Empty);
            }
        }

        private void OnImageSelected(object sender, EventArgs e) {
            if (ImageSelected != null) { ImageSelected.Invoke(sender, e); }
        }

        private void OnFillChanged(object sender, EventArgs e) {
            if (FillChanged != null) { FillChanged.Invoke(sender, e); }
        }
    }
}
