using System;
using System.Collections.Generic;
using System.Windows;
using BelraRio.Framework;

namespace BelraRio.Properties
{
	/// <summary>
	/// The property pad: shows one group per supported type and reports the groups' edits.
	/// </summary>
	public interface IPropertyPad : IPad
	{
		bool IsEditable { get; set; }

		bool IsToolSupported { get; set; }

		IEnumerable<string> SupportedPropertyItems { get; }

		event EventHandler Saved;

		event EventHandler<PropertyEventArgs> PropertyChanged;

		void Support(IEnumerable<string> types);

		void Active(string prop);

		void SetValue(IEnumerable<string> types, object value);
	}

	/// <summary>
	/// A property group of the pad, such as Fill or Line.
	/// </summary>
	public interface IPropertyItem : IDisposable
	{
		string Name { get; }

		string Text { get; }

		FrameworkElement Content { get; }

		IEnumerable<string> SupportTypes { get; }

		bool IsInitialized { get; }

		event EventHandler<PropertyEventArgs> Changed;

		void Initialize(IWorkshop workshop);

		void DoSupport(string[] types);

		object GetValue();

		void SetValue(object o);
	}

	public interface IBackgroundPropertyItem : IPropertyItem
	{
		void UpdateBackgroundIsExtendable(bool value);
	}

	/// <summary>
	/// Adjusts the groups it matches when they are first initialized.
	/// </summary>
	public interface IPropertyItemUpdater
	{
		bool IsMatch(IPropertyItem item);

		void Update(IPropertyItem item);
	}

	public class PropertyEventArgs : EventArgs
	{
		public PropertyEventArgs(object property, string propertyType)
		{
			Property = property;
			PropertyType = propertyType;
		}

		public object Property { get; private set; }

		public string PropertyType { get; private set; }
	}

	/// <summary>
	/// Base of the property groups: builds its control in OnInitialize and enables the editors of the
	/// types handed to DoSupport in Update.
	/// </summary>
	public abstract class PropertyItem : IPropertyItem
	{
		protected PropertyItem()
		{
			SupportingTypes = new string[0];
		}

		public string Name { get; protected set; }

		public string Text { get; protected set; }

		public FrameworkElement Content { get; protected set; }

		public abstract IEnumerable<string> SupportTypes { get; }

		public bool IsInitialized { get; private set; }

		public IEnumerable<string> SupportingTypes { get; private set; }

		protected IWorkshop Workshop { get; private set; }

		public event EventHandler<PropertyEventArgs> Changed;

		public void Initialize(IWorkshop workshop)
		{
			Workshop = workshop;
			OnInitialize();
			IsInitialized = true;
		}

		public void DoSupport(string[] types)
		{
			SupportingTypes = types;
			Update();
		}

		public abstract object GetValue();

		public abstract void SetValue(object o);

		protected abstract void OnInitialize();

		protected virtual void Update()
		{
		}

		protected void OnChanged(object sender, PropertyEventArgs e)
		{
			if (Changed != null)
			{
				Changed(sender, e);
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
