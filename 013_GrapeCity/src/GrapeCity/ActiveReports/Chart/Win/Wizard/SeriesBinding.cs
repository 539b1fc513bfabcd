using System.Collections;
using System.Windows.Forms;
using GrapeCity.ActiveReports.Chart.Win.Designer;
using GrapeCity.ActiveReports.Chart.Win.Designer.Controls;

namespace GrapeCity.ActiveReports.Chart.Win.Wizard
{
	/// <summary>
	/// The series page's binding rows: the first names the X member (labels or X values), the next
	/// ones the Y members, one per value a point of the series' type holds.
	/// </summary>
	internal static class SeriesBinding
	{
		/// <summary>One binding row: its panel, caption and list of data members.</summary>
		internal sealed class BindPanel
		{
			public BindPanel(Panel panel, Label label, FlatComboBox comboBox)
			{
				Panel = panel;
				Label = label;
				ComboBox = comboBox;
			}

			public Panel Panel { get; }

			public Label Label { get; }

			public FlatComboBox ComboBox { get; }
		}

		private static int RowCount(ChartTypeConfig config, BindPanel[] panels)
		{
			int count = config.IsXY ? config.RequiredSeriesCount : config.RequiredSeriesCount + 1;
			return System.Math.Min(count, panels.Length);
		}

		/// <summary>Shows the rows the type needs and lists the chart data source's members in them.</summary>
		public static void SetComboBoxModels(SharpGraph chart, ChartTypeConfig config, BindPanel[] panels)
		{
			int rows = RowCount(config, panels);
			for (int i = 0; i < panels.Length; i++)
			{
				BindPanel panel = panels[i];
				panel.Panel.Visible = i < rows;
				panel.ComboBox.Items.Clear();
				if (i >= rows)
					continue;
				panel.ComboBox.Items.Add(string.Empty);
				ArrayList members = BindingUtil.GetDataMembers(chart.DataSource, i > 0);
				foreach (object member in members)
					panel.ComboBox.Items.Add(member);
			}
		}

		/// <summary>Shows the series' X member and its Y members (comma-separated) in the rows.</summary>
		public static void SetComboBoxMembers(ChartTypeConfig config, Series series, BindPanel[] panels)
		{
			string[] yMembers = string.IsNullOrEmpty(series.ValueMembersY) ? new string[0] : series.ValueMembersY.Split(',');
			int rows = RowCount(config, panels);
			for (int i = 0; i < rows; i++)
			{
				string member = i == 0 ? series.ValueMemberX : i - 1 < yMembers.Length ? yMembers[i - 1].Trim() : null;
				panels[i].ComboBox.Text = member ?? string.Empty;
			}
		}

		/// <summary>Writes the rows back to the series: the first as X member, the others as Y members.</summary>
		public static void SetFromComboBoxMembers(Series series, ChartTypeConfig config, BindPanel[] panels)
		{
			int rows = RowCount(config, panels);
			var yMembers = new System.Collections.Generic.List<string>();
			for (int i = 1; i < rows; i++)
				if (panels[i].ComboBox.Text.Length > 0)
					yMembers.Add(panels[i].ComboBox.Text);
			string x = panels[0].ComboBox.Text;
			series.ValueMemberX = x.Length > 0 ? x : null;
			series.ValueMembersY = yMembers.Count > 0 ? string.Join(",", yMembers.ToArray()) : null;
		}
	}
}
