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
        /// Both arguments must be TextProperties or the casts throw.
        /// </summary>
        public void Copy(ShapeProperties source, ShapeProperties target)
        {
            TextProperties de = (TextProperties)source;
            TextProperties dete = (TextProperties)target;

            dete.FontName = de.FontName;
            dete.FontSize = de.FontSize;
            // Decorations and brushes are cloned so later edits to the target do not change the
            // source; null values leave the target unchanged.
            if (de.TextDecorations != null)
            {
                dete.TextDecorations = de.TextDecorations.Clone();
            }

            dete.SetFontStyle(de.GetFontStyle());
            dete.SetFontWeight(de.GetFontWeight());

            dete.TextAlignment = de.TextAlignment;
            dete.BaselineAlignment = de.BaselineAlignment;

            dete.LineHeight = de.LineHeight;

            if (de.Background != null)
            {
                dete.Background = (ExBrush)de.Background.Clone();
            }

            if (de.Foreground != null)
            {
                dete.Foreground = (ExBrush)de.Foreground.Clone();
            }
        }

        /// <summary>
        /// Merging an object with itself is skipped so nothing is cleared.
        /// </summary>
        public void Merge(ShapeProperties source, ShapeProperties target)
        {
            if (source != target)
            {
                TextProperties ds = (TextProperties)source;
                TextProperties de = (TextProperties)target;

                if (ds.FontName != de.FontName)
                {
                    de.FontName = null;
                }

                if (ds.FontSize != de.FontSize)
                {
                    // 0 marks a mixed font size.
                    de.FontSize = 0.0;
                }

                // Decorations are compared by reference, so equal but separate collections still
                // clear the target.
                if (ds.TextDecorations != de.TextDecorations)
                {
                    de.TextDecorations = null;
                }

                if (ds.TextAlignment != de.TextAlignment)
                {
                    de.TextAlignment = null;
                }

                if (ds.BaselineAlignment != de.BaselineAlignment)
                {
                    de.BaselineAlignment = null;
                }

                if (ds.LineHeight != de.LineHeight)
                {
                    // Mixed line heights fall back to 1.0.
                    de.LineHeight = 1.0;
                }

                Nullable<FontWeight> dsWeight = ds.GetFontWeight();
                Nullable<FontWeight> deWeight = de.GetFontWeight();
                // Clears when only one side has a weight, or both have one and they differ; two
                // missing weights keep the target as is.
                if (dsWeight.HasValue != deWeight.HasValue || (dsWeight.HasValue && dsWeight != deWeight))
                {
                    de.SetFontWeight(null);
                }

                Nullable<FontStyle> dsStyle = ds.GetFontStyle();
                Nullable<FontStyle> deStyle = de.GetFontStyle();
                if (dsStyle.HasValue != deStyle.HasValue || (dsStyle.HasValue && dsStyle != deStyle))
                {
                    de.SetFontStyle(null);
                }

                // The background is only cleared when both sides have one and they differ.
                if (ds.Background != null && de.Background != null && !IsEquals(ds.Background, de.Background))
                {
                    de.Background = null;
                }

                // A missing source foreground keeps the target foreground.
                if (ds.Foreground != null && !IsEquals(ds.Foreground, de.Foreground))
                {
                    de.Foreground = null;
                }
            }
        }

        /// <summary>
        /// Two brushes count as equal when either is null; both are cast to solid ARGB brushes, so
        /// other brush kinds throw here.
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
