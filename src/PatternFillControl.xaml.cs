/*
 * Offers a set of BrushTypeControl children and reports the brush type name of the last one
 * activated as Fill. The Actived handler is the only place ActiveItemControl changes, so the
 * getter returns null until a child has been activated.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BelraRio.Properties
{
    /// <summary>
    /// PatternFillControl.xaml 的交互逻辑
    /// </summary>
    public partial class PatternFillControl : FillItemControl
    {
        BrushTypeControl ActiveItemControl;
        /// <summary>
        /// Intializes a new instance of PatternFillControl class.
        /// </summary>
        public PatternFillControl()
        {
            InitializeComponent();
        }

        public override object Fill
        {
            get
            {
                if (ActiveItemControl != null)
                {
                    return ActiveItemControl.BrushType;
                }
                return null;
            }
            set
            {
                // Checks only the child whose BrushType equals the string and unchecks the rest;
                // it does not assign ActiveItemControl itself.
                string type = (string)value;
                foreach (BrushTypeControl control in BrushTypeControls.Children)
                {
                    control.IsChecked = control.BrushType == type;
                }
            }
        }
        #region Overrides
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            this.ApplyTemplate();

            // Only children present at initialization are subscribed.
            foreach (BrushTypeControl control in BrushTypeControls.Children)
            {
                control.Actived += new EventHandler(PatternFillItemControl_Actived);
            }
        }
        #endregion

        #region Event Handlers
        void PatternFillItemControl_Actived(object sender, EventArgs e)
        {
            ActiveItemControl = (BrushTypeControl)sender;
            OnFillChanged(this, EventArgs.Empty);
        }
        #endregion
    }
}
