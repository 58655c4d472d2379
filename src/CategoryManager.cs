/*
 * Chooses which set of property synchronizers feeds the property pad, based on the selection, the
 * drawing tool and the text-editing state. CategoryManager loads the ICategory add-ins and
 * initializes and sorts each one. It then makes the first enabled one active and raises Changed.
 * It chooses again when the property service changes or when text editing starts. Callers ask it
 * for the merged property names, call Bind to push values into the pad, and call Update to route
 * an edited value to the synchronizers that list that property. Updated is relayed from both the
 * property service and the active slide.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BelraRio.Documents;
using BelraRio.Framework;

namespace BelraRio.Properties
{
	/// <summary>
	/// GetProperties, Bind, Update and IsSupportSave read ActiveCategory directly, so they depend
	/// on Change having found an enabled category.
	/// </summary>
	[AddIn("SpareServices.Property")]
	internal class CategoryManager : SpareService, ICategoryManager, IDisposable
	{
		private IDocumentManager docManager;
		private IPropertyService propService;
		private ITextService textService;

		public CategoryManager()
		{
		}

		public override string ID
		{
			get { return "PropertyService";}
		}

		/// <summary>
		/// The enumeration order of Categories is the add-in order, and it decides which category
		/// wins in Change when several are enabled.
		/// </summary>
		public IEnumerable<ICategory> Categories { get; private set; }

		public ICategory ActiveCategory { get; private set; }
		public bool IsSupportSave
		{
			get { return this.ActiveCategory.IsSupportSave; }
		}

		#region === Events ===

		public event EventHandler Changed;
		public event EventHandler Updated;

		#endregion

		#region === Public Methods ===

		/// <summary>
		/// This builds a union in first-seen order. For example, synchronizers returning [Text,
		/// Opacity] and [Opacity, Fill] give [Text, Opacity, Fill].
		/// </summary>
		public string[] GetProperties()
		{
			var lst = new List<string>();
			foreach (ISynchronizer synchronizer in this.ActiveCategory.Synchronizers)
			{
				IEnumerable<string> properties = synchronizer.GetProperties();
				foreach (string prop in properties)
					if (!lst.Contains(prop))
						lst.Add(prop);
			}
			return lst.ToArray();
		}

		public void Bind()
		{
			foreach (ISynchronizer synchronizer in this.ActiveCategory.Synchronizers)
				synchronizer.Bind();
		}

		/// <summary>
		/// The break only leaves the inner loop. Each synchronizer whose list contains type gets
		/// one Update call, so several synchronizers can receive the same value.
		/// </summary>
		public void Update(object o, string type)
		{
			foreach (ISynchronizer synchronizer in this.ActiveCategory.Synchronizers)
			{
				IEnumerable<string> properties = synchronizer.GetProperties();
				foreach (string prop in properties)
					if (prop == type)
					{
						synchronizer.Update(o, type);
						break;
					}
			}
		}

		#endregion

		#region === Protected Methods ===

		/// <summary>
		/// Each category is initialized before the first Change because IsEnabled reads services
		/// that the category fetches in Initialize. The handlers are attached before Change so
		/// later state changes are not missed.
		/// </summary>
		protected override void OnInitialize()
		{
			this.Categories = Env.GetAddIns<ICategory>();
			foreach (ICategory category in this.Categories)
			{
				category.Initialize(Workshop);
				category.Sort();
			}

			this.docManager = Workshop.GetService<IDocumentManager>();
			this.docManager.ActiveChanging += DocManager_ActiveChanging;
			this.docManager.ActiveChanged += DocManager_ActiveChanged;

			this.propService = Workshop.GetService<IPropertyService>();
			this.propService.Changed += PropertyService_Changed;
			this.propService.Updated += PropertyService_Updated;

			this.textService = Workshop.GetService<ITextService>();
			this.textService.EditingChanged += TextService_EditingChanged;

			this.Change();
		}

		private bool disposed;
		protected override void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					// The current slide is detached here because no ActiveChanging will follow
					// once the manager is disposed.
					if (this.docManager.ActiveSlide != null)
						this.docManager.ActiveSlide.Updated -= ActiveSlide_Updated;

					this.docManager.ActiveChanging -= DocManager_ActiveChanging;
					this.docManager.ActiveChanged -= DocManager_ActiveChanged;
					this.docManager = null;

					this.propService.Changed -= PropertyService_Changed;
					this.propService.Updated -= PropertyService_Updated;
					this.propService = null;

					this.textService.EditingChanged -= TextService_EditingChanged;
					this.textService = null;

					foreach (ICategory category in this.Categories)
						category.Dispose();
					this.Categories = null;
				}
				// The flag turns a repeated Dispose into a no-op. Without it, the categories would
				// be disposed twice and the released service fields would be dereferenced.
				this.disposed = true;

				base.Dispose(disposing);
			}
		}

		#endregion

		#region === EventHandlers ===

		/// <summary>
		/// This handler and the next are a pair. Changing detaches from the outgoing slide while it
		/// is still active, and Changed attaches to the new one, so only one slide's Updated
		/// reaches OnUpdated.
		/// </summary>
		private void DocManager_ActiveChanging(object sender, EventArgs e)
		{
			if (this.docManager.ActiveSlide != null)
				this.docManager.ActiveSlide.Updated -= ActiveSlide_Updated;
		}

		private void DocManager_ActiveChanged(object sender, EventArgs e)
		{
			if (this.docManager.ActiveSlide != null)
				this.docManager.ActiveSlide.Updated += ActiveSlide_Updated;
		}

		private void PropertyService_Changed(object sender, EventArgs e)
		{
			this.Change();
		}

		private void PropertyService_Updated(object sender, EventArgs e)
		{
			this.OnUpdated(this, EventArgs.Empty);
		}

		private void ActiveSlide_Updated(object sender, EventArgs e)
		{
			this.OnUpdated(this, EventArgs.Empty);
		}

		private void TextService_EditingChanged(object sender, EventArgs e)
		{
			// A re-selection happens only when editing starts. When IsEditing is false on this
			// event, nothing is chosen here.
			if (this.textService.IsEditing)
				this.Change();
		}

		#endregion

		#region === Private Methods ===

		/// <summary>
		/// The first enabled category wins. Example: with nothing selected, no active group, an
		/// active tool and no editing, both Slide and Tool are enabled, and whichever comes first
		/// in Categories becomes active. If no category is enabled, ActiveCategory keeps its
		/// previous value and Changed is not raised.
		/// </summary>
		private void Change()
		{
			foreach (ICategory category in this.Categories)
				if (category.IsEnabled)
				{
					this.ActiveCategory = category;
					this.OnChanged(this, EventArgs.Empty);
					break;
				}
		}

		#endregion

		#region === Event EventCenters ===

		private void OnChanged(object sender, EventArgs e)
		{
			if (Changed != null)
				Changed(sender, e);
		}

		private void OnUpdated(object sender, EventArgs e)
		{
			if (Updated != null)
				Updated(sender, e);
		}

		#endregion
	}

	#region === Category ===

	/// <summary>
	/// This category is active when one or more shapes are selected and no text is being edited.
	/// Because TextCategory needs editing, the two are never enabled together.
	/// </summary>
	[AddIn("Property.Category.Shape")]
	internal class ShapeCategory : ICategory, IDisposable
	{
		private ISelectionService selectionService;
		private ITextService textService;

		public ShapeCategory()
		{
		}

		public string Name
		{
			get { return "Shape"; }
		}

		public IEnumerable<ISynchronizer> Synchronizers { get; private set; }

		public ISynchronizer ActiveSynchronizer { get; private set; }

		public bool IsSupportSave
		{
			get { return false; }
		}

		public bool IsEnabled
		{
			get { return this.selectionService.SelectionCount > 0 && !this.textService.IsEditing; }
		}

		#region === Public Methods ===

		/// <summary>
		/// Only shape synchronizer add-ins whose IsSupport returns true are initialized and kept.
		/// The services fetched at the end are needed before IsEnabled can be read.
		/// </summary>
		public void Initialize(IWorkshop workshop)
		{
			var lst = new List<IShapeSynchronizer>();
			IEnumerable<IShapeSynchronizer> shapeSynchronizers = Env.GetAddIns<IShapeSynchronizer>();
			foreach (IShapeSynchronizer shapeSynchronizer in shapeSynchronizers)
				if (shapeSynchronizer.IsSupport(workshop))
				{
					shapeSynchronizer.Initialize(workshop);
					lst.Add(shapeSynchronizer);
				}
			this.Synchronizers = lst.ToArray();

			this.selectionService = workshop.GetService<ISelectionService>();
			this.textService = workshop.GetService<ITextService>();
		}

		/// <summary>
		/// Nothing is reordered here, so the synchronizers stay in add-in order.
		/// </summary>
		public void Sort()
		{
		}

		#endregion

		#region === IDisposble Methods ===

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private bool disposed;
		/// <summary>
		/// The category disposes the synchronizers it initialized, because it holds the only list
		/// of them.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					foreach (ISynchronizer synchronizer in this.Synchronizers)
						synchronizer.Dispose();
					this.Synchronizers = null;
					this.ActiveSynchronizer = null;

					this.selectionService = null;
					this.textService = null;
				}
				this.disposed = true;
			}
		}
		#endregion
	}

	/// <summary>
	/// Exposes the property service's common property names and merged values to the pad, and
	/// applies edits through the UpdateShapeProperties verb.
	/// </summary>
	[AddIn("Property.Synchronizer.Shape")]
	internal class ShapeSynchronizer_Property : IShapeSynchronizer, IDisposable
	{
		private IPropertyService propService;
		private IVerbService verbService;
		private IPadService padService;
		private IPropertyPad propertyPad;

		public ShapeSynchronizer_Property()
		{
		}

		public string Id
		{
			get { return "Property"; }
		}

		public bool IsSupport(IWorkshop workshop)
		{
			return true;
		}

		#region === Public Methods ===

		public void Initialize(IWorkshop workshop)
		{
			this.propService = workshop.GetService<IPropertyService>();
			this.verbService = workshop.GetService<IVerbService>();
			this.padService = workshop.GetService<IPadService>();
			this.propertyPad = PadHelper.Get(this.padService, "PropertyPad") as IPropertyPad;
		}

		public IEnumerable<string> GetProperties()
		{
			return this.propService.PropertiesTypes;
		}

		public void Bind()
		{
			this.propertyPad.SetValue(this.GetProperties(), this.propService.Properties);
		}

		public void Update(object o, string type)
		{
			// o must be a ShapeProperties, or the cast throws InvalidCastException. The type name
			// travels with it so the verb knows which property was edited.
			verbService.Execute(new VerbID("Workshop", "UpdateShapeProperties"), new UpdateShapePropertiesVerbArgs((ShapeProperties)o, type));
		}

		#endregion

		#region === IDisposble Methods ===

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private bool disposed;
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					this.propService = null;
					this.verbService = null;

					this.padService = null;
					this.propertyPad = null;
				}
				this.disposed = true;
			}
		}

		#endregion
	}

	/// <summary>
	/// This category is active when nothing is selected, no draw-tool group is active and no text
	/// is being edited. It keeps a List rather than an array so that Sort can reorder the entries
	/// in place.
	/// </summary>
	[AddIn("Property.Category.Slide")]
	internal class SlideCategory : ICategory, IDisposable
	{
		private IDrawToolService drawToolService;
		private ISelectionService selectionService;
		private ITextService textService;

		private List<ISynchronizer> syns;

		public SlideCategory()
		{
		}

		public string Name
		{
			get { return "Slide"; }
		}

		public IEnumerable<ISynchronizer> Synchronizers
		{
			get { return this.syns; }
		}

		public ISynchronizer ActiveSynchronizer { get; private set; }

		public bool IsSupportSave
		{
			get { return false; }
		}

		public bool IsEnabled
		{
			get { return this.selectionService.SelectionCount == 0 && this.drawToolService.ActiveGroup == null && !this.textService.IsEditing; }
		}

		#region === Public Methods ===

		public void Initialize(IWorkshop workshop)
		{
			this.syns = new List<ISynchronizer>();
			IEnumerable<ISlideSynchronizer> slideSynchronizers = Env.GetAddIns<ISlideSynchronizer>();
			foreach (ISlideSynchronizer slideSynchronizer in slideSynchronizers)
				if (slideSynchronizer.IsSupport(workshop))
				{
					slideSynchronizer.Initialize(workshop);
					this.syns.Add(slideSynchronizer);
				}
			// The draw-tool service comes from the application-level service rather than from the
			// workshop, unlike the other two.
			this.drawToolService = workshop.Service.AppService.GetService<IDrawToolService>();
			this.selectionService = workshop.GetService<ISelectionService>();
			this.textService = workshop.GetService<ITextService>();
		}

		/// <summary>
		/// Moves the synchronizer with Id "Background" to index 0 and the one with "Transition" to
		/// index 1 by swapping. Example: Ids [Transition, X, Background] become [Background, X,
		/// Transition] and then [Background, Transition, X]. If a wanted Id is absent, that slot
		/// keeps what it had and the next slot is still checked.
		/// </summary>
		public void Sort()
		{
			var lst = new List<string>();
			lst.Add("Background");
			lst.Add("Transition");
			for (int i = 0; i < this.syns.Count && i < lst.Count; i++)
			{
				if (this.syns[i].Id != lst[i])
				{
					for (int j = i + 1; j < this.syns.Count; j ++)
					{
						if (this.syns[j].Id == lst[i])
						{
							var v = this.syns[i];
							this.syns[i] = this.syns[j];
							this.syns[j] = v;
							break;
						}
					}
				}
			}
		}
		#endregion

		#region === IDisposble Methods ===

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private bool disposed;
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					foreach (ISynchronizer synchronizer in this.syns)
						synchronizer.Dispose();
					this.syns.Clear();
					this.syns = null;
					this.ActiveSynchronizer = null;

					this.drawToolService = null;
					this.selectionService = null;
					this.textService = null;
				}
				this.disposed = true;
			}
		}
		#endregion
	}

	[AddIn("Property.Synchronizers.Background")]
	internal class SlideSynchronizer_Background : ISlideSynchronizer, IDisposable
	{
		private IDocumentManager docManager;
		private IVerbService verbService;
		private IPadService padService;
		private IPropertyPad propertyPad;

		public SlideSynchronizer_Background()
		{
		}

		public string Id
		{
			get { return "Background"; }
		}

		public bool IsSupport(IWorkshop workshop)
		{
			return true;
		}

		#region === Public Methods ===

		public void Initialize(IWorkshop workshop)
		{
			this.docManager = workshop.GetService<IDocumentManager>();
			this.verbService = workshop.GetService<IVerbService>();
			this.padService = workshop.GetService<IPadService>();
			this.propertyPad = PadHelper.Get(this.padService, "PropertyPad") as IPropertyPad;
		}

		public IEnumerable<string> GetProperties()
		{
			// Only "Background" is listed, so CategoryManager.Update routes only edits of that
			// name here.
			return new[] { "Background" };
		}

		public void Bind()
		{
			// If there is no active slide, the pad is left unchanged.
			if (this.docManager.ActiveSlide != null)
			{
				var value = this.docManager.ActiveSlide.Slide.Background;
				this.propertyPad.SetValue(this.GetProperties(), value);
			}
		}

		public void Update(object o, string type)
		{
			// o must be a Background; the cast throws otherwise.
			this.verbService.Execute(new VerbID("Slide", "UpdateBackground"), (Background)o);
		}

		#endregion

		#region === IDisposble Methods ===

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private bool disposed;
		private void Dispose(bool disposing)
		{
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

	/// <summary>
	/// This category is active only while text is being edited.
	/// </summary>
	[AddIn("Property.Category.Text")]
	internal class TextCategory : ICategory, IDisposable
	{
		private ITextService textService;

		public TextCategory()
		{
		}

		public string Name
		{
			get { return "Text"; }
		}

		public IEnumerable<ISynchronizer> Synchronizers { get; private set; }

		public ISynchronizer ActiveSynchronizer { get; private set; }
		public bool IsSupportSave
		{
			get { return false; }
		}

		public bool IsEnabled
		{
			get { return this.textService.IsEditing; }
		}

		#region === Public Methods ===

		public void Initialize(IWorkshop workshop)
		{
			var lst = new List<ITextSynchronizer>();
			IEnumerable<ITextSynchronizer> textSynchronizers = Env.GetAddIns<ITextSynchronizer>();
			foreach (ITextSynchronizer textSynchronizer in textSynchronizers)
				if (textSynchronizer.IsSupport(workshop))
				{
					textSynchronizer.Initialize(workshop);
					lst.Add(textSynchronizer);
				}
			this.Synchronizers = lst.ToArray();

			this.textService = workshop.GetService<ITextService>();
		}

		public void Sort()
		{
		}

		#endregion

		#region === IDisposble Methods ===

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private bool disposed;
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					foreach (ISynchronizer synchronizer in this.Synchronizers)
						synchronizer.Dispose();
					this.Synchronizers = null;
					this.ActiveSynchronizer = null;

					this.textService = null;
				}
				this.disposed = true;
			}
		}
		#endregion
	}

	/// <summary>
	/// Subscribes to PropertiesChanged in Initialize so the pad follows changes made outside it.
	/// Dispose removes that subscription.
	/// </summary>
	[AddIn("Property.Synchronizer.Text")]
	internal class TextSynchronizer : ITextSynchronizer, IDisposable
	{
		private ITextService textService;
		private IPadService padService;
		private IPropertyPad propertyPad;

		public TextSynchronizer()
		{
		}

		public string Id
		{
			get { return "Text"; }
		}

		public bool IsSupport(IWorkshop workshop)
		{
			return true;
		}

		#region === Public Methods ===

		public void Initialize(IWorkshop workshop)
		{
			this.textService = workshop.GetService<ITextService>();
			this.textService.PropertiesChanged += TextService_PropertiesChanged;

			this.padService = workshop.GetService<IPadService>();
			this.propertyPad = PadHelper.Get(this.padService, "PropertyPad") as IPropertyPad;
		}

		#endregion

		#region === IDisposble Methods ===

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		#region === ISynchronizer Methods ===

		/// <summary>
		/// Outside editing the pad offers Text and Opacity, but while editing it offers only Text.
		/// </summary>
		public IEnumerable<string> GetProperties()
		{
			if (!this.textService.IsEditing)
				return new[] { "Text", "Opacity" };
			return new[] { "Text" };
		}

		public void Bind()
		{
			// If the text service has no properties, the pad keeps its current values.
			if (this.textService.Properties != null)
				this.propertyPad.SetValue(this.GetProperties(), this.textService.Properties);
		}

		public void Update(object o, string type)
		{
			// Edits that arrive while no text is being edited are dropped. The pad is passed along
			// as the change source, which is what the handler below checks.
			if (this.textService.IsEditing)
				this.textService.SetProperties(this.propertyPad, (TextProperties)o);
		}
		#endregion

		private bool disposed;
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					this.textService.PropertiesChanged -= TextService_PropertiesChanged;
					this.textService = null;

					this.padService = null;
					this.propertyPad = null;
				}
				this.disposed = true;
			}
		}

		#region === EventHandlers ===

		void TextService_PropertiesChanged(object sender, TextEventArgs e)
		{
			// Changes whose source is the pad are skipped, so an edit made in the pad is not
			// pushed straight back into it.
			if (e.Source != this.propertyPad)
				this.propertyPad.SetValue(this.GetProperties(), this.textService.Properties);
		}

		#endregion
	}

	/// <summary>
	/// This category is active when a drawing tool is active, nothing is selected and no text is
	/// being edited.
	/// </summary>
	[AddIn("Property.Category.Tool")]
	internal class ToolCategory : ICategory, IDisposable
	{
		private ISelectionService selectionService;
		private IDrawToolService drawToolService;
		private ITextService textService;

		public ToolCategory()
		{
		}

		public string Name
		{
			get { return "Tool"; }
		}

		public IEnumerable<ISynchronizer> Synchronizers { get; private set; }

		public ISynchronizer ActiveSynchronizer { get; private set; }

		public bool IsSupportSave
		{
			// Saving is supported only when a tool is active and that tool is not marked
			// non-savable.
			get { return this.drawToolService.ActiveTool != null && !this.drawToolService.ActiveTool.IsNonSavable; }
		}

		public bool IsEnabled
		{
			get { return this.drawToolService.ActiveTool != null && this.selectionService.SelectionCount == 0 && !this.textService.IsEditing; }
		}

		#region === Public Methods ===

		public void Initialize(IWorkshop workshop)
		{
			var lst = new List<IToolSynchronizer>();
			IEnumerable<IToolSynchronizer> toolSynchronizers = Env.GetAddIns<IToolSynchronizer>();
			foreach (IToolSynchronizer toolSynchronizer in toolSynchronizers)
				if (toolSynchronizer.IsSupport(workshop))
				{
					toolSynchronizer.Initialize(workshop);
					lst.Add(toolSynchronizer);
				}
			this.Synchronizers = lst.ToArray();

			this.drawToolService = workshop.Service.AppService.GetService<IDrawToolService>();
			this.selectionService = workshop.GetService<ISelectionService>();
			this.textService = workshop.GetService<ITextService>();
		}

		public void Sort()
		{
		}

		#endregion

		#region === IDisposble Methods ===

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private bool disposed;
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					foreach (ISynchronizer synchronizer in this.Synchronizers)
						synchronizer.Dispose();
					this.Synchronizers = null;
					this.ActiveSynchronizer = null;

					this.selectionService = null;
					this.drawToolService = null;
					this.textService = null;
				}
				this.disposed = true;
			}
		}
		#endregion
	}

	/// <summary>
	/// Behaves like the shape synchronizer: it reads names and values from the property service and
	/// writes through the same UpdateShapeProperties verb, under the Id "Tool".
	/// </summary>
	[AddIn("Property.Synchronizer.DrawTool")]
	internal class ToolSynchronizer : IToolSynchronizer, IDisposable
	{
		private IPropertyService propService;
		private IVerbService verbService;
		private IPadService padService;
		private IPropertyPad propertyPad;

		public ToolSynchronizer()
		{
		}

		public string Id
		{
			get { return "Tool"; }
		}

		public bool IsSupport(IWorkshop workshop)
		{
			return true;
		}

		#region === Public Methods ===

		public void Initialize(IWorkshop workshop)
		{
			this.propService = workshop.GetService<IPropertyService>();
			this.verbService = workshop.GetService<IVerbService>();
			this.padService = workshop.GetService<IPadService>();
			this.propertyPad = PadHelper.Get(this.padService, "PropertyPad") as IPropertyPad;
		}

		public IEnumerable<string> GetProperties()
		{
			return this.propService.PropertiesTypes;
		}

		public void Bind()
		{
			this.propertyPad.SetValue(GetProperties(), this.propService.Properties);
		}

		public void Update(object o, string type)
		{
			var args = new UpdateShapePropertiesVerbArgs((ShapeProperties)o, type);
			this.verbService.Execute(new VerbID("Workshop", "UpdateShapeProperties"), args);
		}

		#endregion

		#region === IDisposble Methods ===

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private bool disposed;
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					this.propService = null;
					this.verbService = null;

					this.padService = null;
					this.propertyPad = null;
				}
				this.disposed = true;
			}
		}
		#endregion
	}

	#endregion
}
