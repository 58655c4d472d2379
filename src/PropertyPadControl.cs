/*
 * Keeps a set of named property pages, each a header in HeaderPanel paired with a content element,
 * and shows one of them at a time in ContentPanel. Add and Remove keep the name list, the
 * dictionary and the header panel in step. Active picks the page to show, falls back to the first
 * added name, and marks only that page's header active. Clicking a header raises its Actived
 * event, which leads back into Active by the header's name, and the tool panel's Saved event is
 * raised again as this control's Saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BelraRio.Properties
{
    /// <summary>
    /// Interaction logic for PropertyPadControl.xaml
    /// </summary>
    public partial class PropertyPadControl : UserControl
    {
        /// <summary>
        /// Keeps names in insertion order, which Active uses to pick the fallback page; the
        /// dictionary has no order to rely on.
        /// </summary>
        private List<string> propNames;
        private Dictionary<string, KeyValuePair<PropertyTitleControl, FrameworkElement>> propControls;
        /// <summary>
        /// Name of the requested page; it can name no registered page when none are registered.
        /// </summary>
        private string actProp;

        public PropertyPadControl()
        {
            InitializeComponent();

            propNames = new List<string>();
            propControls = new Dictionary<string, KeyValuePair<PropertyTitleControl, FrameworkElement>>();
            actProp = string.Empty;
        }

        /// <summary>
        /// Disabling ContentPanel also disables the shown property control, since IsEnabled passes
        /// down to child elements in WPF.
        /// </summary>
        internal bool IsEditable
        {
            get { return ContentPanel.IsEnabled; }
            set { ContentPanel.IsEnabled = value; }
        }

        internal bool IsToolSupported
        {
            get { return ToolPanel.Visibility == System.Windows.Visibility.Visible; }
            set { ToolPanel.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            ToolPanel.Saved += new EventHandler(Tool_Saved);
        }

        internal void Add(string name, string text, FrameworkElement control)
        {
            // A name already present is ignored, text and control included, so the first Add of a
            // name wins; adding does not show the page, which takes a call to Active.
            if (!propNames.Contains(name))
            {
                PropertyTitleControl header = new PropertyTitleControl();
                header.Height = 25;
                header.HeaderName = name;
                header.Content = text;
                header.Actived += new EventHandler(Header_Actived);
                HeaderPanel.Add(header);

                propNames.Add(name);
                propControls.Add(name, new KeyValuePair<PropertyTitleControl, FrameworkElement>(header, control));
            }
        }

        internal void Remove(string name)
        {
            if (propNames.Contains(name))
            {
                KeyValuePair<PropertyTitleControl, FrameworkElement> kvp = propControls[name];

                // The handler is detached so a removed header can no longer switch pages; the
                // shown content is not cleared here, so a removed active page stays visible until
                // Active runs again.
                kvp.Key.Actived -= Header_Actived;
                HeaderPanel.Remove(propControls[name].Key);

                propNames.Remove(name);
                propControls.Remove(name);
            }
        }

        internal void Active(string name)
        {
            actProp = name;

            // Clearing first means an unknown name with no pages registered leaves nothing shown.
            ContentPanel.SetPropertyContent(null);

            if (propNames.Contains(actProp))
            {
                ContentPanel.SetPropertyContent(propControls[actProp].Value);
            }
            else if (propNames.Count > 0)
            {
                // The recursion sets actProp to the first name. For names [a, b] and Active("x"),
                // the inner call shows a, and the loop below then compares against a, so header a
                // ends up the only active one.
                Active(propNames[0]);
            }

            foreach (string key in propNames)
            {
                propControls[key].Key.IsActive = key == actProp;
            }
        }

        private void Header_Actived(object sender, EventArgs e)
        {
            Active((sender as PropertyTitleControl).HeaderName);
        }

        void Tool_Saved(object sender, EventArgs e)
        {
            OnSaved(this, EventArgs.Empty);
        }

        internal event EventHandler Saved;

        void OnSaved(object sender, EventArgs e)
        {
            if (Saved != null)
            {
                Saved(sender, e);
            }
        }
    }
}
