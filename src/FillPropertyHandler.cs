/*
 * Copies or merges a shape's fill across property sets. Copy hands over the same fill object, and
 * Merge keeps the target fill only when Comparators finds both equal, otherwise clearing it to
 * null.
 */
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Properties
{
    [AddIn("Properties.Handler.Fill")]
    class FillPropertyHandler : IPropertyHandler
    {
        public bool IsSupport(string type)
        {
            return type == "Fill" || type == "Fill.SolidColor";
        }

        public void Copy(ShapeProperties source, ShapeProperties target)
        {
            target.Fill = source.Fill;
        }

        public void Merge(ShapeProperties source, ShapeProperties target)
        {
            if (!Comparators.IsEquals(source.Fill, target.Fill))
            {
                target.Fill = null;
            }
        }
    }
}
