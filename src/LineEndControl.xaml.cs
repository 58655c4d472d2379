/*
 * Edits the head and tail end caps of a line through two combo boxes, whose items carry a Tag
 * string of cap style, width and height separated by commas. LineHead and LineEnd translate
 * between that Tag text and LineEndProperties. While a value is written from code, IsSelfSet is
 * raised so the selection handlers do not raise LineHeadChanged or LineEndChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BelraRio.Documents;

namespace BelraRio.Properties
{
    public partial class LineEndControl : UserControl
    {
        /// <summary>
        /// True only during a write from code; the two selection handlers check it to tell code
        /// changes from user changes.
        /// </summary>
        private bool isSelfSet;
        private bool IsSelfSet
        {
            get
            {
                return isSelfSet;
            }
            set
            {
                isSelfSet = value;
            }
        }
        public LineEndControl()
        {
            InitializeComponent();
        }

        public LineEndProperties LineHead
        {
            get
            {
                return Get(LineHeadCapControl);
            }
            set
            {
                // Cleared again after Set returns, so later user selections raise LineHeadChanged.
                IsSelfSet = true;
                Set(LineHeadCapControl, value);
                IsSelfSet = false;
            }
        }
        public LineEndProperties LineEnd
        {
            get
            {
                return Get(LineEndCapControl);
            }
            set
            {
                IsSelfSet = true;
                Set(LineEndCapControl, value);
                IsSelfSet = false;
            }
        }

        public event EventHandler LineHeadChanged;
        public event EventHandler LineEndChanged;

        #region Overrides
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            this.ApplyTemplate();
        }
        #endregion

        #region Event Handlers
        private void LineHeadControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsSelfSet == false)
            {
                OnLineHeadChanged(this, EventArgs.Empty);
            }
        }

        private void LineEndControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsSelfSet == false)
            {
                OnLineEndChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Splits the selected item's Tag on commas: the first part is parsed as a LineEnd member
        /// name, the second as width and the third as height, so parts of a member name, 3 and 5
        /// give width 3 and height 5. An item must be selected, since Tag is read from the cast
        /// result.
        /// </summary>
        private static LineEndProperties Get(ComboBox capControl)
        {
            ComboBoxItem item = (ComboBoxItem)capControl.SelectedItem;

            string tag = item.Tag.ToString();
            string[] s = tag.Split(',');
            LineEnd capStyle = (LineEnd)Enum.Parse(typeof(LineEnd), s[0]);
            double width = double.Parse(s[1]);
            double height = double.Parse(s[2]);
            return new LineEndProperties(width, height, capStyle);
        }

        /// <summary>
        /// Matches by text: an item is chosen only when its Tag equals prop.ToString() exactly.
        /// Index 0 is selected first, so null or an unmatched value leaves the first item selected.
        /// </summary>
        private static void Set(ComboBox capControl, LineEndProperties prop)
        {
            string tag = prop == null ? string.Empty : prop.ToString();
            capControl.SelectedIndex = 0;

            for (int i = 0; i < capControl.Items.Count; i++)
            {
                ComboBoxItem item = (ComboBoxItem)capControl.Items[i];
                if (item.Tag.ToString() == tag)
                {
                    capControl.SelectedIndex = i;
                    break;
                }
            }
        }
        #endregion

        #region Protected Methods
        private void OnLineHeadChanged(object sender, EventArgs e)
        {
            if (LineHeadChanged != null)
            {
                LineHeadChanged(sender, e);
            }
        }

        private void OnLineEndChanged(object sender, EventArgs e)
        {
            if (LineEndChanged != null)
            {
                LineEndChanged(sender, e);
            }
        }
        #endregion
    }
}
