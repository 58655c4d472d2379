/*
 * Lets the user choose a WPF TileMode from TileModeSelector, whose items carry the enum member
 * name as a string Tag. Reading parses the selected Tag, writing selects the item whose Tag
 * matches, and TileModeChanged fires only for selections the user makes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelraRio.Properties
{
    /// <summary>
    /// TileModeControl.xaml 的交互逻辑
    /// </summary>
    public partial class TileModeControl : UserControl
    {
        /// <summary>
        /// Set while the selection is changed from code, so that TileModeChanged fires only for
        /// user changes.
        /// </summary>
        private bool IsSelfSet;

        /// <summary>
        /// Intializes a new instance of TileModeControl class.
        /// </summary>
        public TileModeControl()
        {
            InitializeComponent();
        }

        public TileMode TileMode
        {
            get
            {
                // Requires a selected item whose Tag is a string naming a TileMode member, such as
                // FlipX; with no selection the cast gives null and reading Tag throws.
                return (TileMode)Enum.Parse(typeof(TileMode), (string)((ComboBoxItem)TileModeSelector.SelectedItem).Tag);
            }
            set
            {
                // Compared with each Tag by exact text, so FlipXY selects the item tagged FlipXY;
                // a mode with no matching item leaves the selection unchanged.
                string strValue = value.ToString();
                foreach (ComboBoxItem item in TileModeSelector.Items)
                {
                    if ((string)item.Tag == strValue)
                    {
                        IsSelfSet = true;
                        TileModeSelector.SelectedItem = item;
                        IsSelfSet = false;
                        break;
                    }
                }
            }
        }
        public event EventHandler TileModeChanged;
        #region Overridse
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            this.ApplyTemplate();
        }
        #endregion

        #region Event Handlers
        private void TileModeSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsSelfSet == false)
            {
                OnTileModeChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Protectted methods
        private void OnTileModeChanged(object sender, EventArgs e)
        {
            if (TileModeChanged != null)
            {
                TileModeChanged(sender, e);
            }
        }
        #endregion
    }
}
