/*
 * Looks up a pad by exact, case-sensitive ID, giving null when absent and an exception when
 * several pads match.
 */
using System.Linq;
using System.Windows;
using BelraRio.Framework;

namespace BelraRio.Properties
{
    static class PadHelper
    {
        public static IPad Get(this IPadService padService, string name)
        {
            return padService.Pads.SingleOrDefault(p => string.Compare(p.ID, name) == 0);
        }
    }
}
