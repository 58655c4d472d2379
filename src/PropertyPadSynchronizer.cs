/*
 * Mirrors the category manager's properties into the property pad and sends pad edits back.
 * Category Changed and pad activation both run Active and then Update, while category Updated runs
 * only Update. Both steps act only while the property pad is the active pad. Property edits go to
 * categoryManager.Update, and a pad save executes the Workshop "SaveActiveDrawTool" verb.
 */
using BelraRio.Framework;
using BelraRio.Utilities;

namespace BelraRio.Properties
{
    [AddIn("Pads.PropertyPad.Synchronizer")]
    class PropertyPadSynchronizer : WorkshopComponent
    {
        ICategoryManager categoryManager;
        IVerbService verbService;
        IPadService padService;
        IPropertyPad propertyPad;
        bool disposed;

        public PropertyPadSynchronizer()
        {
            
        }

        protected override void OnInitialize()
        {
            this.padService = this.Workshop.GetService<IPadService>();
            this.verbService = this.Workshop.GetService<IVerbService>();
            this.categoryManager = Workshop.GetService<ICategoryManager>();

            categoryManager.Changed += CategoryManager_ActiveCategoryChanged;
            categoryManager.Updated += CategoryManager_ActiveCategoryUpdated;

            // The pad is looked up once here; Dispose unsubscribes from this same instance.
            propertyPad = PadHelper.Get(padService, "PropertyPad") as IPropertyPad;

            propertyPad.Actived += PropertyPad_Actived;
            propertyPad.PropertyChanged += PropertyPad_PropertyChanged;
            propertyPad.Saved += PropertyPad_Saved;
        }

        protected override void Dispose(bool disposing)
        {
            // Guards against double disposal, so the unsubscriptions run only once.
            if (!disposed)
            {
                if (disposing)
                {
                    padService = null;
                    verbService = null;
                    categoryManager.Changed -= CategoryManager_ActiveCategoryChanged;
                    categoryManager.Updated -= CategoryManager_ActiveCategoryUpdated;
                    categoryManager = null;

                    propertyPad.Actived -= PropertyPad_Actived;
                    propertyPad.PropertyChanged -= PropertyPad_PropertyChanged;
                    propertyPad.Saved -= PropertyPad_Saved;
                    propertyPad = null;
                }

                disposed = true;

                base.Dispose(disposing);
            }
        }

        private void Active()
        {
            if (padService.ActivePad != null && padService.ActivePad.ID == propertyPad.ID)
            {
                var props = categoryManager.GetProperties();
                // The equality is taken before Support runs and is used twice: to skip reloading
                // an unchanged list and to skip re-activating an item.
                var isequal = props.AreEqual(propertyPad.SupportedPropertyItems);

                if (!isequal)
                {
                    propertyPad.Support(props);
                }

                // This flag is refreshed on every call, even when the property list is unchanged.
                propertyPad.IsToolSupported = categoryManager.IsSupportSave;

                // With an unchanged list the pad keeps its current item. A new non-empty list
                // activates its first entry. A new empty list is loaded but nothing is activated.
                if (props.Length > 0 && !isequal)
                {
                    propertyPad.Active(props[0]);
                }
            }
        }

        private void Update()
        {
            if (padService.ActivePad != null && padService.ActivePad.ID == propertyPad.ID)
            {
                categoryManager.Bind();
            }
        }

        private void CategoryManager_ActiveCategoryChanged(object sender, System.EventArgs e)
        {
            // Active runs first, so Bind is called after the pad's item list has been refreshed.
            Active();
            Update();
        }

        private void CategoryManager_ActiveCategoryUpdated(object sender, System.EventArgs e)
        {
            Update();
        }

        private void PropertyPad_Actived(object sender, System.EventArgs e)
        {
            Active();
            Update();
        }

        private void PropertyPad_PropertyChanged(object sender, PropertyEventArgs e)
        {
            categoryManager.Update(e.Property, e.PropertyType);
        }

        private void PropertyPad_Saved(object sender, System.EventArgs e)
        {
            verbService.Execute(new VerbID("Workshop","SaveActiveDrawTool"),null);
        }
    }
}
