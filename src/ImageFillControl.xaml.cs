/*
 * Shows an image in ImagePreviewer and exposes it as an ImageBrush through Fill, converting
 * between brush and image source on each get and set. Clicking ImageSelector picks no image
 * itself; it only raises ImageSelected, so a subscriber must obtain an image and assign it back
 * through Fill.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelraRio.Properties
{
    /// <summary>
    /// ImageFillControl.xaml 的交互逻辑
    /// </summary>
    public partial class ImageFillControl : FillItemControl
    {
        public ImageFillControl()
        {
            InitializeComponent();
        }

        public override object Fill
        {
            // Builds a new ImageBrush on every read, so two reads return different brush objects;
            // with no image the result is null.
            get
            {
                return ImagePreviewer.Source == null ? null : new ImageBrush(ImagePreviewer.Source);
            }
            // A non-null value that is not an ImageBrush fails the cast with InvalidCastException;
            // null clears the preview.
            set
            {
                ImagePreviewer.Source = value == null ? null : ((ImageBrush)value).ImageSource;
            }
        }

        public event EventHandler ImageSelected;
        #region Override
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            this.ApplyTemplate();

            ImageSelector.Click += new RoutedEventHandler(ImageSelector_Click);
        }
        #endregion

        #region Event Handlers
        private void ImageSelector_Click(object sender, RoutedEventArgs e)
        {
            OnImageSelected(this, EventArgs.Empty);
        }
        #endregion

        #region Protected Methods
        private void OnImageSelected(object sender, EventArgs e)
        {
            if (ImageSelected != null)
            {
                ImageSelected(sender, e);
            }
        }
        #endregion
    }
}
