/*
 * Presents a panel of line settings (fill, width, dash, head and end markers, style). Each
 * property reads and writes a child control from the markup, and each child's change or focus
 * event is raised again as this panel's own event, with this panel as sender and empty event
 * arguments. The Is...Enabled flags are plain stored values that do nothing by themselves; Update
 * reads them and shows or collapses each section. OnInitialized wires the child events and then
 * calls Update once, so flags set before initialization take effect then, while flags changed
 * later need another call to Update.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using BelraRio.Documents;

namespace BelraRio.Properties
{
    /// <summary>
    /// Interaction logic for LinePropertyControl.xaml
    /// </summary>
    public partial class LinePropertyControl : UserControl
    {
        public LinePropertyControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Typed as object; the value goes straight to and from the fill control's Fill with no
        /// conversion here.
        /// </summary>
        public object LineFill
        {
            get { return LineFillControl.Fill; }
            set 
            {
                LineFillControl.Fill = value;
            }
        }

        public double LineWidth
        {
            get { return LineWidthControl.LineWidth; }
            set { LineWidthControl.LineWidth = value; }
        }

        public double[] LineDash
        {
            get { return LineDashControl.LineDash; }
            set { LineDashControl.LineDash = value; }
        }

        /// <summary>
        /// Both ends of the line are held by the one LineEndControl; LineHead and LineEnd are its
        /// two separate values, and each has its own change event below.
        /// </summary>
        public LineEndProperties LineHead
        {
            get { return LineEndControl.LineHead; }
            set { LineEndControl.LineHead = value; }
        }

        public LineEndProperties LineEnd
        {
            get { return LineEndControl.LineEnd; }
            set { LineEndControl.LineEnd = value; }
        }

        public object LineStyle
        {
            get { return LineStyleControl.LineStyle; }
            set { LineStyleControl.LineStyle = value; }
        }

        /// <summary>
        /// Defaults to false, like the other four flags, so a section stays collapsed unless its
        /// flag is true when OnInitialized runs or when Update is called later.
        /// </summary>
        public bool IsFillEnabled
        {
            get;
            set;
        }

        public bool IsWidthEnabled
        {
            get;
            set;
        }

        public bool IsDashEnabled
        {
            get;
            set;
        }

        public bool IsEndEnabled
        {
            get;
            set;
        }

        public bool IsStyleEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Each event fires only when it has subscribers, and always with this panel as sender
        /// rather than the child that changed.
        /// </summary>
        public event EventHandler LineFillPropertyChanged;
        public event EventHandler LineWidthPropertyChanged;
        public event EventHandler LineDashPropertyChanged;
        public event EventHandler LineHeadPropertyChanged;
        public event EventHandler LineEndPropertyChanged;
        public event EventHandler LineStylePropertyChanged;

        /// <summary>
        /// Relay the width child control's GotFocus and LostFocus events to callers of this panel.
        /// </summary>
        public event EventHandler LineWidthValueGotFocus;
        public event EventHandler LineWidthValueLostFocus;

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Builds the template's visual tree, if it is not built yet, before the child controls
            // are configured.
            this.ApplyTemplate();

            LineFillControl.SetCanSelectNone(false);
            LineFillControl.FillChanged += new EventHandler(LineFillControl_FillChanged);
            LineWidthControl.LineWidthChanged += new EventHandler(LineWidth_LineWidthChanged);
            LineWidthControl.GotFocus += new EventHandler(LineWidthControl_LineWidthValueGotFocus);
            LineWidthControl.LostFocus += new EventHandler(LineWidthControl_LineWidthValueLostFocus);
            LineDashControl.DashChanged += new EventHandler(LineDashControl_DashChanged);
            LineEndControl.LineHeadChanged += new EventHandler(LineEndControl_LineHeadChanged);
            LineEndControl.LineEndChanged += new EventHandler(LineEndControl_LineEndChanged);
            LineStyleControl.LineStyleChanged += new EventHandler(LineStyleControl_PropertyChanged);

            // Applies the Is...Enabled flags that were set before initialization, for example from
            // markup attributes.
            Update();
        }

        /// <summary>
        /// Returns without changes until IsInitialized is true; OnInitialized calls it once that
        /// holds.
        /// </summary>
        public void Update()
        {
            if (IsInitialized)
            {
                // The chained assignment gives the title and its control the same visibility, so a
                // section's label never shows without its editor.
                LineFillTitle.Visibility =
                LineFillControl.Visibility = IsFillEnabled ? Visibility.Visible : Visibility.Collapsed;

                LineWidthTitle.Visibility =
                LineWidthControl.Visibility = IsWidthEnabled ? Visibility.Visible : Visibility.Collapsed;

                LineDashTitle.Visibility =
                LineDashControl.Visibility = IsDashEnabled ? Visibility.Visible : Visibility.Collapsed;

                // The end markers have no separate title, so only the control itself is toggled;
                // IsEndEnabled covers both LineHead and LineEnd.
                LineEndControl.Visibility = IsEndEnabled ? Visibility.Visible : Visibility.Collapsed;

                LineStyleTitle.Visibility =
                LineStyleControl.Visibility = IsStyleEnabled ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The child's sender and arguments are dropped; subscribers receive this panel and
        /// EventArgs.Empty.
        /// </summary>
        private void LineWidthControl_LineWidthValueLostFocus(object sender, EventArgs e)
        {
            OnWidthValueLostFocus(this, EventArgs.Empty);
        }

        private void LineWidthControl_LineWidthValueGotFocus(object sender, EventArgs e)
        {
            OnWidthValueGotFocus(this, EventArgs.Empty);
        }

        void LineFillControl_FillChanged(object sender, EventArgs e)
        {
            OnLineFillPropertyChanged(this, EventArgs.Empty);
        }

        void LineWidth_LineWidthChanged(object sender, EventArgs e)
        {
            OnLineWidthPropertyChanged(this, EventArgs.Empty);
        }

        void LineDashControl_DashChanged(object sender, EventArgs e)
        {
            OnLineDashPropertyChanged(this, EventArgs.Empty);
        }

        void LineEndControl_LineHeadChanged(object sender, EventArgs e)
        {
            OnLineHeadPropertyChanged(this, EventArgs.Empty);
        }

        void LineEndControl_LineEndChanged(object sender, EventArgs e)
        {
            OnLineEndPropertyChanged(this, EventArgs.Empty);
        }

        void LineStyleControl_PropertyChanged(object sender, EventArgs e)
        {
            OnLineStylePropertyChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The null check skips the call when no handler is attached; the same pattern repeats for
        /// each event below.
        /// </summary>
        void OnLineFillPropertyChanged(object sender, EventArgs e)
        {
            if (LineFillPropertyChanged != null)
            {
                LineFillPropertyChanged(sender, e);
            }
        }

        void OnLineWidthPropertyChanged(object sender, EventArgs e)
        {
            if (LineWidthPropertyChanged != null)
            {
                LineWidthPropertyChanged(sender, e);
            }
        }

        void OnLineDashPropertyChanged(object sender, EventArgs e)
        {
            if (LineDashPropertyChanged != null)
            {
                LineDashPropertyChanged(sender, e);
            }
        }

        void OnLineHeadPropertyChanged(object sender, EventArgs e)
        {
            if (LineHeadPropertyChanged != null)
            {
                LineHeadPropertyChanged(sender, e);
            }
        }

        void OnLineEndPropertyChanged(object sender, EventArgs e)
        {
            if (LineEndPropertyChanged != null)
            {
                LineEndPropertyChanged(sender, e);
            }
        }

        void OnLineStylePropertyChanged(object sender, EventArgs e)
        {
            if (LineStylePropertyChanged != null)
            {
                LineStylePropertyChanged(sender, e);
            }
        }

        void OnWidthValueGotFocus(object sender, EventArgs e)
        {
            if (LineWidthValueGotFocus != null)
            {
                LineWidthValueGotFocus(sender, e);
            }
        }

        void OnWidthValueLostFocus(object sender, EventArgs e)
        {
            if (LineWidthValueLostFocus != null)
            {
                LineWidthValueLostFocus(sender, e);
            }
        }
    }
}
