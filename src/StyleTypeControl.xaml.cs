/*
 * Shows one selectable pattern swatch. On its first load it looks up an image resource named by
 * StyleType and, if that file exists, tiles it as the background at 20 by 20 pixels. A mouse press
 * raises Actived. IsChecked is stored for the owner to set and bind, and this class doesn't read
 * it.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.IO;
using BelraRio.Framework;

namespace BelraRio.Properties
{
    /// <summary>
    /// StyleTypeControl.xaml 的交互逻辑
    /// </summary>
    public partial class StyleTypeControl
    {
        /// <summary>
        /// Used as the decode size in both dimensions, so every swatch tile is square.
        /// </summary>
        private const int ImageHeight = 20;

        #region properties

        private static DependencyProperty StyleTypeProperty = DependencyProperty.Register("StyleType",
                                                                                          typeof(string),
                                                                                          typeof(StyleTypeControl),
                                                                                          new PropertyMetadata());


        public string StyleType
        {
            get { return (string)GetValue(StyleTypeProperty); }
            set { SetValue(StyleTypeProperty, value); }
        }


        private static DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked",
                                                                                           typeof(bool),
                                                                                           typeof(StyleTypeControl),
                                                                                           new PropertyMetadata(false));

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }
        #endregion

        #region creator

        public StyleTypeControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(StyleTypeControl_Loaded);
            this.MouseDown += new MouseButtonEventHandler(StyleTypeControl_MouseDown);
        }

        #endregion

        #region event

        /// <summary>
        /// click
        /// </summary>
        public event System.EventHandler Actived;

        #endregion


        private void StyleTypeControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes on the first load, so a control loaded again, for example after being
            // re-added to the visual tree, doesn't rebuild its brush. Removing a new delegate
            // works because delegates compare equal by target and method.
            this.Loaded -= new RoutedEventHandler(StyleTypeControl_Loaded);
            string path = ResourceHelper.GetResource(ResourceType.IMAGE, StyleType);
            // If the file is missing, the background stays as it was and no exception is thrown.
            if (File.Exists(path))
            {
                BitmapImage b = new BitmapImage();
                b.BeginInit();
                // Setting both width and height stretches the image to 20 by 20 pixels without
                // keeping its aspect ratio.
                b.DecodePixelWidth = ImageHeight;
                b.DecodePixelHeight = ImageHeight;
                b.UriSource = new Uri(path);
                b.EndInit();

                ImageBrush i = new ImageBrush();
                i.ImageSource = b;
                i.TileMode = TileMode.Tile;
                // An absolute viewport sized to the decoded pixels, 20 by 20, repeats the tile
                // across the control instead of stretching one copy over it.
                i.Viewport = new Rect(0, 0, b.PixelWidth, b.PixelHeight);
                i.ViewportUnits = BrushMappingMode.Absolute;

                StyleContentControl.Background = i;
            }
        }

        /// <summary>
        /// Fires for any mouse button, and the event isn't marked handled.
        /// </summary>
        private void StyleTypeControl_MouseDown(object sender, MouseButtonEventArgs e)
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
