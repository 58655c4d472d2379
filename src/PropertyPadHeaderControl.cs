/*
 * Holds the page headers for the property pad. Add marks each element to dock at the top and then
 * appends it, so in a dock layout headers stack top-down in the order added; Remove takes one out.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BelraRio.Properties
{
    /// <summary>
    /// Interaction logic for PropertyPadHeaderControl.xaml
    /// </summary>
    public partial class PropertyPadHeaderControl : UserControl
    {
        public PropertyPadHeaderControl()
        {
            InitializeComponent();
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            this.ApplyTemplate();
        }

        internal void Add(FrameworkElement ele)
        {
            DockPanel.SetDock(ele, Dock.Top);
            HeaderPanel.Children.Add(ele);
        }

        internal void Remove(FrameworkElement ele)
        {
            HeaderPanel.Children.Remove(ele);
        }
    }
}
