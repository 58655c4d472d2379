/*
 * Edits a shape's fill brush and opacity through a FillPropertyControl. Update turns
 * SupportingTypes into enable flags on the control. GetValue returns a Shape2DProperties that
 * holds only the enabled parts. Control events are re-raised through OnChanged, tagged with the
 * most specific supported key. Services and control exist only after OnInitialize, and Dispose
 * unhooks the three handlers only when initialized.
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
	[AddIn("Propertis.Fill")]
	class FillProperty : PropertyItem
	{
		IBrushConvertionService convertionService;
		IUIService uiService;

		FillPropertyControl propertyControl;

		bool disposed;

		public FillProperty()
		{
			Name = "Fill";
			Text = SR.Get("Text.Fill");
		}

		public override IEnumerable<string> SupportTypes
		{
			get { return new[] { "Fill", "Fill.SolidColor", "Opacity" }; }
		}

		public override object GetValue()
		{
			ShapeProperties properties = new Shape2DProperties();
			// Fill is set only while enabled and non-null: a Brush is converted, a string becomes
			// a pattern brush, anything else leaves Fill unset.
			if (propertyControl.IsFillEnabled && propertyControl.Fill != null)
			{
				if (propertyControl.Fill is Brush)
				{
					properties.Fill = convertionService.CreateBrush((Brush)propertyControl.Fill);
				}
				if (propertyControl.Fill is string)
				{
					properties.Fill = new ExPatternBrush((string)propertyControl.Fill);
				}
			}
			// Opacity is copied only while enabled; otherwise the new object keeps its default
			// opacity.
			if (propertyControl.IsOpacityEnabled)
			{
				properties.Opacity = propertyControl.Opacity;
			}

			return properties;
		}

		public override void SetValue(object o)
		{
			if (o != null)
			{
				ShapeProperties properties = (ShapeProperties)o;
				// Pattern brushes return as their preset string, and every other fill, null
				// included, goes to the conversion service. Opacity is copied whatever the enable
				// flags say.
				if (properties.Fill is ExPatternBrush)
				{
					propertyControl.Fill = ((ExPatternBrush)properties.Fill).PresetClass;
				}
				else
				{
					propertyControl.Fill = convertionService.CreateBrush(properties.Fill);
				}
				propertyControl.Opacity = properties.Opacity;
			}
		}


		protected override void OnInitialize()
		{
			convertionService = Workshop.GetService<IBrushConvertionService>();
			uiService = Workshop.GetService<IUIService>();

			propertyControl = new FillPropertyControl();
			propertyControl.ImageSelected += PropertyControl_ImageSelected;
			propertyControl.FillChanged += PropertyControl_FillChanged;
			propertyControl.OpacityChanged += PropertyControl_OpacityChanged;

			Content = propertyControl;
		}

		protected override void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					if (IsInitialized)
					{
						propertyControl.ImageSelected -= PropertyControl_ImageSelected;
						propertyControl.FillChanged -= PropertyControl_FillChanged;
						propertyControl.OpacityChanged -= PropertyControl_OpacityChanged;
						propertyControl = null;
						convertionService = null;
						uiService = null;
					}
				}

				disposed = true;

				base.Dispose(disposing);
			}
		}

		protected override void Update()
		{
			// Flags are reset first so that a key no longer supported turns its part off.
			propertyControl.IsFillEnabled = false;
			propertyControl.IsOpacityEnabled = false;
			propertyControl.CanChangeFillType = false;
			// When both fill keys are present, the later one decides CanChangeFillType:
			// ["Fill.SolidColor","Fill"] leaves it true, and the reverse order leaves it false.
			foreach (string type in SupportingTypes) {
				switch (type)
				{
					case "Fill":
						propertyControl.IsFillEnabled = true;
						propertyControl.CanChangeFillType = true;
						break;
					case "Fill.SolidColor":
						propertyControl.IsFillEnabled = true;
						propertyControl.CanChangeFillType = false;
						break;
					case "Opacity": 
						propertyControl.IsOpacityEnabled = true;
						break;
				}
			}
			propertyControl.Update();
		}

		void PropertyControl_ImageSelected( object sender, EventArgs e )
		{
			IMainWindowWrapper owner = uiService.GetWindow<IMainWindowWrapper>();
			IOpenFileWindowWrapper dlg = uiService.GetWindow<IOpenFileWindowWrapper>();
			dlg.Filter = FileFilters.Image;
			dlg.Multiselect = false;

			if (dlg.ShowDialog(owner) ?? false)
			{
				try
				{
					// Unlike the background editor, the fill size is not taken from the bitmap;
					// load exceptions are swallowed and no event is raised.
					BitmapImage bi = new BitmapImage(new Uri(dlg.FileName));
					propertyControl.Fill = new ImageBrush(bi);
					OnFillChanged(this, EventArgs.Empty);
				}
				catch
				{
				}
			}
		}

		void PropertyControl_FillChanged(object sender, EventArgs e)
		{
			OnFillChanged(this, EventArgs.Empty);
		}

		void PropertyControl_OpacityChanged(object sender, EventArgs e)
		{
			OnOpacityChanged(this, EventArgs.Empty);
		}

		void OnFillChanged(object sender, EventArgs e)
		{
			// "Fill" wins over "Fill.SolidColor". When neither is supported, no change is reported
			// even though the control fired.
			List<string> list = new List<string>(SupportingTypes);
			if (list.Contains("Fill"))
			{
				OnChanged(this, new PropertyEventArgs(GetValue(), "Fill"));
			}
			else if (list.Contains("Fill.SolidColor"))
			{
				OnChanged(this, new PropertyEventArgs(GetValue(), "Fill.SolidColor"));
			}
		}

		void OnOpacityChanged(object sender, EventArgs e)
		{
			// Opacity changes are reported whether or not opacity is enabled.
			OnChanged(this, new PropertyEventArgs(GetValue(), "Opacity"));
		}
	}
}
