/*
 * Pairs a fill-type selector with the fill content panel, without the tile-mode and extend
 * options. A click on the type selector moves the content panel to the matching tab. Fill reads
 * and writes the content panel's active editor. Child events are raised again with this control as
 * sender. SetCanChangeFillType only hides or shows the type selector.
 */
namespace BelraRio.Properties {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// Interaction logic for FillControl.xaml
    /// </summary>
    public partial class FillControl : UserControl {

        public FillControl() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Reading needs a selected type first, since the content panel reads its active editor.
        /// </summary>
        public object Fill {
            get {
                return this.FillContentControl.Fill;
            }
            set {
                this.FillContentControl.Fill = value;
            }
        }

        public event EventHandler ImageSelected;

        public event EventHandler FillChanged;

        protected override void OnInitialized(EventArgs e) {
            base.OnInitialized(e);
            FillTypeControl.SelectedTypeChanged += this.FillTypeControl_SelectedTypeChanged;
            FillContentControl.ImageSelected += this.FillContentControl_ImageSelected;
            FillContentControl.FillChanged += this.FillContentControl_FillChanged;
        }

        public void SetCanChangeFillType(bool value) {
            // Collapsing the selector hides it only; the current type stays, and Select keeps
            // working.
            this.FillTypeControl.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SetCanSelectNone(bool value) {
            FillContentControl.SetCanSelectNone(value);
        }

        /// <summary>
        /// Both children are set directly, since FillTypeControl.Select raises no
        /// SelectedTypeChanged.
        /// </summary>
        public void Select(string type) {
            FillTypeControl.Select(type);
            FillContentControl.Select(type);
        }

        private void FillTypeControl_SelectedTypeChanged(object sender, EventArgs e) {
            // This is the user-click path; the content tab follows whatever type the clicked radio
            // button carries.
            FillContentControl.Select(FillTypeControl.SelectedType);
        }

        private void FillContentControl_ImageSelected(object sender, EventArgs e) {
            // The sender is replaced with this control, so listeners never see the inner panel.
            this.OnImageSelected(this, EventArgs.Empty);
        }

        private void FillContentControl_FillChanged(object sender, EventArgs e) {
            this.OnFillChanged(this, EventArgs.Empty);
        }

        private void OnImageSelected(object sender, EventArgs e) {
            if (ImageSelected != null) { ImageSelected.Invoke(sender, e); }
        }

        private void OnFillChanged(object sender, EventArgs e) {
            if (FillChanged != null) { FillChanged.Invoke(sender, e); }
        }
    }
}
