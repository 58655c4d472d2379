/*
 * Edits a background value through a BackgroundPropertyControl. SetValue copies a Background into
 * the control, and GetValue builds a fresh Background from it. A fill edited in the control and an
 * image picked from a file both go through OnFillChanged, which reports the rebuilt value under
 * the "Background" key. The control and both services are created in OnInitialize, so GetValue,
 * SetValue and the handlers need initialization first. Dispose detaches the handlers and drops
 * those references only when initialized.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BelraRio;
using BelraRio.Documents;
using BelraRio.Framework;

namespace BelraRio.Properties
{
	[AddIn("Propertis.Background")]
	class BackgroundProperty : PropertyItem, IBackgroundPropertyItem
	{
		IBrushConvertionService convertionService;
		IUIService uiService;

		BackgroundPropertyControl propertyControl;

		bool disposed;

		public BackgroundProperty()
		{
			Name = "Background";
			Text = SR.Get("Text.Background");
		}

		public override IEnumerable<string> SupportTypes
		{
			get { return new[] { "Background" }; }
		}

		public override object GetValue( )
		{
			Background background = new Background();
			// A string fill names a preset pattern and becomes an ExPatternBrush; any other fill
			// is cast to Brush and converted by the service.
			if (propertyControl.Fill is string)
			{
				background.Fill = new ExPatternBrush((string)propertyControl.Fill);
			}
			else
			{
				background.Fill = convertionService.CreateBrush((Brush)propertyControl.Fill);
				// Tile mode and extend flag are copied only for image fills; other fills keep
				// whatever a new Background holds for them.
				if (propertyControl.Fill is ImageBrush)
				{
					background.Mode = propertyControl.TileMode;
					background.NeedExtend = propertyControl.IsExtend;
				}
			}
			background.Width = propertyControl.FillWidth;
			background.Height = propertyControl.FillHeight;

			return background;
		}

		public override void SetValue( object o )
		{
			if (o != null)
			{
				Background background = (Background)o;
				// Reverse of GetValue: a pattern brush goes back as its preset string, any other
				// fill through the service. A null o leaves the control untouched.
				if (background.Fill is ExPatternBrush)
				{
					propertyControl.Fill = ((ExPatternBrush)background.Fill).PresetClass;
				}
				else
				{
					propertyControl.Fill = convertionService.CreateBrush(background.Fill);
				}
				propertyControl.FillWidth = background.Width;
				propertyControl.FillHeight = background.Height;
				propertyControl.TileMode = background.Mode;
				propertyControl.IsExtend = background.NeedExtend;
			}
		}

		public void UpdateBackgroundIsExtendable(bool value)
		{
			propertyControl.IsExtendable = value;
		}


		protected override void OnInitialize( )
		{
			convertionService = Workshop.GetService<IBrushConvertionService>();
			uiService = Workshop.GetService<IUIService>();

			propertyControl = new BackgroundPropertyControl();
			propertyControl.ImageSelected += PropertyControl_ImageSelected;
			propertyControl.FillChanged += PropertyControl_FillChanged;

			Content = propertyControl;
		}

		protected override void Dispose( bool disposing )
		{
			// The flag makes repeated calls no-ops, so base.Dispose runs once.
			if (!disposed)
			{
				if (disposing)
				{
					if (IsInitialized)
					{
						propertyControl.ImageSelected -= PropertyControl_ImageSelected;
						propertyControl.FillChanged -= PropertyControl_FillChanged;
						propertyControl = null;
						convertionService = null;
						uiService = null;
					}
				}

				disposed = true;

				base.Dispose(disposing);
			}
		}

		void PropertyControl_ImageSelected( object sender, EventArgs e )
		{
			IMainWindowWrapper owner = uiService.GetWindow<IMainWindowWrapper>();
			IOpenFileWindowWrapper dlg = uiService.GetWindow<IOpenFileWindowWrapper>();
			dlg.Filter = FileFilters.Image;
			dlg.Multiselect = false;

			// A null dialog result counts as cancel.
			if (dlg.ShowDialog(owner) ?? false)
			{
				try
				{
					// Also sizes the fill to the bitmap's Width and Height before reporting; an
					// exception before OnFillChanged is swallowed, so it raises no error and no
					// change event.
					BitmapImage bi = new BitmapImage(new Uri(dlg.FileName));
					propertyControl.Fill = new ImageBrush(bi);
					propertyControl.FillWidth = bi.Width;
					propertyControl.FillHeight = bi.Height;
					OnFillChanged(this, EventArgs.Empty);
				}
				catch
				{
				}
			}
		}

		void PropertyControl_FillChanged( object sender, EventArgs e )
		{
			OnFillChanged(this, EventArgs.Empty);
		}

		void OnFillChanged( object sender, EventArgs e )
		{
			// GetValue rebuilds the whole Background, so listeners get fill, size, mode and extend
			// flag together.
			OnChanged(this, new PropertyEventArgs(GetValue(), "Background"));
		}
	}
}
