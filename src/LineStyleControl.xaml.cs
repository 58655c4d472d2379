using System;
using System.Windows;
using System.Windows.Controls;

namespace BelraRio.Properties
{
    public partial class LineStyleControl : UserControl
    {
        private StyleTypeControl ActiveStyleTypeControl;
        
        private bool IsSelfSet;

        /// <summary>
        /// Intializes a new instance of LineStyleControl class.
        /// </summary>
        public LineStyleControl()
        {
            InitializeComponent();
        }

        public object LineStyle
        {
            get
            {
                if (ActiveStyleTypeControl != null)
                {
                    return ActiveStyleTypeControl.StyleType;
                }
                // Returns an empty string rather than null while nothing has been chosen by the
                // user.
                return string.Empty;
            }
            set
            {
                string type = (string)value;
                // The combo's items are themselves StyleTypeControl instances, and the selected
                // item is looked up by its StyleType.
                foreach (StyleTypeControl control in StyleTypeControls.Items)
                {
                    if (control.StyleType == type)
                    {
                        IsSelfSet = true;
                        // The guard also stops ActiveStyleTypeControl from being updated, so a
                        // value set from code is not returned by the getter.
                        StyleTypeControls.SelectedItem = control;
                        IsSelfSet = false;
                        break;
                    }
                }
            }
        }
        public event EventHandler LineStyleChanged;

        #region Event Handlers
        private void StyleTypeControls_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsSelfSet == false)
            {
                ActiveStyleTypeControl = (StyleTypeControl)StyleTypeControls.SelectedItem;
                OnLineStyleChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Protected Methods
        private void OnLineStyleChanged(object sender, EventArgs e)
        {
            if (LineStyleChanged != null)
            {
                LineStyleChanged(sender, e);
            }
        }
        #endregion
    }
}
