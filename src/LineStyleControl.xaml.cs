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
                // Returns an empty string rather than null while no style has been chosen or set.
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
                        // The guard stops the change handler, so the active style is kept here
                        // and a value set from code is returned by the getter.
                        ActiveStyleTypeControl = control;
                        IsSelfSet = true;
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
