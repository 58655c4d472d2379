/*
 * Keeps the property pad's editable flag in step with the current selection. Selection changes and
 * pad updates both call UpdateStatus. UpdateStatus starts a one-shot dispatcher timer, and on its
 * tick the timer stops itself and, when the active pad has ID "PropertyPad", sets IsEditable from
 * GetStatus. GetStatus gives false as soon as a selected shape is locked or is an infinity clone.
 * Dispose detaches both handlers.
 */
using System;
using System.Windows.Threading;
using BelraRio.Framework;
using BelraRio.Documents;

namespace BelraRio.Properties
{

    [AddIn("Pads.PropertyPad.PropertyPadStatusMonitor")]
    class PropertyPadStatusMonitor : WorkshopComponent
    {
        IDocumentManager docManager;
        ISelectionService selService;
        IPadService padService;
        private bool disposed;

        protected override void OnInitialize()
        {

            docManager = Workshop.GetService<IDocumentManager>();
            selService = Workshop.GetService<ISelectionService>();

            selService.Changed += SelService_Changed;

            padService = Workshop.GetService<IPadService>();

            padService.Updated += PadService_Updated;
        }

        protected override void Dispose(bool disposing)
        {
            // The flag makes later Dispose calls no-ops, so handlers are removed and base.Dispose
            // runs once.
            if (!disposed)
            {
                if (disposing)
                {
                    docManager = null;

                    selService.Changed -= SelService_Changed;
                    selService = null;

                    padService.Updated -= PadService_Updated;
                    padService = null;
                }

                disposed = true;

                base.Dispose(disposing);
            }
        }

        private void SelService_Changed(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        private void PadService_Updated(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        public void UpdateStatus()
        {
            // Each call makes its own timer, and each timer ticks once because the handler stops
            // it first. The check therefore runs in a later dispatcher pass, not inside the event
            // that triggered it.
            DispatcherTimer timer = new DispatcherTimer();

            timer.Interval = TimeSpan.FromMilliseconds(1);

            timer.Tick += (s, eventArgs) =>
            {
                DispatcherTimer dispatcherTimer = s as DispatcherTimer;

                dispatcherTimer.Stop();

                // padService is nulled in Dispose, so a tick that arrives after disposal changes
                // nothing.
                if (padService != null && padService.ActivePad != null && padService.ActivePad.ID == "PropertyPad")
                {
                    IPropertyPad propertyPad = padService.ActivePad as IPropertyPad;

                    propertyPad.IsEditable = GetStatus();
                }
            };

            timer.Start();
        }

        private bool GetStatus()
        {
            ISelectionService ss = Workshop.GetService<ISelectionService>();

            // An empty selection skips the loop and yields true; the first locked or cloned shape
            // ends the scan with false.
            foreach (var id in ss.Selections)
            {

                var shape = docManager.ActiveSlide.GetShape(id);
                if (shape.Element.IsLocked())
                {
                    return false;
                }

                var np = shape.Element.Properties.NonVisualProperties;

                if (np != null && np.IsInfinityClone)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
