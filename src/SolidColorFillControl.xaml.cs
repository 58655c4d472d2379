/*
 * Edits a solid color fill through one color selector, keeping the last assigned value in fill and
 * mirroring it into the selector. Selector changes build a new SolidColorBrush, or null for no
 * color, assign it through Fill and then raise OnFillChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelraRio.Properties
{
    /// <summary>
    /// SolidColorFillControl.xaml 的交互逻辑
    /// </summary>
    public partial class SolidColorFillControl : FillItemControl
    {
        /// <summary>
        /// Returned exactly as assigned, so a brush of another type set from outside is kept even
        /// though the selector shows no color.
        /// </summary>
        private object fill;

        /// <summary>
        /// Intializes a new instance of SolidColorFillControl class.
        /// </summary>
        public SolidColorFillControl()
        {
            InitializeComponent();
        }

        public override object Fill
        {
            get
            {
                return fill;
            }
            set
            {
                fill = value;

                // Only a SolidColorBrush carries a color to the selector; null and every other
                // value clear it.
                SolidColorBrush brush = value as SolidColorBrush;
                if (brush == null)
                {
                    ColorSelectorControl.Color = null;
                }
                else
                {
                    ColorSelectorControl.Color = brush.Color;
                }
            }
        }

        #region Overrides
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            ApplyTemplate();

            ColorSelectorControl.ColorChanged += new EventHandler(ColorSelectorControl_ColorChanged);
            ColorSelectorControl.NoneColorSelected += new EventHandler(ColorSelectorControl_NoneColorSelected);
        }
        #endregion

        #region Public Methods
        public void SetCanSelectNone(bool value)
        {
            ColorSelectorControl.CanSelectNone = value;
        }
        #endregion

        #region Event Handlers
        void ColorSelectorControl_ColorChanged(object sender, EventArgs e)
        {
            // Goes through the Fill setter, which writes the same color back to the selector
            // before the change is reported.
            if (ColorSelectorControl.Color != null)
            {
                Fill = new SolidColorBrush((Color)ColorSelectorControl.Color);
            }
            else
            {
                Fill = null;
            }
            OnFillChanged(this, EventArgs.Empty);
        }

        void ColorSelectorControl_NoneColorSelected(object sender, EventArgs e)
        {
            Fill = null;
            OnFillChanged(this, EventArgs.Empty);
        }
        #endregion
    }
}
