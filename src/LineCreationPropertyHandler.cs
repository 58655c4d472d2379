/*
 * Copies or merges the line fill of a property set, and Copy creates the target's LineProperties
 * when it is absent.
 */
using System;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Properties
{
    [AddIn("Properties.Handler.LineCreation")]
    class LineCreationPropertyHandler : IPropertyHandler
    {
        public bool IsSupport(string type)
        {
            return type == "Line.Creation";
        }

        public void Copy(ShapeProperties source, ShapeProperties target)
        {
            if (target.LineProperties == null)
            {
                target.LineProperties = new LineProperties();
            }

            target.LineProperties.Fill = source.LineProperties.Fill;
        }

        /// <summary>
        /// Merge narrows step by step. Missing LineProperties on either side clears the target's
        /// whole LineProperties. A missing fill or any non-pattern fill clears the fill. Two
        /// pattern brushes with different PresetClass keep the brush but blank its PresetClass.
        /// </summary>
        public void Merge(ShapeProperties source, ShapeProperties target)
        {
            if (target.LineProperties == null || source.LineProperties == null)
            {
                target.LineProperties = null;
                return;
            }

            if (target.LineProperties.Fill == null || source.LineProperties.Fill == null)
            {
                target.LineProperties.Fill = null;
                return;
            }

            ExPatternBrush targetPattern = target.LineProperties.Fill as ExPatternBrush;
            ExPatternBrush sourcePattern = source.LineProperties.Fill as ExPatternBrush;

            if (targetPattern == null || sourcePattern == null)
            {
                target.LineProperties.Fill = null;
                return;
            }

            // This changes the brush object itself. Copy passes the same instance along, so the
            // change shows wherever that instance is held.
            if (targetPattern.PresetClass != sourcePattern.PresetClass)
            {
                targetPattern.PresetClass = String.Empty;
            }
        }
    }
}
