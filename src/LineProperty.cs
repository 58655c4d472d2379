/*
 * Edits line fill, width, dash, ends and style pattern through a LinePropertyControl. Each of the
 * five keys in SupportingTypes gates one part in GetValue, SetValue and Update. GetValue builds a
 * Shape2DProperties around a new LineProperties, and SetValue reads the LineProperties of the
 * given shape properties. Each control event raises OnChanged with its part's key. Services are
 * fetched from Workshop on every call rather than stored. Focus on the width field switches the
 * main window's active area through the verb service.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BelraRio;
using BelraRio.Documents;
using BelraRio.Framework;

namespace BelraRio.Properties
{
	[AddIn("Propertis.Line")]
	class LineProperty : PropertyItem
	{
		LinePropertyControl propertyControl;

		bool disposed;

		public LineProperty()
		{
			Name = "Line";
			Text = SR.Get("Text.Line");
		}

		public override IEnumerable<string> SupportTypes
		{
			get { return new[] { "Line.Fill", "Line.Width", "Line.Dash", "Line.End", "Line.Creation" }; }
		}

		public override object GetValue()
		{
			List<string> list = new List<string>(SupportingTypes);
			ShapeProperties properties = new Shape2DProperties();
			properties.LineProperties = new LineProperties();
			if (list.Contains("Line.Fill"))
			{
				IBrushConvertionService service = Workshop.GetService<IBrushConvertionService>();
				// LineFill must be a Brush or null here, or the cast throws.
				properties.LineProperties.Fill = service.CreateBrush((Brush)propertyControl.LineFill);
			}
			if (list.Contains("Line.Width"))
			{
				properties.LineProperties.Width = propertyControl.LineWidth;
			}
			if (list.Contains("Line.Dash"))
			{
				// The freshly created LineProperties may have no list yet, so one is made before
				// stops are appended.
				if (properties.LineProperties.DashStops == null)
				{
					properties.LineProperties.DashStops = new List<DashStop>();
				}
				List<DashStop> dashList = properties.LineProperties.DashStops;
				double[] values = propertyControl.LineDash;
				if (values != null)
				{

					// Flattens alternating length/space values into stops: i counts pairs, and i +
					// j is 2i, the index of each length. For {4, 2, 1} it gives (4+1)/2 = 2 stops:
					// (4, 2) and (1, NaN), with NaN marking a missing final space. An empty array
					// yields no stops.
					for (int i = 0, j = 0; i < (values.Length + 1) / 2; ++i, ++j)
					{
						double length = values[i + j];
						double space = (i + j + 1) < values.Length ? values[i + j + 1] : double.NaN;

						DashStop dash = new DashStop(length, space);
						dashList.Add(dash);
					}
				}
			}
			if (list.Contains("Line.End"))
			{
				properties.LineProperties.Head = propertyControl.LineHead;
				properties.LineProperties.End = propertyControl.LineEnd;
			}
			// When both "Line.Fill" and "Line.Creation" are supported, this pattern brush replaces
			// the converted fill set above.
			if (list.Contains("Line.Creation"))
			{
				properties.LineProperties.Fill = new ExPatternBrush((string)propertyControl.LineStyle);
			}

			return properties;
		}

		public override void SetValue(object o)
		{
			List<string> list = new List<string>(SupportingTypes);
			// o is dereferenced without a null check, so it must be a ShapeProperties whose
			// LineProperties is set whenever any key is supported.
			LineProperties lineProperties = ((ShapeProperties)o).LineProperties;
			if (list.Contains("Line.Fill"))
			{
				IBrushConvertionService service = Workshop.GetService<IBrushConvertionService>();
				propertyControl.LineFill = service.CreateBrush(lineProperties.Fill);
			}
			if (list.Contains("Line.Width"))
			{
				propertyControl.LineWidth = lineProperties.Width;
			}
			if (list.Contains("Line.Dash"))
			{
				double[] values = null;
				// Reverse of the flattening in GetValue: stops (4, 2), (1, NaN) give {4, 2, 1},
				// and a NaN space ends the array. Null DashStops gives the control null.
				if (lineProperties.DashStops != null)
				{
					List<double> valueList = new List<double>();
					foreach (DashStop dash in lineProperties.DashStops)
					{
						valueList.Add(dash.Length);
						if (double.IsNaN(dash.Space))
						{
							break;
						}
						valueList.Add(dash.Space);
					}
					values = valueList.ToArray();
				}
				propertyControl.LineDash = values;
			}
			if (list.Contains("Line.End"))
			{
				propertyControl.LineHead = lineProperties.Head;
				propertyControl.LineEnd = lineProperties.End;
			}
			if (list.Contains("Line.Creation"))
			{
				// Only a pattern brush updates LineStyle; any other fill leaves the control's
				// current style.
				if (lineProperties.Fill != null && lineProperties.Fill is ExPatternBrush)
				{
					propertyControl.LineStyle = ((ExPatternBrush)lineProperties.Fill).PresetClass;
				}
			}
		}

		protected override void OnInitialize()
		{
			propertyControl = new LinePropertyControl();
			propertyControl.LineWidthPropertyChanged += Control_LineWidthPropertyChanged;
			propertyControl.LineDashPropertyChanged += Control_LineDashPropertyChanged;
			propertyControl.LineHeadPropertyChanged += PropertyControl_LineStartCapPropertyChanged;
			propertyControl.LineEndPropertyChanged += PropertyControl_LineEndCapPropertyChanged;
			propertyControl.LineFillPropertyChanged += PropertyControl_LineFillPropertyChanged;
			propertyControl.LineStylePropertyChanged += PropertyControl_LineStylePropertyChanged;
			propertyControl.LineWidthValueGotFocus += PropertyControl_LineWidthValueGotFocus;
			propertyControl.LineWidthValueLostFocus += PropertyControl_LineWidthValueLostFocus;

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
						propertyControl.LineWidthPropertyChanged -= Control_LineWidthPropertyChanged;
						propertyControl.LineDashPropertyChanged -= Control_LineDashPropertyChanged;
						propertyControl.LineHeadPropertyChanged -= PropertyControl_LineStartCapPropertyChanged;
						propertyControl.LineEndPropertyChanged -= PropertyControl_LineEndCapPropertyChanged;
						propertyControl.LineFillPropertyChanged -= PropertyControl_LineFillPropertyChanged;
						propertyControl.LineStylePropertyChanged -= PropertyControl_LineStylePropertyChanged;
						propertyControl.LineWidthValueGotFocus -= PropertyControl_LineWidthValueGotFocus;
						propertyControl.LineWidthValueLostFocus -= PropertyControl_LineWidthValueLostFocus;
						propertyControl = null;
					}
				}

				disposed = true;

				base.Dispose(disposing);
			}
		}

		protected override void Update()
		{
			// All parts are disabled first so that keys no longer supported turn off; then each
			// listed key enables its part.
			propertyControl.IsFillEnabled = false;
			propertyControl.IsWidthEnabled = false;
			propertyControl.IsDashEnabled = false;
			propertyControl.IsEndEnabled = false;
			propertyControl.IsStyleEnabled = false;
			foreach (string type in SupportingTypes)
			{
				switch (type)
				{
					case "Line.Fill":
						propertyControl.IsFillEnabled = true;
						break;
					case "Line.Width": 
						propertyControl.IsWidthEnabled = true;
						break;
					case "Line.Dash": 
						propertyControl.IsDashEnabled = true;
						break;
					case "Line.End": 
						propertyControl.IsEndEnabled = true;
						break;
					case "Line.Creation": 
						propertyControl.IsStyleEnabled = true;
						break;
				}
			}
			propertyControl.Update();
		}

		/// <summary>
		/// Leaving the width field hands the active area back to the workspace, undoing the switch
		/// made on focus.
		/// </summary>
		void PropertyControl_LineWidthValueLostFocus(object sender, EventArgs e)
		{
			IVerbService verbService = Workshop.GetService<IVerbService>();
			verbService.Execute(new VerbID("Workshop", "ActiveArea"), MainWindowArea.Workspace);
		}

		void PropertyControl_LineWidthValueGotFocus(object sender, EventArgs e)
		{
			IVerbService verbService = Workshop.GetService<IVerbService>();
			// While the width field has focus, the active area is SetLineWidth.
			verbService.Execute(new VerbID("Workshop", "ActiveArea"), MainWindowArea.SetLineWidth);
		}

		void PropertyControl_LineFillPropertyChanged( object sender, EventArgs e )
		{
			OnChanged(this, new PropertyEventArgs(GetValue(), "Line.Fill"));
		}

		void Control_LineWidthPropertyChanged( object sender, EventArgs e )
		{
			OnChanged(this, new PropertyEventArgs(GetValue(), "Line.Width"));
		}

		void Control_LineDashPropertyChanged( object sender, EventArgs e )
		{
			OnChanged(this, new PropertyEventArgs(GetValue(), "Line.Dash"));
		}

		/// <summary>
		/// Head and end changes share the "Line.End" key because GetValue copies both together.
		/// </summary>
		void PropertyControl_LineStartCapPropertyChanged( object sender, EventArgs e )
		{
			OnChanged(this, new PropertyEventArgs(GetValue(), "Line.End"));
		}

		void PropertyControl_LineEndCapPropertyChanged( object sender, EventArgs e )
		{
			OnChanged(this, new PropertyEventArgs(GetValue(), "Line.End"));
		}

		void PropertyControl_LineStylePropertyChanged(object sender, EventArgs e)
		{
			OnChanged(this, new PropertyEventArgs(GetValue(), "Line.Creation"));
		}
	}
}
