/*
 * Copies or merges opacity. Merge compares the doubles exactly and resets the target to 1.0 on any
 * difference, so 0.5 against 0.6 yields 1.0.
 */
using BelraRio;
using BelraRio.Documents;

namespace BelraRio.Properties
{
    [AddIn("Properties.Handler.Opacity")]
    class OpacityPropertyHandler : IPropertyHandler
    {
        public bool IsSupport(string type)
        {
            return type == "Opacity";
        }

        public void Copy(ShapeProperties source, ShapeProperties target)
        {
            target.Opacity = source.Opacity;
        }

        public void Merge(ShapeProperties source, ShapeProperties target)
        {
            if (source.Opacity != target.Opacity)
            {
                target.Opacity = 1.0;
            }
        }
    }
}
