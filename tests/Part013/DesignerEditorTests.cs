using System.Windows.Forms;
using GrapeCity.ActiveReports.Chart;
using GrapeCity.ActiveReports.Chart.Win;
using GrapeCity.ActiveReports.Chart.Win.Designer;
using GrapeCity.ActiveReports.Chart.Win.Designer.Pages;
using GrapeCity.ActiveReports.Chart.Win.Designer.PropertyEditors;
using Xunit;

namespace Tests.Part013
{
	/// <summary>The designer's item editors, each changing the chart item it shows (run under xvfb-run).</summary>
	public class DesignerEditorTests
	{
		private static T Find<T>(Control page, string name) where T : Control
		{
			return (T)page.Controls.Find(name, true)[0];
		}

		[Fact]
		public void MarkerEditorSetsTheMarkerStyle()
		{
			var marker = new Marker { Label = new LabelInfo() };
			using (var editor = new MarkerEditor())
			{
				editor.DisplayedObject = marker;
				Find<ComboBox>(editor, "comboBoxMarkersShape").SelectedItem = new Utils.FlatComboBoxItem(MarkerStyle.Square, typeof(MarkerStyle));
				Find<NumericUpDown>(editor, "nudMarkerShapeSize").Value = 12;
			}
			Assert.Equal(MarkerStyle.Square, marker.Style);
			Assert.Equal(12, marker.Size);
		}

		[Fact]
		public void AxisEditorSetsTheAxisTypeAndVisibility()
		{
			var area = new ChartArea();
			AxisBase axis = area.Axes[1];
			using (var editor = new AxisEditor())
			{
				editor.OnSelectionChange(axis);
				Find<RadioButton>(editor, "rbLogarithmic").Checked = true;
				Find<CheckBox>(editor, "cbVisible").Checked = false;
			}
			Assert.Equal(AxisType.Logarithmic, axis.AxisType);
			Assert.False(axis.Visible);
		}

		[Fact]
		public void AreasPageShowsAndSizesTheWalls()
		{
			var area = new ChartArea();
			using (var page = new ChartAreasPage())
			{
				page.OnSelectionChange(area);
				Find<CheckBox>(page, "checkBoxWallXY").Checked = false;
				Find<NumericUpDown>(page, "nudWallWidthXY").Value = 5;
			}
			Assert.False(area.WallXY.Visible);
			Assert.Equal(5, area.WallXY.Width);
		}

		[Fact]
		public void WallRangeEditorOffersTheAreaAxesAsAdjacentWalls()
		{
			var area = new ChartArea();
			var range = new WallRange();
			area.WallRanges.Add(range);
			using (var editor = new WallRangeEditor())
			{
				editor.OnSelectionChange(range);
				var adjacent = Find<CheckedListBox>(editor, "lbAdjacentWallRanges");
				Assert.Equal(2, adjacent.Items.Count);
				adjacent.SetItemChecked(1, true);
				Find<CheckBox>(editor, "checkBoxWallRangeVisible").Checked = false;
			}
			Assert.Same(area.Axes[1], Assert.Single(range.AdjacentAxes));
			Assert.False(range.Visible);
		}
	}
}
