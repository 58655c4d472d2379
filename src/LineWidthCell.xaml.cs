/*
 * Represents one clickable sample in a line-width list. It draws a line whose stroke thickness and
 * Y2 come from LineWidth and LineHeight, carries an IsChecked flag that the owner sets, and raises
 * Fired on a mouse press. The line is sized only once, on Loaded, so later changes to LineWidth or
 * LineHeight don't redraw it.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace BelraRio.Properties
{
    /// <summary>
    /// LineWidthCell.xaml 的交互逻辑
    /// </summary>
    public partial class LineWidthCell
    {
        /// <summary>
        /// Registered as a dependency property so it can be set and bound from XAML; it defaults to
        /// false.
        /// </summary>
        private static DependencyProperty IsCheckedProperty =
                   DependencyProperty.Register("IsChecked",
                   typeof(bool),
                   typeof(LineWidthCell),
                   new PropertyMetadata(false));

        /// <summary>
        /// Defaults to 1.0, which is the stroke thickness used when none is set.
        /// </summary>
        private static DependencyProperty LineWidthProperty = DependencyProperty.Register("LineWidth",
                                                                                            typeof(double),
                                                                                            typeof(LineWidthCell),
                                                                                            new PropertyMetadata(1.0));

        private static DependencyProperty LineHeightProperty = DependencyProperty.Register("LineHeight",
                                                                                            typeof(double),
                                                                                            typeof(LineWidthCell),
                                                                                            new PropertyMetadata(1.0));


        #region properties

        public double LineWidth
        {
            get { return (double)GetValue(LineWidthProperty); }
            set { SetValue(LineWidthProperty, value); }
        }


        public double LineHeight
        {
            get { return (double)GetValue(LineHeightProperty); }
            set { SetValue(LineHeightProperty, value); }
        }


        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        #endregion

        #region creator

        public LineWidthCell()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(LineWidthCell_Loaded);
            this.MouseDown += new MouseButtonEventHandler(LineWidthCell_MouseDown);
        }

        #endregion


        #region event

        /// <summary>
        /// cell clicked
        /// </summary>
        public event System.EventHandler Fired;

        #endregion



        private void LineWidthCell_Loaded(object sender, RoutedEventArgs e)
        {
            // These values are copied once, with no property-changed callback, so they reflect
            // whatever LineWidth and LineHeight held at load.
            LineWidthContent.StrokeThickness = LineWidth;
            LineWidthContent.Y2 = LineHeight;
        }


        /// <summary>
        /// MouseDown fires for any button, not only the left one, and e isn't marked handled, so
        /// the event keeps bubbling to parents.
        /// </summary>
        private void LineWidthCell_MouseDown(object sender, MouseButtonEventArgs e)
        {
            OnFired(this, EventArgs.Empty);
        }



        /// <summary>
        /// The null check skips raising when nobody has subscribed.
        /// </summary>
        private void OnFired(object sender, EventArgs e)
        {
            if (Fired != null)
            {
                Fired(sender, e);
            }
        }
    }
}
