/*
 * Edits a two-color linear gradient through two color selectors and an angle selector. It builds a
 * LinearGradientBrush on read and splits one back into colors and angle on write. Any change in
 * the three selectors is forwarded to OnFillChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelraRio.Properties
{
    /// <summary>
    /// LinearFillControl.xaml 的交互逻辑
    /// </summary>
    public partial class LinearFillControl : FillItemControl
    {
        public LinearFillControl()
        {
            InitializeComponent();
        }

        public override object Fill
        {
            get
            {
                // A selector with no color contributes Transparent.
                Color c1 = Colors.Transparent;
                if (ColorSelectorControl1.Color != null)
                {
                    c1 = (Color)ColorSelectorControl1.Color;
                }
                Color c2 = Colors.Transparent;
                if (ColorSelectorControl2.Color != null)
                {
                    c2 = (Color)ColorSelectorControl2.Color;
                }

                // Rotates the unit vector (1, 0) by the angle in degrees around the origin to get
                // the end point; at 90 the end is about (0, 1), giving a top-to-bottom gradient.
                Matrix m = Matrix.Identity;
                m.Rotate(AngleSelector.Angle);
                var p1 = new Point(0, 0);
                var p2 = m.Transform(new Point(1.0, 0));
                return new LinearGradientBrush(c1, c2, p1, p2);
            }
            set
            {
                LinearGradientBrush brush = (LinearGradientBrush)value;
                // A null brush or one with other than two stops resets both colors to Transparent
                // and the angle to 0; a value that is not a LinearGradientBrush fails the cast.
                if (brush == null || (brush.GradientStops.Count != 2))
                {
                    ColorSelectorControl1.Color = Colors.Transparent;
                    ColorSelectorControl2.Color = Colors.Transparent;
                    AngleSelector.Angle = 0;
                }
                else
                {
                    ColorSelectorControl1.Color = brush.GradientStops[0].Color;
                    ColorSelectorControl2.Color = brush.GradientStops[1].Color;

                    Vector v1 = new Vector(1, 0);
                    Vector v2 = Point.Subtract(brush.EndPoint, brush.StartPoint);
                    // Takes the signed angle from (1, 0) to the brush direction, rounded to whole
                    // degrees, so start (0, 0) and end (0, -1) give -90.
                    double a = Math.Round(Vector.AngleBetween(v1, v2));
                    AngleSelector.Angle = a;
                }
            }
        }

        #region Override Methods
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            this.ApplyTemplate();

            ColorSelectorControl1.ColorChanged += new EventHandler(OnFillChanged);
            ColorSelectorControl2.ColorChanged += new EventHandler(OnFillChanged);
            AngleSelector.AngleChanged += new EventHandler(OnFillChanged);
        }
        #endregion

        #region Public Methods
        public void SetCanSelectNone(bool value)
        {
            ColorSelectorControl1.CanSelectNone = value;
            ColorSelectorControl2.CanSelectNone = value;
        }
        #endregion
    }
}
