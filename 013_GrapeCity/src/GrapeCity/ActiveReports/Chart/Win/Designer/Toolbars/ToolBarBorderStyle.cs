using System.ComponentModel;
using System.Windows.Forms;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars
{
	/// <summary>A toolbar that edits a border: its width, and its color through a color dialog.</summary>
	internal class ToolBarBorderStyle : UserControl, IToolBarObject
	{
		private readonly Button buttonColor = new Button();
		private readonly NumericUpDown numericWidth = new NumericUpDown();
		private Border currentBorder;

		public ToolBarBorderStyle()
		{
			numericWidth.Dock = DockStyle.Left;
			numericWidth.Width = 48;
			numericWidth.Maximum = 20;
			buttonColor.Dock = DockStyle.Fill;
			buttonColor.Click += (s, e) => ChooseColor();
			numericWidth.ValueChanged += (s, e) =>
			{
				if (currentBorder != null)
					currentBorder.Width = (int)numericWidth.Value;
			};
			Controls.Add(buttonColor);
			Controls.Add(numericWidth);
			Enabled = false;
		}

		/// <summary>Whether style templates are offered; this toolbar has none.</summary>
		public bool IsStyleAvailable { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DisplayedObject
		{
			get { return currentBorder; }
			set { AttachObject(value as Border); }
		}

		public void AttachObject(Border border)
		{
			currentBorder = null;
			Enabled = border != null;
			if (border != null)
			{
				numericWidth.Value = border.Width;
				buttonColor.BackColor = border.Color;
			}
			currentBorder = border;
		}

		private void ChooseColor()
		{
			using (var dialog = new ColorDialog { Color = currentBorder.Color })
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					currentBorder.Color = dialog.Color;
					buttonColor.BackColor = dialog.Color;
				}
		}
	}
}
