/*
 * Provides the designer page that edits one chart area: its name, view settings and the visibility
 * and width of its three walls. OnSelectionChange stores the selected ChartArea in _currentArea,
 * enables the page and copies the area's values into the controls. Each control's event handler
 * then writes its edit straight back into that same area. The page stays disabled until a
 * ChartArea is selected. The collection editor passed through CollMgr is used to name new areas,
 * refresh a renamed item and select an area handed over by ActivateItem.
 */
namespace GrapeCity.ActiveReports.Chart.Win.Designer.Pages
{
    using VELROVEX.ActiveReports.Chart.Win.Support;
    using GrapeCity.ActiveReports.Chart.Win.Designer.Controls;
    using GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars;
    using GrapeCity.ActiveReports.Chart.Win.Extensibility;
    using GrapeCity.ActiveReports.Chart.Win.Globalization;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    internal class ChartAreasPage : UserControl, IChartItemEditor
    {
        private FlatTextBox textBoxName;
        private Label labelName;
        private YaPanel panel2;
        private ToolBarChartView toolBarViewProperties;
        private CheckBox checkBoxWallXY;
        private CheckBox checkBoxWallXZ;
        private CheckBox checkBoxWallYZ;
        private YaPanel panelWallsProperties;
        private FlatNumericUpDown nudWallWidthXY;
        private FlatNumericUpDown nudWallWidthXZ;
        private FlatNumericUpDown nudWallWidthYZ;
        private ErrorProvider errorProvider1;
        private GroupBox groupBox1;
        private Label label1;
        private GroupBox groupBox2;
        private Label label2;
        private GroupBox groupBox3;
        private Label label3;
        private IContainer components;
        private CollectionEditor collMgr;
        /// <summary>
        /// The area being edited; null until a ChartArea is selected and again after a non-area
        /// selection, in which case the page is disabled.
        /// </summary>
        private ChartArea _currentArea;

        public ChartAreasPage()
        {
            this.InitializeComponent();
            // Moves the name box to the top of the z-order after InitializeComponent has added all
            // controls.
            this.textBoxName.BringToFront();
            this.Font = DefaultFontFactory.DefaultWinFormsFont;
            this.LocalizeComponent();
            // Keeps the page inert until OnSelectionChange receives a ChartArea.
            base.Enabled = false;
        }

        private void LocalizeComponent()
        {
            this.labelName.Text = strings.bbq;
            this.panel2.Text = strings.bbr;
            this.label1.Text = strings.bbn;
            this.label2.Text = strings.bbo;
            this.label3.Text = strings.bbp;
            this.checkBoxWallXZ.Text = strings.bbi;
            this.checkBoxWallXY.Text = strings.bbh;
            this.checkBoxWallYZ.Text = strings.bbj;
            this.groupBox1.Text = strings.bbk;
            this.groupBox2.Text = strings.bbl;
            this.groupBox3.Text = strings.bbm;
            this.panelWallsProperties.Text = strings.bbs;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
                // Drops the references to the collection editor and edited area, which this page
                // does not own.
                this.collMgr = null;
                this._currentArea = null;
            }
            base.Dispose(disposing);
        }

