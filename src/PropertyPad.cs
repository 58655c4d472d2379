/*
 * Hosts the property editors found as add-ins and shows those matching the current type keys.
 * Support removes the groups shown for the previous keys, maps each new key to the first add-in
 * listing it, and shows each matched add-in once with the keys that chose it. SetValue pushes a
 * value into matching editors, and every add-in's Changed event is relayed as PropertyChanged.
 * FindSupport initializes an add-in lazily, the first time a key selects it, and applies matching
 * updaters then. OnInitalize creates the control, list and add-in arrays, so it must run before
 * other members.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BelraRio;
using BelraRio.Framework;
using System.Linq;

namespace BelraRio.Properties
{
	[AddIn("Pads.PropertyPad")]
	sealed class PropertyPad : Pad, IPropertyPad
	{
		PropertyPadControl propertyPadControl;
		IPropertyItem[] properties;
		IPropertyItemUpdater[] propertiesUpdaters;
		List<string> supportProperties;

		bool disposed;

		public PropertyPad()
		{
			ID = "PropertyPad";

			Icon = "Property";
			Text = "Property";
		}

		public override FrameworkElement Content
		{
			get { return propertyPadControl; }
		}

		public bool IsEditable
		{
			get { return propertyPadControl.IsEditable; }
			set { propertyPadControl.IsEditable = value; }
		}

		public bool IsToolSupported
		{
			get { return propertyPadControl.IsToolSupported; }
			set { propertyPadControl.IsToolSupported = value; }
		}

		public IEnumerable<string> SupportedPropertyItems
		{
			get { return supportProperties; }
		}

		public int SupportedPropertyItemCount
		{
			get { return supportProperties.Count; }
		}

		public event EventHandler ActiveGroupChanged;

		public event EventHandler Saved;

		public event EventHandler<PropertyEventArgs> PropertyChanged;


		public void Support(IEnumerable<string> types)
		{
			// Removal goes by editor Name once per old key, so an editor chosen by several keys is
			// asked to be removed several times.
			for (int i = 0; i < supportProperties.Count; ++i)
			{
				string type = supportProperties[i];
				IPropertyItem property = FindSupport(type);
				if (property != null)
				{
					propertyPadControl.Remove(property.Name);
				}
			}
			propertyPadControl.Active(null);

			// Groups keys by editor: ["Fill", "Opacity", "Text"] gives the fill editor ["Fill",
			// "Opacity"] and the text editor ["Text"]. Keys no add-in lists stay in
			// supportProperties but show nothing.
			Dictionary<IPropertyItem, List<string>> dict = new Dictionary<IPropertyItem, List<string>>();
			supportProperties.Clear();
			supportProperties.AddRange(types);
			foreach (string type in supportProperties)
			{
				IPropertyItem property = FindSupport(type);
				if (property != null)
				{
					if (!dict.ContainsKey(property))
					{
						dict[property] = new List<string>();
					}
					dict[property].Add(type);
				}
			}
			foreach (IPropertyItem prop in dict.Keys)
			{
				propertyPadControl.Add(prop.Name, prop.Text, prop.Content);
				prop.DoSupport(dict[prop].ToArray());
			}
		}

		public void Active(string prop)
		{
			propertyPadControl.Active(prop);
		}

		public void SetValue(IEnumerable<string> types, object value)
		{
			foreach (string type in types)
			{
				IPropertyItem property = FindSupport(type);
				if (property != null)
				{
					// The check is on the content element's IsInitialized, not the editor's own.
					// An editor chosen by several keys receives the same value once per key.
					if ( property.Content.IsInitialized)
						property.SetValue( value );
				}
			}
		}

		public void Update()
		{
			// Applies every matching updater to every add-in, including those not yet initialized.
			foreach (IPropertyItem prop in properties)
			{
				foreach (IPropertyItemUpdater updater in propertiesUpdaters)
				{
					if (updater.IsMatch(prop))
					{
						updater.Update(prop);
					}
				}
			}
		}


		protected override void OnInitalize()
		{
			base.OnInitalize();

			propertyPadControl = new PropertyPadControl();
			propertyPadControl.Saved += PropertyPadControl_Saved;

			properties = Env.GetAddIns<IPropertyItem>();
			propertiesUpdaters = Env.GetAddIns<IPropertyItemUpdater>();
			foreach (IPropertyItem prop in properties)
			{
				prop.Changed += Property_ValueChanged;
			}
			supportProperties = new List<string>();
		}

		protected override void Dispose(bool disposing)
		{
			if (!disposed)
			{
				// The finally ensures base.Dispose runs even if an add-in's Dispose throws; in
				// that case disposed stays false.
				try
				{
					if (disposing)
					{
						supportProperties.Clear();
						supportProperties = null;
						foreach (IPropertyItem prop in properties)
						{
							prop.Changed -= Property_ValueChanged;
							prop.Dispose();
						}
						propertyPadControl.Saved -= PropertyPadControl_Saved;
						properties = null;
						propertyPadControl = null;
					}
					disposed = true;
				}
				finally
				{
					base.Dispose(disposing);
				}
			}
		}

		IPropertyItem FindSupport(string type)
		{
			// The first add-in listing the key wins. It is initialized with Service.Workshop and
			// updated only on that first selection.
			foreach (IPropertyItem prop in properties)
			{
				List<string> list = new List<string>(prop.SupportTypes);
				if (list.Contains(type))
				{
					if (!prop.IsInitialized)
					{
						prop.Initialize(Service.Workshop);
						var updaters = from o in propertiesUpdaters
										where o.IsMatch(prop)
										select o;
						foreach (IPropertyItemUpdater updater in updaters)
						{
							updater.Update(prop);
						}
					}
					return prop;
				}
			}

			return null;
		}

		bool ContainsGroup(IList<string> props, string prop)
		{
			// True when any of the keys selects an add-in whose Name equals prop; lookups may
			// initialize add-ins as a side effect.
			foreach (string type in props)
			{
				IPropertyItem property = FindSupport(type);
				if (property != null && property.Name == prop)
				{
					return true;
				}
			}
			return false;
		}


		private void PropertyPadControl_Saved( object sender, EventArgs e )
		{
			OnSaved(this, EventArgs.Empty);
		}

		private void Property_ValueChanged( object sender, PropertyEventArgs e )
		{
			OnPropertyChanged(sender, e);
		}


		void OnActiveGroupChanged(object sender, EventArgs e)
		{
			if (ActiveGroupChanged != null)
			{
				ActiveGroupChanged(sender, e);
			}
		}

		void OnSaved( object sender, EventArgs e )
		{
			if (Saved != null)
			{
				Saved(sender, e);
			}
		}

		void OnPropertyChanged( object sender, PropertyEventArgs e )
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(sender, e);
			}
		}
	}
}
