/*
 * Wraps an inner BackgroundControl as a user control. Fill, TileMode, IsExtend and IsExtendable
 * read and write straight through to it. After OnInitialized hooks them, its ImageSelected and
 * FillChanged events are raised again with this control as sender. Setting Fill first picks the
 * matching editor type from the value's runtime type, then passes the value on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BelraRio.Properties
{
	/// <summary>
	/// BackgroundPropertyControl.xaml 的交互逻辑
	/// </summary>
	public partial class BackgroundPropertyControl : UserControl
	{
		public BackgroundPropertyControl()
		{
			this.InitializeComponent();
		}

		#region === Properties ===

		public object Fill
		{
			get { return this.BackgroundControl.Fill; }
			set
			{
				// The editor type is selected before the value is assigned, so the inner control
				// shows the matching brush kind when it receives the fill.
				this.Select(value);
				this.BackgroundControl.Fill = value;
			}
		}

		/// <summary>
		/// These two are plain stored values and are not passed to BackgroundControl.
		/// </summary>
		public double FillWidth { get; set; }

		public double FillHeight { get; set; }

		public TileMode TileMode
		{
			get { return this.BackgroundControl.TileMode; }
			set { this.BackgroundControl.TileMode = value; }
		}

		public bool IsExtend
		{
			get { return this.BackgroundControl.IsExtend; }
			set { this.BackgroundControl.IsExtend = value; }
		}

		public bool IsExtendable
		{
			get { return this.BackgroundControl.IsExtendable; }
			set { this.BackgroundControl.IsExtendable = value; }
		}

		#endregion

		#region === Events ===

		public event EventHandler ImageSelected;
		public event EventHandler FillChanged;

		#endregion

		#region === Overrides ===

		#region OnInitialized(EventArgs e)

		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
			// ApplyTemplate runs before the inner control is configured and its events are hooked.
			this.ApplyTemplate();
			this.BackgroundControl.SetCanSelectNone(false);
			this.BackgroundControl.ImageSelected += BackgroundControl_ImageSelected;
			this.BackgroundControl.FillChanged += BackgroundControl_FillChanged;
		}

		#endregion

		#endregion

		/// <summary>
		/// The type checks run in sequence and the last match sets the result. Null maps to
		/// "Solid", as a SolidColorBrush does, and a string maps to "Pattern". Any other type
		/// leaves the initial string.Empty.
		/// </summary>
		private void Select(object b)
		{
			string type = string.Empty;
			if (b == null)
				type = "Solid";
			else
			{
				if (b is SolidColorBrush)
					type = "Solid";
				if (b is LinearGradientBrush)
					type = "Linear";
				if (b is RadialGradientBrush)
					type = "Radial";
				if (b is ImageBrush)
					type = "Image";
				if (b is string)
					type = "Pattern";
			}
			this.BackgroundControl.Select(type);
		}

		#region === EventHandlers ===

		private void BackgroundControl_ImageSelected(object sender, EventArgs e)
		{
			// The inner sender is replaced with this control, so subscribers see the wrapper
			// rather than BackgroundControl.
			this.OnImageSelected(this, EventArgs.Empty);
		}

		private void BackgroundControl_FillChanged(object sender, EventArgs e)
		{
			this.OnFillChanged(this, EventArgs.Empty);
		}

		#endregion

		#region === Event EventCenters ===

		private void OnImageSelected(object sender, EventArgs e)
		{
			if (this.ImageSelected != null)
				this.ImageSelected(sender, e);
		}

		private void OnFillChanged(object sender, EventArgs e)
		{
			if (this.FillChanged != null)
				this.FillChanged(sender, e);
		}

		#endregion
	}
}
