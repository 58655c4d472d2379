/*
 * Copies or merges line width, with 0.0 standing for no shared width.
 */
using BelraRio;
using BelraRio.Documents;

namespace BelraRio.Properties
{
    [AddIn("Properties.Handler.LineWidth")]
    class LineWidthPropertyHandler : IPropertyHandler
    {
        public bool IsSupport(string type)
        {
            return type == "Line.Width";
        }

        public void Copy(ShapeProperties source, ShapeProperties target)
        {
            // A zero width is not copied. Copying from a merged set whose widths differed (say 1.5
            // and 2.0, merged to 0.0) leaves the target's width as it was.
            if (source.LineProperties.Width != 0.0)
            {
                target.LineProperties.Width = source.LineProperties.Width;
            }
        }

        public void Merge(ShapeProperties source, ShapeProperties target)
        {
            if (source.LineProperties.Width != target.LineProperties.Width)
            {
                target.LineProperties.Width = 0.0;
            }
        }
    }
}
