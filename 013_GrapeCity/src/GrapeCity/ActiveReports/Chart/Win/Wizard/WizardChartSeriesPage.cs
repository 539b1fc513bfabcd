/*
 * Provides the wizard page for editing a chart's series: a collection editor lists the preview
 * chart's series, and the selected one is shown through its name, its chart type, five
 * data-binding combo panels and a point-data grid. Selecting a series
 * (collectionEditor_SelectionChange) loads all of these from it, and each editor writes back to
 * it: the name and binding combos on validation, the type combo on selection, and the grid through
 * events on the backing DataTable. currentSeries, seriesConfig and pointDataTable are shared by
 * every handler. The grid is rebuilt right away only while its tab is showing; otherwise
 * isPointDataDisplayDelayed postpones the rebuild until the next tab switch. The WizardForm
 * property must be set before the page is entered, because OnEnter and the add and binding
 * handlers read wizardForm.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using GrapeCity.ActiveReports.Chart.Graphics;
using GrapeCity.ActiveReports.Chart.Win.Designer;
using GrapeCity.ActiveReports.Chart.Win.Designer.Controls;
using GrapeCity.ActiveReports.Chart.Win.Globalization;

namespace GrapeCity.ActiveReports.Chart.Win.Wizard
{
    internal class WizardChartSeriesPage : UserControl, IWizardChartPage
	{
        /// <summary>
        /// Width for the numeric X column and for every Y column; the text label column used for
        /// non-XY series is given 80 instead.
        /// </summary>
        const int DEFAULT_COLUMN_WIDTH = 40;

        TabControlEx tabControl1;
        System.ComponentModel.IContainer components;
        GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatTextBox textBoxSeriesName;
        Label labelSeriesName;
        TabPage tabPageCommon;
        TabPage tabPagePointData;
        DataGridView dataGridPointData;
        ToolTip toolTip1;

        private YaPanel panelDataBinding;
        private System.Windows.Forms.Label labelVerticalGap2;

        YaPanel pnlDataSource;
        WizardDataSourceEdit dsEdit;
        Panel pnlFill;

        WizardForm wizardForm = null;
        Panel pnlSeries;
        YaPanel pnlSeriesCollection;
        YaPanel pnlSeriesDetail;
        Label lblSeriesChartType;
        FlatComboBox cboSeriesChartType;
        Label lblVSep;
        private GrapeCity.ActiveReports.Chart.Win.Designer.CollectionEditor seriesColEdit;
        /// <summary>
        /// Line colors handed out in turn by getNextColor; currentColorIdx starts at -1 so the
        /// first call returns index 0.
        /// </summary>
        private Color[] colorMap = { Color.Red, Color.Blue, Color.Green, Color.Yellow };
        private int currentColorIdx = -1;
        
        private Label lblSplit1;
        private Label lblSplit2;
        Series currentSeries = null;
        ChartTypeConfig seriesConfig = null;
        /// <summary>
        /// The series type that the binding combo models were last built for. A selection change
        /// rebuilds the models only when the new series' type differs from this.
        /// </summary>
        ChartType membersChartType = (ChartType)(-1);
        /// <summary>
        /// Rows mirror currentSeries.Points; a hidden PDC.INDEX column holds each row's point
        /// index, so grid edits and deletions can find the matching DataPoint.
        /// </summary>
        DataTable pointDataTable;

        private Panel panelBind1;
        private FlatComboBox comboBoxBind1;
        private Label labelBindValue1;
        private Panel panelBind4;
        private FlatComboBox comboBoxBind4;
        private Label labelBindValue4;
        private Panel panelBind3;
        private FlatComboBox comboBoxBind3;
        private Label labelBindValue3;
        private Panel panelBind2;
        private FlatComboBox comboBoxBind2;
        private Label labelBindValue2;
        private Panel panelBind5;
        private FlatComboBox comboBoxBind5;
        private Label labelBindValue5;

        /// <summary>
        /// The chart type whose type list currently fills cboSeriesChartType; it starts at -1 so
        /// the first populateChartTypeCombo call fills the list.
        /// </summary>
        WizardChartType lastChartType = (WizardChartType)(-1);

        /// <summary>
        /// Set when the point grid needs rebuilding but its tab is not showing;
        /// tabControl1_SelectedIndexChanged does the rebuild and clears the flag.
        /// </summary>
        bool isPointDataDisplayDelayed;
        private Panel panelDataBindContainer;
        private SeriesBinding.BindPanel[] bindPanels;
        /// <summary>
        /// True while collectionEditor_SelectionChange loads a series into the controls, so that
        /// setting cboSeriesChartType does not re-apply the type to the series.
        /// </summary>
        private bool isSelectionChanging;

		public WizardChartSeriesPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            this.Font = DefaultFontFactory.DefaultWinFormsFont;

            LocalizeComponent();

            // The five binding rows are kept in order 1 to 5, matching labels WizardBindValue0 to
            // 4, and every SeriesBinding call is given them together; all of them start hidden.
            bindPanels = new SeriesBinding.BindPanel[]
                {
                    new SeriesBinding.BindPanel(this.panelBind1, this.labelBindValue1, this.comboBoxBind1),
                    new SeriesBinding.BindPanel(this.panelBind2, this.labelBindValue2, this.comboBoxBind2),
                    new SeriesBinding.BindPanel(this.panelBind3, this.labelBindValue3, this.comboBoxBind3),
                    new SeriesBinding.BindPanel(this.panelBind4, this.labelBindValue4, this.comboBoxBind4),
                    new SeriesBinding.BindPanel(this.panelBind5, this.labelBindValue5, this.comboBoxBind5),
                };

            foreach (SeriesBinding.BindPanel bindPanel in bindPanels)
            {
                bindPanel.Panel.Visible = false;
            }

            pointDataTable = new DataTable("Point Data");
            // These handlers are the only path from grid edits back to the series points.
            // RowDeleting fires before the row is removed, so its PDC.INDEX value can still be
            // read.
            pointDataTable.ColumnChanged += new DataColumnChangeEventHandler(PointData_OnColumnChanged);
            pointDataTable.RowDeleting += new DataRowChangeEventHandler(PointData_OnRowDeleted);

            // Tabs stay disabled until the first selection change enables them.
            this.tabControl1.Enabled = false;

        }
        
		private void LocalizeComponent()
		{
            // Runs after InitializeComponent, so these localized texts and tooltips replace the
            // ones the designer loaded from resources.
            this.pnlSeriesCollection.Text = strings.WizardSeriesCollPageSeriesCollection;
            this.labelBindValue1.Text = strings.WizardBindValue0;
            this.labelBindValue2.Text = strings.WizardBindValue1;
            this.labelBindValue3.Text = strings.WizardBindValue2;
            this.labelBindValue4.Text = strings.WizardBindValue3;
            this.labelBindValue5.Text = strings.WizardBindValue4;
            this.panelDataBinding.Text = strings.WizardSeriesCollPageDataBindingToolTip;
            this.labelSeriesName.Text = strings.WizardSeriesCollPageName;
            this.lblSeriesChartType.Text = strings.WizardSeriesCollPageChartType;
            this.pnlSeriesDetail.Text = strings.WizardSeriesCollPageSeriesDetail;
            this.pnlDataSource.Text = strings.WizardDataSourceEditPage;
            this.tabPageCommon.Text = strings.WizardSeriesCollectionEditor;
            this.tabPagePointData.Text = strings.WizardSeriesCollPageSeriesDataPoints;
            this.toolTip1.SetToolTip(this.cboSeriesChartType, strings.WizardSerisCollPageChartTypeToolTip);
            this.toolTip1.SetToolTip(this.textBoxSeriesName, strings.WizardSerisCollPageNameToolTip);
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardChartSeriesPage));
            this.tabControl1 = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.TabControlEx();
            this.tabPageCommon = new System.Windows.Forms.TabPage();
            this.pnlFill = new System.Windows.Forms.Panel();
            this.pnlSeriesCollection = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel();
            this.seriesColEdit = new GrapeCity.ActiveReports.Chart.Win.Designer.CollectionEditor();
            this.lblVSep = new System.Windows.Forms.Label();
            this.pnlSeries = new System.Windows.Forms.Panel();
            this.panelDataBinding = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel();
            this.panelDataBindContainer = new System.Windows.Forms.Panel();
            this.panelBind1 = new System.Windows.Forms.Panel();
            this.comboBoxBind1 = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
            this.labelBindValue1 = new System.Windows.Forms.Label();
            this.panelBind4 = new System.Windows.Forms.Panel();
            this.comboBoxBind4 = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
            this.labelBindValue4 = new System.Windows.Forms.Label();
            this.panelBind3 = new System.Windows.Forms.Panel();
            this.comboBoxBind3 = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
            this.labelBindValue3 = new System.Windows.Forms.Label();
            this.panelBind2 = new System.Windows.Forms.Panel();
            this.comboBoxBind2 = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
            this.labelBindValue2 = new System.Windows.Forms.Label();
            this.panelBind5 = new System.Windows.Forms.Panel();
            this.comboBoxBind5 = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
            this.labelBindValue5 = new System.Windows.Forms.Label();
            this.lblSplit1 = new System.Windows.Forms.Label();
            this.pnlSeriesDetail = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel();
            this.cboSeriesChartType = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
            this.textBoxSeriesName = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatTextBox();
            this.labelSeriesName = new System.Windows.Forms.Label();
            this.lblSeriesChartType = new System.Windows.Forms.Label();
            this.labelVerticalGap2 = new System.Windows.Forms.Label();
            this.lblSplit2 = new System.Windows.Forms.Label();
            this.pnlDataSource = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel();
            this.dsEdit = new GrapeCity.ActiveReports.Chart.Win.Wizard.WizardDataSourceEdit();
            this.tabPagePointData = new System.Windows.Forms.TabPage();
            this.dataGridPointData = new System.Windows.Forms.DataGridView();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPageCommon.SuspendLayout();
            this.pnlFill.SuspendLayout();
            this.pnlSeriesCollection.SuspendLayout();
            this.pnlSeries.SuspendLayout();
            this.panelDataBinding.SuspendLayout();
            this.panelDataBindContainer.SuspendLayout();
            this.panelBind1.SuspendLayout();
            this.panelBind4.SuspendLayout();
            this.panelBind3.SuspendLayout();
            this.panelBind2.SuspendLayout();
            this.panelBind5.SuspendLayout();
            this.pnlSeriesDetail.SuspendLayout();
            this.pnlDataSource.SuspendLayout();
            this.tabPagePointData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridPointData)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.ActiveFrameColor = System.Drawing.Color.AliceBlue;
            this.tabControl1.Controls.Add(this.tabPageCommon);
            this.tabControl1.Controls.Add(this.tabPagePointData);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.InactiveColor = System.Drawing.Color.FromArgb(((int)(((byte)(125)))), ((int)(((byte)(165)))), ((int)(((byte)(224)))));
            this.tabControl1.InactiveFrameColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(225)))), ((int)(((byte)(252)))));
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.OutlineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(45)))), ((int)(((byte)(150)))));
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.TabFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.tabControl1.TextColor = System.Drawing.Color.Black;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageCommon
            // 
            resources.ApplyResources(this.tabPageCommon, "tabPageCommon");
            this.tabPageCommon.BackColor = System.Drawing.Color.AliceBlue;
            this.tabPageCommon.Controls.Add(this.pnlFill);
            this.tabPageCommon.Controls.Add(this.labelVerticalGap2);
            this.tabPageCommon.Controls.Add(this.lblSplit2);
            this.tabPageCommon.Controls.Add(this.pnlDataSource);
            this.tabPageCommon.Name = "tabPageCommon";
            // 
            // pnlFill
            // 
            this.pnlFill.Controls.Add(this.pnlSeriesCollection);
            this.pnlFill.Controls.Add(this.lblVSep);
            this.pnlFill.Controls.Add(this.pnlSeries);
            resources.ApplyResources(this.pnlFill, "pnlFill");
            this.pnlFill.Name = "pnlFill";
            // 
            // pnlSeriesCollection
            // 
            this.pnlSeriesCollection.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
            this.pnlSeriesCollection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSeriesCollection.BorderWidth = 1;
            this.pnlSeriesCollection.Controls.Add(this.seriesColEdit);
            resources.ApplyResources(this.pnlSeriesCollection, "pnlSeriesCollection");
            this.pnlSeriesCollection.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(56)))), ((int)(((byte)(147)))));
            this.pnlSeriesCollection.Expandable = false;
            this.pnlSeriesCollection.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.pnlSeriesCollection.Name = "pnlSeriesCollection";
            this.pnlSeriesCollection.PanelState = GrapeCity.ActiveReports.Chart.Win.Designer.Controls.PanelState.Expanded;
            this.pnlSeriesCollection.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
            this.pnlSeriesCollection.TabStop = false;
            this.pnlSeriesCollection.TitleColor = System.Drawing.Color.White;
            this.pnlSeriesCollection.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // seriesColEdit
            // 
            this.seriesColEdit.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.seriesColEdit, "seriesColEdit");
            this.seriesColEdit.ItemList = null;
            this.seriesColEdit.Name = "seriesColEdit";
            this.seriesColEdit.SelectedItem = null;
            this.seriesColEdit.ItemAdd += new GrapeCity.ActiveReports.Chart.Win.Designer.CollectionEditor.ItemAddEvent(this.collectionEditor_OnItemAddEvent);
            this.seriesColEdit.SelectionChange += new GrapeCity.ActiveReports.Chart.Win.Designer.CollectionEditor.SelectionChangeEvent(this.collectionEditor_SelectionChange);
            // 
            // lblVSep
            // 
            resources.ApplyResources(this.lblVSep, "lblVSep");
            this.lblVSep.Name = "lblVSep";
            // 
            // pnlSeries
            // 
            this.pnlSeries.Controls.Add(this.panelDataBinding);
            this.pnlSeries.Controls.Add(this.lblSplit1);
            this.pnlSeries.Controls.Add(this.pnlSeriesDetail);
            resources.ApplyResources(this.pnlSeries, "pnlSeries");
            this.pnlSeries.Name = "pnlSeries";
            // 
            // panelDataBinding
            // 
            this.panelDataBinding.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
            this.panelDataBinding.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDataBinding.BorderWidth = 1;
            this.panelDataBinding.Controls.Add(this.panelDataBindContainer);
            resources.ApplyResources(this.panelDataBinding, "panelDataBinding");
            this.panelDataBinding.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(56)))), ((int)(((byte)(147)))));
            this.panelDataBinding.Expandable = false;
            this.panelDataBinding.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.panelDataBinding.Name = "panelDataBinding";
            this.panelDataBinding.PanelState = GrapeCity.ActiveReports.Chart.Win.Designer.Controls.PanelState.Expanded;
            this.panelDataBinding.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
            this.panelDataBinding.TabStop = false;
            this.panelDataBinding.TitleColor = System.Drawing.Color.White;
            this.panelDataBinding.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // panelDataBindContainer
            // 
            resources.ApplyResources(this.panelDataBindContainer, "panelDataBindContainer");
            this.panelDataBindContainer.Controls.Add(this.panelBind1);
            this.panelDataBindContainer.Controls.Add(this.panelBind4);
            this.panelDataBindContainer.Controls.Add(this.panelBind3);
            this.panelDataBindContainer.Controls.Add(this.panelBind2);
            this.panelDataBindContainer.Controls.Add(this.panelBind5);
            this.panelDataBindContainer.Name = "panelDataBindContainer";
            // 
            // panelBind1
            // 
            this.panelBind1.Controls.Add(this.comboBoxBind1);
            this.panelBind1.Controls.Add(this.labelBindValue1);
            resources.ApplyResources(this.panelBind1, "panelBind1");
            this.panelBind1.Name = "panelBind1";
            // 
            // comboBoxBind1
            // 
            this.comboBoxBind1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxBind1, "comboBoxBind1");
            this.comboBoxBind1.Name = "comboBoxBind1";
            this.comboBoxBind1.Validated += new System.EventHandler(this.comboBoxBind_Validated);
            // 
            // labelBindValue1
            // 
            resources.ApplyResources(this.labelBindValue1, "labelBindValue1");
            this.labelBindValue1.Name = "labelBindValue1";
            // 
            // panelBind4
            // 
            this.panelBind4.Controls.Add(this.comboBoxBind4);
            this.panelBind4.Controls.Add(this.labelBindValue4);
            resources.ApplyResources(this.panelBind4, "panelBind4");
            this.panelBind4.Name = "panelBind4";
            // 
            // comboBoxBind4
            // 
            this.comboBoxBind4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxBind4, "comboBoxBind4");
            this.comboBoxBind4.Name = "comboBoxBind4";
            this.comboBoxBind4.Validated += new System.EventHandler(this.comboBoxBind_Validated);
            // 
            // labelBindValue4
            // 
            resources.ApplyResources(this.labelBindValue4, "labelBindValue4");
            this.labelBindValue4.Name = "labelBindValue4";
            // 
            // panelBind3
            // 
            this.panelBind3.Controls.Add(this.comboBoxBind3);
            this.panelBind3.Controls.Add(this.labelBindValue3);
            resources.ApplyResources(this.panelBind3, "panelBind3");
            this.panelBind3.Name = "panelBind3";
            // 
            // comboBoxBind3
            // 
            this.comboBoxBind3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxBind3, "comboBoxBind3");
            this.comboBoxBind3.Name = "comboBoxBind3";
            this.comboBoxBind3.Validated += new System.EventHandler(this.comboBoxBind_Validated);
            // 
            // labelBindValue3
            // 
            resources.ApplyResources(this.labelBindValue3, "labelBindValue3");
            this.labelBindValue3.Name = "labelBindValue3";
            // 
            // panelBind2
            // 
            this.panelBind2.Controls.Add(this.comboBoxBind2);
            this.panelBind2.Controls.Add(this.labelBindValue2);
            resources.ApplyResources(this.panelBind2, "panelBind2");
            this.panelBind2.Name = "panelBind2";
            // 
            // comboBoxBind2
            // 
            this.comboBoxBind2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxBind2, "comboBoxBind2");
            this.comboBoxBind2.Name = "comboBoxBind2";
            this.comboBoxBind2.Validated += new System.EventHandler(this.comboBoxBind_Validated);
            // 
            // labelBindValue2
            // 
            resources.ApplyResources(this.labelBindValue2, "labelBindValue2");
            this.labelBindValue2.Name = "labelBindValue2";
            // 
            // panelBind5
            // 
            this.panelBind5.Controls.Add(this.comboBoxBind5);
            this.panelBind5.Controls.Add(this.labelBindValue5);
            resources.ApplyResources(this.panelBind5, "panelBind5");
            this.panelBind5.Name = "panelBind5";
            // 
            // comboBoxBind5
            // 
            this.comboBoxBind5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxBind5, "comboBoxBind5");
            this.comboBoxBind5.Name = "comboBoxBind5";
            this.comboBoxBind5.Validated += new System.EventHandler(this.comboBoxBind_Validated);
            // 
            // labelBindValue5
            // 
            resources.ApplyResources(this.labelBindValue5, "labelBindValue5");
            this.labelBindValue5.Name = "labelBindValue5";
            // 
            // lblSplit1
            // 
            resources.ApplyResources(this.lblSplit1, "lblSplit1");
            this.lblSplit1.Name = "lblSplit1";
            // 
            // pnlSeriesDetail
            // 
            this.pnlSeriesDetail.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
            this.pnlSeriesDetail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSeriesDetail.BorderWidth = 1;
            this.pnlSeriesDetail.Controls.Add(this.cboSeriesChartType);
            this.pnlSeriesDetail.Controls.Add(this.textBoxSeriesName);
            this.pnlSeriesDetail.Controls.Add(this.labelSeriesName);
            this.pnlSeriesDetail.Controls.Add(this.lblSeriesChartType);
            resources.ApplyResources(this.pnlSeriesDetail, "pnlSeriesDetail");
            this.pnlSeriesDetail.EndColor =  System.Drawing.Color.FromArgb(((int) (((byte) (3)))), ((int) (((byte) (56)))), ((int) (((byte) (147)))));
            this.pnlSeriesDetail.Expandable = false;
            this.pnlSeriesDetail.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.pnlSeriesDetail.Name = "pnlSeriesDetail";
            this.pnlSeriesDetail.PanelState = GrapeCity.ActiveReports.Chart.Win.Designer.Controls.PanelState.Expanded;
            this.pnlSeriesDetail.StartColor = System.Drawing.Color.FromArgb(((int) (((byte) (89)))), ((int) (((byte) (135)))), ((int) (((byte) (214)))));
            this.pnlSeriesDetail.TabStop = false;
            this.pnlSeriesDetail.TitleColor = System.Drawing.Color.White;
            this.pnlSeriesDetail.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // cboSeriesChartType
            // 
            this.cboSeriesChartType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboSeriesChartType, "cboSeriesChartType");
            this.cboSeriesChartType.Name = "cboSeriesChartType";
            this.toolTip1.SetToolTip(this.cboSeriesChartType, resources.GetString("cboSeriesChartType.ToolTip"));
            this.cboSeriesChartType.SelectedIndexChanged += new System.EventHandler(this.cboSeriesChartType_SelectedIndexChanged);
            // 
            // textBoxSeriesName
            // 
            resources.ApplyResources(this.textBoxSeriesName, "textBoxSeriesName");
            this.textBoxSeriesName.Name = "textBoxSeriesName";
            this.toolTip1.SetToolTip(this.textBoxSeriesName, resources.GetString("textBoxSeriesName.ToolTip"));
            this.textBoxSeriesName.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxSeriesName_Validating);
            // 
            // labelSeriesName
            // 
            resources.ApplyResources(this.labelSeriesName, "labelSeriesName");
            this.labelSeriesName.Name = "labelSeriesName";
            // 
            // lblSeriesChartType
            // 
            resources.ApplyResources(this.lblSeriesChartType, "lblSeriesChartType");
            this.lblSeriesChartType.Name = "lblSeriesChartType";
            // 
            // labelVerticalGap2
            // 
            resources.ApplyResources(this.labelVerticalGap2, "labelVerticalGap2");
            this.labelVerticalGap2.Name = "labelVerticalGap2";
            // 
            // lblSplit2
            // 
            resources.ApplyResources(this.lblSplit2, "lblSplit2");
            this.lblSplit2.Name = "lblSplit2";
            // 
            // pnlDataSource
            // 
            this.pnlDataSource.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
            this.pnlDataSource.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlDataSource.BorderWidth = 1;
            this.pnlDataSource.Controls.Add(this.dsEdit);
            resources.ApplyResources(this.pnlDataSource, "pnlDataSource");
            this.pnlDataSource.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(56)))), ((int)(((byte)(147)))));
            this.pnlDataSource.Expandable = false;
            this.pnlDataSource.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.pnlDataSource.Name = "pnlDataSource";
            this.pnlDataSource.PanelState = GrapeCity.ActiveReports.Chart.Win.Designer.Controls.PanelState.Expanded;
            this.pnlDataSource.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
            this.pnlDataSource.TabStop = false;
            this.pnlDataSource.TitleColor = System.Drawing.Color.White;
            this.pnlDataSource.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            // 
            // dsEdit
            // 
            resources.ApplyResources(this.dsEdit, "dsEdit");
            this.dsEdit.Name = "dsEdit";
            this.dsEdit.Load += new System.EventHandler(this.dsEdit_Load);
            // 
            // tabPagePointData
            // 
            this.tabPagePointData.BackColor = System.Drawing.Color.AliceBlue;
            this.tabPagePointData.Controls.Add(this.dataGridPointData);
            resources.ApplyResources(this.tabPagePointData, "tabPagePointData");
            this.tabPagePointData.Name = "tabPagePointData";
            // 
            // dataGridPointData
            // 
            this.dataGridPointData.BackgroundColor = System.Drawing.Color.AliceBlue;
            resources.ApplyResources(this.dataGridPointData, "dataGridPointData");
            this.dataGridPointData.Name = "dataGridPointData";
            this.dataGridPointData.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridPointData_DataError);
            // 
            // WizardChartSeriesPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tabControl1);
            this.Name = "WizardChartSeriesPage";
            this.tabControl1.ResumeLayout(false);
            this.tabPageCommon.ResumeLayout(false);
            this.pnlFill.ResumeLayout(false);
            this.pnlSeriesCollection.ResumeLayout(false);
            this.pnlSeries.ResumeLayout(false);
            this.panelDataBinding.ResumeLayout(false);
            this.panelDataBindContainer.ResumeLayout(false);
            this.panelBind1.ResumeLayout(false);
            this.panelBind4.ResumeLayout(false);
            this.panelBind3.ResumeLayout(false);
            this.panelBind2.ResumeLayout(false);
            this.panelBind5.ResumeLayout(false);
            this.pnlSeriesDetail.ResumeLayout(false);
            this.pnlSeriesDetail.PerformLayout();
            this.pnlDataSource.ResumeLayout(false);
            this.tabPagePointData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridPointData)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// The order matters: dsEdit gets the form, the series list is bound to the preview chart,
        /// the type list is filled, and only then is a series selected. Clearing SelectedItem first
        /// makes the assignment of item 0 a change from null, even when item 0 was already
        /// selected.
        /// </summary>
        public WizardForm WizardForm { 
			set 
			{
				wizardForm = value;
				this.dsEdit.WizardForm = value;
				this.seriesColEdit.ItemList = value.PreviewControl.Series;
                this.populateChartTypeCombo(this.wizardForm.CurrentChartTypeDesc);
                if (this.seriesColEdit.ItemCount > 0 )
                {
                    this.seriesColEdit.SelectedItem = null;
                    this.seriesColEdit.SelectedItem = this.seriesColEdit.ItemList[0];
                }
			} 
		}
        

		#region Wizard Pages Methods

        public void OnDatasourceChanged()
        {
            // Only the presence of a selected series and its config is checked; the binding combos
            // are then rebuilt for the new data source.
            object tempChartType = currentSeries;
            if (tempChartType == null) return;
            if (seriesConfig == null) return;

            SeriesBinding.SetComboBoxModels(wizardForm.PreviewControl, seriesConfig, bindPanels);
        }
        #endregion

        /// <summary>
        /// Rebuilds the grid from scratch: an X column (double for XY series, string label
        /// otherwise), then column_count Y columns, then the hidden index column. For example, an
        /// XY config with RequiredSeriesCount 3 gives column_count 2 and the columns X, Y,
        /// Y+postfix+"2" and INDEX.
        /// </summary>
        private void displayPointsData()
        {
            pointDataTable.Clear();
            pointDataTable.Columns.Clear();
            dataGridPointData.Columns.Clear();
            dataGridPointData.AutoGenerateColumns = false;
            // A disabled page or grid gets an empty table, so no stale points remain on view.
            if (!this.tabPagePointData.Enabled || !this.dataGridPointData.Enabled)
            {
                dataGridPointData.DataSource = pointDataTable;
                return;
            }

            // For XY series, one of the required values is the X column, so it is not counted as a
            // Y column.
            int column_count = seriesConfig.RequiredSeriesCount - (this.seriesConfig.IsXY ? 1 : 0);

            try
            {
                DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();

                    if (seriesConfig.IsXY)
                    {
                        pointDataTable.Columns.Add(PDC.X_VALUE, typeof(double));
                        col.Width = DEFAULT_COLUMN_WIDTH;
                        col.HeaderText = string.Format(GrapeCity.ActiveReports.Chart.Win.Globalization.strings.WizardSeriesPageDataPointsXColumnName, new object[] {});
                        col.DataPropertyName = PDC.X_VALUE;
                    }
                    else
                    {
                        pointDataTable.Columns.Add(PDC.X_VALUE, typeof(string));
                        col.Width = 80;
                        col.HeaderText = string.Format(GrapeCity.ActiveReports.Chart.Win.Globalization.strings.WizardSeriesPageDataPointsLabelColumnName, new object[] {});
                        col.DataPropertyName = PDC.X_VALUE;
                    }
                    this.dataGridPointData.Columns.Add(col);

                for (int i = 0; i < column_count; i++)
                {
                    string colName = string.Empty;
                    colName = PDC.Y_VALUE;
                    // The first Y column has the bare name; later ones add the postfix and a
                    // 1-based number, so i = 1 gives PDC.Y_VALUE + postfix + "2".
                    if (i > 0)
                    {
                        colName += PDC.Y_VALUE_POSTFIX + (i + 1).ToString();
                    }
                    pointDataTable.Columns.Add(colName, typeof(double));

                    col = new DataGridViewTextBoxColumn();
                    col.Width = DEFAULT_COLUMN_WIDTH;
                    col.HeaderText = colName;
                    col.DataPropertyName = colName;

                    this.dataGridPointData.Columns.Add(col);
                }

                // The table column stays writable so that PointData_OnColumnChanged can assign
                // indexes to new rows and PointData_OnRowDeleted can renumber them; in the grid it
                // is hidden and read-only.
                pointDataTable.Columns.Add(PDC.INDEX, typeof(int)).ReadOnly = false;

                col = new DataGridViewTextBoxColumn();
                col.Visible = false;
                col.DataPropertyName = PDC.INDEX;
                col.ReadOnly = true;
                this.dataGridPointData.Columns.Add(col);

                // Each row array is X, then column_count Y values, then the point index. Y values
                // beyond column_count are left out, missing ones stay null, and an XY X value that
                // cannot be converted to double becomes null.
                for (int i = 0; i < this.currentSeries.Points.Count; i++)
                {
                    object[] values = new object[column_count + 2];
                    DataPoint point = currentSeries.Points[i];
                    if (this.seriesConfig.IsXY)
                    {
                        try { values[0] = Convert.ToDouble(point.XValue); }
                        catch { values[0] = null; }
                    }
                    else
                        values[0] = Convert.ToString(point.XValue);

                    for (int j = 0; j < point.YValues.Length && j < column_count; j++)
                    {
                        values[j + 1] = point.YValues[j];
                    }
                    values[column_count + 1] = i;
                    pointDataTable.Rows.Add(values);
                }

                this.dataGridPointData.DataSource = this.pointDataTable;
            }
            catch
            {
                // Any failure while building leaves an empty, still-bound table instead of a
                // half-built grid.
                pointDataTable.Clear();
                pointDataTable.Columns.Clear();
                this.dataGridPointData.DataSource = this.pointDataTable;
            }
        }


		#region Arrangement of WizardChartTypePage

        private void populateChartTypeCombo(ChartTypeDesc typeDesc)
        {
            // The type list is filled only when the wizard's chart type differs from the last one
            // loaded. Old items are cleared before the new ones are added.
            if (this.lastChartType == typeDesc.Type) return;
            this.cboSeriesChartType.Items.Clear();
            // The list holds the type descriptors that share the wizard type's category, SubId and
            // candle flag.
            foreach (ChartTypeDesc item in ChartTypeDesc.GetDescs(typeDesc.Category, typeDesc.SubId, typeDesc.IsCandle))
            {
                this.cboSeriesChartType.Items.Add(item);
            }
            this.lastChartType = typeDesc.Type;
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // The wizard's chart type is read again on every entry; the guard in
            // populateChartTypeCombo skips the refill when it has not changed.
            this.populateChartTypeCombo(this.wizardForm.CurrentChartTypeDesc);
        }
        #endregion


        #region Data Series page
        /// <summary>
        /// Writes one cell edit into the matching DataPoint. A row added in the grid has a DBNull
        /// index, so its first edit appends a new point with valueColumnCount Y values and stores
        /// the returned index. Setting that index raises this event again for the INDEX column,
        /// which the check at the column-index comparison ends early; the renumbering in
        /// PointData_OnRowDeleted ends there too.
        /// </summary>
        protected void PointData_OnColumnChanged(object sender, DataColumnChangeEventArgs args)
        {
            int changedColumnIndex = this.pointDataTable.Columns.IndexOf(args.Column);
            int valueColumnCount = seriesConfig.RequiredSeriesCount - (this.seriesConfig.IsXY ? 1 : 0);

            DBNull originalPointIndex = args.Row[PDC.INDEX] as DBNull;
            if (originalPointIndex != null)
                args.Row[PDC.INDEX] = this.currentSeries.Points.Add(new DataPoint(valueColumnCount));

            if (changedColumnIndex > valueColumnCount) return;

            int index = (int)args.Row[PDC.INDEX];
            DataPoint point = currentSeries.Points[index];
            // Any proposed value that is not a boxed double, such as DBNull, leaves 0.
            double newValue = 0;
            if (args.ProposedValue != null)
            {
                try
                {
                    newValue = (double)args.ProposedValue;
                }
                catch { }
            }

            // Column 0 is X: numeric for XY series, otherwise the proposed value converted to
            // text.
            if (changedColumnIndex == 0)
            {
                if (this.seriesConfig.IsXY)
                    point.XValue = newValue;
                else
                    point.XValue = Convert.ToString(args.ProposedValue);
                return;
            }

            // Grid column n maps to YValues[n - 1], and the array grows if needed. For example, a
            // point with one Y value edited in column 2 gets a new array of length 2 with Ys[1]
            // set.
            double[] Ys = new double[Math.Max(point.YValues.Length, changedColumnIndex)];
            for (int j = 0; j < point.YValues.Length; j++) Ys[j] = point.YValues[j];
            Ys[changedColumnIndex - 1] = newValue;
            point.YValues = new DoubleArray(Ys);
        }

        /// <summary>
        /// Removes the deleted row's point, then shifts the index of every later row down by one to
        /// keep rows and points aligned. Deleting index 2 of five points turns rows 3 and 4 into 2
        /// and 3. Exceptions are swallowed, which includes a row never edited, whose DBNull index
        /// fails the cast.
        /// </summary>
        private void PointData_OnRowDeleted(object sender, DataRowChangeEventArgs args)
        {
            try
            {
                int deletedPointIndex = (int)args.Row[PDC.INDEX];
                DataPoint point = currentSeries.Points[deletedPointIndex];
                currentSeries.Points.Remove(point);

                DataRow[] rows = (DataRow[])pointDataTable.Select(PDC.INDEX + " > " + deletedPointIndex.ToString(), PDC.INDEX + " ASC");
                for (int i = 0; i < rows.Length; i++)
                {
                    DataRow row = rows[i];
                    row[PDC.INDEX] = (int)row[PDC.INDEX] - 1;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Loads the newly selected series into every editor. A null selection disables the detail
        /// panel and the grid and defers the grid rebuild. Layout is suspended while the controls
        /// change.
        /// </summary>
        private void collectionEditor_SelectionChange(Object newSelection)
        {
            currentSeries = newSelection as Series;
            this.tabControl1.Enabled = true;
            dataGridPointData.Enabled = pnlSeries.Enabled = currentSeries != null;
            if (currentSeries == null)
            {
                seriesConfig = null;
                isPointDataDisplayDelayed = true;
                return;
            }

            isSelectionChanging = true;
            tabPageCommon.SuspendLayout();
            seriesConfig = currentSeries.ChartConfig;
            textBoxSeriesName.Text = currentSeries.Name;
            ChartTypeDesc typeDesc = ChartTypeDesc.FromSeries(currentSeries);
            // If the series' type is not among the listed types, the combo is left with nothing
            // selected.
            if (cboSeriesChartType.Items.Contains(typeDesc))
            {
                cboSeriesChartType.SelectedItem = typeDesc;
            }
            else
            {
                cboSeriesChartType.SelectedIndex = -1;
            }
            if (membersChartType != currentSeries.Type)
            {
                SeriesBinding.SetComboBoxModels(wizardForm.PreviewControl, seriesConfig, bindPanels);
                membersChartType = currentSeries.Type;
            }
            // Binding selections are reloaded for each series, even when the combo models were
            // kept.
            SeriesBinding.SetComboBoxMembers(seriesConfig, currentSeries, bindPanels);
            updateDataPointsPageState();
            if (tabControl1.SelectedTab == tabPagePointData)
            {
                displayPointsData();
            }
            else
            {
                isPointDataDisplayDelayed = true;
            }
            tabPageCommon.ResumeLayout(true);
            isSelectionChanging = false;
        }
        
        /// <summary>
        /// Runs on any tab change; a pending rebuild happens once, then the flag is cleared.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isPointDataDisplayDelayed)
            {
                displayPointsData();
                isPointDataDisplayDelayed = false;
            }
        }

        /// <summary>
        /// A series with an X or Y value member set is treated as data-bound, so manual point entry
        /// is turned off. The grid is emptied, its tab disabled, and the view moved off it if it
        /// was showing. An unbound series re-enables the tab and marks the grid for rebuild.
        /// Invalidate repaints the tab headers.
        /// </summary>
        private void updateDataPointsPageState()
        {
            bool isBound = !string.IsNullOrEmpty(this.currentSeries.ValueMemberX) || !string.IsNullOrEmpty(this.currentSeries.ValueMembersY);
            if (isBound && this.tabPagePointData.Enabled)
            {
                if (this.tabControl1.SelectedTab == this.tabPagePointData)
                    this.tabControl1.SelectedTab = this.tabPageCommon;
                this.pointDataTable.Clear();
                this.pointDataTable.Columns.Clear();
                this.dataGridPointData.DataSource = this.pointDataTable;
                this.tabPagePointData.Enabled = false;
                this.tabControl1.Invalidate();
            }
            else if (!isBound && !this.tabPagePointData.Enabled)
            {
                this.isPointDataDisplayDelayed = true;
                this.tabPagePointData.Enabled = true;
                this.tabControl1.Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// An unchanged name does nothing. If renaming throws, validation is cancelled so focus
        /// stays in the box, and the error is shown with the caption of the nearest parent Form.
        /// </summary>
        private void textBoxSeriesName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                    if (this.currentSeries.Name == this.textBoxSeriesName.Text)
                    {
                        return;
                    }
                    this.currentSeries.Name = this.textBoxSeriesName.Text;
                    this.seriesColEdit.UpdateItemName(this.currentSeries);
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                Control parent = this;
                while (!(parent is Form) && parent != null) parent = parent.Parent;
                MessageBox.Show(this, ex.Message, parent != null ? parent.Text : string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Shared by all five binding combos; every panel's selection is written back to the
        /// series, not only the one that changed.
        /// </summary>
        private void comboBoxBind_Validated(object sender, System.EventArgs e)
        {
            if (null != this.currentSeries)
            {
                SeriesBinding.SetFromComboBoxMembers(currentSeries, seriesConfig, bindPanels);
            }
        }

        /// <summary>
        /// Cycles through colorMap: from -1 the calls give indexes 0, 1, 2, 3, then 0 again.
        /// </summary>
        private Color getNextColor()
        {
			this.currentColorIdx = (this.currentColorIdx + 1) % this.colorMap.Length;
            return this.colorMap[currentColorIdx];
        }

        /// <summary>
        /// Builds the series that the collection editor adds. It uses the preview chart's first
        /// chart area and legend and the wizard's current chart type. Bar and StepBar series take
        /// the chart's palette; other types use Distinct.
        /// </summary>
        private void collectionEditor_OnItemAddEvent(out object newItem)
        {
            SharpGraph chart = this.wizardForm.PreviewControl;
			Series series = new Series();
			series.Name = WizardUtils.CreateNewItemName(PDC.SERIES_NAME_POSTFIX, this.seriesColEdit);
			series.Visible = true;
			series.ChartArea = chart.ChartAreas[0];
			series.Legend = chart.Legends[0];
            series.Backdrop = null;
            ChartTypeDesc typeDesc = this.wizardForm.CurrentChartTypeDesc;
            typeDesc.SetType( series );
            series.ColorPalette = series.Type == ChartType.Bar || series.Type == ChartType.StepBar ? chart.ColorPalette : ColorPalette.Distinct;
            foreach (KeyValuePair pair in series.ChartConfig.PropertiesTypes)
            {
                // The LineBorder property gets a dashed 2-weight line in the next cycled color.
                // Any other Line-typed property gets a black 1-weight line; LineBorder is tested
                // first, so it is not also given the black line.
                if (pair.Key == CustomPropertyType.LineBorder.ToString())
				{
                    Line line = new Line();
					line.Color = this.getNextColor();
					line.Style = LineStyle.Dash;
					line.Weight = 2;
					series.Properties[pair.Key] = line;
        		}
        		else if (pair.Value == typeof(Line))
				{
                    Line line = new Line();
					line.Color = Color.Black;
					line.Weight = 1;
					series.Properties[pair.Key] = line;
        		}
        	}
            newItem = series;
        }

        /// <summary>
        /// A FormatException from a cell edit shows a warning and leaves the grid in place; any
        /// other grid data error is rethrown.
        /// </summary>
        private void dataGridPointData_DataError(object sender, DataGridViewDataErrorEventArgs anError)
        {
            string msg = "";

            if (anError.Exception is System.FormatException)
            {
                msg = string.Format(GrapeCity.ActiveReports.Chart.Win.Globalization.strings.InvalidValueFormat, new object[] {});
            }

            if (string.IsNullOrEmpty(msg)) throw anError.Exception;
            MessageBox.Show(msg, "Invalid Value", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }	
	
        /// <summary>
        /// Applies the chosen type to the current series, then rebuilds the config, the binding
        /// models and the members. membersChartType is updated so the next selection change
        /// compares against the new type. The grid is refreshed, or its rebuild deferred if its tab
        /// is hidden.
        /// </summary>
        private void cboSeriesChartType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.isSelectionChanging) return;
            int selectedIndex = this.cboSeriesChartType.SelectedIndex;
            if (selectedIndex < 0) return;
            ChartTypeDesc typeDesc = (ChartTypeDesc)this.cboSeriesChartType.SelectedItem;
            typeDesc.SetType(this.currentSeries);
            this.seriesConfig = currentSeries.ChartConfig;
            SeriesBinding.SetComboBoxModels(wizardForm.PreviewControl, this.seriesConfig, this.bindPanels);
            this.membersChartType = currentSeries.Type;
            SeriesBinding.SetComboBoxMembers(this.seriesConfig, this.currentSeries, this.bindPanels);
            if (tabControl1.SelectedTab == tabPagePointData)
                displayPointsData();
            else
                isPointDataDisplayDelayed = true;
        }

        private void dsEdit_Load(object sender, System.EventArgs e)
        {}
    }
}
