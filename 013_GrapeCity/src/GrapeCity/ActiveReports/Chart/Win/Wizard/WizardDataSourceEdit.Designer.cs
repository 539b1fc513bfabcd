using GrapeCity.ActiveReports.Chart.Win.Designer.Controls;

namespace GrapeCity.ActiveReports.Chart.Win.Wizard
{
    partial class WizardDataSourceEdit
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardDataSourceEdit));
            this.comboBoxDataSource = new FlatComboBox();
            this.buttonEditDataSource = new FlatButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);

            this.SuspendLayout();
            // comboBoxDataSource
            resources.ApplyResources(this.comboBoxDataSource, "comboBoxDataSource");
            this.comboBoxDataSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataSource.Name = "comboBoxDataSource";
            this.toolTip.SetToolTip(this.comboBoxDataSource, resources.GetString("comboBoxDataSource.ToolTip"));
            this.comboBoxDataSource.SelectedIndexChanged += new System.EventHandler(this.comboBoxDataSource_SelectedIndexChanged);
            // buttonEditDataSource
            resources.ApplyResources(this.buttonEditDataSource, "buttonEditDataSource");
            this.buttonEditDataSource.Name = "buttonEditDataSource";
            this.toolTip.SetToolTip(this.buttonEditDataSource, resources.GetString("buttonEditDataSource.ToolTip"));
            this.buttonEditDataSource.Click += new System.EventHandler(this.buttonEditDataSource_Click);
            // WizardDataSourceEdit
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.comboBoxDataSource);
            this.Controls.Add(this.buttonEditDataSource);
            this.Name = "WizardDataSourceEdit";

            this.ResumeLayout(false);
        }

        #endregion

        private const string CDATASOURCE_NONE = "(none)";

        private FlatComboBox comboBoxDataSource;
        private FlatButton buttonEditDataSource;
        private System.Windows.Forms.ToolTip toolTip;
        
    }
}
