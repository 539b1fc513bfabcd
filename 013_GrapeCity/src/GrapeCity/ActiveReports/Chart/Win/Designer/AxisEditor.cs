/*
 * Provides a tabbed WinForms editor that shows one chart axis and writes each control change
 * straight back to it. OnSelectionChange passes the selected item to attach, which stores it in
 * _currentAxis and fills every control while _isSelectionChanging is set, so the change handlers
 * do not write the loading values back. After that, each handler assigns one axis property.
 * Numeric combo boxes are parsed in Validating through validateDoubleValue, and rejected input is
 * reported by errorProvider1. A fourth tab with parent, derive and placement settings is shown
 * only when the axis is a CustomAxis.
 */
namespace GrapeCity.ActiveReports.Chart.Win.Designer
{
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Drawing;
  using System.Text;
  using System.Windows.Forms;
  using VELROVEX.ActiveReports.Chart.Win.Support;
  using Globalization;
  using Controls;
  using Math = System.Math;
  using Toolbars;

  /// <summary>
  /// Implements IChartItemEditor. Only OnSelectionChange and the CollMgr setter have an effect; the
  /// other members return fixed values or ignore what they are given.
  /// </summary>
  internal class AxisEditor : System.Windows.Forms.UserControl, VELROVEX.ActiveReports.Chart.Win.Support.IChartItemEditor
	{

		#region Constants

		/// <summary>
		/// Largest exponent listed in the scale combo. The constructor adds one entry per exponent
		/// from -12 to 12, 25 entries in all.
		/// </summary>
		private const int MAX_SCALE_POW = 12;

		/// <summary>
		/// CRLF is abbreviation for Carriage Return Line Feed.
		/// </summary>
		private const string CRLF = "\r\n";

		private const string PARENTAXIS_NONE = "(none)";

		#endregion

		#region Controls

		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.TabControlEx tabControl1;
		private System.Windows.Forms.TabPage tabCommon;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox cbVisible;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars.ToolBarLineStyle tbarAxisLine;
		private System.Windows.Forms.RadioButton rbNumeric;
		private System.Windows.Forms.RadioButton rbCategories;
		private System.Windows.Forms.TabPage tabLabels;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatNumericUpDown nudLabelsGap;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatTextBox txtLabels;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars.ToolBarFont tbarLabelsFont;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatTextBox txtLabelsFormat;
		private System.Windows.Forms.CheckBox cbLabelsVisible;
		private System.Windows.Forms.TabPage tabTickmarks;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars.ToolBarFont tbatTitleFont;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatTextBox txtTitle;
		private System.Windows.Forms.TabPage tabCustomAxis;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox cmbParentAxis;
		private System.Windows.Forms.CheckBox cbCustomAxisDeriveMin;
		private System.Windows.Forms.CheckBox cbCustomAxisDeriveMax;
		private AxisTickEditor minorTickEditor;
		private System.Windows.Forms.Label label6;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox comboBoxArrowStyle;
		private System.Windows.Forms.RadioButton rbLogarithmic;
		private System.Windows.Forms.CheckBox cbSmartLabels;
		private AxisTickEditor majorTickEditor;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label10;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox cmbScale;
		private System.Windows.Forms.CheckBox cbDisplayScaleInTitle;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.CheckBox cbDrawAxisInside;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel panelCustomLabelsProp;
		private System.Windows.Forms.Label label12;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox comboBoxAxisPos;
		private System.Windows.Forms.Label label13;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox comboBoxTickOffset;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox comboBoxMin;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox comboBoxMax;
		private System.Windows.Forms.CheckBox checkBoxStaggerLabels;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel panelAxisType;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel yaPanelMajorTick;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel yaPanel2;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel yaPanel1;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel yaPanel3;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel yaPanel4;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox cmbCustomAxisLength;
		private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox cmbCustomAxisLocation;
		private System.Windows.Forms.CheckBox cbLabelsAtBottom;
		private System.ComponentModel.IContainer components;

		#endregion

		#region Initializations

		/// <summary>
		/// Initializes a new instance of the <see cref="AxisEditor"/> class.
		/// </summary>
		public AxisEditor()
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();
			// Runs after InitializeComponent so the localized captions replace the texts that
			// ApplyResources set there.
			this.LocalizeComponent();

			// Keeps entries in the order they are added, ascending by exponent, so index 0 holds
			// exponent -12 and index 12 holds exponent 0.
			this.cmbScale.Sorted = false;

			// fill scale combo with labels
			this.cmbScale.Items.Clear();

			// The Clear above removes the resource strings that InitializeComponent loaded, so
			// every remaining entry is a NamedValue. Both attach and cmbScale_SelectedIndexChanged
			// cast entries with as NamedValue and read Value as a power of ten.
			for (int pow = -MAX_SCALE_POW; pow <= MAX_SCALE_POW; pow++)
			{
				double val = Math.Pow(10, Math.Abs(pow)); // to not display 10^(-2) = 0,0100, rather 0,01
				string s = val.ToString("N4");
				if (pow < 0)
				{
					// For negative exponents, the formatted characters are reversed and rebuilt
					// without the character at index 2 before the prefix is added.
					char[] chars = s.ToCharArray();
					Array.Reverse(chars);
					StringBuilder sb = new StringBuilder(chars.Length);
					sb.Append(chars, 0, 2);
					sb.Append(chars, 3, chars.Length - 3);
					s = sb.ToString();
				}
				s = Math.Pow(10, pow).ToString("N0") + " (10^" + s;
				// Each item pairs its display text with the signed exponent pow. Only pow is read
				// back: attach matches on it, and the scale handler turns it into 10^pow, so pow 3
				// gives 1000.
				this.cmbScale.Items.Add(new NamedValue(s, pow));
			}

			// Populate the Comboboxes
			this.cmbParentAxis.Items.Clear();

