using System;
using System.Collections.Generic;
using BelraRio.Framework;

namespace BelraRio.Properties
{
	/// <summary>
	/// Chooses the active category and passes its synchronizers' properties, binding and edits on.
	/// </summary>
	public interface ICategoryManager
	{
		bool IsSupportSave { get; }

		event EventHandler Changed;

		event EventHandler Updated;

		string[] GetProperties();

		void Bind();

		void Update(object o, string type);
	}

	/// <summary>
	/// A context of the pad (shape, slide, text or tool) with the synchronizers that serve it.
	/// </summary>
	public interface ICategory : IDisposable
	{
		string Name { get; }

		IEnumerable<ISynchronizer> Synchronizers { get; }

		ISynchronizer ActiveSynchronizer { get; }

		bool IsSupportSave { get; }

		bool IsEnabled { get; }

		void Initialize(IWorkshop workshop);

		void Sort();
	}

	/// <summary>
	/// Binds a source of properties to the pad and sends the pad's edits back to it.
	/// </summary>
	public interface ISynchronizer : IDisposable
	{
		string Id { get; }

		void Initialize(IWorkshop workshop);

		IEnumerable<string> GetProperties();

		void Bind();

		void Update(object o, string type);
	}

	public interface IShapeSynchronizer : ISynchronizer
	{
		bool IsSupport(IWorkshop workshop);
	}

	public interface ISlideSynchronizer : ISynchronizer
	{
		bool IsSupport(IWorkshop workshop);
	}

	public interface ITextSynchronizer : ISynchronizer
	{
		bool IsSupport(IWorkshop workshop);
	}

	public interface IToolSynchronizer : ISynchronizer
	{
		bool IsSupport(IWorkshop workshop);
	}
}
