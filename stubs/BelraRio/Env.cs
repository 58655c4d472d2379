// Stand-in for the slide editor's framework (namespaces BelraRio and BelraRio.Utilities): the add-in
// loader, application-wide services, cloning and media. Plain code written from the add-in's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BelraRio.Framework;

namespace BelraRio
{
    /// <summary>
    /// Marks a class that the editor creates when it asks for add-ins of a type it implements.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AddInAttribute : Attribute
    {
        public AddInAttribute(string name)
            : this(name, null)
        {
        }

        public AddInAttribute(string name, string version)
        {
            Name = name;
            Version = version;
        }

        public string Name { get; private set; }

        public string Version { get; private set; }
    }

    /// <summary>
    /// The editor's environment: the loaded add-in assemblies and the application-wide services.
    /// </summary>
    public static class Env
    {
        static readonly List<Assembly> assemblies = new List<Assembly>();

        public static readonly ServiceManager Services = new ServiceManager(null, null);

        public static void Load(Assembly assembly)
        {
            if (!assemblies.Contains(assembly))
            {
                assemblies.Add(assembly);
            }
        }

        /// <summary>
        /// A new instance of every non-abstract [AddIn] class assignable to T, in the order of the
        /// loaded assemblies and of the types within each.
        /// </summary>
        public static T[] GetAddIns<T>()
        {
            return GetAddInTypes(typeof(T)).Select(t => (T)Activator.CreateInstance(t)).ToArray();
        }

        public static T GetService<T>() where T : class
        {
            return Services.GetService<T>();
        }

        internal static IEnumerable<Type> GetAddInTypes(Type type)
        {
            return assemblies.SelectMany(a => a.GetTypes())
                .Where(t => t.IsClass && !t.IsAbstract && type.IsAssignableFrom(t) && t.IsDefined(typeof(AddInAttribute), false));
        }
    }

    public static class Helper
    {
        /// <summary>
        /// Deep copy: every cloneable type of the model copies what it holds.
        /// </summary>
        public static T Clone<T>(T value) where T : class
        {
            return value == null ? null : (T)((ICloneable)value).Clone();
        }
    }

    public class BelraRioException : Exception
    {
        public BelraRioException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// A picture or other binary a document refers to by its link.
    /// </summary>
    public class Media : ICloneable
    {
        public Media(string link, byte[] data)
        {
            Link = link;
            Data = data;
        }

        public string Link { get; private set; }

        public byte[] Data { get; private set; }

        public object Clone()
        {
            return new Media(Link, (byte[])Data.Clone());
        }
    }

    /// <summary>
    /// Media shared by all workshops, such as the pictures of the application-wide draw tools.
    /// </summary>
    public class GlobalMediaService
    {
        readonly Dictionary<string, Media> medias = new Dictionary<string, Media>();

        public void Add(Media media)
        {
            medias[media.Link] = media;
        }

        public Media Get(string link)
        {
            Media media;
            return medias.TryGetValue(link, out media) ? media : null;
        }
    }
}

namespace BelraRio.Utilities
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// True when both hold the same items in the same order.
        /// </summary>
        public static bool AreEqual(this string[] items, IEnumerable<string> others)
        {
            return others != null && items.SequenceEqual(others);
        }
    }
}