			// Arrow Styles
			this.comboBoxArrowStyle.Items.Clear();
			// Three fixed arrow styles. attach selects among them by building a new DisplayItem
			// from the axis Arrow value in the same way.
			foreach (ArrowType t in new object[] { ArrowType.NoArrow, ArrowType.ArrowTail, ArrowType.ArrowHead })
			{
				this.comboBoxArrowStyle.Items.Add(new ChartUiHelpers.DisplayItem(t, typeof(ArrowType)));
			}
		}
		/// <summary>
		/// Replaces the captions of labels, panels, check boxes, radio buttons and tabs with
		/// entries from the strings class. Combo items and other texts keep their resource values.
		/// </summary>
		private void LocalizeComponent()
		{
				this.yaPanel1.Text = strings.bar;
				this.yaPanel2.Text = strings.bas;
				this.yaPanel3.Text = strings.bat;
				this.yaPanel4.Text = strings.bau;
				this.label1.Text = strings.baa;
				this.label2.Text = strings.bab;
				this.label3.Text = strings.bac;
				this.label4.Text = strings.bad;
				this.label5.Text = strings.bae;
				this.label6.Text = strings.baf;
				this.label7.Text = strings.bag;
				this.label8.Text = strings.bah;
				this.label9.Text = strings.bai;
				this.label10.Text = strings.azw;
				this.label11.Text = strings.azx;
				this.label12.Text = strings.azy;
				this.label13.Text = strings.azz;
				this.rbNumeric.Text = strings.bam;
				this.rbCategories.Text = strings.bak;
				this.rbLogarithmic.Text = strings.bal;
				this.panelAxisType.Text = strings.baj;
				this.cbLabelsAtBottom.Text = strings.azr;
				this.cbDrawAxisInside.Text = strings.azq;
				this.cbVisible.Text = strings.azu;
				this.tabCommon.Text = strings.ban;
				this.cbDisplayScaleInTitle.Text = strings.azp;
				this.cbLabelsVisible.Text = strings.azs;
				this.cbSmartLabels.Text = strings.azt;
				this.checkBoxStaggerLabels.Text = strings.azv;
				this.tabLabels.Text = strings.bap;
				this.yaPanelMajorTick.Text = strings.bav;
				this.tabTickmarks.Text = strings.baq;
				this.cbCustomAxisDeriveMin.Text = strings.azo;
				this.cbCustomAxisDeriveMax.Text = strings.azn;
				this.tabCustomAxis.Text = strings.bao;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}

