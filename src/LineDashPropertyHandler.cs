/*
 * Copies or merges the dash pattern of a line. Copy shares the source's list instance, and Merge
 * clears the target's list unless both lists hold equal stops in the same order.
 */
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Properties
{
    [AddIn("Properties.Handler.LineDash")]
    class LineDashPropertyHandler : IPropertyHandler
    {
        public bool IsSupport(string type)
        {
            return type == "Line.Dash";
        }

        public void Copy(ShapeProperties source, ShapeProperties target)
        {
            target.LineProperties.DashStops = source.LineProperties.DashStops;
        }

        public void Merge(ShapeProperties source, ShapeProperties target)
        {
            if (!Comparators.IsEquals(source.LineProperties.DashStops, target.LineProperties.DashStops))
            {
                target.LineProperties.DashStops = null;
            }
        }
    }
}
