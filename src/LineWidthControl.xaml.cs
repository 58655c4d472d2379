/*
 * Provides a line-width picker that combines a row of preset cells with a text box. Clicking a
 * cell or typing a number sets LineWidth, which checks the cell whose width matches exactly,
 * rewrites the text box when needed, and is followed by LineWidthChanged. The isSelfSet flag marks
 * text written by the setter, so the TextChanged handler doesn't treat it as user input. Focus
 * changes of the text box are re-raised through GotFocus and LostFocus events declared here.
 */
using System;
using System.Linq;
using System.Windows;


namespace BelraRio.Properties
{
    /// <summary>
    /// LineWidthControl.xaml 的交互逻辑
    /// </summary>
    public partial class LineWidthControl
    {
        /// <summary>
        /// Typed values are clamped to this range, so "-3" becomes 0.
        /// </summary>
        private const double MinValue = 0.0;
        private const double MaxValue = 1024.0;
        /// <summary>
        /// Zero or below means no width; the text box is then shown empty, unless a zero was typed there.
        /// </summary>
        private double lineWidth = 0;
        private bool isSelfSet = false;

        #region properties

        public double LineWidth
        {
            get { return lineWidth; }
            set
            {
                lineWidth = value;
                foreach (LineWidthCell lwc in ControlContent.Children)
                {
                    // Uses exact double equality: typed "1.50" checks a 1.5 cell, but a width with
                    // no matching preset leaves every cell unchecked.
                    lwc.IsChecked = (lwc.LineWidth == value);
                }

                // Text that already reads as this width is kept as typed, so "1." or "0" can still
                // become 1.5 or 0.5.
                double shown;
                if (double.TryParse(this.WidthValue.Text, out shown) && shown == value)
                {
                    return;
                }

                // Set around the write so the TextChanged event it causes skips parsing and raises
                // no second LineWidthChanged.
                isSelfSet = true;
                this.WidthValue.Text = value <= 0 ? string.Empty : value.ToString();
                isSelfSet = false;
            }
        }
        #endregion

        #region creator

        public LineWidthControl()
        {
            InitializeComponent();
        }

        #endregion

        #region event

        /// <summary>
        /// line width changed
        /// </summary>
        public event System.EventHandler LineWidthChanged;

        /// <summary>
        /// gotfocus
        /// </summary>
        public event System.EventHandler GotFocus;

        /// <summary>
        /// lostfocus
        /// </summary>
        public event System.EventHandler LostFocus;

        #endregion



        #region override

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Applies the template before walking ControlContent.Children. Handlers are attached
            // only here, so cells added later get no Fired handler.
            this.ApplyTemplate();

            foreach (LineWidthCell lwc in ControlContent.Children)
            {
                lwc.Fired += new EventHandler(LineWidthCell_Fired);
            }

            WidthValue.GotFocus += new RoutedEventHandler(WidthValue_GotFocus);
            WidthValue.LostFocus += new RoutedEventHandler(WidthValue_LostFocus);
            WidthValue.TextChanged += new System.Windows.Controls.TextChangedEventHandler(LineWidthInput_TextChanged);
        }
        #endregion

        private void WidthValue_LostFocus(object sender, RoutedEventArgs e)
        {
            OnWidthValueLostFocus(this, EventArgs.Empty);
        }

        private void WidthValue_GotFocus(object sender, RoutedEventArgs e)
        {
            OnWidthValueGotFocus(this, EventArgs.Empty);
        }


        private void LineWidthCell_Fired(object sender, EventArgs e)
        {
            // Goes through the setter so cell checks and text are updated before LineWidthChanged
            // is raised.
            LineWidth = ((LineWidthCell)sender).LineWidth;

            OnLineWidthChanged(this, EventArgs.Empty);
        }

        private void LineWidthInput_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (!isSelfSet)
            {
                // Unparsable text such as "" or "abc" changes nothing. Typing "2000" clamps to
                // 1024, and since "2000" no longer parses to the stored width, the setter rewrites
                // the text to "1024".
                double value = 0;
                if (double.TryParse(this.WidthValue.Text, out value))
                {
                    value = Math.Max(value, MinValue);
                    value = Math.Min(value, MaxValue);

                    LineWidth = value;

                    OnLineWidthChanged(this, EventArgs.Empty);
                }
            }

            // Moves the caret to the end after every change, including rewrites by the setter, so
            // typing continues after the last character.
            WidthValue.SelectionStart = this.WidthValue.Text.Length;
        }


        private void OnLineWidthChanged(object sender, EventArgs e)
        {
            if (LineWidthChanged != null)
            {
                LineWidthChanged(sender, e);
            }
        }

        private void OnWidthValueGotFocus(object sender, EventArgs e)
        {
            if (GotFocus != null)
            {
                GotFocus(sender, e);
            }
        }

        private void OnWidthValueLostFocus(object sender, EventArgs e)
        {
            if (LostFocus != null)
            {
                LostFocus(sender, e);
            }
        }
    }
}