				// Prevent this CE from being located and evaluated as an alive object.
				this._currentAxis = null;
			}
			// Cleared whether or not disposing is true, so the editor no longer holds the
			// collection manager after disposal.
			collMgr = null;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Displays a given <paramref name="value"/> to <paramref name="comboBox"/>.
		/// </summary>
		/// <param name="value">A value to display.</param>
		/// <param name="comboBox">A <see cref="ComboBox"/> instance which is used for displaying a <paramref name="value"/>.</param>
		private void displayValueToCombo(double value, ComboBox comboBox)
		{
			// NaN marks a preset list entry: it selects the first item, which InitializeComponent
			// loads from resources for every combo passed here. validateDoubleValue turns a
			// selected item back into NaN. The combo must hold at least one item, or setting
			// SelectedIndex to 0 throws.
			if (Double.IsNaN(value))
			{
				comboBox.SelectedIndex = 0;
				comboBox.Text = comboBox.SelectedItem.ToString();
			}
			else
				comboBox.Text = value.ToString();
		}

		/// <summary>
		/// Attachs axis to all proprties editors.
		/// </summary>
		/// <param name="axis">Axis which is used to attach to the editor.</param>
		private void attach(AxisBase axis)
		{
			// Set before anything else, so the change events raised while the controls are filled
			// below are ignored by the handlers instead of being written back to the axis.
			this._isSelectionChanging = true;

			this._currentAxis = axis;
			// A null axis disables the whole control, and the branch below detaches the line and
			// label-font toolbars before returning.
			this.Enabled = axis != null;

			// Attach Fonts, Linestyles
			if (axis == null)
			{
				this.tbarAxisLine.AttachObject(null);
				this.tbarLabelsFont.InitFrom(null);
				return;
			}

			// Common
			this.cbVisible.Checked = axis.Visible;
			(axis.AxisType == AxisType.Category ? this.rbCategories : axis.AxisType == AxisType.Linear
				? this.rbNumeric : this.rbLogarithmic).Checked = true;
			// The axis type picks the radio button: Category checks Categories, Linear checks
			// Numeric, and any other type checks Logarithmic.
			this.comboBoxArrowStyle.SelectedItem = new ChartUiHelpers.DisplayItem(axis.Arrow, typeof(ArrowType));
			this.cbDrawAxisInside.Checked = axis.LabelsInside;
			this.cbLabelsAtBottom.Checked = axis.LabelsAtBottom;
			this.cbDisplayScaleInTitle.Checked = axis.DisplayScale;

			this.txtTitle.Text = axis.Title;
			this.tbatTitleFont.InitFrom(axis.TitleFont);
			this.tbarLabelsFont.InitFrom(axis.LabelFont);

			this.txtLabelsFormat.Text = axis.LabelFormat;
			this.tbarAxisLine.AttachObject(axis.Line);

			// Labels
			this.cbLabelsVisible.Checked = axis.LabelsVisible;
			this.checkBoxStaggerLabels.Checked = axis.StaggerLabels;
			this.cbSmartLabels.Checked = axis.SmartLabels;
			// NumericUpDown.Value is a decimal and throws if LabelsGap lies outside the
			// Minimum..Maximum range loaded from resources.
			this.nudLabelsGap.Value = axis.LabelsGap;

			// Tickmarks
			this.majorTickEditor.InitFromTickInfo(axis.MajorTick);
			this.minorTickEditor.InitFromTickInfo(axis.MinorTick);

			// Axis
			this.displayValueToCombo(axis.Min, this.comboBoxMin);
			this.displayValueToCombo(axis.Max, this.comboBoxMax);
			this.displayValueToCombo(axis.Position, this.comboBoxAxisPos);
			this.displayValueToCombo(axis.TickOffset, this.comboBoxTickOffset);

			// Searches the scale entries from the last one down and stops at the first whose
			// 10^Value equals axis.Scale exactly. For example, a scale of 1000 matches exponent 3
			// at index 15, while 250 matches nothing and leaves index at -1.
			int index = -1;
			for (int i = this.cmbScale.Items.Count; --i >= 0 && index < 0; )
			{
				NamedValue si = this.cmbScale.Items[i] as NamedValue;
				if (axis.Scale == Math.Pow(10, si.Value))
					index = i;
			}

			// With no matching entry, the raw number is written as text instead of selecting an
			// item.
			if (index < 0)
				this.cmbScale.Text = axis.Scale.ToString();
			else
				this.cmbScale.SelectedIndex = index;

			// Each label is prefixed with a newline and the first newline is cut off afterwards,
			// so labels A and B become "A", newline, "B". An empty collection gives an empty box.
			StringBuilder sb = new StringBuilder();
			foreach (string label in axis.Labels)
			{
				sb.Append(Environment.NewLine);
				sb.Append(label);
			}
			if (sb.Length > 0)
				this.txtLabels.Text = sb.ToString(Environment.NewLine.Length, sb.Length - Environment.NewLine.Length);
			else
				this.txtLabels.Text = string.Empty;

			// Custom Axis
			CustomAxis ca = axis as CustomAxis;
			if (ca != null)
			{
				this.cbCustomAxisDeriveMin.Checked = ca.MinDerived;
				this.cbCustomAxisDeriveMax.Checked = ca.MaxDerived;

				this.displayValueToCombo(ca.PlacementLength, this.cmbCustomAxisLength);
				this.displayValueToCombo(ca.PlacementLocation, this.cmbCustomAxisLocation);

				this.cmbParentAxis.Items.Clear();
				// The parent choices come from the Axis type converter's standard values, with the
				// custom axis passed as the context instance. Null entries are listed as the
				// "(none)" string, which the parent handler turns back into a null parent because
				// it is not an Axis.
				TypeConverter converter = TypeDescriptor.GetConverter(typeof(Axis));
				MyTypeDescriptorContext td = new MyTypeDescriptorContext();
				td.Instance = ca;
				foreach (AxisBase axisInList in converter.GetStandardValues(td))
				{
					if (axisInList != null)
						cmbParentAxis.Items.Add(axisInList);
					else
						cmbParentAxis.Items.Add("(none)");
				}
				cmbParentAxis.SelectedItem = ca.Parent;

				// The tab is added only if missing and is removed for any other axis type. Its
				// handlers cast _currentAxis to CustomAxis, which relies on the tab being present
				// only for custom axes.
				if (!this.tabControl1.TabPages.Contains(this.tabCustomAxis))
					this.tabControl1.TabPages.Add(this.tabCustomAxis);
			}
			else
				this.tabControl1.TabPages.Remove(this.tabCustomAxis);

			// Select first tab page
			this.tabControl1.SelectedIndex = 0;

			// From here on, control changes come from the user and are written to the axis.
			_isSelectionChanging = false;
		}
		#endregion

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AxisEditor));
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.tabControl1 = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.TabControlEx();
			this.tabCommon = new System.Windows.Forms.TabPage();
			this.yaPanel4 = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel();
			this.tbatTitleFont = new GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars.ToolBarFont();
			this.txtTitle = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatTextBox();
			this.yaPanel3 = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel();
			this.comboBoxArrowStyle = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.tbarAxisLine = new GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars.ToolBarLineStyle();
			this.panelAxisType = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel();
			this.rbNumeric = new System.Windows.Forms.RadioButton();
			this.rbCategories = new System.Windows.Forms.RadioButton();
			this.rbLogarithmic = new System.Windows.Forms.RadioButton();
			this.comboBoxAxisPos = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
			this.cbLabelsAtBottom = new System.Windows.Forms.CheckBox();
			this.cbDrawAxisInside = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cbVisible = new System.Windows.Forms.CheckBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.comboBoxTickOffset = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
			this.comboBoxMin = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
			this.comboBoxMax = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
			this.tabLabels = new System.Windows.Forms.TabPage();
			this.label5 = new System.Windows.Forms.Label();
			this.panelCustomLabelsProp = new System.Windows.Forms.Panel();
			this.txtLabels = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatTextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.cmbScale = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
			this.cbDisplayScaleInTitle = new System.Windows.Forms.CheckBox();
			this.txtLabelsFormat = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.cbLabelsVisible = new System.Windows.Forms.CheckBox();
			this.nudLabelsGap = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatNumericUpDown();
			this.cbSmartLabels = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.tbarLabelsFont = new GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars.ToolBarFont();
			this.checkBoxStaggerLabels = new System.Windows.Forms.CheckBox();
			this.tabTickmarks = new System.Windows.Forms.TabPage();
			this.yaPanel1 = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel();
			this.majorTickEditor = new GrapeCity.ActiveReports.Chart.Win.Designer.AxisTickEditor();
			this.yaPanelMajorTick = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel();
			this.minorTickEditor = new GrapeCity.ActiveReports.Chart.Win.Designer.AxisTickEditor();
			this.tabCustomAxis = new System.Windows.Forms.TabPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.cbCustomAxisDeriveMin = new System.Windows.Forms.CheckBox();
			this.cmbParentAxis = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cbCustomAxisDeriveMax = new System.Windows.Forms.CheckBox();
			this.yaPanel2 = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel();
			this.cmbCustomAxisLocation = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
			this.cmbCustomAxisLength = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabCommon.SuspendLayout();
			this.yaPanel4.SuspendLayout();
			this.yaPanel3.SuspendLayout();
			this.panelAxisType.SuspendLayout();
			this.tabLabels.SuspendLayout();
			this.panelCustomLabelsProp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudLabelsGap)).BeginInit();
			this.tabTickmarks.SuspendLayout();
			this.yaPanel1.SuspendLayout();
			this.yaPanelMajorTick.SuspendLayout();
			this.tabCustomAxis.SuspendLayout();
			this.panel2.SuspendLayout();
			this.yaPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			resources.ApplyResources(this.errorProvider1, "errorProvider1");
			// 
			// tabControl1
			// 
			this.tabControl1.ActiveFrameColor = System.Drawing.Color.AliceBlue;
			this.tabControl1.Controls.Add(this.tabCommon);
			this.tabControl1.Controls.Add(this.tabLabels);
			this.tabControl1.Controls.Add(this.tabTickmarks);
			this.tabControl1.Controls.Add(this.tabCustomAxis);
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.InactiveColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(165)))), ((int)(((byte)(224)))));
			this.tabControl1.InactiveFrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.OutlineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(150)))));
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.TabFont = new System.Drawing.Font("Tahoma", 8F);
			this.tabControl1.TextColor = System.Drawing.Color.Black;
			// 
			// tabCommon
			// 
			this.tabCommon.BackColor = System.Drawing.Color.AliceBlue;
			this.tabCommon.Controls.Add(this.yaPanel4);
			this.tabCommon.Controls.Add(this.yaPanel3);
			this.tabCommon.Controls.Add(this.panelAxisType);
			this.tabCommon.Controls.Add(this.comboBoxAxisPos);
			this.tabCommon.Controls.Add(this.cbLabelsAtBottom);
			this.tabCommon.Controls.Add(this.cbDrawAxisInside);
			this.tabCommon.Controls.Add(this.label3);
			this.tabCommon.Controls.Add(this.label2);
			this.tabCommon.Controls.Add(this.cbVisible);
			this.tabCommon.Controls.Add(this.label12);
			this.tabCommon.Controls.Add(this.label13);
			this.tabCommon.Controls.Add(this.comboBoxTickOffset);
			this.tabCommon.Controls.Add(this.comboBoxMin);
			this.tabCommon.Controls.Add(this.comboBoxMax);
			resources.ApplyResources(this.tabCommon, "tabCommon");
			this.tabCommon.Name = "tabCommon";
			// 
			// yaPanel4
			// 
			resources.ApplyResources(this.yaPanel4, "yaPanel4");
			this.yaPanel4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(150)))));
			this.yaPanel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.yaPanel4.BorderWidth = 1;
			this.yaPanel4.Controls.Add(this.tbatTitleFont);
			this.yaPanel4.Controls.Add(this.txtTitle);
			this.yaPanel4.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(56)))), ((int)(((byte)(147)))));
			this.yaPanel4.Expandable = false;
			this.yaPanel4.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.yaPanel4.Name = "yaPanel4";
			this.yaPanel4.PanelState = GrapeCity.ActiveReports.Chart.Win.Designer.Controls.PanelState.Expanded;
			this.yaPanel4.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
			this.yaPanel4.TabStop = false;
			this.yaPanel4.TitleColor = System.Drawing.Color.White;
			this.yaPanel4.TitleFont = new System.Drawing.Font("Tahoma", 8F);
			// 
			// tbatTitleFont
			// 
			resources.ApplyResources(this.tbatTitleFont, "tbatTitleFont");
			this.tbatTitleFont.IsStyleAvailable = true;
			this.tbatTitleFont.Name = "tbatTitleFont";
			// 
			// txtTitle
			// 
			resources.ApplyResources(this.txtTitle, "txtTitle");
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.TextChanged += new System.EventHandler(this.txtTitle_TextChanged);
			this.txtTitle.Validated += new System.EventHandler(this.txtTitle_Validated);
			// 
			// yaPanel3
			// 
			resources.ApplyResources(this.yaPanel3, "yaPanel3");
			this.yaPanel3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(150)))));
			this.yaPanel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.yaPanel3.BorderWidth = 1;
			this.yaPanel3.Controls.Add(this.comboBoxArrowStyle);
			this.yaPanel3.Controls.Add(this.label6);
			this.yaPanel3.Controls.Add(this.tbarAxisLine);
			this.yaPanel3.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(56)))), ((int)(((byte)(147)))));
			this.yaPanel3.Expandable = false;
			this.yaPanel3.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.yaPanel3.Name = "yaPanel3";
			this.yaPanel3.PanelState = GrapeCity.ActiveReports.Chart.Win.Designer.Controls.PanelState.Expanded;
			this.yaPanel3.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
			this.yaPanel3.TabStop = false;
			this.yaPanel3.TitleColor = System.Drawing.Color.White;
			this.yaPanel3.TitleFont = new System.Drawing.Font("Tahoma", 8F);
			// 
			// comboBoxArrowStyle
			// 
			resources.ApplyResources(this.comboBoxArrowStyle, "comboBoxArrowStyle");
			this.comboBoxArrowStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxArrowStyle.Name = "comboBoxArrowStyle";
			this.comboBoxArrowStyle.SelectedIndexChanged += new System.EventHandler(this.comboBoxArrowStyle_SelectedIndexChanged);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// tbarAxisLine
			// 
			resources.ApplyResources(this.tbarAxisLine, "tbarAxisLine");
			this.tbarAxisLine.IsStyleAvailable = true;
			this.tbarAxisLine.Name = "tbarAxisLine";
			// 
			// panelAxisType
			// 
			this.panelAxisType.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(150)))));
			this.panelAxisType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelAxisType.BorderWidth = 1;
			this.panelAxisType.Controls.Add(this.rbNumeric);
			this.panelAxisType.Controls.Add(this.rbCategories);
			this.panelAxisType.Controls.Add(this.rbLogarithmic);
			this.panelAxisType.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(56)))), ((int)(((byte)(147)))));
			this.panelAxisType.Expandable = false;
			resources.ApplyResources(this.panelAxisType, "panelAxisType");
			this.panelAxisType.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.panelAxisType.Name = "panelAxisType";
			this.panelAxisType.PanelState = GrapeCity.ActiveReports.Chart.Win.Designer.Controls.PanelState.Expanded;
			this.panelAxisType.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
			this.panelAxisType.TabStop = false;
			this.panelAxisType.TitleColor = System.Drawing.Color.White;
			this.panelAxisType.TitleFont = new System.Drawing.Font("Tahoma", 8F);
			// 
			// rbNumeric
			// 
			resources.ApplyResources(this.rbNumeric, "rbNumeric");
			this.rbNumeric.Name = "rbNumeric";
			this.rbNumeric.CheckedChanged += new System.EventHandler(this.axisType_CheckedChanged);
			this.rbNumeric.Validating += new System.ComponentModel.CancelEventHandler(this.axisType_Validating);
			// 
			// rbCategories
			// 
			resources.ApplyResources(this.rbCategories, "rbCategories");
			this.rbCategories.Name = "rbCategories";
			this.rbCategories.CheckedChanged += new System.EventHandler(this.axisType_CheckedChanged);
			this.rbCategories.Validating += new System.ComponentModel.CancelEventHandler(this.axisType_Validating);
			// 
			// rbLogarithmic
			// 
			resources.ApplyResources(this.rbLogarithmic, "rbLogarithmic");
			this.rbLogarithmic.Name = "rbLogarithmic";
			this.rbLogarithmic.CheckedChanged += new System.EventHandler(this.axisType_CheckedChanged);
			this.rbLogarithmic.Validating += new System.ComponentModel.CancelEventHandler(this.axisType_Validating);
			// 
			// comboBoxAxisPos
			// 
			resources.ApplyResources(this.comboBoxAxisPos, "comboBoxAxisPos");
			this.comboBoxAxisPos.Items.AddRange(new object[] {
            resources.GetString("comboBoxAxisPos.Items")});
			this.comboBoxAxisPos.Name = "comboBoxAxisPos";
			this.comboBoxAxisPos.Validating += new System.ComponentModel.CancelEventHandler(this.comboBoxAxisPos_Validating);
			this.comboBoxAxisPos.Validated += new System.EventHandler(this.field_Validated);
			// 
			// cbLabelsAtBottom
			// 
			resources.ApplyResources(this.cbLabelsAtBottom, "cbLabelsAtBottom");
			this.cbLabelsAtBottom.Name = "cbLabelsAtBottom";
			this.cbLabelsAtBottom.CheckedChanged += new System.EventHandler(this.cbLabelsAtBottom_CheckedChanged);
			// 
			// cbDrawAxisInside
			// 
			resources.ApplyResources(this.cbDrawAxisInside, "cbDrawAxisInside");
			this.cbDrawAxisInside.Name = "cbDrawAxisInside";
			this.cbDrawAxisInside.CheckedChanged += new System.EventHandler(this.cbDrawAxisInside_CheckedChanged);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// cbVisible
			// 
			resources.ApplyResources(this.cbVisible, "cbVisible");
			this.cbVisible.Name = "cbVisible";
			this.cbVisible.CheckedChanged += new System.EventHandler(this.cbVisible_CheckedChanged);
			// 
			// label12
			// 
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			// 
			// label13
			// 
			resources.ApplyResources(this.label13, "label13");
			this.label13.Name = "label13";
			// 
			// comboBoxTickOffset
			// 
			resources.ApplyResources(this.comboBoxTickOffset, "comboBoxTickOffset");
			this.comboBoxTickOffset.Items.AddRange(new object[] {
            resources.GetString("comboBoxTickOffset.Items")});
			this.comboBoxTickOffset.Name = "comboBoxTickOffset";
			this.comboBoxTickOffset.Validating += new System.ComponentModel.CancelEventHandler(this.comboBoxTickOffset_Validating);
			this.comboBoxTickOffset.Validated += new System.EventHandler(this.field_Validated);
			// 
			// comboBoxMin
			// 
			resources.ApplyResources(this.comboBoxMin, "comboBoxMin");
			this.comboBoxMin.Items.AddRange(new object[] {
            resources.GetString("comboBoxMin.Items")});
			this.comboBoxMin.Name = "comboBoxMin";
			this.comboBoxMin.Validating += new System.ComponentModel.CancelEventHandler(this.comboBoxMin_Validating);
			this.comboBoxMin.Validated += new System.EventHandler(this.field_Validated);
			// 
			// comboBoxMax
			// 
			resources.ApplyResources(this.comboBoxMax, "comboBoxMax");
			this.comboBoxMax.Items.AddRange(new object[] {
            resources.GetString("comboBoxMax.Items")});
			this.comboBoxMax.Name = "comboBoxMax";
			this.comboBoxMax.Validating += new System.ComponentModel.CancelEventHandler(this.comboBoxMax_Validating);
			this.comboBoxMax.Validated += new System.EventHandler(this.field_Validated);
			// 
			// tabLabels
			// 
			this.tabLabels.BackColor = System.Drawing.Color.AliceBlue;
			this.tabLabels.Controls.Add(this.label5);
			this.tabLabels.Controls.Add(this.panelCustomLabelsProp);
			this.tabLabels.Controls.Add(this.cbLabelsVisible);
			this.tabLabels.Controls.Add(this.nudLabelsGap);
			this.tabLabels.Controls.Add(this.cbSmartLabels);
			this.tabLabels.Controls.Add(this.label4);
			this.tabLabels.Controls.Add(this.tbarLabelsFont);
			this.tabLabels.Controls.Add(this.checkBoxStaggerLabels);
			resources.ApplyResources(this.tabLabels, "tabLabels");
			this.tabLabels.Name = "tabLabels";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// panelCustomLabelsProp
			// 
			resources.ApplyResources(this.panelCustomLabelsProp, "panelCustomLabelsProp");
			this.panelCustomLabelsProp.Controls.Add(this.txtLabels);
			this.panelCustomLabelsProp.Controls.Add(this.label10);
			this.panelCustomLabelsProp.Controls.Add(this.label11);
			this.panelCustomLabelsProp.Controls.Add(this.cmbScale);
			this.panelCustomLabelsProp.Controls.Add(this.cbDisplayScaleInTitle);
			this.panelCustomLabelsProp.Controls.Add(this.txtLabelsFormat);
			this.panelCustomLabelsProp.Controls.Add(this.label7);
			this.panelCustomLabelsProp.Name = "panelCustomLabelsProp";
			// 
			// txtLabels
			// 
			this.txtLabels.AcceptsReturn = true;
			resources.ApplyResources(this.txtLabels, "txtLabels");
			this.txtLabels.Name = "txtLabels";
			this.txtLabels.Validated += new System.EventHandler(this.txtLabels_Validated);
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// cmbScale
			// 
			resources.ApplyResources(this.cmbScale, "cmbScale");
			this.cmbScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbScale.Items.AddRange(new object[] {
            resources.GetString("cmbScale.Items"),
            resources.GetString("cmbScale.Items1"),
            resources.GetString("cmbScale.Items2"),
            resources.GetString("cmbScale.Items3"),
            resources.GetString("cmbScale.Items4"),
            resources.GetString("cmbScale.Items5"),
            resources.GetString("cmbScale.Items6"),
            resources.GetString("cmbScale.Items7"),
            resources.GetString("cmbScale.Items8"),
            resources.GetString("cmbScale.Items9"),
            resources.GetString("cmbScale.Items10"),
            resources.GetString("cmbScale.Items11"),
            resources.GetString("cmbScale.Items12")});
			this.cmbScale.Name = "cmbScale";
			this.cmbScale.SelectedIndexChanged += new System.EventHandler(this.cmbScale_SelectedIndexChanged);
			// 
			// cbDisplayScaleInTitle
			// 
			resources.ApplyResources(this.cbDisplayScaleInTitle, "cbDisplayScaleInTitle");
			this.cbDisplayScaleInTitle.Name = "cbDisplayScaleInTitle";
			this.cbDisplayScaleInTitle.CheckedChanged += new System.EventHandler(this.cbDisplayScaleInTitle_CheckedChanged);
			// 
			// txtLabelsFormat
			// 
			resources.ApplyResources(this.txtLabelsFormat, "txtLabelsFormat");
			this.txtLabelsFormat.Name = "txtLabelsFormat";
			this.txtLabelsFormat.Validating += new System.ComponentModel.CancelEventHandler(this.txtLabelsFormat_Validating);
			this.txtLabelsFormat.Validated += new System.EventHandler(this.field_Validated);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// cbLabelsVisible
			// 
			resources.ApplyResources(this.cbLabelsVisible, "cbLabelsVisible");
			this.cbLabelsVisible.Name = "cbLabelsVisible";
			this.cbLabelsVisible.CheckedChanged += new System.EventHandler(this.cbLabelsVisible_CheckedChanged);
			// 
			// nudLabelsGap
			// 
			resources.ApplyResources(this.nudLabelsGap, "nudLabelsGap");
			this.nudLabelsGap.Name = "nudLabelsGap";
			this.nudLabelsGap.ValueChanged += new System.EventHandler(this.nudLabelsGap_ValueChanged);
			this.nudLabelsGap.Validated += new System.EventHandler(this.nudLabelsGap_ValueChanged);
			// 
			// cbSmartLabels
			// 
			resources.ApplyResources(this.cbSmartLabels, "cbSmartLabels");
			this.cbSmartLabels.Name = "cbSmartLabels";
			this.cbSmartLabels.CheckedChanged += new System.EventHandler(this.cbSmartLabels_CheckedChanged);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// tbarLabelsFont
			// 
			resources.ApplyResources(this.tbarLabelsFont, "tbarLabelsFont");
			this.tbarLabelsFont.IsStyleAvailable = false;
			this.tbarLabelsFont.Name = "tbarLabelsFont";
			// 
			// checkBoxStaggerLabels
			// 
			resources.ApplyResources(this.checkBoxStaggerLabels, "checkBoxStaggerLabels");
			this.checkBoxStaggerLabels.Name = "checkBoxStaggerLabels";
			this.checkBoxStaggerLabels.CheckedChanged += new System.EventHandler(this.checkBoxStaggerLabels_CheckedChanged);
			// 
			// tabTickmarks
			// 
			this.tabTickmarks.BackColor = System.Drawing.Color.AliceBlue;
			this.tabTickmarks.Controls.Add(this.yaPanel1);
			this.tabTickmarks.Controls.Add(this.yaPanelMajorTick);
			resources.ApplyResources(this.tabTickmarks, "tabTickmarks");
			this.tabTickmarks.Name = "tabTickmarks";
			// 
			// yaPanel1
			// 
			resources.ApplyResources(this.yaPanel1, "yaPanel1");
			this.yaPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(150)))));
			this.yaPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.yaPanel1.BorderWidth = 1;
			this.yaPanel1.Controls.Add(this.majorTickEditor);
			this.yaPanel1.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(56)))), ((int)(((byte)(147)))));
			this.yaPanel1.Expandable = false;
			this.yaPanel1.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.yaPanel1.Name = "yaPanel1";
			this.yaPanel1.PanelState = GrapeCity.ActiveReports.Chart.Win.Designer.Controls.PanelState.Expanded;
			this.yaPanel1.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
			this.yaPanel1.TabStop = false;
			this.yaPanel1.TitleColor = System.Drawing.Color.White;
			this.yaPanel1.TitleFont = new System.Drawing.Font("Tahoma", 8F);
			// 
			// majorTickEditor
			// 
			resources.ApplyResources(this.majorTickEditor, "majorTickEditor");
			this.majorTickEditor.Name = "majorTickEditor";
			// 
			// yaPanelMajorTick
			// 
			resources.ApplyResources(this.yaPanelMajorTick, "yaPanelMajorTick");
			this.yaPanelMajorTick.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(150)))));
			this.yaPanelMajorTick.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.yaPanelMajorTick.BorderWidth = 1;
			this.yaPanelMajorTick.Controls.Add(this.minorTickEditor);
			this.yaPanelMajorTick.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(56)))), ((int)(((byte)(147)))));
			this.yaPanelMajorTick.Expandable = false;
			this.yaPanelMajorTick.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.yaPanelMajorTick.Name = "yaPanelMajorTick";
			this.yaPanelMajorTick.PanelState = GrapeCity.ActiveReports.Chart.Win.Designer.Controls.PanelState.Expanded;
			this.yaPanelMajorTick.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
			this.yaPanelMajorTick.TabStop = false;
			this.yaPanelMajorTick.TitleColor = System.Drawing.Color.White;
			this.yaPanelMajorTick.TitleFont = new System.Drawing.Font("Tahoma", 8F);
			// 
			// minorTickEditor
			// 
			resources.ApplyResources(this.minorTickEditor, "minorTickEditor");
			this.minorTickEditor.Name = "minorTickEditor";
			// 
			// tabCustomAxis
			// 
			this.tabCustomAxis.BackColor = System.Drawing.Color.AliceBlue;
			this.tabCustomAxis.Controls.Add(this.panel2);
			resources.ApplyResources(this.tabCustomAxis, "tabCustomAxis");
			this.tabCustomAxis.Name = "tabCustomAxis";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.cbCustomAxisDeriveMin);
			this.panel2.Controls.Add(this.cmbParentAxis);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.cbCustomAxisDeriveMax);
			this.panel2.Controls.Add(this.yaPanel2);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// cbCustomAxisDeriveMin
			// 
			resources.ApplyResources(this.cbCustomAxisDeriveMin, "cbCustomAxisDeriveMin");
			this.cbCustomAxisDeriveMin.Name = "cbCustomAxisDeriveMin";
			this.cbCustomAxisDeriveMin.CheckedChanged += new System.EventHandler(this.cbCustomAxisDeriveMin_CheckedChanged);
			// 
			// cmbParentAxis
			// 
			resources.ApplyResources(this.cmbParentAxis, "cmbParentAxis");
			this.cmbParentAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbParentAxis.Items.AddRange(new object[] {
            resources.GetString("cmbParentAxis.Items"),
            resources.GetString("cmbParentAxis.Items1"),
            resources.GetString("cmbParentAxis.Items2")});
			this.cmbParentAxis.Name = "cmbParentAxis";
			this.cmbParentAxis.SelectedIndexChanged += new System.EventHandler(this.cmbParentAxis_SelectedIndexChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// cbCustomAxisDeriveMax
			// 
			resources.ApplyResources(this.cbCustomAxisDeriveMax, "cbCustomAxisDeriveMax");
			this.cbCustomAxisDeriveMax.Name = "cbCustomAxisDeriveMax";
			this.cbCustomAxisDeriveMax.CheckedChanged += new System.EventHandler(this.cbCustomAxisDeriveMax_CheckedChanged);
			// 
			// yaPanel2
			// 
			this.yaPanel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(150)))));
			this.yaPanel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.yaPanel2.BorderWidth = 1;
			this.yaPanel2.Controls.Add(this.cmbCustomAxisLocation);
			this.yaPanel2.Controls.Add(this.cmbCustomAxisLength);
			this.yaPanel2.Controls.Add(this.label8);
			this.yaPanel2.Controls.Add(this.label9);
			this.yaPanel2.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(56)))), ((int)(((byte)(147)))));
			this.yaPanel2.Expandable = false;
			resources.ApplyResources(this.yaPanel2, "yaPanel2");
			this.yaPanel2.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.yaPanel2.Name = "yaPanel2";
			this.yaPanel2.PanelState = GrapeCity.ActiveReports.Chart.Win.Designer.Controls.PanelState.Expanded;
			this.yaPanel2.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
			this.yaPanel2.TabStop = false;
			this.yaPanel2.TitleColor = System.Drawing.Color.White;
			this.yaPanel2.TitleFont = new System.Drawing.Font("Tahoma", 8F);
			// 
			// cmbCustomAxisLocation
			// 
			resources.ApplyResources(this.cmbCustomAxisLocation, "cmbCustomAxisLocation");
			this.cmbCustomAxisLocation.Items.AddRange(new object[] {
            resources.GetString("cmbCustomAxisLocation.Items")});
			this.cmbCustomAxisLocation.Name = "cmbCustomAxisLocation";
			this.cmbCustomAxisLocation.Validating += new System.ComponentModel.CancelEventHandler(this.cmbCustomAxisLocation_Validating);
			// 
			// cmbCustomAxisLength
			// 
			resources.ApplyResources(this.cmbCustomAxisLength, "cmbCustomAxisLength");
			this.cmbCustomAxisLength.Items.AddRange(new object[] {
            resources.GetString("cmbCustomAxisLength.Items")});
			this.cmbCustomAxisLength.Name = "cmbCustomAxisLength";
			this.cmbCustomAxisLength.Validating += new System.ComponentModel.CancelEventHandler(this.cmbCustomAxisLength_Validating);
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// AxisEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.tabControl1);
			this.Name = "AxisEditor";
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabCommon.ResumeLayout(false);
			this.tabCommon.PerformLayout();
			this.yaPanel4.ResumeLayout(false);
			this.yaPanel4.PerformLayout();
			this.yaPanel3.ResumeLayout(false);
			this.panelAxisType.ResumeLayout(false);
			this.panelAxisType.PerformLayout();
			this.tabLabels.ResumeLayout(false);
			this.tabLabels.PerformLayout();
			this.panelCustomLabelsProp.ResumeLayout(false);
			this.panelCustomLabelsProp.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudLabelsGap)).EndInit();
			this.tabTickmarks.ResumeLayout(false);
			this.yaPanel1.ResumeLayout(false);
			this.yaPanelMajorTick.ResumeLayout(false);
			this.tabCustomAxis.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.yaPanel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Members
		/// <summary>
		/// Gets Axis title.
		/// </summary>
		public string Title
		{
			// Reads the title straight from the text box, so it reflects typed text before
			// validation too.
			get { return this.txtTitle.Text; }
		}
		#endregion

		#region Private Members
		/// <summary>
		/// Collection editor supplied through CollMgr. txtTitle_Validated asks it to refresh the
		/// axis name and skips that step while it is null.
		/// </summary>
		private CollectionEditor collMgr;

		/// <summary>
		/// Axis currently shown and edited. attach sets it, and the whole control is disabled while
		/// it is null.
		/// </summary>
		private AxisBase _currentAxis = null;
		/// <summary>
		/// True while attach fills the controls. Every handler with a body except field_Validated
		/// returns early while it is set.
		/// </summary>
		private bool _isSelectionChanging;

		#endregion

		#region Getters/Setters
		/// <summary>
		/// Gets current AxisBase object.
		/// </summary>
		public AxisBase CurrentItem
		{
			get{ return _currentAxis; }
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// txtTitle_TextChanged already writes the title on each keystroke; this handler also asks
		/// the collection editor to refresh the axis name once editing ends.
		/// </summary>
		private void txtTitle_Validated(object sender, EventArgs e)
		{
			if (_isSelectionChanging) return;
			this._currentAxis.Title = this.txtTitle.Text;
			if (this.collMgr != null)
				this.collMgr.UpdateItemName(_currentAxis);
		}

		private void cbVisible_CheckedChanged(object sender, EventArgs e)
		{
			if (_isSelectionChanging) return;
			this._currentAxis.Visible = (sender as CheckBox).Checked;
		}

		private void cbDisplayScaleInTitle_CheckedChanged(object sender, EventArgs e)
		{
			if (_isSelectionChanging) return;
			this._currentAxis.DisplayScale = (sender as CheckBox).Checked;
		}

		private void cmbScale_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_isSelectionChanging) return;
			// Defaults to 1 when nothing is selected and the text is blank. A selected entry gives
			// 10 to its stored exponent: index 15 holds exponent 3 and yields 1000. Otherwise the
			// text is parsed with the current culture.
			double scale = 1;
			if (this.cmbScale.SelectedIndex >= 0)
			{
				NamedValue item = this.cmbScale.Items[this.cmbScale.SelectedIndex] as NamedValue;
				scale = Math.Pow(10, item.Value);
			}
			else if (this.cmbScale.Text.Trim() != string.Empty)
				scale = double.Parse(this.cmbScale.Text);
			this._currentAxis.Scale = scale;
		}

		private void axisType_Validating(object sender, CancelEventArgs e)
		{
		}

		private void axisType_CheckedChanged(object sender, EventArgs e)
		{
			if (_isSelectionChanging) return;
			// All three errors are cleared first, so a message from an earlier rejected type does
			// not stay on another button.
			this.errorProvider1.SetError(this.rbCategories, string.Empty);
			this.errorProvider1.SetError(this.rbNumeric, string.Empty);
			this.errorProvider1.SetError(this.rbLogarithmic, string.Empty);

			// The type follows the button that raised the event: Categories gives Category,
			// Numeric gives Linear, and any other sender gives Logarithmic.
			AxisType at = sender == this.rbCategories ? AxisType.Category :
										(sender == this.rbNumeric ? AxisType.Linear : AxisType.Logarithmic);
			try
			{
				this._currentAxis.AxisType = at;
			}
			catch (Exception ex)
			{
				// A type the axis rejects is reported next to the sending button instead of being
				// thrown.
				this.errorProvider1.SetError(sender as Control, ex.Message);
			}
		}

		private void txtTitle_TextChanged(object sender, EventArgs e)
		{
			if (_isSelectionChanging) return;
			_currentAxis.Title = txtTitle.Text;
		}

		private void cbDrawAxisInside_CheckedChanged(object sender, EventArgs e)
		{
			if (_isSelectionChanging) return;
			this._currentAxis.LabelsInside = (sender as CheckBox).Checked;
		}

		private void cbLabelsAtBottom_CheckedChanged(object sender, EventArgs e)
		{
			if (_isSelectionChanging) return;
			this._currentAxis.LabelsAtBottom = (sender as CheckBox).Checked;
		}

		private void comboBoxArrowStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this._isSelectionChanging)
				return;

			// Returns when no axis is attached, before the selected item is cast and applied.
			if (this._currentAxis == null)
				return;

			// Apply changes to the object.
			ChartUiHelpers.DisplayItem ot = (ChartUiHelpers.DisplayItem)this.comboBoxArrowStyle.SelectedItem;
			this._currentAxis.Arrow = (ArrowType)ot.Value;
		}

		private void txtLabels_Validated(object sender, EventArgs e)
		{
			if (_isSelectionChanging) return;
			this._currentAxis.Labels.Clear();
			// Carriage returns are dropped and the text is split on line feeds, so "A\r\nB" gives
			// two labels. An empty box gives one empty label, because Split always returns at
			// least one element.
			this._currentAxis.Labels.AddRange(this.txtLabels.Text.Replace("\r", string.Empty).Split('\n'));
		}

		private void cbLabelsVisible_CheckedChanged(object sender, EventArgs e)
		{
			if (_isSelectionChanging) return;
			_currentAxis.LabelsVisible = cbLabelsVisible.Checked;
		}

		private void nudLabelsGap_ValueChanged(object sender, EventArgs e)
		{
			if (_isSelectionChanging) return;
			// Also wired to Validated. The cast truncates the decimal, so 2.7 would store 2.
			this._currentAxis.LabelsGap = (int)this.nudLabelsGap.Value;
		}

		private void txtLabelsFormat_Validating(object sender, CancelEventArgs e)
		{
			if (_isSelectionChanging) return;
			try
			{
				// If the setter throws, the message is shown and Cancel keeps focus in the box
				// until a format is accepted. field_Validated then clears the message.
				this._currentAxis.LabelFormat = this.txtLabelsFormat.Text;
			}
			catch (Exception ex)
			{
				this.errorProvider1.SetError(sender as Control, ex.Message);
				e.Cancel = true;
			}
		}

		private void cbSmartLabels_CheckedChanged(object sender, EventArgs e)
		{
			if (_isSelectionChanging) return;
			this._currentAxis.SmartLabels = (sender as CheckBox).Checked;
			// The custom labels, scale and format controls are disabled while smart labels are on.
			this.panelCustomLabelsProp.Enabled = !this._currentAxis.SmartLabels;
		}

		private void field_Validated(object sender, EventArgs e)
		{
			// Runs after a Validating that was not cancelled and removes any error left on that
			// control.
			this.errorProvider1.SetError(sender as Control, string.Empty);
		}

		private void comboBoxAxisPos_Validating(object sender, CancelEventArgs e)
		{
			if (_isSelectionChanging) return;
			double position = 0;
			if (validateDoubleValue(sender as Control, e, ref position))
				_currentAxis.Position = position;
		}

		private void comboBoxTickOffset_Validating(object sender, CancelEventArgs e)
		{
			if (_isSelectionChanging) return;
			double offset = 0;
			if (validateDoubleValue(sender as Control, e, ref offset))
				_currentAxis.TickOffset = offset;
		}

		/// <summary>
		/// Shared parser for the numeric combo boxes; it returns true when value holds something to
		/// store. A null sender changes nothing and returns false. A combo with a list entry
		/// selected yields NaN, the marker that displayValueToCombo maps back to index 0. Otherwise
		/// the text is parsed with the current culture and written back normalized, so "1.50" shows
		/// as "1.5" in en-US. A parse failure cancels validation, sets the error and returns false.
		/// </summary>
		private bool validateDoubleValue(Control sender, CancelEventArgs e, ref double value)
		{
			if (sender == null)
			{
				return false;
			}
			else if (sender is ComboBox && (sender as ComboBox).SelectedIndex >= 0)
			{
				value = Double.NaN;
			}
			else
			{
				try
				{
					value = Double.Parse(sender.Text);
					sender.Text = value.ToString();
				}
				catch (Exception exc)
				{
					e.Cancel = true;
					this.errorProvider1.SetError(sender, exc.Message);
					return false;
				}
			}

			return true;
		}

		private void comboBoxMin_Validating(object sender, CancelEventArgs e)
		{
			if (_isSelectionChanging) return;
			double val = 0;
			if (validateDoubleValue(sender as Control, e, ref val))
				_currentAxis.Min = val;
		}

		private void comboBoxMax_Validating(object sender, CancelEventArgs e)
		{
			if (_isSelectionChanging) return;
			double val = 0;
			if (validateDoubleValue(sender as Control, e, ref val))
				_currentAxis.Max = val;
		}

		private void checkBoxStaggerLabels_CheckedChanged(object sender, EventArgs e)
		{
			if (_isSelectionChanging) return;
			this._currentAxis.StaggerLabels = (sender as CheckBox).Checked;
		}

		private void cmbParentAxis_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Any entry that is not an Axis, such as the "(none)" string, sets the parent to null.
			// The cast assumes a custom axis, since attach shows this tab only for one.
			if (_isSelectionChanging) return;
			((CustomAxis)this._currentAxis).Parent = cmbParentAxis.SelectedItem as Axis;
		}

		private void cbCustomAxisDeriveMin_CheckedChanged(object sender, EventArgs e)
		{
			if (_isSelectionChanging) return;
			((CustomAxis)_currentAxis).MinDerived = cbCustomAxisDeriveMin.Checked;
		}

		private void cbCustomAxisDeriveMax_CheckedChanged(object sender, EventArgs e)
		{
			if (_isSelectionChanging) return;
			((CustomAxis)_currentAxis).MaxDerived = cbCustomAxisDeriveMax.Checked;
		}

		private void cmbCustomAxisLocation_Validating(object sender, CancelEventArgs e)
		{
			if (_isSelectionChanging) return;
			double value = 0;
			// As with the other numeric combos, a selected list entry stores NaN here.
			if (validateDoubleValue(sender as Control, e, ref value))
				((CustomAxis)_currentAxis).PlacementLocation = value;
		}

		private void cmbCustomAxisLength_Validating(object sender, CancelEventArgs e)
		{
			if (_isSelectionChanging) return;
			double value = 0;
			if (validateDoubleValue(sender as Control, e, ref value))
				((CustomAxis)_currentAxis).PlacementLength = value;
		}

		#endregion

		#region AxisEditor_IChartElement Members
		/// <summary>
		/// Always declines activation and ignores the collection.
		/// </summary>
		public bool ActivateItem(ArrayList parentCollection)
		{
			return false;
		}
		/// <summary>
		/// The form and chart control passed in are discarded.
		/// </summary>
		public ChartDesignerForm Form
		{
			set {}
		}
		public SharpGraph Control
		{
			set {}
		}
		
		/// <summary>
		/// Stores the collection editor used by txtTitle_Validated; Dispose clears it again.
		/// </summary>
		public CollectionEditor CollMgr
		{
			set{this.collMgr = value;}
		}
		#endregion

		#region AxisEditor_IPropertyEditor Members
		public void OnCollectionChange(CollectionType type)
		{
		}

		/// <summary>
		/// Entry point for showing an item. Anything that is not an AxisBase, including null,
		/// attaches null and disables the editor.
		/// </summary>
		public void OnSelectionChange(object selectedItem)
		{
			this.attach(selectedItem as AxisBase);
		}

		/// <summary>
		/// Never supplies a new item; the out value is always null.
		/// </summary>
		public void OnItemAddEvent(out object newItem)
		{
			newItem = null;
		}
		#endregion

		/// <summary>
		/// Implements the <see cref="System.ComponentModel.ITypeDescriptorContext"/>
		/// and <see cref="System.IServiceProvider"/> interfaces to pass additonal
		/// information to the GetStandardValues method.
		/// </summary>
		internal sealed class MyTypeDescriptorContext : ITypeDescriptorContext, IServiceProvider
		{
			#region Passing in Service

			/// <summary>
			/// This method is needed for the IServiceProvider interface,
			/// but doesn't need to do anything for this example.
			/// </summary>
			/// <param name="serviceType">Not used by this example.</param>
			/// <returns>Returns null for this example.</returns>
			public object GetService(Type serviceType)
			{
				// Offers no services; Instance is the only data this context carries.
				return null;
			}
			#endregion

			#region Finding Out Where You Are

			/// <summary>
			/// Needed for the ITypeDescriptorContext interface. Used by the GetStandardValues
			/// method to find out which component calls this converter.
			/// </summary>
			private object instance;
			// This property is not important for this example, so it only needs to return null.
			public IContainer Container
			{
				get { return null; }
			}
			// This method is not important for this example, so it only needs to return true.
			public bool OnComponentChanging()
			{
				return true;
			}
			// This method is not important for this example, so it doesn't need to do anything.
			public void OnComponentChanged()
			{}
			/// <summary>
			/// Gets the object that is associated with the type descriptor context.
			/// </summary>
			public object Instance
			{
				// attach sets this to the custom axis being edited before asking the Axis
				// converter for its standard values.
				get { return instance; }
				set { instance = value; }
			}
			// This property is not important for this example, so it only needs to return null.
			public PropertyDescriptor PropertyDescriptor
			{
				get { return null; }
			}
			#endregion
		}
	}
}
