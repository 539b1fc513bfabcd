using System;
using System.Windows.Forms;
using GrapeCity.ActiveReports.Chart.Win.Designer.Controls;

namespace GrapeCity.ActiveReports.Chart.Win.Designer
{
	/// <summary>
	/// Edits an axis' tick marks: shown or not, their step and their length. A null tick disables it.
	/// </summary>
	internal class AxisTickEditor : UserControl
	{
		private readonly CheckBox checkBoxVisible = new CheckBox { Name = "checkBoxVisible", Dock = DockStyle.Top };
		private readonly FlatNumericUpDown nudStep = new FlatNumericUpDown { Name = "nudStep", Dock = DockStyle.Top, DecimalPlaces = 2, Maximum = decimal.MaxValue };
		private readonly FlatNumericUpDown nudLength = new FlatNumericUpDown { Name = "nudLength", Dock = DockStyle.Top, Maximum = 100 };
		private TickInfo tick;
		private bool isSelectionChanging;

		public AxisTickEditor()
		{
			Controls.AddRange(new Control[] { nudLength, nudStep, checkBoxVisible });
			checkBoxVisible.CheckedChanged += (sender, e) => Update(t => t.Visible = checkBoxVisible.Checked);
			nudStep.ValueChanged += (sender, e) => Update(t => t.Step = (double)nudStep.Value);
			nudLength.ValueChanged += (sender, e) => Update(t => t.Length = (int)nudLength.Value);
		}

		public void InitFromTickInfo(TickInfo tick)
		{
			isSelectionChanging = true;
			this.tick = tick;
			Enabled = tick != null;
			if (tick != null)
			{
				checkBoxVisible.Checked = tick.Visible;
				nudStep.Value = (decimal)Math.Max(0.0, tick.Step);
				nudLength.Value = Math.Min(100, Math.Max(0, tick.Length));
			}
			isSelectionChanging = false;
		}

		private void Update(Action<TickInfo> change)
		{
			if (!isSelectionChanging && tick != null)
				change(tick);
		}
	}
}
