/*
 * Wraps one opacity child control from the markup. Opacity reads and writes that child, and the
 * child's OpacityChanged event is raised again as this control's own, with this control as sender;
 * the handler is attached in OnInitialized, so changes made before then are not relayed.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BelraRio.Properties
{
    /// <summary>
    /// Interaction logic for OpacityPropertyControl.xaml
    /// </summary>
    public partial class OpacityPropertyControl : UserControl
    {
        public OpacityPropertyControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hides the inherited UIElement.Opacity: through this type it reads and sets the child's
        /// value, not this control's own transparency.
        /// </summary>
        public double Opacity
        {
            get { return OpacityControl.Opacity; }
            set { OpacityControl.Opacity = value; }
        }

        public event EventHandler OpacityChanged;

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            this.ApplyTemplate();

            OpacityControl.OpacityChanged += new EventHandler(OpacityControl_OpacityChanged);
        }

        void OpacityControl_OpacityChanged(object sender, EventArgs e)
        {
            OnOpacityChanged(this, EventArgs.Empty);
        }

        void OnOpacityChanged(object sender, EventArgs e)
        {
            if (OpacityChanged != null)
            {
                OpacityChanged(sender, e);
            }
        }
    }
}
