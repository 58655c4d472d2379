/*
 * Looks up strings from the "BelraRio.Properties.Core.Resources" resource set of the executing
 * assembly, optionally passing them through string.Format. A missing key gives null, and the
 * formatting overload then throws.
 */
using System.Reflection;
using System.Resources;

namespace BelraRio.Properties {
    internal static class SR {

        static readonly ResourceManager ResourceManager = new ResourceManager("BelraRio.Properties.Core.Resources", Assembly.GetExecutingAssembly());

        public static string Get(string name) {

            return ResourceManager.GetString(name);
        }

        public static string Get(string key, params object[] args) {

            string format = Get(key);

            return string.Format(format, args);
        }
    }
}
