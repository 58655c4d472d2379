/*
 * Shows a tiled image preview for a named background resource and raises Actived on a mouse press.
 * Brush is built lazily on first read from the file path that ResourceHelper returns for
 * BrushType, then cached. The Loaded handler copies that brush into the content area's background.
 * BrushType and IsChecked are dependency properties, so markup can set, style or bind them.
 */
namespace BelraRio.Properties {
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using BelraRio.Framework;

    /// <summary>
    /// Interaction logic for BrushTypeControl.xaml
    /// </summary>
    public partial class BrushTypeControl : UserControl {
        /// <summary>
        /// Cache for the built brush; it stays null while the resource file is missing, so every
        /// read repeats the lookup.
        /// </summary>
        private ImageBrush brush;
        private static DependencyProperty BrushTypeProperty = DependencyProperty.Register("BrushType", typeof(string), typeof(BrushTypeControl), new PropertyMetadata());
        /// <summary>
        /// IsChecked defaults to false and nothing in this class changes it.
        /// </summary>
        private static DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(BrushTypeControl), new PropertyMetadata(false));

        public BrushTypeControl() {
            this.InitializeComponent();
            this.Loaded += this.BrushTypeControl_Loaded;
            this.MouseDown += this.BrushTypeControl_MouseDown;
        }

        /// <summary>
        /// Markup values such as BrushType are applied after the constructor runs, so the brush is
        /// built at Loaded and not earlier.
        /// </summary>
        private void BrushTypeControl_Loaded(object sender, RoutedEventArgs e) {
            this.BrushContentControl.Background = this.Brush;
        }

        public Brush Brush {
            get {
                if (this.brush == null) {
                    // Once a brush is cached, a later change to BrushType does not rebuild it.
                    string url = ResourceHelper.GetResource(ResourceType.Background, this.BrushType);
                    if (File.Exists(url)) {
                        var bitmap = new System.Windows.Media.Imaging.BitmapImage(new Uri(url));
                        bitmap.Freeze();
                        this.brush = new ImageBrush();
                        this.brush.ImageSource = bitmap;
                        this.brush.TileMode = TileMode.Tile;
                        // Absolute viewport units make one tile the size of the bitmap's pixel
                        // dimensions; for example, a 32 by 32 image repeats every 32 units.
                        this.brush.Viewport = new Rect(0, 0, bitmap.PixelWidth, bitmap.PixelHeight);
                        this.brush.ViewportUnits = BrushMappingMode.Absolute;
                        // A frozen brush cannot be modified and can be shared across threads.
                        this.brush.Freeze();
                    }
                }
                return this.brush;
            }
        }

        public string BrushType {
            get {
                return (string)GetValue(BrushTypeProperty);
            }
            set {
                SetValue(BrushTypeProperty, value);
            }
        }

        public bool IsChecked {
            get {
                return (bool)GetValue(IsCheckedProperty);
            }
            set {
                SetValue(IsCheckedProperty, value);
            }
        }

        /// <summary>
        /// Raised for any mouse button press, without changing IsChecked.
        /// </summary>
        public event EventHandler Actived;

        protected override void OnInitialized(EventArgs e) {
            base.OnInitialized(e);
            this.ApplyTemplate();
        }

        private void BrushTypeControl_MouseDown(object sender, MouseButtonEventArgs e) {
            this.OnActived(this, EventArgs.Empty);
        }

        private void OnActived(object sender, EventArgs e) {
            if (Actived != null) { Actived.Invoke(sender, e); }
        }
    }
}
