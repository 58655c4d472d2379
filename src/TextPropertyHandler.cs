/*
 * Copies and merges text formatting between two TextProperties instances passed as
 * ShapeProperties. Copy transfers every text setting, cloning decorations and brushes so the
 * target holds its own instances. Merge resets each target setting that differs from the source to
 * a neutral value such as null, 0.0 or 1.0, with brushes following their own narrower rules.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BelraRio;
using BelraRio.Documents;

namespace BelraRio.Properties
{
    [AddIn("Properties.Handler.Text")]
    class TextPropertyHandler : IPropertyHandler
    {
        public bool IsSupport(string type)
        {
            return type == "Text";
        }

        /// <summary>
        /// Both arguments must be TextProperties, or the casts throw. Null decorations and brushes
        /// in the source are skipped, leaving the target's own values in place.
        /// </summary>
        public void Copy(ShapeProperties source, ShapeProperties target)
        {
            TextProperties sourceText = (TextProperties)source;
            TextProperties targetText = (TextProperties)target;

            targetText.FontName = sourceText.FontName;
            targetText.FontSize = sourceText.FontSize;
            if (sourceText.TextDecorations != null)
            {
                targetText.TextDecorations = sourceText.TextDecorations.Clone();
            }

            targetText.SetFontStyle(sourceText.GetFontStyle());
            targetText.SetFontWeight(sourceText.GetFontWeight());

            targetText.TextAlignment = sourceText.TextAlignment;
            targetText.BaselineAlignment = sourceText.BaselineAlignment;

            targetText.LineHeight = sourceText.LineHeight;

            if (sourceText.Background != null)
            {
                targetText.Background = (ExBrush)sourceText.Background.Clone();
            }

            if (sourceText.Foreground != null)
            {
                targetText.Foreground = (ExBrush)sourceText.Foreground.Clone();
            }
        }

        public void Merge(ShapeProperties source, ShapeProperties target)
        {
            // Merging a set with itself changes nothing.
            if (source != target)
            {
                TextProperties sourceText = (TextProperties)source;
                TextProperties targetText = (TextProperties)target;

                // Each differing scalar gets a reset value: null for the name and alignments, 0.0
                // for size, 1.0 for line height.
                if (sourceText.FontName != targetText.FontName)
                {
                    targetText.FontName = null;
                }

                if (sourceText.FontSize != targetText.FontSize)
                {
                    targetText.FontSize = 0.0;
                }

                if (sourceText.TextDecorations != targetText.TextDecorations)
                {
                    targetText.TextDecorations = null;
                }

                if (sourceText.TextAlignment != targetText.TextAlignment)
                {
                    targetText.TextAlignment = null;
                }

                if (sourceText.BaselineAlignment != targetText.BaselineAlignment)
                {
                    targetText.BaselineAlignment = null;
                }

                if (sourceText.LineHeight != targetText.LineHeight)
                {
                    targetText.LineHeight = 1.0;
                }

                Nullable<FontWeight> sourceWeight = sourceText.GetFontWeight();
                Nullable<FontWeight> targetWeight = targetText.GetFontWeight();
                // Cleared when exactly one side has a weight or both have different weights. For
                // example, Bold against none clears it, and none against none keeps it.
                if (sourceWeight.HasValue != targetWeight.HasValue || (sourceWeight.HasValue && sourceWeight != targetWeight))
                {
                    targetText.SetFontWeight(null);
                }

                Nullable<FontStyle> sourceStyle = sourceText.GetFontStyle();
                Nullable<FontStyle> targetStyle = targetText.GetFontStyle();
                if (sourceStyle.HasValue != targetStyle.HasValue || (sourceStyle.HasValue && sourceStyle != targetStyle))
                {
                    targetText.SetFontStyle(null);
                }

                // Background is cleared only when both sides have a brush and they differ. If
                // either is null, the target keeps its value.
                if (sourceText.Background != null && targetText.Background != null && !IsEquals(sourceText.Background, targetText.Background))
                {
                    targetText.Background = null;
                }

                // Foreground needs only the source brush to be set. A null target foreground
                // passes the equality check and stays null.
                if (sourceText.Foreground != null && !IsEquals(sourceText.Foreground, targetText.Foreground))
                {
                    targetText.Foreground = null;
                }
            }
        }

        /// <summary>
        /// Returns true when either brush is null. Otherwise both must be ExSolidColorBrush with
        /// ExARGBColor colors, or the member access or casts throw. The four channels are then
        /// compared, so alpha 255 black against alpha 128 black gives false.
        /// </summary>
        private static Boolean IsEquals(ExBrush eb1, ExBrush eb2)
        {
            ExSolidColorBrush cb1 = eb1 as ExSolidColorBrush;
            ExSolidColorBrush cb2 = eb2 as ExSolidColorBrush;

            if (eb1 != null && eb2 != null)
            {
                ExARGBColor cc1 = (ExARGBColor)cb1.Color;
                ExARGBColor cc2 = (ExARGBColor)cb2.Color;

                if (cc1.A != cc2.A || cc1.R != cc2.R || cc1.G != cc2.G || cc1.B != cc2.B)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
