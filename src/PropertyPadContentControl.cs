/*
 * Hosts the single object the property pad shows: SetPropertyContent replaces ContentPanel's
 * content, and passing null clears it.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelraRio.Properties
{
    /// <summary>
    /// Interaction logic for PropertyPadContentControl.xaml
    /// </summary>
    public partial class PropertyPadContentControl : UserControl
    {
        public PropertyPadContentControl()
        {
            InitializeComponent();
        }

        public void SetPropertyContent(object value)
        {
            ContentPanel.Content = value;
        }
    }
}
