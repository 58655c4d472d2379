/*
 * Keeps the property pad's Transition entry in step with the active slide. Initialize takes the
 * document manager, verb service and pad service from the workshop and looks up the property pad.
 * Bind then pushes the active slide's transition into the pad, and Update sends an edited
 * transition back through slide verbs. Initialize must run before Bind or Update, since both use
 * the fields it fills.
 */
using System;
using System.Collections.Generic;
using BelraRio;
using BelraRio.Framework;
using BelraRio.Documents;
using System.Windows.Controls;

namespace BelraRio.Properties
{
    [AddIn("Property.Synchronizers.Transition")]
    class SlideSynchronizer_Transition : ISlideSynchronizer
    {
        private IDocumentManager docManager;
        private IVerbService verbService;
        private IPadService padService;

        private IPropertyPad propertyPad;
        private bool disposed;

        public SlideSynchronizer_Transition() { }

        #region ISynchronizer 成员

        public string Id
        {
            get { return "Transition"; }
        }

        public bool IsSupport(IWorkshop workshop)
        {
            return true;
        }

        public void Initialize(IWorkshop workshop)
        {
            this.docManager = workshop.GetService<IDocumentManager>();
            this.verbService = workshop.GetService<IVerbService>();
            this.padService = workshop.GetService<IPadService>();

            // The as cast leaves propertyPad null when the pad returned is not an IPropertyPad.
            this.propertyPad = PadHelper.Get(this.padService, "PropertyPad") as IPropertyPad;
        }

        public IEnumerable<string> GetProperties()
        {
            return new string[] { "Transition" };
        }

        public void Bind()
        {
            // With no active slide the pad is left as it was rather than cleared.
            if (this.docManager.ActiveSlide != null)
            {
                propertyPad.SetValue(GetProperties(), this.docManager.ActiveSlide.Slide.Transition);
            }
        }

        public void Update(object o, string type)
        {
            // The cast throws when o is not a Transition, and the type argument is ignored. The
            // preview runs after the update so that it shows the new transition.
            this.verbService.Execute(new VerbID("Slide", "UpdateTransition"), (Transition)o);
            this.verbService.Execute(new VerbID("Slide", "PreviewTransition"), null);
        }


        #endregion

        #region IDisposable 成员

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The flag makes any second Dispose call do nothing.
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.docManager = null;
                    this.verbService = null;
                    this.padService = null;

                    this.propertyPad = null;
                }
                this.disposed = true;
            }
        }

        #endregion
    }
}
