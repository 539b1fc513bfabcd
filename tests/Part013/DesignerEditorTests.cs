/*
 * Drives the chart designer's editor controls in code and checks that each change ends up on the
 * chart item the editor was given. Each test hands an item to an editor through DisplayedObject,
 * OnSelectionChange or AttachObject (or a type, for the style form). It then finds child controls
 * by name with Find and sets them as a user would. Editors that open drop-downs are hosted in a
 * shown Form first. Named templates registered with StyleManager are process-wide, so the tests
 * remove them again.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GrapeCity.ActiveReports.Chart;
using GrapeCity.ActiveReports.Chart.Win;
using GrapeCity.ActiveReports.Chart.Win.Designer;
using GrapeCity.ActiveReports.Chart.Win.Designer.Pages;
using GrapeCity.ActiveReports.Chart.Win.Extensibility;
using GrapeCity.ActiveReports.Chart.Win.Designer.PropertyEditors;
using GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars;
using GrapeCity.ActiveReports.Chart.Win.Designer.ToolBtns;
using GrapeCity.ActiveReports.Chart.Win.Styling;
using GrapeCity.ActiveReports.Chart.Graphics;
using GrapeCity.ActiveReports.Chart.Styling;
using Xunit;

namespace Tests.Part013
{
	/// <summary>The designer's item editors, each changing the chart item it shows (run under xvfb-run).</summary>
	public class DesignerEditorTests
	{
		/// <summary>
		/// Searches every nested container below page and takes the first control with that name. A
		/// missing name throws at the [0] index, and a control of another type throws at the cast.
		/// </summary>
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
				// The combo box looks the item up in its own list by equality, so this fresh item
				// selects the listed Square entry.
				Find<ComboBox>(editor, "comboBoxMarkersShape").SelectedItem = new Utils.FlatComboBoxItem(MarkerStyle.Square, typeof(MarkerStyle));
				Find<NumericUpDown>(editor, "nudMarkerShapeSize").Value = 12;
			}
			// These checks run after the editor is disposed, so they read what was kept on the
			// marker itself.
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
		public void AreasPageViewDropDownStoresTheViewPointIntoTheArea()
		{
			var area = new ChartArea();
			using (var form = new Form())
			{
				var page = new ChartAreasPage();
				form.Controls.Add(page);
				// The page sits in a shown form so that its toolbar drop-down can open; the form
				// owns the page and disposes it along with itself.
				form.Show();
				page.OnSelectionChange(area);
				var view = Find<ToolBarChartView>(page, "toolBarViewProperties");
				var button = (ToolStripDropDownButton)Find<ToolStrip>(view, "toolStrip").Items["viewButton"];
				button.ShowDropDown();
				Find<NumericUpDown>(view.ProjectionControl, "nudVR").Value = 30;
				Find<NumericUpDown>(view.ProjectionControl, "nudZDepth").Value = 0.5m;
				// While the drop-down is open the area still has its old rotation of 0, so the
				// spinner values have not been written back yet.
				Assert.Equal(0f, area.Projection.VerticalRotation);
				button.DropDown.Close();
			}
			// Once the drop-down is closed and the form disposed, the area holds rotation 30 and
			// depth ratio 0.5 (a decimal in the spinner, a float in the area).
			Assert.Equal(30f, area.Projection.VerticalRotation);
			Assert.Equal(0.5f, area.ZDepthRatio);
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
				// The list offers two entries for this area. Checking index 1 must make Axes[1]
				// the range's only adjacent axis, so the list follows the area's axis order.
				Assert.Equal(2, adjacent.Items.Count);
				adjacent.SetItemChecked(1, true);
				Find<CheckBox>(editor, "checkBoxWallRangeVisible").Checked = false;
			}
			Assert.Same(area.Axes[1], Assert.Single(range.AdjacentAxes));
			Assert.False(range.Visible);
		}
	
		[Fact]
		public void LineToolbarSetsTheDashAndColorAndCopiesAChosenTemplate()
		{
			var line = new Line(Color.Black, 1);
			// The template is registered in the shared StyleManager and is removed again once the
			// toolbar is gone, before the checks run.
			StyleManager.SetValue(typeof(Line), "Wide red", new Line(Color.Red, 4) { Style = LineStyle.DashDot });
			using (var form = new Form())
			{
				var toolbar = new ToolBarLineStyle(true);
				form.Controls.Add(toolbar);
				form.Show();
				toolbar.AttachObject(line);
				var strip = Find<ToolStrip>(toolbar, "tbarLineStyle");
				((ToolStripComboBox)strip.Items["dropDownLineStyle"]).SelectedItem = LineStyle.Dash;
				// Picking Dash in the combo box, in the line above, writes the style straight onto
				// the line.
				Assert.Equal(LineStyle.Dash, line.Style);

				var colors = (ToolStripDropDownButton)strip.Items["lineColorDropDownButton"];
				colors.ShowDropDown();
				// Colour items are keyed by colour name, so the item named Green sets Color.Green.
				colors.DropDown.Items["Green"].PerformClick();
				Assert.Equal(Color.Green, line.Color);

				var templates = (ToolStripDropDownButton)strip.Items["chooseStyleDropDownButton"];
				templates.ShowDropDown();
				// Applying the template copies its style, weight and colour onto the line,
				// overwriting the Dash and Green set above.
				templates.DropDown.Items["Wide red"].PerformClick();
			}
			StyleManager.RemoveValue(typeof(Line), "Wide red");
			Assert.Equal(LineStyle.DashDot, line.Style);
			Assert.Equal(4, line.Weight);
			Assert.Equal(Color.Red, line.Color);
		}

		[Fact]
		public void StyleEditFormRemovesTheStylesTakenOffItsList()
		{
			StyleManager.SetValue(typeof(Title), "Big", new Title());
			StyleManager.SetValue(typeof(Title), "Small", new Title());
			using (var form = new StyleEditForm(typeof(Title)))
			{
				form.Show();
				var list = Find<ListBox>(form, "listBox1");
				Assert.Equal(new object[] { "Big", "Small" }, list.Items.Cast<object>());
				list.SelectedItem = "Big";
				// Clicking button3 with Big selected and then button1 removes Big from
				// StyleManager itself, not only from the list.
				Find<Button>(form, "button3").PerformClick();
				Find<Button>(form, "button1").PerformClick();
			}
			// GetNames takes the type's name and also reports StyleManager.ItemDefault, which the
			// form's list leaves out.
			Assert.Equal(new[] { StyleManager.ItemDefault, "Small" }, StyleManager.GetNames(typeof(Title).Name));
			StyleManager.RemoveValue(typeof(Title), "Small");
		}
	
		[Fact]
		public void PicturePutPickerAnnouncesThePlacementPicked()
		{
			using (var form = new Form())
			{
				var picker = new PicturePutPicker();
				form.Controls.Add(picker);
				form.Show();
				PicturePutStyle picked = PicturePutStyle.Centered;
				// The handler reads PictureAlign from the sender, so the picker has already
				// updated it when Picked is raised; starting from Centered makes a Tile result
				// come only from the handler.
				picker.Picked += (sender, e) => picked = ((PicturePutPicker)sender).PictureAlign;
				Find<Button>(picker, "buttonTiled").PerformClick();
				Assert.Equal(PicturePutStyle.Tile, picked);
			}
		}
	}
}
