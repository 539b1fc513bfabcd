/*
 * Shows the font held by a given object's writable Font property on one button and lets the user
 * replace it. InitFrom stores the object and refreshes the button. A click opens a font dialog,
 * writes the chosen font through the property and refreshes the button again.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars
{
	/// <summary>
	/// A toolbar that edits the Font of the object it is given: its button opens a font dialog and
	/// writes the choice back.
	/// </summary>
	internal class ToolBarFont : UserControl, IToolBarObject
	{
		private readonly Button buttonFont = new Button();
		private object currentObject;

		public ToolBarFont()
		{
			buttonFont.Dock = DockStyle.Fill;
			buttonFont.Click += (s, e) => ChooseFont();
			Controls.Add(buttonFont);
			// Stays disabled until InitFrom finds a usable Font property.
			Enabled = false;
		}

		/// <summary>Whether style templates are offered; this toolbar has none.</summary>
		public bool IsStyleAvailable { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DisplayedObject
		{
			get { return currentObject; }
			set { InitFrom(value); }
		}

		public void InitFrom(object item)
		{
			currentObject = item;
			Enabled = FontProperty != null;
			Font font = Enabled ? FontProperty.GetValue(item) as Font : null;
			// The caption is the font's name and point size, e.g. "Arial, 12", and is empty when
			// there is no font.
			buttonFont.Text = font == null ? string.Empty : font.Name + ", " + font.SizeInPoints;
		}

		private PropertyDescriptor FontProperty
		{
			get
			{
				if (currentObject == null)
					return null;
				PropertyDescriptor property = TypeDescriptor.GetProperties(currentObject)["Font"];
				// Only a writable property whose type is exactly Font counts.
				return property != null && !property.IsReadOnly && property.PropertyType == typeof(Font) ? property : null;
			}
		}

		private void ChooseFont()
		{
			PropertyDescriptor property = FontProperty;
			if (property == null)
				return;
			// The dialog starts from the object's font, or from the toolbar's own font when that
			// is null.
			using (var dialog = new FontDialog { Font = property.GetValue(currentObject) as Font ?? Font })
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					property.SetValue(currentObject, dialog.Font);
					InitFrom(currentObject);
				}
		}
	}
}
