/*
 * Edits the Titles collection of the wizard's preview chart. Setting WizardForm gives that
 * collection to the collection editor. Selecting an item in the editor loads it into the text,
 * font, backdrop, border, docking, visibility and name controls and enables both property panels;
 * with no title selected they are cleared and disabled. Each control handler then writes its value
 * straight back to the shared _currentTitle field and returns early when it is null. The name is
 * written only on validation, and if that write throws, focus stays in the box and the exception
 * message is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars;
using GrapeCity.ActiveReports.Chart.Win.Designer;
using GrapeCity.ActiveReports.Chart.Win.Globalization;

namespace GrapeCity.ActiveReports.Chart.Win.Wizard
{
    /// <summary>
    /// Wizard page for editing the chart titles.
    /// </summary>
    internal class WizardTitlesPage : System.Windows.Forms.UserControl, IWizardPage
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        private GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars.ToolBarFillStyle toolBarHeaderBackdrop;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label10;
        private GrapeCity.ActiveReports.Chart.Win.Designer.CollectionEditor collectionEditor;
        private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel yaPanelTitles;
        private System.Windows.Forms.Label labelGapH;
        private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox comboBoxDockAlign;
        private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel panelPosition;
        private System.Windows.Forms.CheckBox cbVisible;
        private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel yaPanel1;
        private System.Windows.Forms.Label labelName;
        private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatTextBox textBoxName;
        private System.Windows.Forms.Label labelDock;
        private GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars.ToolBarBorderStyle toolBarHeaderBorder;
        private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatTextBox textBoxTitle;
        private GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars.ToolBarFont toolBarFontTitle;
        private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel panelTitle;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardTitlesPage));
            this.labelGapH = new System.Windows.Forms.Label();
            this.yaPanelTitles = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel();
            this.yaPanel1 = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel();
            this.collectionEditor = new GrapeCity.ActiveReports.Chart.Win.Designer.CollectionEditor();
            this.panelPosition = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatTextBox();
            this.cbVisible = new System.Windows.Forms.CheckBox();
            this.labelDock = new System.Windows.Forms.Label();
            this.comboBoxDockAlign = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
            this.panelTitle = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.YaPanel();
            this.toolBarHeaderBorder = new GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars.ToolBarBorderStyle();
            this.label10 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.toolBarHeaderBackdrop = new GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars.ToolBarFillStyle();
            this.toolBarFontTitle = new GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars.ToolBarFont();
            this.textBoxTitle = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatTextBox();
            this.yaPanelTitles.SuspendLayout();
            this.yaPanel1.SuspendLayout();
            this.panelPosition.SuspendLayout();
            this.panelTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelGapH
            // 
            this.labelGapH.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelGapH, "labelGapH");
            this.labelGapH.Name = "labelGapH";
            // 
            // yaPanelTitles
            // 
            this.yaPanelTitles.BackColor = System.Drawing.Color.AliceBlue;
            this.yaPanelTitles.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
            this.yaPanelTitles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.yaPanelTitles.BorderWidth = 1;
            this.yaPanelTitles.Controls.Add(this.yaPanel1);
            this.yaPanelTitles.Controls.Add(this.panelPosition);
            resources.ApplyResources(this.yaPanelTitles, "yaPanelTitles");
            this.yaPanelTitles.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(56)))), ((int)(((byte)(147)))));
            this.yaPanelTitles.Expandable = false;
            this.yaPanelTitles.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.yaPanelTitles.Name = "yaPanelTitles";
            this.yaPanelTitles.PanelState = GrapeCity.ActiveReports.Chart.Win.Designer.Controls.PanelState.Expanded;
            this.yaPanelTitles.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
            this.yaPanelTitles.TabStop = false;
            this.yaPanelTitles.TitleColor = System.Drawing.Color.White;
            this.yaPanelTitles.TitleFont = DefaultFontFactory.GetDefaultWinFormsFont(8F, System.Drawing.FontStyle.Regular);
            // 
            // yaPanel1
            // 
            resources.ApplyResources(this.yaPanel1, "yaPanel1");
            this.yaPanel1.BackColor = System.Drawing.Color.AliceBlue;
            this.yaPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
            this.yaPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.yaPanel1.BorderWidth = 1;
            this.yaPanel1.Controls.Add(this.collectionEditor);
            this.yaPanel1.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(56)))), ((int)(((byte)(147)))));
            this.yaPanel1.Expandable = false;
            this.yaPanel1.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.yaPanel1.Name = "yaPanel1";
            this.yaPanel1.PanelState = GrapeCity.ActiveReports.Chart.Win.Designer.Controls.PanelState.Expanded;
            this.yaPanel1.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
            this.yaPanel1.TabStop = false;
            this.yaPanel1.TitleColor = System.Drawing.Color.White;
            this.yaPanel1.TitleFont = DefaultFontFactory.GetDefaultWinFormsFont(8F, System.Drawing.FontStyle.Regular);
            // 
            // collectionEditor
            // 
            this.collectionEditor.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.collectionEditor, "collectionEditor");
            this.collectionEditor.ItemList = null;
            this.collectionEditor.Name = "collectionEditor";
            this.collectionEditor.SelectedItem = null;
            this.collectionEditor.SelectionChange += new GrapeCity.ActiveReports.Chart.Win.Designer.CollectionEditor.SelectionChangeEvent(this.collectionEditor_SelectionChange);
            this.collectionEditor.ItemAdd += new GrapeCity.ActiveReports.Chart.Win.Designer.CollectionEditor.ItemAddEvent(this.collectionEditor_ItemAdd);
            // 
            // panelPosition
            // 
            resources.ApplyResources(this.panelPosition, "panelPosition");
            this.panelPosition.BackColor = System.Drawing.Color.AliceBlue;
            this.panelPosition.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
            this.panelPosition.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelPosition.BorderWidth = 1;
            this.panelPosition.Controls.Add(this.labelName);
            this.panelPosition.Controls.Add(this.textBoxName);
            this.panelPosition.Controls.Add(this.cbVisible);
            this.panelPosition.Controls.Add(this.labelDock);
            this.panelPosition.Controls.Add(this.comboBoxDockAlign);
            this.panelPosition.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(56)))), ((int)(((byte)(147)))));
            this.panelPosition.Expandable = false;
            this.panelPosition.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.panelPosition.Name = "panelPosition";
            this.panelPosition.PanelState = GrapeCity.ActiveReports.Chart.Win.Designer.Controls.PanelState.Expanded;
            this.panelPosition.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
            this.panelPosition.TabStop = false;
            this.panelPosition.TitleColor = System.Drawing.Color.White;
            this.panelPosition.TitleFont = DefaultFontFactory.GetDefaultWinFormsFont(8F, System.Drawing.FontStyle.Regular);
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxName_Validating);
            // 
            // cbVisible
            // 
            resources.ApplyResources(this.cbVisible, "cbVisible");
            this.cbVisible.Name = "cbVisible";
            this.cbVisible.CheckedChanged += new System.EventHandler(this.cbVisible_CheckedChanged);
            // 
            // labelDock
            // 
            resources.ApplyResources(this.labelDock, "labelDock");
            this.labelDock.Name = "labelDock";
            // 
            // comboBoxDockAlign
            // 
            this.comboBoxDockAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxDockAlign, "comboBoxDockAlign");
            this.comboBoxDockAlign.Name = "comboBoxDockAlign";
            this.comboBoxDockAlign.SelectedIndexChanged += new System.EventHandler(this.comboBoxDockAlign_SelectedIndexChanged);
            // 
            // panelTitle
            // 
            this.panelTitle.BackColor = System.Drawing.Color.AliceBlue;
            this.panelTitle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
            this.panelTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTitle.BorderWidth = 1;
            this.panelTitle.Controls.Add(this.toolBarHeaderBorder);
            this.panelTitle.Controls.Add(this.label10);
            this.panelTitle.Controls.Add(this.label2);
            this.panelTitle.Controls.Add(this.toolBarHeaderBackdrop);
            this.panelTitle.Controls.Add(this.toolBarFontTitle);
            this.panelTitle.Controls.Add(this.textBoxTitle);
            resources.ApplyResources(this.panelTitle, "panelTitle");
            this.panelTitle.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(56)))), ((int)(((byte)(147)))));
            this.panelTitle.Expandable = false;
            this.panelTitle.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.PanelState = GrapeCity.ActiveReports.Chart.Win.Designer.Controls.PanelState.Expanded;
            this.panelTitle.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(135)))), ((int)(((byte)(214)))));
            this.panelTitle.TabStop = false;
            this.panelTitle.TitleColor = System.Drawing.Color.White;
            this.panelTitle.TitleFont = DefaultFontFactory.GetDefaultWinFormsFont(8F, System.Drawing.FontStyle.Regular);
            // 
            // toolBarHeaderBorder
            // 
            resources.ApplyResources(this.toolBarHeaderBorder, "toolBarHeaderBorder");
            this.toolBarHeaderBorder.IsStyleAvailable = false;
            this.toolBarHeaderBorder.Name = "toolBarHeaderBorder";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // toolBarHeaderBackdrop
            // 
            resources.ApplyResources(this.toolBarHeaderBackdrop, "toolBarHeaderBackdrop");
            this.toolBarHeaderBackdrop.IsStyleAvailable = false;
            this.toolBarHeaderBackdrop.Name = "toolBarHeaderBackdrop";
            // 
            // toolBarFontTitle
            // 
            resources.ApplyResources(this.toolBarFontTitle, "toolBarFontTitle");
            this.toolBarFontTitle.IsStyleAvailable = false;
            this.toolBarFontTitle.Name = "toolBarFontTitle";
            // 
            // textBoxTitle
            // 
            resources.ApplyResources(this.textBoxTitle, "textBoxTitle");
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.TextChanged += new System.EventHandler(this.textBoxTitle_TextChanged);
            this.textBoxTitle.Validated += new System.EventHandler(this.textBoxTitle_Validated);
            // 
            // WizardTitlesPage
            // 
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.Controls.Add(this.yaPanelTitles);
            this.Controls.Add(this.labelGapH);
            this.Controls.Add(this.panelTitle);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "WizardTitlesPage";
            this.yaPanelTitles.ResumeLayout(false);
            this.yaPanel1.ResumeLayout(false);
            this.panelPosition.ResumeLayout(false);
            this.panelPosition.PerformLayout();
            this.panelTitle.ResumeLayout(false);
            this.panelTitle.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        private WizardForm _wizardForm;
        /// <summary>
        /// Title being edited. Only collectionEditor_SelectionChange sets it, and it is null
        /// whenever the selection is not a Title, which every writing handler checks first.
        /// </summary>
        private Title _currentTitle;

        /// <summary>
        /// Constructor
        /// </summary>
        public WizardTitlesPage()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.Font = DefaultFontFactory.DefaultWinFormsFont;
            this.collectionEditor.Font = this.Font;
            this.panelPosition.Font = this.Font;
            this.panelTitle.Font = this.Font;

            this.LocalizeComponent();

            // Both panels start disabled because nothing is selected yet;
            // collectionEditor_SelectionChange enables them once a title is chosen.
            this.panelPosition.Enabled = this.panelTitle.Enabled = false;
            this.comboBoxDockAlign.Items.Clear();
            // The combo holds one EnumItem per DockType value, in enum order. SelectionChange
            // selects by assigning a new EnumItem, so ComboBox finds the entry through EnumItem's
            // Equals rather than by reference.
            foreach (DockType dock in System.Enum.GetValues(typeof(DockType)))
                this.comboBoxDockAlign.Items.Add(new EnumItem(dock, typeof(DockType)));
        }

        private void LocalizeComponent()
        {
            this.labelName.Text = strings.WordName;
            this.textBoxName.Text = strings.TitleName;
            this.cbVisible.Text = strings.Visible;
            this.labelDock.Text = strings.Position;
            this.yaPanelTitles.Text = strings.Titles;
            this.label10.Text = strings.WordBackground;
            this.label2.Text = strings.Text;
            this.panelTitle.Text = strings.WordProperties;
        }

        /// <summary>
        /// WizardForm Object
        /// </summary>
        public WizardForm WizardForm
        {
            // Binds the editor to the preview control's Titles, so the editor lists and edits that
            // collection; a null value fails when PreviewControl is dereferenced.
            set
            {
                this._wizardForm = value;
                this.collectionEditor.ItemList = this._wizardForm.PreviewControl.Titles;
            }
        }

        /// <summary>
        /// Called when the data source of the chart changes.
        /// </summary>
        public void OnDatasourceChanged()
        {
        }

        /// <summary>
        /// CollectionEditor.ItemAdd
        /// </summary>
        /// <param name="newItem">Object</param>
        private void collectionEditor_ItemAdd(out object newItem)
        {
            Title newTitle = new Title();
            // The name is Title.Defaultname, a space, and the editor's ComponentMaxLastIndex; for
            // example, an index of 3 gives the default name followed by " 3". Text starts equal to
            // the name, and the new title starts visible.
            newTitle.Name = Title.Defaultname + " " + this.collectionEditor.ComponentMaxLastIndex;
            newTitle.Text = newTitle.Name;
            newTitle.Visible = true;
            newItem = newTitle;
        }

        /// <summary>
        /// GrapeCity.ActiveReports.Chart.Win.Wizard.WizardTitlesPage.collectionEditor_SelectionChange(object 
        ///   selectedItem)
        /// </summary>
        /// <param name="selectedItem">Object</param>
        private void collectionEditor_SelectionChange(object selectedItem)
        {
            // A selection that is not a Title is handled the same as no selection.
            this._currentTitle = selectedItem as Title;
            if (this._currentTitle != null)
            {
                // Setting these controls raises their change handlers, which write the same values
                // back into the title. This is harmless only because _currentTitle is already
                // assigned.
                this.textBoxTitle.Text = this._currentTitle.Text;
                this.toolBarFontTitle.InitFrom(this._currentTitle);
                this.toolBarHeaderBackdrop.AttachObject(this._currentTitle.Backdrop);
                this.toolBarHeaderBorder.AttachObject(this._currentTitle.Border);
                this.comboBoxDockAlign.SelectedItem =
                    new EnumItem(this._currentTitle.Docking, typeof(DockType));
                this.cbVisible.Checked = this._currentTitle.Visible;
                this.textBoxName.Text = this._currentTitle.Name;
            }
            else
            {
                // Here _currentTitle is null, so the change handlers raised by clearing return
                // early and the cleared values reach no title.
                this.textBoxTitle.Text = string.Empty;
                this.toolBarFontTitle.InitFrom(null);
                this.toolBarHeaderBackdrop.AttachObject(null);
                this.toolBarHeaderBorder.AttachObject(null);
                this.comboBoxDockAlign.SelectedItem = null;
                this.cbVisible.Checked = false;
                this.textBoxName.Text = string.Empty;
            }

            // The panels are enabled exactly when a title is selected; the comparison skips
            // reassigning Enabled when it already matches.
            if (this.panelTitle.Enabled != (this._currentTitle != null))
                this.panelPosition.Enabled = this.panelTitle.Enabled = (this._currentTitle != null);
        }

        /// <summary>
        /// OnTextChanged Object
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void textBoxTitle_TextChanged(object sender, System.EventArgs e)
        {
            if (this._currentTitle == null) return;
            // Every keystroke goes to the title at once, unlike the name, which waits for
            // validation.
            this._currentTitle.Text = (sender as System.Windows.Forms.TextBox).Text;
        }

        /// <summary>
        /// GrapeCity.ActiveReports.Chart.Win.Wizard.WizardTitlesPage.comboBoxDockAlign.SelectedIndexChanged
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void comboBoxDockAlign_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this._currentTitle == null) return;
            // The docking value is taken from the selected EnumItem's EnumValue.
            EnumItem item = (EnumItem)this.comboBoxDockAlign.SelectedItem;
            this._currentTitle.Docking = (DockType)item.EnumValue;
        }

        /// <summary>
        /// GrapeCity.ActiveReports.Chart.Win.Wizard.WizardTitlesPage.cbVisible.CheckedChanged
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void cbVisible_CheckedChanged(object sender, EventArgs e)
        {
            if (this._currentTitle == null) return;
            this._currentTitle.Visible = this.cbVisible.Checked;
        }

        /// <summary>
        /// GrapeCity.ActiveReports.Chart.Win.Wizard.textBoxName.Validating
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">CancelEventArgs</param>
        private void textBoxName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this._currentTitle == null) return;

            try
            {
                // The name is assigned first, then the editor refreshes the item's shown name; an
                // exception from either step is caught below.
                this._currentTitle.Name = (sender as System.Windows.Forms.TextBox).Text;
                this.collectionEditor.UpdateItemName(this._currentTitle);
            }
            catch (Exception ex)
            {
                // Cancelling keeps focus in the name box until a value is accepted. The loop
                // climbs Parent links to the nearest Form so its caption titles the message box;
                // with no Form ancestor, the caption is empty.
                e.Cancel = true;
                Control control = this;
                while(!(control is Form) && control != null)
                {
                    control = control.Parent;
                }
                MessageBox.Show(this, ex.Message, control?.Text ?? string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// OnValidated Object
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void textBoxTitle_Validated(object sender, EventArgs e)
        {
            // Refreshes the editor's shown name for the current title once the title text box has
            // validated.
            this.collectionEditor.UpdateItemName(this._currentTitle);
        }
    }
}
