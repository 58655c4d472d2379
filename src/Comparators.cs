/*
 * Decides value equality for a fixed set of document property types used by the property handlers.
 * A static constructor fills a table keyed by type with comparison delegates. IsEquals looks up
 * the exact runtime type of its arguments and runs the matching delegate. Comparers for composite
 * values call back into IsEquals for their parts: a solid brush compares its color through the
 * ARGB comparer, and a dash list compares each stop through the dash comparer. Types with no
 * registered comparer are never equal unless they are the same reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BelraRio.Documents;

namespace BelraRio.Properties
{
    static class Comparators
    {
        /// <summary>
        /// Keyed by exact runtime type. It is created on the first Register call, because the field
        /// has no initializer.
        /// </summary>
        static Dictionary<Type, EqualsHandler> comparators;

        /// <summary>
        /// Registrations run once, before the first use of IsEquals.
        /// </summary>
        static Comparators()
        {
            Register(typeof(ExSolidColorBrush), SolidBrushCompare);
            Register(typeof(ExARGBColor), ArgbColorCompare);
            Register(typeof(List<DashStop>), DashListCompare);
            Register(typeof(DashStop), DashCompare);
            Register(typeof(LineEndProperties), LineEndPropertiesCompare);
            Register(typeof(TextProperties), TextPropertiesCompare);
        }

        /// <summary>
        /// The same reference, including both null, is equal. A null against a non-null, differing
        /// runtime types, or a type without a comparer gives false, so a subclass of a registered
        /// type is not matched.
        /// </summary>
        public static bool IsEquals(Object a, Object b)
        {
            if (a == b)
            {
                return true;
            }

            if (a != null && b != null)
            {
                Type type = a.GetType();
                if (type.Equals(b.GetType()))
                {
                    if (comparators.ContainsKey(type))
                    {
                        return comparators[type](a, b);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The first handler registered for a type wins; later ones for the same type are ignored.
        /// </summary>
        private static void Register(Type type, EqualsHandler handler)
        {
            if (comparators == null)
            {
                comparators = new Dictionary<Type, EqualsHandler>();
            }

            if (!comparators.ContainsKey(type))
            {
                comparators.Add(type, handler);
            }
        }

        private delegate Boolean EqualsHandler(Object a, Object b);

        private static Boolean SolidBrushCompare(Object a, Object b)
        {
            ExSolidColorBrush la = a as ExSolidColorBrush;
            ExSolidColorBrush lb = b as ExSolidColorBrush;

            return la != null && lb != null && Comparators.IsEquals(la.Color, lb.Color);
        }

        private static Boolean ArgbColorCompare(Object a, Object b)
        {
            ExARGBColor ca = a as ExARGBColor;
            ExARGBColor cb = b as ExARGBColor;

            return ca != null && cb != null
                && ca.A == cb.A && ca.R == cb.R && ca.G == cb.G && ca.B == cb.B;
        }

        private static Boolean DashCompare(Object a, Object b)
        {
            DashStop da = a as DashStop;
            DashStop db = b as DashStop;

            Boolean result = (da == db);
            if (da != null && db != null)
            {
                result = da.Length == db.Length && da.Space == db.Space;
            }

            return result;
        }

        private static Boolean LineEndPropertiesCompare(Object a, Object b)
        {
            LineEndProperties la = a as LineEndProperties;
            LineEndProperties lb = b as LineEndProperties;

            Boolean result = (la == lb);
            if (la != null && lb != null)
            {
                result = la.Width == lb.Width && la.Height == lb.Height && la.Type == lb.Type;
            }

            return result;
        }

        private static Boolean TextPropertiesCompare(Object a, Object b)
        {
            TextProperties ta = a as TextProperties;
            TextProperties tb = b as TextProperties;

            // Font style and weight do not take part in this comparison.
            Boolean result = false;
            if (ta != null && tb != null)
            {
                result = ta.FontName == tb.FontName && ta.FontSize == tb.FontSize &&
                    IsEquals(ta.TextDecorations, tb.TextDecorations) &&
                    ta.TextAlignment == tb.TextAlignment &&
                    ta.BaselineAlignment == tb.BaselineAlignment &&
                    ta.LineHeight == tb.LineHeight &&
                    IsEquals(ta.Background, tb.Background) && IsEquals(ta.Foreground, tb.Foreground);
            }

            return result;
        }

        /// <summary>
        /// Equal only when both collections hold exactly one decoration at the same location. Null,
        /// empty or multi-item collections compare unequal, even against themselves.
        /// </summary>
        private static Boolean IsEquals(TextDecorationCollection td0, TextDecorationCollection td1)
        {
            return td0 != null && td1 != null && td0.Count == 1 && td1.Count == 1 && td0[0].Location == td1[0].Location;
        }

        /// <summary>
        /// Example: stops (2,1),(4,1) against (2,1),(4,2) stop at index 1 and give false. Lists of
        /// different length, or a single null, fall through to a reference check, which is false.
        /// </summary>
        private static Boolean DashListCompare(Object a, Object b)
        {
            List<DashStop> la = a as List<DashStop>;
            List<DashStop> lb = b as List<DashStop>;

            if (la != null && lb != null && la.Count == lb.Count)
            {
                Boolean result = true;
                for (int i = 0; i < la.Count; i++)
                {
                    if (!IsEquals(la[i], lb[i]))
                    {
                        result = false;
                        break;
                    }
                }

                return result;
            }

            return la == lb;
        }
    }
}
