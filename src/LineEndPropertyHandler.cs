/*
 * Copies or merges both line-end settings, head and end, as one property group.
 */
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Properties
{
    [AddIn("Properties.Handler.LineEnd")]
    class LineEndPropertyHandler : IPropertyHandler
    {
        public bool IsSupport(string type)
        {
            return type == "Line.End";
        }

        public void Copy(ShapeProperties source, ShapeProperties target)
        {
            target.LineProperties.Head = source.LineProperties.Head;
            target.LineProperties.End = source.LineProperties.End;
        }

        /// <summary>
        /// Head and End are judged separately, so a merge can keep a shared head while clearing a
        /// differing end. Equality covers width, height and type.
        /// </summary>
        public void Merge(ShapeProperties source, ShapeProperties target)
        {
            if (!Comparators.IsEquals(source.LineProperties.Head, target.LineProperties.Head))
            {
                target.LineProperties.Head = null;
            }

            if (!Comparators.IsEquals(source.LineProperties.End, target.LineProperties.End))
            {
                target.LineProperties.End = null;
            }
        }
    }
}
