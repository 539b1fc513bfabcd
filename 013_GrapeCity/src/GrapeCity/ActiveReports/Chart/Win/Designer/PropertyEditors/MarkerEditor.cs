/*
 * A WinForms panel that edits a chart Marker. The constructor fills the shape, alignment and
 * label-format lists, and the panel stays disabled until a marker arrives through DisplayedObject.
 * Setting DisplayedObject calls displayMarkerData, which copies the marker's values into the
 * controls while isSelectionChanging is raised, so the change handlers fired by those assignments
 * return without writing back. After that, each handler writes one control's value straight into
 * the shared markerData. A label format is written first and then checked with
 * Utils.ValidateFormattedValueTemplate; a failure shows its message through errorProvider1 until
 * fcbLabelFormat_Validated clears it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GrapeCity.ActiveReports.Chart.Win.Designer.Controls;
using GrapeCity.ActiveReports.Chart.Win.Globalization;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.PropertyEditors
{
	internal class MarkerEditor: UserControl, IObjectEditor
	{
		private FlatComboBox fcbLabelFormat;
		private System.Windows.Forms.Label labelMarkerSize;
		private System.Windows.Forms.Label labelDistanceFactor;
		private System.Windows.Forms.Label labelFactor;
		private FlatNumericUpDown nudMarkerShapeSize;
		private FlatNumericUpDown nudDistanceFactor;
		private FlatComboBox comboBoxMarkersShape;
		private System.Windows.Forms.Label labelMarkerShape;
		private System.Windows.Forms.Label labelMarkerLabelFmt;
		private FlatComboBox comboBoxMarkerAlign;
		private System.Windows.Forms.Label labelMarkerAlign;
		private System.Windows.Forms.ErrorProvider errorProvider1;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// True only while displayMarkerData pushes values into the controls; every handler except
		/// fcbLabelFormat_Validated checks it first and returns.
		/// </summary>
		private bool isSelectionChanging;

		/// <summary>
		/// Null when no marker is shown. The handlers use it without a null check, and the panel is
		/// disabled whenever it is null.
		/// </summary>
		private Marker markerData;

		public MarkerEditor()
		{
			InitializeComponent();
			Font = DefaultFontFactory.DefaultWinFormsFont;
			LocalizeComponent();

			// marker type
			MarkerStyle[] markerStyles = (MarkerStyle[])Enum.GetValues( typeof( MarkerStyle ) );
			comboBoxMarkersShape.Items.Clear();
			foreach(MarkerStyle markerStyle in markerStyles)
			{
				// Each item wraps an enum value together with its type. displayMarkerData later
				// selects an entry by building a fresh item for the current value, not by finding
				// the stored one.
				comboBoxMarkersShape.Items.Add(new Utils.FlatComboBoxItem(markerStyle, typeof(MarkerStyle)));
			}

			// marker align
			Alignment[] alignments =new Alignment[] { Alignment.TopRight,			Alignment.TopCenter,	Alignment.TopLeft, 
															Alignment.MiddleRight,	Alignment.MiddleCenter, Alignment.MiddleLeft, 
															Alignment.BottomRight,	Alignment.BottomCenter, Alignment.BottomLeft };
			comboBoxMarkerAlign.Items.Clear();
			foreach(Alignment align in alignments)
			{
				comboBoxMarkerAlign.Items.Add(new Utils.FlatComboBoxItem(align, typeof(Alignment)));
			}

			fcbLabelFormat.Items.Clear();
			fcbLabelFormat.Items.AddRange(Utils.GetFormattedValueTemplates());

			// Enabled is switched on only by displayMarkerData, when it gets a non-null marker.
			Enabled = false;
		}

		private void LocalizeComponent()
		{
			fcbLabelFormat.Text	= strings.MarkerDefaultLabelFormat;
			labelDistanceFactor.Text = strings.MarkerDistanceFactor;
			labelFactor.Text = strings.MarkerFactor;
			labelMarkerAlign.Text	= strings.MarkerAlign;
			labelMarkerLabelFmt.Text = strings.MarkerLabelFormat;
			labelMarkerShape.Text	= strings.MarkerShape;
			labelMarkerSize.Text	= strings.MarkerSize;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MarkerEditor));
			this.fcbLabelFormat = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
			this.labelMarkerSize = new System.Windows.Forms.Label();
			this.nudDistanceFactor = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatNumericUpDown();
			this.labelDistanceFactor = new System.Windows.Forms.Label();
			this.labelFactor = new System.Windows.Forms.Label();
			this.nudMarkerShapeSize = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatNumericUpDown();
			this.comboBoxMarkersShape = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
			this.labelMarkerShape = new System.Windows.Forms.Label();
			this.labelMarkerLabelFmt = new System.Windows.Forms.Label();
			this.comboBoxMarkerAlign = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
			this.labelMarkerAlign = new System.Windows.Forms.Label();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			((System.ComponentModel.ISupportInitialize)(this.nudMarkerShapeSize)).BeginInit();
			this.SuspendLayout();
			// 
			// fcbLabelFormat
			// 
			this.fcbLabelFormat.AccessibleDescription = resources.GetString("fcbLabelFormat.AccessibleDescription");
			this.fcbLabelFormat.AccessibleName = resources.GetString("fcbLabelFormat.AccessibleName");
			this.fcbLabelFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("fcbLabelFormat.Anchor")));
			this.fcbLabelFormat.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("fcbLabelFormat.BackgroundImage")));
			this.fcbLabelFormat.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("fcbLabelFormat.Dock")));
			this.fcbLabelFormat.Enabled = ((bool)(resources.GetObject("fcbLabelFormat.Enabled")));
			this.errorProvider1.SetError(this.fcbLabelFormat, resources.GetString("fcbLabelFormat.Error"));
			this.fcbLabelFormat.Font = DefaultFontFactory.DefaultWinFormsFont;
			this.errorProvider1.SetIconAlignment(this.fcbLabelFormat, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("fcbLabelFormat.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.fcbLabelFormat, ((int)(resources.GetObject("fcbLabelFormat.IconPadding"))));
			this.fcbLabelFormat.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("fcbLabelFormat.ImeMode")));
			this.fcbLabelFormat.IntegralHeight = ((bool)(resources.GetObject("fcbLabelFormat.IntegralHeight")));
			this.fcbLabelFormat.ItemHeight = ((int)(resources.GetObject("fcbLabelFormat.ItemHeight")));
			this.fcbLabelFormat.Location = ((System.Drawing.Point)(resources.GetObject("fcbLabelFormat.Location")));
			this.fcbLabelFormat.MaxDropDownItems = ((int)(resources.GetObject("fcbLabelFormat.MaxDropDownItems")));
			this.fcbLabelFormat.MaxLength = ((int)(resources.GetObject("fcbLabelFormat.MaxLength")));
			this.fcbLabelFormat.Name = "fcbLabelFormat";
			this.fcbLabelFormat.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("fcbLabelFormat.RightToLeft")));
			this.fcbLabelFormat.Size = ((System.Drawing.Size)(resources.GetObject("fcbLabelFormat.Size")));
			this.fcbLabelFormat.TabIndex = ((int)(resources.GetObject("fcbLabelFormat.TabIndex")));
			this.fcbLabelFormat.Text = resources.GetString("fcbLabelFormat.Text");
			this.fcbLabelFormat.Visible = ((bool)(resources.GetObject("fcbLabelFormat.Visible")));
			this.fcbLabelFormat.Validating += new System.ComponentModel.CancelEventHandler(this.fcbLabelFormat_Validating);
			this.fcbLabelFormat.Validated += new System.EventHandler(this.fcbLabelFormat_Validated);
			this.fcbLabelFormat.SelectedIndexChanged += new System.EventHandler(this.fcbLabelFormat_SelectedIndexChanged);
			// 
			// labelMarkerSize
			// 
			this.labelMarkerSize.AccessibleDescription = resources.GetString("labelMarkerSize.AccessibleDescription");
			this.labelMarkerSize.AccessibleName = resources.GetString("labelMarkerSize.AccessibleName");
			this.labelMarkerSize.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelMarkerSize.Anchor")));
			this.labelMarkerSize.AutoSize = ((bool)(resources.GetObject("labelMarkerSize.AutoSize")));
			this.labelMarkerSize.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelMarkerSize.Dock")));
			this.labelMarkerSize.Enabled = ((bool)(resources.GetObject("labelMarkerSize.Enabled")));
			this.errorProvider1.SetError(this.labelMarkerSize, resources.GetString("labelMarkerSize.Error"));
			this.labelMarkerSize.Font = DefaultFontFactory.DefaultWinFormsFont;
			this.errorProvider1.SetIconAlignment(this.labelMarkerSize, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelMarkerSize.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.labelMarkerSize, ((int)(resources.GetObject("labelMarkerSize.IconPadding"))));
			this.labelMarkerSize.Image = ((System.Drawing.Image)(resources.GetObject("labelMarkerSize.Image")));
			this.labelMarkerSize.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelMarkerSize.ImageAlign")));
			this.labelMarkerSize.ImageIndex = ((int)(resources.GetObject("labelMarkerSize.ImageIndex")));
			this.labelMarkerSize.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelMarkerSize.ImeMode")));
			this.labelMarkerSize.Location = ((System.Drawing.Point)(resources.GetObject("labelMarkerSize.Location")));
			this.labelMarkerSize.Name = "labelMarkerSize";
			this.labelMarkerSize.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelMarkerSize.RightToLeft")));
			this.labelMarkerSize.Size = ((System.Drawing.Size)(resources.GetObject("labelMarkerSize.Size")));
			this.labelMarkerSize.TabIndex = ((int)(resources.GetObject("labelMarkerSize.TabIndex")));
			this.labelMarkerSize.Text = resources.GetString("labelMarkerSize.Text");
			this.labelMarkerSize.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelMarkerSize.TextAlign")));
			this.labelMarkerSize.Visible = ((bool)(resources.GetObject("labelMarkerSize.Visible")));
			// 
			// nudDistanceFactor
			// 
			this.nudDistanceFactor.Value = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.nudDistanceFactor.Increment = new System.Decimal(new int[] {
																				1,
																				0,
																				0,
																				65536});
			this.nudDistanceFactor.DecimalPlaces = 1;
			this.nudDistanceFactor.Minimum = new System.Decimal(new int[] {
																			 0,
																			 0,
																			 0,
																			 0});
			this.nudDistanceFactor.Maximum = new System.Decimal(new int[] {
																			 100,
																			 0,
																			 0,
																			 0});
			this.nudDistanceFactor.Location = ((System.Drawing.Point)(resources.GetObject("nudDistanceFactor.Location")));
			this.nudDistanceFactor.Size = ((System.Drawing.Size)(resources.GetObject("nudDistanceFactor.Size")));
			this.nudDistanceFactor.ValueChanged += new System.EventHandler(this.nudDistanceFactor_ValueChanged);
			// 
			// labelDistanceFactor
			// 
			this.labelDistanceFactor.Text = resources.GetString("labelDistanceFactor.Text");
			this.labelDistanceFactor.Location = ((System.Drawing.Point)(resources.GetObject("labelDistanceFactor.Location")));
			this.labelDistanceFactor.Size = ((System.Drawing.Size)(resources.GetObject("labelDistanceFactor.Size")));
			// 
			// labelFactor
			// 
			this.labelFactor.Text = resources.GetString("labelFactor.Text");
			this.labelFactor.Location = ((System.Drawing.Point)(resources.GetObject("labelFactor.Location")));
			this.labelFactor.Size = ((System.Drawing.Size)(resources.GetObject("labelFactor.Size")));
			// 
			// nudMarkerShapeSize
			// 
			this.nudMarkerShapeSize.AccessibleDescription = resources.GetString("nudMarkerShapeSize.AccessibleDescription");
			this.nudMarkerShapeSize.AccessibleName = resources.GetString("nudMarkerShapeSize.AccessibleName");
			this.nudMarkerShapeSize.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("nudMarkerShapeSize.Anchor")));
			this.nudMarkerShapeSize.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("nudMarkerShapeSize.Dock")));
			this.nudMarkerShapeSize.Enabled = ((bool)(resources.GetObject("nudMarkerShapeSize.Enabled")));
			this.errorProvider1.SetError(this.nudMarkerShapeSize, resources.GetString("nudMarkerShapeSize.Error"));
			this.nudMarkerShapeSize.Font = DefaultFontFactory.DefaultWinFormsFont;
			this.errorProvider1.SetIconAlignment(this.nudMarkerShapeSize, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nudMarkerShapeSize.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.nudMarkerShapeSize, ((int)(resources.GetObject("nudMarkerShapeSize.IconPadding"))));
			this.nudMarkerShapeSize.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("nudMarkerShapeSize.ImeMode")));
			this.nudMarkerShapeSize.Location = ((System.Drawing.Point)(resources.GetObject("nudMarkerShapeSize.Location")));
			this.nudMarkerShapeSize.Name = "nudMarkerShapeSize";
			this.nudMarkerShapeSize.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("nudMarkerShapeSize.RightToLeft")));
			this.nudMarkerShapeSize.Size = ((System.Drawing.Size)(resources.GetObject("nudMarkerShapeSize.Size")));
			this.nudMarkerShapeSize.TabIndex = ((int)(resources.GetObject("nudMarkerShapeSize.TabIndex")));
			this.nudMarkerShapeSize.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("nudMarkerShapeSize.TextAlign")));
			this.nudMarkerShapeSize.ThousandsSeparator = ((bool)(resources.GetObject("nudMarkerShapeSize.ThousandsSeparator")));
			this.nudMarkerShapeSize.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("nudMarkerShapeSize.UpDownAlign")));
			this.nudMarkerShapeSize.Visible = ((bool)(resources.GetObject("nudMarkerShapeSize.Visible")));
			this.nudMarkerShapeSize.Validated += new System.EventHandler(this.nudMarkerShapeSize_ValueChanged);
			this.nudMarkerShapeSize.ValueChanged += new System.EventHandler(this.nudMarkerShapeSize_ValueChanged);
			// 
			// comboBoxMarkersShape
			// 
			this.comboBoxMarkersShape.AccessibleDescription = resources.GetString("comboBoxMarkersShape.AccessibleDescription");
			this.comboBoxMarkersShape.AccessibleName = resources.GetString("comboBoxMarkersShape.AccessibleName");
			this.comboBoxMarkersShape.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxMarkersShape.Anchor")));
			this.comboBoxMarkersShape.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxMarkersShape.BackgroundImage")));
			this.comboBoxMarkersShape.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxMarkersShape.Dock")));
			this.comboBoxMarkersShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMarkersShape.Enabled = ((bool)(resources.GetObject("comboBoxMarkersShape.Enabled")));
			this.errorProvider1.SetError(this.comboBoxMarkersShape, resources.GetString("comboBoxMarkersShape.Error"));
			this.comboBoxMarkersShape.Font = DefaultFontFactory.DefaultWinFormsFont;
			this.errorProvider1.SetIconAlignment(this.comboBoxMarkersShape, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("comboBoxMarkersShape.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.comboBoxMarkersShape, ((int)(resources.GetObject("comboBoxMarkersShape.IconPadding"))));
			this.comboBoxMarkersShape.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxMarkersShape.ImeMode")));
			this.comboBoxMarkersShape.IntegralHeight = ((bool)(resources.GetObject("comboBoxMarkersShape.IntegralHeight")));
			this.comboBoxMarkersShape.ItemHeight = ((int)(resources.GetObject("comboBoxMarkersShape.ItemHeight")));
			this.comboBoxMarkersShape.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxMarkersShape.Location")));
			this.comboBoxMarkersShape.MaxDropDownItems = ((int)(resources.GetObject("comboBoxMarkersShape.MaxDropDownItems")));
			this.comboBoxMarkersShape.MaxLength = ((int)(resources.GetObject("comboBoxMarkersShape.MaxLength")));
			this.comboBoxMarkersShape.Name = "comboBoxMarkersShape";
			this.comboBoxMarkersShape.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxMarkersShape.RightToLeft")));
			this.comboBoxMarkersShape.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxMarkersShape.Size")));
			this.comboBoxMarkersShape.TabIndex = ((int)(resources.GetObject("comboBoxMarkersShape.TabIndex")));
			this.comboBoxMarkersShape.Text = resources.GetString("comboBoxMarkersShape.Text");
			this.comboBoxMarkersShape.Visible = ((bool)(resources.GetObject("comboBoxMarkersShape.Visible")));
			this.comboBoxMarkersShape.SelectedIndexChanged += new System.EventHandler(this.comboBoxMarkersShape_SelectedIndexChanged);
			// 
			// labelMarkerShape
			// 
			this.labelMarkerShape.AccessibleDescription = resources.GetString("labelMarkerShape.AccessibleDescription");
			this.labelMarkerShape.AccessibleName = resources.GetString("labelMarkerShape.AccessibleName");
			this.labelMarkerShape.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelMarkerShape.Anchor")));
			this.labelMarkerShape.AutoSize = ((bool)(resources.GetObject("labelMarkerShape.AutoSize")));
			this.labelMarkerShape.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelMarkerShape.Dock")));
			this.labelMarkerShape.Enabled = ((bool)(resources.GetObject("labelMarkerShape.Enabled")));
			this.errorProvider1.SetError(this.labelMarkerShape, resources.GetString("labelMarkerShape.Error"));
			this.labelMarkerShape.Font = DefaultFontFactory.DefaultWinFormsFont;
			this.errorProvider1.SetIconAlignment(this.labelMarkerShape, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelMarkerShape.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.labelMarkerShape, ((int)(resources.GetObject("labelMarkerShape.IconPadding"))));
			this.labelMarkerShape.Image = ((System.Drawing.Image)(resources.GetObject("labelMarkerShape.Image")));
			this.labelMarkerShape.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelMarkerShape.ImageAlign")));
			this.labelMarkerShape.ImageIndex = ((int)(resources.GetObject("labelMarkerShape.ImageIndex")));
			this.labelMarkerShape.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelMarkerShape.ImeMode")));
			this.labelMarkerShape.Location = ((System.Drawing.Point)(resources.GetObject("labelMarkerShape.Location")));
			this.labelMarkerShape.Name = "labelMarkerShape";
			this.labelMarkerShape.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelMarkerShape.RightToLeft")));
			this.labelMarkerShape.Size = ((System.Drawing.Size)(resources.GetObject("labelMarkerShape.Size")));
			this.labelMarkerShape.TabIndex = ((int)(resources.GetObject("labelMarkerShape.TabIndex")));
			this.labelMarkerShape.Text = resources.GetString("labelMarkerShape.Text");
			this.labelMarkerShape.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelMarkerShape.TextAlign")));
			this.labelMarkerShape.Visible = ((bool)(resources.GetObject("labelMarkerShape.Visible")));
			// 
			// labelMarkerLabelFmt
			// 
			this.labelMarkerLabelFmt.AccessibleDescription = resources.GetString("labelMarkerLabelFmt.AccessibleDescription");
			this.labelMarkerLabelFmt.AccessibleName = resources.GetString("labelMarkerLabelFmt.AccessibleName");
			this.labelMarkerLabelFmt.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelMarkerLabelFmt.Anchor")));
			this.labelMarkerLabelFmt.AutoSize = ((bool)(resources.GetObject("labelMarkerLabelFmt.AutoSize")));
			this.labelMarkerLabelFmt.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelMarkerLabelFmt.Dock")));
			this.labelMarkerLabelFmt.Enabled = ((bool)(resources.GetObject("labelMarkerLabelFmt.Enabled")));
			this.errorProvider1.SetError(this.labelMarkerLabelFmt, resources.GetString("labelMarkerLabelFmt.Error"));
			this.labelMarkerLabelFmt.Font = DefaultFontFactory.DefaultWinFormsFont;
			this.errorProvider1.SetIconAlignment(this.labelMarkerLabelFmt, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelMarkerLabelFmt.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.labelMarkerLabelFmt, ((int)(resources.GetObject("labelMarkerLabelFmt.IconPadding"))));
			this.labelMarkerLabelFmt.Image = ((System.Drawing.Image)(resources.GetObject("labelMarkerLabelFmt.Image")));
			this.labelMarkerLabelFmt.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelMarkerLabelFmt.ImageAlign")));
			this.labelMarkerLabelFmt.ImageIndex = ((int)(resources.GetObject("labelMarkerLabelFmt.ImageIndex")));
			this.labelMarkerLabelFmt.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelMarkerLabelFmt.ImeMode")));
			this.labelMarkerLabelFmt.Location = ((System.Drawing.Point)(resources.GetObject("labelMarkerLabelFmt.Location")));
			this.labelMarkerLabelFmt.Name = "labelMarkerLabelFmt";
			this.labelMarkerLabelFmt.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelMarkerLabelFmt.RightToLeft")));
			this.labelMarkerLabelFmt.Size = ((System.Drawing.Size)(resources.GetObject("labelMarkerLabelFmt.Size")));
			this.labelMarkerLabelFmt.TabIndex = ((int)(resources.GetObject("labelMarkerLabelFmt.TabIndex")));
			this.labelMarkerLabelFmt.Text = resources.GetString("labelMarkerLabelFmt.Text");
			this.labelMarkerLabelFmt.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelMarkerLabelFmt.TextAlign")));
			this.labelMarkerLabelFmt.Visible = ((bool)(resources.GetObject("labelMarkerLabelFmt.Visible")));
			// 
			// comboBoxMarkerAlign
			// 
			this.comboBoxMarkerAlign.AccessibleDescription = resources.GetString("comboBoxMarkerAlign.AccessibleDescription");
			this.comboBoxMarkerAlign.AccessibleName = resources.GetString("comboBoxMarkerAlign.AccessibleName");
			this.comboBoxMarkerAlign.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxMarkerAlign.Anchor")));
			this.comboBoxMarkerAlign.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxMarkerAlign.BackgroundImage")));
			this.comboBoxMarkerAlign.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxMarkerAlign.Dock")));
			this.comboBoxMarkerAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMarkerAlign.Enabled = ((bool)(resources.GetObject("comboBoxMarkerAlign.Enabled")));
			this.errorProvider1.SetError(this.comboBoxMarkerAlign, resources.GetString("comboBoxMarkerAlign.Error"));
			this.comboBoxMarkerAlign.Font = DefaultFontFactory.DefaultWinFormsFont;
			this.errorProvider1.SetIconAlignment(this.comboBoxMarkerAlign, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("comboBoxMarkerAlign.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.comboBoxMarkerAlign, ((int)(resources.GetObject("comboBoxMarkerAlign.IconPadding"))));
			this.comboBoxMarkerAlign.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxMarkerAlign.ImeMode")));
			this.comboBoxMarkerAlign.IntegralHeight = ((bool)(resources.GetObject("comboBoxMarkerAlign.IntegralHeight")));
			this.comboBoxMarkerAlign.ItemHeight = ((int)(resources.GetObject("comboBoxMarkerAlign.ItemHeight")));
			this.comboBoxMarkerAlign.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxMarkerAlign.Location")));
			this.comboBoxMarkerAlign.MaxDropDownItems = ((int)(resources.GetObject("comboBoxMarkerAlign.MaxDropDownItems")));
			this.comboBoxMarkerAlign.MaxLength = ((int)(resources.GetObject("comboBoxMarkerAlign.MaxLength")));
			this.comboBoxMarkerAlign.Name = "comboBoxMarkerAlign";
			this.comboBoxMarkerAlign.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxMarkerAlign.RightToLeft")));
			this.comboBoxMarkerAlign.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxMarkerAlign.Size")));
			this.comboBoxMarkerAlign.TabIndex = ((int)(resources.GetObject("comboBoxMarkerAlign.TabIndex")));
			this.comboBoxMarkerAlign.Text = resources.GetString("comboBoxMarkerAlign.Text");
			this.comboBoxMarkerAlign.Visible = ((bool)(resources.GetObject("comboBoxMarkerAlign.Visible")));
			this.comboBoxMarkerAlign.SelectedIndexChanged += new System.EventHandler(this.comboBoxMarkerAlign_SelectedIndexChanged);
			// 
			// labelMarkerAlign
			// 
			this.labelMarkerAlign.AccessibleDescription = resources.GetString("labelMarkerAlign.AccessibleDescription");
			this.labelMarkerAlign.AccessibleName = resources.GetString("labelMarkerAlign.AccessibleName");
			this.labelMarkerAlign.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelMarkerAlign.Anchor")));
			this.labelMarkerAlign.AutoSize = ((bool)(resources.GetObject("labelMarkerAlign.AutoSize")));
			this.labelMarkerAlign.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelMarkerAlign.Dock")));
			this.labelMarkerAlign.Enabled = ((bool)(resources.GetObject("labelMarkerAlign.Enabled")));
			this.errorProvider1.SetError(this.labelMarkerAlign, resources.GetString("labelMarkerAlign.Error"));
			this.labelMarkerAlign.Font = DefaultFontFactory.DefaultWinFormsFont;
			this.errorProvider1.SetIconAlignment(this.labelMarkerAlign, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelMarkerAlign.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.labelMarkerAlign, ((int)(resources.GetObject("labelMarkerAlign.IconPadding"))));
			this.labelMarkerAlign.Image = ((System.Drawing.Image)(resources.GetObject("labelMarkerAlign.Image")));
			this.labelMarkerAlign.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelMarkerAlign.ImageAlign")));
			this.labelMarkerAlign.ImageIndex = ((int)(resources.GetObject("labelMarkerAlign.ImageIndex")));
			this.labelMarkerAlign.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelMarkerAlign.ImeMode")));
			this.labelMarkerAlign.Location = ((System.Drawing.Point)(resources.GetObject("labelMarkerAlign.Location")));
			this.labelMarkerAlign.Name = "labelMarkerAlign";
			this.labelMarkerAlign.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelMarkerAlign.RightToLeft")));
			this.labelMarkerAlign.Size = ((System.Drawing.Size)(resources.GetObject("labelMarkerAlign.Size")));
			this.labelMarkerAlign.TabIndex = ((int)(resources.GetObject("labelMarkerAlign.TabIndex")));
			this.labelMarkerAlign.Text = resources.GetString("labelMarkerAlign.Text");
			this.labelMarkerAlign.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelMarkerAlign.TextAlign")));
			this.labelMarkerAlign.Visible = ((bool)(resources.GetObject("labelMarkerAlign.Visible")));
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			this.errorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProvider1.Icon")));
			// 
			// MarkerEditor
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.fcbLabelFormat);
			this.Controls.Add(this.labelMarkerLabelFmt);
			this.Controls.Add(this.labelMarkerSize);
			this.Controls.Add(this.nudDistanceFactor);
			this.Controls.Add(this.labelDistanceFactor);
			this.Controls.Add(this.labelFactor);
			this.Controls.Add(this.comboBoxMarkersShape);
			this.Controls.Add(this.labelMarkerShape);
			this.Controls.Add(this.nudMarkerShapeSize);
			this.Controls.Add(this.comboBoxMarkerAlign);
			this.Controls.Add(this.labelMarkerAlign);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.errorProvider1.SetError(this, resources.GetString("$this.Error"));
			this.Font = DefaultFontFactory.DefaultWinFormsFont;
			this.errorProvider1.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "MarkerEditor";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			((System.ComponentModel.ISupportInitialize)(this.nudMarkerShapeSize)).EndInit();
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96f,96f);
			this.ResumeLayout(false);
		}
		#endregion

		private void nudDistanceFactor_ValueChanged(object sender, EventArgs e)
		{
			if (isSelectionChanging)
			{
				return;
			}
			// The spinner allows 0 to 100 in steps of 0.1. Its decimal value is narrowed to float,
			// so 2.5 is stored as 2.5f.
			markerData.LabelDistanceFactor = (float)nudDistanceFactor.Value;
		}

		private void comboBoxMarkerAlign_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isSelectionChanging)
			{
				return;
			}
			var item = (Utils.FlatComboBoxItem) comboBoxMarkerAlign.SelectedItem;
			markerData.Label.Alignment = (Alignment)item.Value;
		}

		private void nudMarkerShapeSize_ValueChanged(object sender, EventArgs e)
		{
			if (isSelectionChanging)
			{
				return;
			}
			// The cast truncates the decimal. This handler is also wired to Validated, so leaving
			// the control applies the value again.
			markerData.Size = (int)nudMarkerShapeSize.Value;
		}

		private void comboBoxMarkersShape_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isSelectionChanging)
			{
				return;
			}
			var item = (Utils.FlatComboBoxItem) comboBoxMarkersShape.SelectedItem;
			markerData.Style = (MarkerStyle)item.Value;
		}

		private void fcbLabelFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isSelectionChanging)
			{
				return;
			}

			try
			{
				// The chosen template is stored before it is validated. If validation throws, the
				// marker keeps the format and only the error icon reports the problem.
				markerData.Label.Format = fcbLabelFormat.SelectedItem.ToString();
				Utils.ValidateFormattedValueTemplate(markerData);
			}
			catch (Exception x)
			{
				errorProvider1.SetError(sender as Control, x.Message);
			}
		}

		private void fcbLabelFormat_Validating(object sender, CancelEventArgs e)
		{
			if (isSelectionChanging)
			{
				return;
			}
			try
			{
				// Uses the typed Text, so free-typed formats are checked too. Setting e.Cancel
				// keeps focus on the box until the format passes.
				markerData.Label.Format = fcbLabelFormat.Text;
				Utils.ValidateFormattedValueTemplate(markerData);
			}
			catch (Exception x)
			{
				errorProvider1.SetError(sender as Control, x.Message);
				e.Cancel = true;
			}
		}

		private void fcbLabelFormat_Validated(object sender, EventArgs e)
		{
			// Runs only when Validating did not cancel, and clears an error set by either format
			// path.
			errorProvider1.SetError(sender as Control, String.Empty);
		}

		#region IObjectEditor Members

		public object DisplayedObject
		{
			get
			{
				return markerData;
			}
			set
			{
				displayMarkerData( value as Marker );
			}
		}

		private void displayMarkerData( Marker markerData )
		{
			// Must be raised before any control is assigned, because each assignment below fires
			// one of the handlers above.
			isSelectionChanging = true;

			this.markerData = markerData;
			if ( markerData != null )
			{
				comboBoxMarkerAlign.SelectedItem = new Utils.FlatComboBoxItem( this.markerData.Label.Alignment, typeof( Alignment ) );
				comboBoxMarkersShape.SelectedItem = new Utils.FlatComboBoxItem( this.markerData.Style, typeof( MarkerStyle ) );
				nudMarkerShapeSize.Value = this.markerData.Size;
				fcbLabelFormat.Text = this.markerData.Label.Format;
				nudDistanceFactor.Value = (decimal)this.markerData.LabelDistanceFactor;
			}
			else
			{
				// The null case clears the three combo texts and zeroes the size spinner;
				// nudDistanceFactor keeps its previous value.
				comboBoxMarkerAlign.Text = comboBoxMarkersShape.Text = fcbLabelFormat.Text = string.Empty;
				nudMarkerShapeSize.Value = 0;
			}
			Enabled = markerData != null;
		
			isSelectionChanging = false;
		}

		#endregion
	}
}
