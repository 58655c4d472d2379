using System;
using System.Collections.Generic;
using BelraRio.Documents;

namespace BelraRio.Properties
{
	/// <summary>
	/// The properties shared by the shapes of one source (the selection or the draw tool).
	/// </summary>
	public interface IPropertyService
	{
		string PropertiesSource { get; }

		IEnumerable<string> PropertiesTypes { get; }

		ShapeProperties Properties { get; }

		event EventHandler Changed;

		event EventHandler Updated;

		void Change(string src, ShapeElement[] sps);

		void Update(IEnumerable<string> types, ShapeProperties prop);
	}

	/// <summary>
	/// Copies and merges the values of one kind of property.
	/// </summary>
	public interface IPropertyHandler
	{
		bool IsSupport(string type);

		void Copy(ShapeProperties source, ShapeProperties target);

		void Merge(ShapeProperties source, ShapeProperties target);
	}

	/// <summary>
	/// Names the properties a kind of shape has; the host hands these in.
	/// </summary>
	public interface IShapeDescriptor
	{
		IEnumerable<string> SupportProperties { get; }

		bool IsSupport(ShapeElement element);
	}
}