        internal void SetCanvasFactory(Func<Graphics, GrapeCity.ActiveReports.Chart.Graphics.Canvas> canvasFactory)
        {
            // Only forwards the factory; the view toolbar is the only control here that draws with
            // a canvas.
            this.toolBarViewProperties.SetCanvasFactory(canvasFactory);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(ChartAreasPage));
            this.labelName = new Label();
            this.errorProvider1 = new ErrorProvider(this.components);
            this.panel2 = new YaPanel();
            this.toolBarViewProperties = new ToolBarChartView();
            this.textBoxName = new FlatTextBox();
            this.panelWallsProperties = new YaPanel();
            this.groupBox3 = new GroupBox();
            this.label3 = new Label();
            this.checkBoxWallXZ = new CheckBox();
            this.nudWallWidthXZ = new FlatNumericUpDown();
            this.groupBox2 = new GroupBox();
            this.label2 = new Label();
            this.checkBoxWallXY = new CheckBox();
            this.nudWallWidthXY = new FlatNumericUpDown();
            this.groupBox1 = new GroupBox();
            this.nudWallWidthYZ = new FlatNumericUpDown();
            this.checkBoxWallYZ = new CheckBox();
            this.label1 = new Label();
            ((ISupportInitialize) this.errorProvider1).BeginInit();
            this.panel2.SuspendLayout();
            this.panelWallsProperties.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.nudWallWidthXZ.BeginInit();
            this.groupBox2.SuspendLayout();
            this.nudWallWidthXY.BeginInit();
            this.groupBox1.SuspendLayout();
            this.nudWallWidthYZ.BeginInit();
            base.SuspendLayout();
            manager.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            this.errorProvider1.ContainerControl = this;
            manager.ApplyResources(this.errorProvider1, "errorProvider1");
            manager.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = Color.AliceBlue;
            this.panel2.BorderColor = Color.FromArgb(0, 0x2d, 150);
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.BorderWidth = 1;
            this.panel2.Controls.Add(this.toolBarViewProperties);
            this.panel2.EndColor = Color.FromArgb(3, 0x38, 0x93);
            this.panel2.Expandable = false;
            this.panel2.GradientMode = LinearGradientMode.Vertical;
            this.panel2.Name = "panel2";
            this.panel2.PanelState = PanelState.Expanded;
            this.panel2.StartColor = Color.FromArgb(0x59, 0x87, 0xd6);
            this.panel2.TabStop = false;
            this.panel2.TitleColor = Color.White;
            this.panel2.TitleFont = new Font(LocalizationKeys.atj(63710), 9f);
            manager.ApplyResources(this.toolBarViewProperties, "toolBarViewProperties");
            this.toolBarViewProperties.Name = "toolBarViewProperties";
            manager.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Validated += new EventHandler(this.textBoxName_Validated);
            manager.ApplyResources(this.panelWallsProperties, "panelWallsProperties");
            this.panelWallsProperties.BorderColor = Color.FromArgb(0, 0x2d, 150);
            this.panelWallsProperties.BorderStyle = BorderStyle.FixedSingle;
            this.panelWallsProperties.BorderWidth = 1;
            this.panelWallsProperties.Controls.Add(this.groupBox3);
            this.panelWallsProperties.Controls.Add(this.groupBox2);
            this.panelWallsProperties.Controls.Add(this.groupBox1);
            this.panelWallsProperties.EndColor = Color.FromArgb(3, 0x38, 0x93);
            this.panelWallsProperties.Expandable = false;
            this.panelWallsProperties.GradientMode = LinearGradientMode.Vertical;
            this.panelWallsProperties.Name = "panelWallsProperties";
            this.panelWallsProperties.PanelState = PanelState.Expanded;
            this.panelWallsProperties.StartColor = Color.FromArgb(0x59, 0x87, 0xd6);
            this.panelWallsProperties.TabStop = false;
            this.panelWallsProperties.TitleColor = Color.White;
            this.panelWallsProperties.TitleFont = new Font(LocalizationKeys.atj(63710), 9f);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.checkBoxWallXZ);
            this.groupBox3.Controls.Add(this.nudWallWidthXZ);
            manager.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            manager.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            manager.ApplyResources(this.checkBoxWallXZ, "checkBoxWallXZ");
            this.checkBoxWallXZ.Name = "checkBoxWallXZ";
            this.checkBoxWallXZ.CheckedChanged += new EventHandler(this.checkBoxWallXZ_CheckedChanged);
            manager.ApplyResources(this.nudWallWidthXZ, "nudWallWidthXZ");
            this.nudWallWidthXZ.Name = "nudWallWidthXZ";
            this.nudWallWidthXZ.ValueChanged += new EventHandler(this.nudWallWidthXZ_ValueChanged);
            this.nudWallWidthXZ.Validated += new EventHandler(this.nudWallWidthXZ_ValueChanged);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.checkBoxWallXY);
            this.groupBox2.Controls.Add(this.nudWallWidthXY);
            manager.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            manager.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            manager.ApplyResources(this.checkBoxWallXY, "checkBoxWallXY");
            this.checkBoxWallXY.Name = "checkBoxWallXY";
            this.checkBoxWallXY.CheckedChanged += new EventHandler(this.checkBoxWallXY_CheckedChanged);
            manager.ApplyResources(this.nudWallWidthXY, "nudWallWidthXY");
            this.nudWallWidthXY.Name = "nudWallWidthXY";
            this.nudWallWidthXY.ValueChanged += new EventHandler(this.nudWallWidthXY_ValueChanged);
            this.nudWallWidthXY.Validated += new EventHandler(this.nudWallWidthXY_ValueChanged);
            this.groupBox1.Controls.Add(this.nudWallWidthYZ);
            this.groupBox1.Controls.Add(this.checkBoxWallYZ);
            this.groupBox1.Controls.Add(this.label1);
            manager.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            manager.ApplyResources(this.nudWallWidthYZ, "nudWallWidthYZ");
            this.nudWallWidthYZ.Name = "nudWallWidthYZ";
            this.nudWallWidthYZ.ValueChanged += new EventHandler(this.nudWallWidthYZ_ValueChanged);
            this.nudWallWidthYZ.Validated += new EventHandler(this.nudWallWidthYZ_ValueChanged);
            manager.ApplyResources(this.checkBoxWallYZ, "checkBoxWallYZ");
            this.checkBoxWallYZ.Name = "checkBoxWallYZ";
            this.checkBoxWallYZ.CheckedChanged += new EventHandler(this.checkBoxWallYZ_CheckedChanged);
            manager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.AliceBlue;
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.labelName);
            base.Controls.Add(this.textBoxName);
            base.Controls.Add(this.panelWallsProperties);
            base.Name = "FormChartSeries";
            ((ISupportInitialize) this.errorProvider1).EndInit();
            this.panel2.ResumeLayout(false);
            this.panelWallsProperties.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.nudWallWidthXZ.EndInit();
            this.groupBox2.ResumeLayout(false);
            this.nudWallWidthXY.EndInit();
            this.groupBox1.ResumeLayout(false);
            this.nudWallWidthYZ.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public CollectionEditor CollMgr
        {
            set
            {
                this.collMgr = value;
            }
        }

        public ChartDesignerForm Form
        {
            set
            {
            }
        }

        public GrapeCity.ActiveReports.Chart.Win.Designer.SharpGraph Control
        {
            set
            {
            }
        }

        public void OnCollectionChange(CollectionType type)
        {
        }

        public void OnSelectionChange(object selectedItem)
        {
            // Reselecting the same object returns early, so the controls are not reloaded.
            if (selectedItem == this._currentArea)
            {
                return;
            }
            // The field is set before the controls are filled, so handlers fired by the Checked
            // and Value assignments below write into the new area rather than the previous one.
            this._currentArea = selectedItem as ChartArea;
            // A null or non-area selection only disables the page; the controls keep showing the
            // previous area's values.
            base.Enabled = this._currentArea != null;
            if (this._currentArea != null)
            {
                this.textBoxName.Text = this._currentArea.Name;
                this.toolBarViewProperties.InitFrom(this._currentArea);
                this.checkBoxWallXY.Checked = this._currentArea.WallXY.Visible;
                this.checkBoxWallXZ.Checked = this._currentArea.WallXZ.Visible;
                this.checkBoxWallYZ.Checked = this._currentArea.WallYZ.Visible;
                // NumericUpDown throws if the width lies outside its Minimum..Maximum range.
                this.nudWallWidthXY.Value = (decimal) this._currentArea.WallXY.Width;
                this.nudWallWidthXZ.Value = (decimal) this._currentArea.WallXZ.Width;
                this.nudWallWidthYZ.Value = (decimal) this._currentArea.WallYZ.Width;
            }
        }

        public void OnItemAddEvent(out object newItem)
        {
            ChartArea area = new ChartArea(true);
            // The name comes from a helper that is given the collection editor.
            area.Name = ChartUiHelpers.GetNameFromEditor(LocalizationKeys.atj(63544), this.collMgr);
            newItem = area;
        }

        /// <summary>
        /// Hands the last item of the list to the editor if it is exactly a ChartArea; a subclass
        /// fails the type test. Example: for [a, b] with b a ChartArea, b is selected, the list
        /// becomes [a] and true is returned. An empty list also returns true.
        /// </summary>
        public bool ActivateItem(ArrayList parentCollection)
        {
            int count = parentCollection.Count;
            if (count == 0)
            {
                return true;
            }
            if (parentCollection[count - 1].GetType() != typeof(ChartArea))
            {
                return false;
            }
            if (this.collMgr != null)
            {
                this.collMgr.SelectedItem = parentCollection[count - 1];
            }
            parentCollection.RemoveAt(count - 1);
            return true;
        }

        private void textBoxName_Validated(object sender, EventArgs e)
        {
            // The area is renamed first so UpdateItemName shows the new text in the editor's list.
            this._currentArea.Name = (sender as TextBox).Text;
            if (this.collMgr != null)
            {
                this.collMgr.UpdateItemName(this._currentArea);
            }
        }

        private void checkBoxWallYZ_CheckedChanged(object sender, EventArgs e)
        {
            this._currentArea.WallYZ.Visible = (sender as CheckBox).Checked;
        }

        private void checkBoxWallXY_CheckedChanged(object sender, EventArgs e)
        {
            this._currentArea.WallXY.Visible = (sender as CheckBox).Checked;
        }

        private void checkBoxWallXZ_CheckedChanged(object sender, EventArgs e)
        {
            this._currentArea.WallXZ.Visible = (sender as CheckBox).Checked;
        }

        private void nudWallWidthYZ_ValueChanged(object sender, EventArgs e)
        {
            // The cast truncates toward zero, so 2.7 stores 2; this handler also runs on
            // Validated, which writes the value again once editing ends.
            this._currentArea.WallYZ.Width = (int) (sender as NumericUpDown).Value;
        }

        private void nudWallWidthXY_ValueChanged(object sender, EventArgs e)
        {
            this._currentArea.WallXY.Width = (int) (sender as NumericUpDown).Value;
        }

        private void nudWallWidthXZ_ValueChanged(object sender, EventArgs e)
        {
            this._currentArea.WallXZ.Width = (int) (sender as NumericUpDown).Value;
        }
    }
}
