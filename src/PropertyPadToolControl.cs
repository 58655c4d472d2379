/*
 * Passes the save action outward: SaveControl's Saved event is raised again as this control's
 * Saved, with this control as sender, and PropertyPadControl relays it once more. The handler is
 * attached in OnInitialized, after ApplyTemplate.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BelraRio.Properties
{
    /// <summary>
    /// Interaction logic for PropertyPadToolControl.xaml
    /// </summary>
    public partial class PropertyPadToolControl : UserControl
    {
        public PropertyPadToolControl()
        {
            InitializeComponent();
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            this.ApplyTemplate();

            SaveControl.Saved += new EventHandler(SaveControl_Saved);
        }

        void SaveControl_Saved(object sender, EventArgs e)
        {
            OnSaved(this, EventArgs.Empty);
        }

        internal event EventHandler Saved;

        void OnSaved(object sender, EventArgs e)
        {
            // Fires only when a handler is attached; the original sender and arguments from
            // SaveControl are not passed on.
            if (Saved != null)
            {
                Saved(sender, e);
            }
        }
    }
}
