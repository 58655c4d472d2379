/*
 * Copies or merges a line's fill. Copy shares the source brush, and Merge clears the target fill
 * to null unless Comparators finds both equal, which for unregistered brush types needs the same
 * instance.
 */
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Properties
{
    [AddIn("Properties.Handler.LineFill")]
    class LineFillPropertyHandler : IPropertyHandler
    {
        public bool IsSupport(string type)
        {
            return type == "Line.Fill";
        }

        public void Copy(ShapeProperties source, ShapeProperties target)
        {
            target.LineProperties.Fill = source.LineProperties.Fill;
        }

        public void Merge(ShapeProperties source, ShapeProperties target)
        {
            if (!Comparators.IsEquals(source.LineProperties.Fill, target.LineProperties.Fill))
            {
                target.LineProperties.Fill = null;
            }
        }
    }
}
