/*
 * Base for the fill editors: subclasses may override Fill and raise FillChanged through
 * OnFillChanged.
 */
namespace BelraRio.Properties {
    using System;
    using System.Windows.Controls;

    public class FillItemControl : UserControl {

        public virtual object Fill {
            get;
            set;
        }

        public event EventHandler FillChanged;

        protected void OnFillChanged(object sender, EventArgs e) {
            if (FillChanged != null) { FillChanged.Invoke(sender, e); }
        }
    }
}
