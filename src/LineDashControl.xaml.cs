/*
 * Lets the user pick a stroke dash pattern from DashSelector, whose items each hold a Grid with a
 * single Line whose StrokeDashArray is the pattern. Setting LineDash from code selects the
 * matching item without raising DashChanged, because the selection handler is detached during the
 * update. A user selection copies the chosen Line's dash array into currentDash and raises
 * DashChanged.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace BelraRio.Properties
{
    /// <summary>
    /// LineDashControl.xaml 的交互逻辑
    /// </summary>
    public partial class LineDashControl : UserControl
    {
        /// <summary>
        /// Holds the array passed to LineDash by reference, or a new array taken from the selected
        /// Line after a user choice.
        /// </summary>
        private double[] currentDash;
        public LineDashControl()
        {
            InitializeComponent();
        }

        public double[] LineDash
        {
            get
            {
                return currentDash;
            }
            set
            {
                currentDash = value;
                OnCurrentDashChanged();
            }
        }
        public event EventHandler DashChanged;
        #region Overrides
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            this.ApplyTemplate();
        }
        #endregion

        #region Protected methods
        private void OnDashChanged(object sender, EventArgs e)
        {
            if (DashChanged != null)
            {
                DashChanged(sender, e);
            }
        }

        private void OnCurrentDashChanged()
        {
            // Detached first so the selection changes below do not reach
            // DashSelector_SelectionChanged and raise DashChanged; it is attached again at the
            // end.
            DashSelector.SelectionChanged -= new SelectionChangedEventHandler(DashSelector_SelectionChanged);
            // Clears the previous selection, so a pattern that matches no item leaves nothing
            // selected.
            DashSelector.SelectedIndex = -1;

            if (currentDash == null)
            {
                DashSelector.SelectedItem = null;
            }
            else if (currentDash.Length == 0)
            {
                // An empty array selects the first item.
                DashSelector.SelectedIndex = 0;
            }
            else
            {
                // Takes the first item whose Line has an equal dash array, compared element by
                // element, so {2, 2} matches a Line dashed 2,2 but not one dashed 2.
                foreach (ComboBoxItem item in DashSelector.Items)
                {
                    Grid grid = item.Content as Grid;
                    if (grid != null && grid.Children.Count == 1)
                    {
                        Line line = grid.Children[0] as Line;
                        double[] d = line.StrokeDashArray.ToArray();
                        if (IsEquals(d, currentDash))
                        {
                            DashSelector.SelectedItem = item;
                            break;
                        }
                    }
                }
            }

            DashSelector.SelectionChanged += new SelectionChangedEventHandler(DashSelector_SelectionChanged);
        }
        #endregion

        #region Event Handlers
        private void DashSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem item = DashSelector.SelectedItem as ComboBoxItem;
            if (item != null)
            {
                Grid grid = (Grid)item.Content;
                if (grid.Children.Count == 1)
                {
                    Line line = grid.Children[0] as Line;
                    currentDash = line.StrokeDashArray.ToArray();
                    OnDashChanged(this, EventArgs.Empty);
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Arrays are equal when they are the same reference, both null, or of the same length with
        /// equal elements in order; one null or differing lengths give false, for example {1, 2}
        /// against {1, 2, 3}.
        /// </summary>
        private static bool IsEquals(double[] d1, double[] d2)
        {
            bool r = (d1 == d2);
            if (d1 != null && d2 != null && d1.Length == d2.Length)
            {
                r = true;
                for (int i = 0; i < d1.Length; i++)
                {
                    if (d1[i] != d2[i])
                    {
                        r = false;
                        break;
                    }
                }
            }
            return r;
        }
        #endregion
    }
}
