/*
 * Edits text properties through a TextPropertyControl, passing TextProperties straight through.
 * GetValue returns the control's own object and SetValue assigns one, so listeners receive
 * whatever instance the control holds. Each PropertiesChanged event is re-raised under the "Text"
 * key.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BelraRio;
using BelraRio.Documents;
using BelraRio.Framework;

namespace BelraRio.Properties
{
	[AddIn("Propertis.Text")]
	class TextProperty : PropertyItem
	{
		TextPropertyControl propertyControl;

		bool disposed;

		public TextProperty()
		{
			Name = "Text";
			Text = SR.Get("Text.Text");
		}

		public override IEnumerable<string> SupportTypes
		{
			get { return new[] { "Text" }; }
		}

		public override object GetValue()
		{
			return propertyControl.Properties;
		}

		public override void SetValue( object o )
		{
			// The cast throws unless o is a TextProperties or null.
			propertyControl.Properties = (TextProperties)o;
		}


		protected override void OnInitialize( )
		{
			propertyControl = new TextPropertyControl();
			propertyControl.PropertiesChanged += TextPropertyControl_PropertiesChanged;

			Content = propertyControl;
		}

		protected override void Dispose( bool disposing )
		{
			// Handlers are detached only if OnInitialize created the control.
			if (!disposed)
			{
				if (disposing)
				{
					if (IsInitialized)
					{
						propertyControl.PropertiesChanged -= TextPropertyControl_PropertiesChanged;
						propertyControl = null;
					}
				}

				disposed = true;

				base.Dispose(disposing);
			}
		}

		private void TextPropertyControl_PropertiesChanged( object sender, EventArgs e )
		{
			OnChanged(this, new PropertyEventArgs(GetValue(), "Text"));
		}
	}
}
