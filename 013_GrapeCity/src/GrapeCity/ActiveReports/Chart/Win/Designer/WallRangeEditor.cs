/*
 * Edits one wall range in the chart designer. OnSelectionChange copies the selected item into the
 * controls, and each control's handler writes its change straight back to that item, with no
 * separate apply step. The axis combo box and the adjacent-axes list are filled from the axes of
 * the chart area in the item's parent chain. They must be rebuilt before the item's axes can be
 * selected in them. The control is disabled while no wall range is selected.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars;
using Res = GrapeCity.ActiveReports.Chart.Win.Globalization.strings;

namespace GrapeCity.ActiveReports.Chart.Win.Designer
{
	internal class WallRangeEditor : System.Windows.Forms.UserControl, VELROVEX.ActiveReports.Chart.Win.Support.IChartItemEditor
    {
		private System.Windows.Forms.CheckedListBox lbAdjacentWallRanges;
		private ToolBarFillStyle toolBarFillStyleWallRange;
		private ToolBarLineStyle toolBarLineStyleWallRange;
		private Controls.FlatComboBox comboBoxWallRangeAxis;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.CheckBox checkBoxWallRangeDrawOnTop;

        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private Controls.FlatTextBox textBoxWallRangeStartValue;
        private System.Windows.Forms.CheckBox checkBoxWallRangeVisible;
        private Controls.FlatTextBox textBoxWallRangeName;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label9;
        private Controls.FlatTextBox textBoxWallRangeEndValue;
        private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.IContainer components;

		public WallRangeEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Runs after InitializeComponent so that these resource strings replace the texts
            // ApplyResources set.
            LocalizeComponent();
        }

        private void LocalizeComponent()
		{
			this.label1.Text = Res.byt;
			this.label8.Text = Res.byu;
			label9.Text = Res.byv;
			label11.Text = Res.byp;
			label12.Text = Res.byq;
			label13.Text = Res.byr;
			label14.Text = Res.bys;
			this.checkBoxWallRangeDrawOnTop.Text = Res.byn;
			this.checkBoxWallRangeVisible.Text = Res.byo;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WallRangeEditor));
			this.lbAdjacentWallRanges = new System.Windows.Forms.CheckedListBox();
			this.toolBarFillStyleWallRange = new GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars.ToolBarFillStyle();
			this.toolBarLineStyleWallRange = new GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars.ToolBarLineStyle();
			this.comboBoxWallRangeAxis = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.checkBoxWallRangeDrawOnTop = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.textBoxWallRangeStartValue = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatTextBox();
            this.checkBoxWallRangeVisible = new System.Windows.Forms.CheckBox();
            this.textBoxWallRangeName = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatTextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.textBoxWallRangeEndValue = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatTextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// lbAdjacentWallRanges
			// 
			resources.ApplyResources(lbAdjacentWallRanges, "lbAdjacentWallRanges");
			this.lbAdjacentWallRanges.CheckOnClick = true;
			this.lbAdjacentWallRanges.Name = "lbAdjacentWallRanges";
			this.lbAdjacentWallRanges.ItemCheck += this.lbAdjacentWallRanges_ItemCheck;
			// 
			// toolBarFillStyleWallRange
			// 
			resources.ApplyResources(toolBarFillStyleWallRange, "toolBarFillStyleWallRange");
			this.toolBarFillStyleWallRange.IsStyleAvailable = true;
			this.toolBarFillStyleWallRange.Name = "toolBarFillStyleWallRange";
			// 
			// toolBarLineStyleWallRange
			// 
			resources.ApplyResources(toolBarLineStyleWallRange, "toolBarLineStyleWallRange");
			this.toolBarLineStyleWallRange.IsStyleAvailable = true;
			this.toolBarLineStyleWallRange.Name = "toolBarLineStyleWallRange";
			// 
			// comboBoxWallRangeAxis
			// 
			resources.ApplyResources(comboBoxWallRangeAxis, "comboBoxWallRangeAxis");
			this.comboBoxWallRangeAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxWallRangeAxis.Name = "comboBoxWallRangeAxis";
			this.comboBoxWallRangeAxis.SelectedIndexChanged += this.comboBoxWallRangeAxis_SelectedIndexChanged;
			// 
			// label8
			// 
			resources.ApplyResources(label8, "label8");
			label8.Name = "label8";
			// 
			// checkBoxWallRangeDrawOnTop
			// 
			resources.ApplyResources(checkBoxWallRangeDrawOnTop, "checkBoxWallRangeDrawOnTop");
			this.checkBoxWallRangeDrawOnTop.Name = "checkBoxWallRangeDrawOnTop";
			this.checkBoxWallRangeDrawOnTop.CheckedChanged += this.checkBoxWallRangeDrawOnTop_CheckedChanged;
			// 
			// label11
			// 
			resources.ApplyResources(label11, "label11");
			label11.Name = "label11";
			// 
			// label12
			// 
			resources.ApplyResources(label12, "label12");
			label12.Name = "label12";
			// 
			// label13
			// 
			resources.ApplyResources(label13, "label13");
			label13.Name = "label13";
			// 
			// textBoxWallRangeStartValue
			// 
			resources.ApplyResources(textBoxWallRangeStartValue, "textBoxWallRangeStartValue");
			this.textBoxWallRangeStartValue.Name = "textBoxWallRangeStartValue";
            this.textBoxWallRangeStartValue.Validating += this.textBoxWallRangeStartValue_Validating;
            this.textBoxWallRangeStartValue.Validated += this.textBoxWallRangeStartValue_Validated;
            // 
            // checkBoxWallRangeVisible
            // 
            resources.ApplyResources(checkBoxWallRangeVisible, "checkBoxWallRangeVisible");
            this.checkBoxWallRangeVisible.Name = "checkBoxWallRangeVisible";
            this.checkBoxWallRangeVisible.CheckedChanged += this.checkBoxWallRangeVisible_CheckedChanged;
            // 
            // textBoxWallRangeName
            // 
            resources.ApplyResources(textBoxWallRangeName, "textBoxWallRangeName");
            this.textBoxWallRangeName.Name = "textBoxWallRangeName";
            this.textBoxWallRangeName.Validated += this.textBoxWallRangeName_Validated;
            // 
            // label14
            // 
            resources.ApplyResources(label14, "label14");
            label14.Name = "label14";
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            // 
            // textBoxWallRangeEndValue
            // 
            resources.ApplyResources(textBoxWallRangeEndValue, "textBoxWallRangeEndValue");
            this.textBoxWallRangeEndValue.Name = "textBoxWallRangeEndValue";
            this.textBoxWallRangeEndValue.Validating += this.textBoxWallRangeEndValue_Validating;
            this.textBoxWallRangeEndValue.Validated += this.textBoxWallRangeEndValue_Validated;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
			resources.ApplyResources(this.errorProvider1, "errorProvider1");
			// 
			// label1
			// 
			resources.ApplyResources(label1, "label1");
			label1.Name = "label1";
			// 
			// WallRangeEditor
			// 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(lbAdjacentWallRanges);
			this.Controls.Add(this.toolBarFillStyleWallRange);
			this.Controls.Add(this.toolBarLineStyleWallRange);
			this.Controls.Add(this.comboBoxWallRangeAxis);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.checkBoxWallRangeDrawOnTop);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.textBoxWallRangeStartValue);
			this.Controls.Add(this.checkBoxWallRangeVisible);
			this.Controls.Add(this.textBoxWallRangeName);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.textBoxWallRangeEndValue);
			this.Controls.Add(label1);
            this.Name = "WallRangeEditor";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
        }
		#endregion

        /// <summary>
        /// Optional; when set, it refreshes an item's shown name and receives the chart area chosen
        /// in ActivateItem.
        /// </summary>
        private CollectionEditor collMgr;
        /// <summary>
        /// May stay null, and the name handler then skips the name update.
        /// </summary>
        public CollectionEditor CollMgr { set { collMgr = value; } }

        /// <summary>
        /// Set design form.
        /// </summary>
        public ChartDesignerForm Form { set { } }

        /// <summary>
        /// Sets GraphControl reference.
        /// </summary>
        private SharpGraph graphControl;
        public SharpGraph Control { set { graphControl = value; } }

        /// <summary>
        /// Called when collection was modified.
        /// </summary>
        public void OnCollectionChange(CollectionType type)
        {

        }

        /// <summary>
        /// The handlers that write values dereference this field, and it is non-null whenever this
        /// control is enabled.
        /// </summary>
        private WallRange currentItem;

        /// <summary>
        /// Called when selection was changed.
        /// </summary>
        /// <param name="selectedItem">selected wall range</param>
        public void OnSelectionChange(object selectedItem)
        {
            // Any other selection, including null, disables the editor and leaves the old values
            // showing.
            currentItem = selectedItem as WallRange;
            this.Enabled = currentItem != null;

            if(currentItem == null) return;

            updateAxesList();
            // The check box and combo box assignments can raise their change handlers, which write
            // the same values back to currentItem.
            checkBoxWallRangeVisible.Checked = currentItem.Visible;
            textBoxWallRangeName.Text = currentItem.Name;
            comboBoxWallRangeAxis.SelectedItem = currentItem.PrimaryAxis;
            checkBoxWallRangeDrawOnTop.Checked = currentItem.DrawOnTopOfGridLines;
            this.toolBarFillStyleWallRange.AttachObject(currentItem.Backdrop);
            this.toolBarLineStyleWallRange.AttachObject(currentItem.Border.Line);
            // ToString here and double.Parse in the validating handlers both use the current
            // culture, so this text parses back.
            textBoxWallRangeStartValue.Text = currentItem.StartValue.ToString();
            textBoxWallRangeEndValue.Text = currentItem.EndValue.ToString();

			// Checks from a previous item are already gone because updateAxesList rebuilt the
			// items. SetItemChecked raises ItemCheck, whose Contains test keeps an axis from being
			// added twice; axes not in the list are skipped.
			lbAdjacentWallRanges.ClearSelected();
            foreach(AxisBase axisBase in currentItem.AdjacentAxes)
            {
				int index = lbAdjacentWallRanges.Items.IndexOf(axisBase);
                if (index >= 0)
                    lbAdjacentWallRanges.SetItemChecked(index, true);
			}
		}

		private void updateAxesList()
		{
            // Entry 1 of the parent chain is taken as the owning chart area; with fewer than two
            // parents or another type there, both lists stay empty.
            ArrayList parents = ((Item)currentItem).InternalGetParents();
            ChartArea chartArea = null;
            if(parents.Count > 1) chartArea = parents[1] as ChartArea;
            comboBoxWallRangeAxis.Items.Clear();
            lbAdjacentWallRanges.Items.Clear();
            // The object cast makes this a reference null test, bypassing any == operator
            // ChartArea may define.
            if((object)chartArea == null) return;
            comboBoxWallRangeAxis.Items.AddRange(chartArea.Axes.ToArray());
            lbAdjacentWallRanges.Items.AddRange(chartArea.Axes.ToArray());
		}

        public void OnItemAddEvent(out object newItem)
        {
            newItem = null;
        }

        /// <summary>
        /// Looks only at the last entry: a ChartArea there becomes the collection editor's
        /// selection and true is returned, while anything else returns false. An empty list returns
        /// true.
        /// </summary>
        public bool ActivateItem(System.Collections.ArrayList parentCollection)
        {
            for(int i = parentCollection.Count; i > 0; --i)
                if(parentCollection[i - 1].GetType() == typeof(ChartArea))
                {
                    if(collMgr != null)
                        collMgr.SelectedItem = parentCollection[i - 1];
                    break;
                }
                else return (false);
            return true;
        }
        #region event handlers

        private void checkBoxWallRangeVisible_CheckedChanged(object sender, System.EventArgs e)
        {
            currentItem.Visible = checkBoxWallRangeVisible.Checked;
        }

        /// <summary>
        /// Runs once focus leaves the box, not on each keystroke.
        /// </summary>
        private void textBoxWallRangeName_Validated(object sender, System.EventArgs e)
        {
            currentItem.Name = textBoxWallRangeName.Text;
            if(collMgr != null)
                collMgr.UpdateItemName(currentItem);
        }

        private void comboBoxWallRangeAxis_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            currentItem.PrimaryAxis = comboBoxWallRangeAxis.SelectedItem as AxisBase;
        }

        private void textBoxWallRangeStartValue_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError((Control)sender, string.Empty);
        }

        /// <summary>
        /// Empty or non-numeric text, or an exception from the StartValue setter, cancels
        /// validation, so focus stays in the box and the message shows beside it until the
        /// Validated handler clears it. On success the text is rewritten from the stored value,
        /// e.g. "2.50" becomes "2.5" with a dot decimal separator.
        /// </summary>
        private void textBoxWallRangeStartValue_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                currentItem.StartValue = double.Parse(textBoxWallRangeStartValue.Text);
                ((TextBox)sender).Text = currentItem.StartValue.ToString();
            }
            catch(Exception ex)
            {
                e.Cancel = true;
                errorProvider1.SetError((Control)sender, ex.Message);
            }
        }

        private void textBoxWallRangeEndValue_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError((Control)sender, string.Empty);
        }

        /// <summary>
        /// Same rules as the start value, applied to EndValue; nothing here compares it with
        /// StartValue.
        /// </summary>
        private void textBoxWallRangeEndValue_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                currentItem.EndValue = double.Parse(textBoxWallRangeEndValue.Text);
                ((TextBox)sender).Text = currentItem.EndValue.ToString();
            }
            catch(Exception ex)
            {
                e.Cancel = true;
                errorProvider1.SetError((Control)sender, ex.Message);
            }
        }

        private void checkBoxWallRangeDrawOnTop_CheckedChanged(object sender, System.EventArgs e)
        {
            currentItem.DrawOnTopOfGridLines = checkBoxWallRangeDrawOnTop.Checked;
        }

        /// <summary>
        /// ItemCheck fires before the state changes, so e.NewValue decides and Indeterminate is
        /// ignored; the Contains tests keep AdjacentAxes free of duplicates.
        /// </summary>
        private void lbAdjacentWallRanges_ItemCheck(object sender, ItemCheckEventArgs e)
        {
			AxisBase axis = (AxisBase)lbAdjacentWallRanges.Items[e.Index];
			switch (e.NewValue)
			{
				case CheckState.Checked:
					if (!currentItem.AdjacentAxes.Contains(axis))
						currentItem.AdjacentAxes.Add(axis);
					break;
				case CheckState.Unchecked:
					if (currentItem.AdjacentAxes.Contains(axis))
						currentItem.AdjacentAxes.Remove(axis);
					break;
			}
        }

        #endregion
	}
}
