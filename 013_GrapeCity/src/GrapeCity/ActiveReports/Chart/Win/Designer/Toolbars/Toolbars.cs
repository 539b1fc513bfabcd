/*
 * Two WinForms toolbar controls edit a chart object in place through IToolBarObject.
 * ToolBarLabelInfo edits a LabelInfo's alignment and format string, and ToolBarLineStyle edits a
 * Line's style, weight and color. Each control gets its object through DisplayedObject or
 * AttachObject, copies the values into its widgets, and then writes each widget change straight
 * back to that same object. A flag (isSelectionChanging or suppressUpdateData) is raised while the
 * widgets are filled, so that events fired by the fill do not write back. ToolBarLineStyle also
 * lets a style-template dropdown overwrite all three line properties at once, and it notifies that
 * dropdown after every change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GrapeCity.ActiveReports.Chart.Graphics;
using GrapeCity.ActiveReports.Chart.Win.Designer.Controls;
using GrapeCity.ActiveReports.Chart.Win.Designer.ToolBtns;
using GrapeCity.ActiveReports.Chart.Win.Globalization;
using VELROVEX.ActiveReports.Chart.Win.Support;
namespace GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars
{
	internal class ToolBarLabelInfo : UserControl, IToolBarObject
	{
		private Panel panel1;
		private FlatComboBox comboBoxAlignment;
		private Label label1;
		private Label label2;
		private ErrorProvider errorProvider1;
		private FlatComboBox fcbLabelFormat;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// True only inside redisplayObject. The two format handlers return early while it is set,
		/// but the alignment handler does not check it, so filling the combo writes the displayed
		/// alignment back to the object.
		/// </summary>
		private bool isSelectionChanging = false;
		private LabelInfo currentObject;
		/// <summary>
		/// Initializes a new instance of the ToolBarLabelInfo class.
		/// </summary>
		public ToolBarLabelInfo()
		{
			InitializeComponent();
			Font = DefaultFontFactory.DefaultWinFormsFont;
			LocalizeComponent();
			comboBoxAlignment.Items.Clear();
			// Nine entries, listed from the bottom row to the top row. Each one wraps the enum
			// value together with its type so the combo can show it and hand the value back.
			foreach (Alignment align in new Alignment[] { Alignment.BottomLeft, Alignment.BottomCenter, Alignment.BottomRight, Alignment.MiddleLeft, Alignment.MiddleCenter, Alignment.MiddleRight, Alignment.TopLeft, Alignment.TopCenter, Alignment.TopRight })
				comboBoxAlignment.Items.Add(new ChartUiHelpers.DisplayItem(align, typeof(Alignment)));
			fcbLabelFormat.Items.Clear();
			fcbLabelFormat.Items.AddRange(ChartUiHelpers.GetStdLabelsFormats());
		}
		private void LocalizeComponent()
		{
			label1.Text = strings.Alignment;
			label2.Text = strings.Format;
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolBarLabelInfo));
			this.panel1 = new System.Windows.Forms.Panel();
			this.fcbLabelFormat = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxAlignment = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.errorProvider1).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.fcbLabelFormat);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.comboBoxAlignment);
			this.panel1.Controls.Add(this.label2);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// fcbLabelFormat
			// 
			resources.ApplyResources(this.fcbLabelFormat, "fcbLabelFormat");
			this.fcbLabelFormat.Name = "fcbLabelFormat";
			this.fcbLabelFormat.Validating += new System.ComponentModel.CancelEventHandler(this.fcbLabelFormat_Validating);
			this.fcbLabelFormat.SelectedIndexChanged += new System.EventHandler(this.fcbLabelFormat_SelectedIndexChanged);
			this.fcbLabelFormat.Validated += new System.EventHandler(this.fcbLabelFormat_Validated);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// comboBoxAlignment
			// 
			this.comboBoxAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxAlignment, "comboBoxAlignment");
			this.comboBoxAlignment.Name = "comboBoxAlignment";
			this.comboBoxAlignment.SelectedIndexChanged += new System.EventHandler(this.comboBoxAlignment_SelectedIndexChanged);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			resources.ApplyResources(this.errorProvider1, "errorProvider1");
			// 
			// ToolBarLabelInfo
			// 
			this.Controls.Add(this.panel1);
			this.Name = "ToolBarLabelInfo";
			resources.ApplyResources(this, "$this");
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			this.ResumeLayout(false);
		}
		#endregion
		public void AttachObject(LabelInfo label)
		{
			currentObject = label;
			// A null label disables the whole control and returns before redisplay, so the widgets
			// keep showing the previous object's values.
			this.Enabled = currentObject != null;
			if (currentObject == null) 
				return;
			this.redisplayObject();
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DisplayedObject
		{
			get { return this.currentObject; }
			set
			{
				// A value that is not a LabelInfo becomes null through the as cast, which disables
				// the control.
				this.AttachObject(value as LabelInfo);
			}
		}
		private void redisplayObject()
		{
			isSelectionChanging = true;
			// ComboBox finds the entry to select with Equals, so this works only if a new
			// DisplayItem compares equal to the one added in the constructor.
			comboBoxAlignment.SelectedItem = new ChartUiHelpers.DisplayItem(currentObject.Alignment, typeof(Alignment));
			// Setting Text can raise SelectedIndexChanged when it matches a standard format, and
			// the raised flag stops that from writing back.
			fcbLabelFormat.Text = currentObject.Format;
			isSelectionChanging = false;
		}
		private void comboBoxAlignment_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(currentObject != null)
			{
				// The list is DropDownList style, so any selected item is one of the DisplayItems
				// added in the constructor.
				ChartUiHelpers.DisplayItem avc = (ChartUiHelpers.DisplayItem)comboBoxAlignment.SelectedItem;
				currentObject.Alignment = (Alignment)avc.Value;
			}
		}

		private void fcbLabelFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isSelectionChanging) return;
			try
			{
				// Exceptions from the Format setter, including a null object or selection, are
				// caught and shown on the error icon instead of escaping the event.
				currentObject.Format = this.fcbLabelFormat.SelectedItem.ToString();
			}
			catch (Exception error)
			{
				this.errorProvider1.SetError(sender as Control, error.Message);
			}
		}
		private void fcbLabelFormat_Validating(object sender, CancelEventArgs e)
		{
			if (isSelectionChanging) return;
			try
			{
				// Catches text typed by hand rather than picked from the list. A failed set
				// cancels validation, which keeps focus on the box until the text is accepted.
				currentObject.Format = this.fcbLabelFormat.Text;
			}
			catch (Exception error)
			{
				this.errorProvider1.SetError(sender as Control, error.Message);
				e.Cancel = true;
			}
		}
		private void fcbLabelFormat_Validated(object sender, EventArgs e)
		{
			// Runs only after Validating was not cancelled, so the error icon is cleared only once
			// a format has been accepted.
			this.errorProvider1.SetError(sender as Control, string.Empty);
		}
	}

	internal class ToolBarLineStyle : UserControl, IToolBarObject
	{

		#region Private fields
		private StylePickerToolBtn dropDownChooseStyle = new StylePickerToolBtn();
		private ChooseLineStyleToolBtn dropDownLineStyle;
		private ChooseLineWeightToolBtn dropDownLineWeight;
		private ChooseColorToolBtn dropDownLineColor = new ChooseColorToolBtn();

		private System.Windows.Forms.ToolStripSeparator tb1Sep1;
		private System.Windows.Forms.ToolStripSeparator tb1Sep2;
		private System.Windows.Forms.ToolStripSeparator tb1Sep3;
		private System.Windows.Forms.ToolStripSeparator tb1Sep4;
		private System.Windows.Forms.ToolStrip tbarLineStyle;
		private ToolStripDropDownButton chooseStyleDropDownButton;
		private ToolStripDropDownButton lineColorDropDownButton;

		/// <summary>
		/// Starts as a detached Line so the handlers have a target before any attach.
		/// AttachObject(null) later replaces it with null.
		/// </summary>
		private Line currentLine = new Line();
		private System.ComponentModel.Container components = null;
		private Label labelStyle;
		/// <summary>
		/// Raised for the whole of AttachObject. While it is set, the handlers still refresh the
		/// widgets and notify the template picker, but they do not write to currentLine.
		/// </summary>
		private bool suppressUpdateData = false;
		#endregion
		public ToolBarLineStyle():this(false)
		{
		}
		/// <summary>
		/// Initializes a new instance of the ToolBarLineStyle class.
		/// </summary>
		public ToolBarLineStyle(bool isStyleAvailable)
		{
			InitializeComponent();
			LocalizeComponent();
			this.tbarLineStyle.Renderer = new PlainToolStripRenderer();

			dropDownChooseStyle.StyleChanged += new StyleChangedHandler(chooseStyle_StyleChanged);

			chooseStyleDropDownButton.DropDown = dropDownChooseStyle;
			lineColorDropDownButton.DropDown = dropDownLineColor;
			dropDownLineColor.Picked += LineColor_Picked;

			var imageList = new ImageList();
			imageList.ImageSize = new Size(1, 16);
			tbarLineStyle.ImageList = imageList;

			// For false the setter is skipped, so the button and label visibility stay as the
			// resources set them.
			if (isStyleAvailable)
				IsStyleAvailable = true;
		}
		private void LocalizeComponent()
		{
			this.chooseStyleDropDownButton.ToolTipText = strings.StyleTemplates;
			this.chooseStyleDropDownButton.Font = DefaultFontFactory.DefaultWinFormsFont;
			this.labelStyle.Text = strings.Style;
			this.labelStyle.Font = DefaultFontFactory.DefaultWinFormsFont;
			this.lineColorDropDownButton.Text = strings.Color;
			this.lineColorDropDownButton.Font = DefaultFontFactory.DefaultWinFormsFont;
			this.lineColorDropDownButton.ToolTipText = strings.SelectColor;
			this.dropDownLineStyle.Text = strings.Lines;
			this.dropDownLineStyle.Font = DefaultFontFactory.DefaultWinFormsFont;
			this.dropDownLineStyle.ToolTipText = strings.SelectLineStyle;
			this.dropDownLineStyle.Font = DefaultFontFactory.DefaultWinFormsFont;
			this.dropDownLineWeight.Text = strings.Weight;
			this.dropDownLineWeight.Font = DefaultFontFactory.DefaultWinFormsFont;
			this.dropDownLineWeight.ToolTipText = strings.SelectLineWidth;
			this.dropDownLineWeight.Font = DefaultFontFactory.DefaultWinFormsFont;
		}

		public bool IsStyleAvailable
		{
			get { return chooseStyleDropDownButton.Visible; }
			// Shows or hides the template button and its label together. The getter reads only the
			// button.
			set { chooseStyleDropDownButton.Visible = labelStyle.Visible = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DisplayedObject
		{
			get { return this.currentLine; }
			set
			{
				if (value != null)
					chooseStyleDropDownButton.Text = string.Empty;
				this.AttachObject(value as Line);
			}
		}
		public void AttachObject(Line line)
		{
			suppressUpdateData = true;
			currentLine = line;
			tbarLineStyle.Enabled = currentLine != null;
			if (currentLine != null)
			{
				// The picker is given the runtime type of the line, not the declared type.
				dropDownChooseStyle.ObjectType = line.GetType();
				dropDownChooseStyle.ObjectValue = currentLine;
				redisplayObject();
				// Called after redisplayObject so the picker is notified once the widgets match
				// the newly attached line.
				dropDownChooseStyle.OnObjectChanged();
			}
			tbarLineStyle.Invalidate();
			suppressUpdateData = false;

		}

		private void redisplayObject()
		{
			dropDownLineStyle.LineStyle = currentLine.Style;
			dropDownLineWeight.Weight = currentLine.Weight;

			dropDownLineColor.Color = currentLine.Color;

			// Runs every button's handler so dependent state is rebuilt as well, such as enabling
			// weight and color only when the style is not None.
			ToolStripItem[] buttons = new ToolStripItem[] { dropDownLineStyle, dropDownLineWeight, lineColorDropDownButton };
			foreach (ToolStripItem button in buttons)
			{
				handleNewButtonValue(button); 
			}
		}
		/// <summary>
		/// This runs outside AttachObject, so suppressUpdateData is false and the handlers called
		/// by redisplayObject write the copied values back a second time. A null template still
		/// refreshes the display.
		/// </summary>
		private void copyStyleFrom(Line line)
		{
			if (line != null)
			{
				currentLine.Style = line.Style;
				currentLine.Weight = line.Weight;
				currentLine.Color = line.Color;
			}
			redisplayObject();
			tbarLineStyle.Invalidate(true);
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolBarLineStyle));
			this.tbarLineStyle = new System.Windows.Forms.ToolStrip();
			this.chooseStyleDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.tb1Sep1 = new System.Windows.Forms.ToolStripSeparator();
			this.dropDownLineStyle = new GrapeCity.ActiveReports.Chart.Win.Designer.ToolBtns.ChooseLineStyleToolBtn();
			this.tb1Sep2 = new System.Windows.Forms.ToolStripSeparator();
			this.dropDownLineWeight = new GrapeCity.ActiveReports.Chart.Win.Designer.ToolBtns.ChooseLineWeightToolBtn();
			this.tb1Sep3 = new System.Windows.Forms.ToolStripSeparator();
			this.lineColorDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.tb1Sep4 = new System.Windows.Forms.ToolStripSeparator();
			this.labelStyle = new System.Windows.Forms.Label();
			this.tbarLineStyle.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbarLineStyle
			// 
			resources.ApplyResources(this.tbarLineStyle, "tbarLineStyle");
			this.tbarLineStyle.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chooseStyleDropDownButton,
            this.tb1Sep1,
            this.dropDownLineStyle,
            this.tb1Sep2,
            this.dropDownLineWeight,
            this.tb1Sep3,
            this.lineColorDropDownButton,
            this.tb1Sep4});
			this.tbarLineStyle.Name = "tbarLineStyle";
			// 
			// chooseStyleDropDownButton
			// 
			resources.ApplyResources(this.chooseStyleDropDownButton, "chooseStyleDropDownButton");
			this.chooseStyleDropDownButton.Name = "chooseStyleDropDownButton";
			this.chooseStyleDropDownButton.Size = DpiHelper.ScaleSize(this.chooseStyleDropDownButton.Size);
			this.chooseStyleDropDownButton.ShowDropDownArrow = false;
			// 
			// tb1Sep1
			// 
			resources.ApplyResources(this.tb1Sep1, "tb1Sep1");
			this.tb1Sep1.Name = "tb1Sep1";
			// 
			// dropDownLineStyle
			// 
			this.dropDownLineStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.dropDownLineStyle.LineStyle = GrapeCity.ActiveReports.Chart.Graphics.LineStyle.None;
			this.dropDownLineStyle.Name = "dropDownLineStyle";
			resources.ApplyResources(this.dropDownLineStyle, "dropDownLineStyle");
			this.dropDownLineStyle.SelectedIndexChanged += new System.EventHandler(this.dropDownLineStyle_SelectedIndexChanged);
			this.dropDownLineStyle.Size = DpiHelper.ScaleSize(this.dropDownLineStyle.Size);
			// 
			// tb1Sep2
			// 
			resources.ApplyResources(this.tb1Sep2, "tb1Sep2");
			this.tb1Sep2.Name = "tb1Sep2";
			// 
			// dropDownLineWeight
			// 
			resources.ApplyResources(this.dropDownLineWeight, "dropDownLineWeight");
			this.dropDownLineWeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.dropDownLineWeight.DropDownWidth = 70;
			this.dropDownLineWeight.GdiDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.dropDownLineWeight.Name = "dropDownLineWeight";
			this.dropDownLineWeight.SelectedIndexChanged += new System.EventHandler(this.dropDownLineWeight_SelectedIndexChanged);
			this.dropDownLineWeight.Size = DpiHelper.ScaleSize(this.dropDownLineWeight.Size);
			// 
			// tb1Sep3
			// 
			this.tb1Sep3.Name = "tb1Sep3";
			resources.ApplyResources(this.tb1Sep3, "tb1Sep3");
			// 
			// lineColorDropDownButton
			// 
			resources.ApplyResources(this.lineColorDropDownButton, "lineColorDropDownButton");
			this.lineColorDropDownButton.Name = "lineColorDropDownButton";
			// 
			// tb1Sep4
			// 
			this.tb1Sep4.Name = "tb1Sep4";
			resources.ApplyResources(this.tb1Sep4, "tb1Sep4");
			// 
			// labelStyle
			// 
			resources.ApplyResources(this.labelStyle, "labelStyle");
			this.labelStyle.Name = "labelStyle";
			// 
			// ToolBarLineStyle
			// 
			this.Controls.Add(this.tbarLineStyle);
			this.Controls.Add(this.labelStyle);
			this.Name = "ToolBarLineStyle";
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.tbarLineStyle.ResumeLayout(false);
			this.tbarLineStyle.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#region Event handlers
		private void chooseStyle_StyleChanged(object sender, object templateObject)
		{
			// Ignores StyleChanged events from any sender other than this toolbar's own template
			// picker.
			if (sender == dropDownChooseStyle)
			{
				copyStyleFrom(templateObject as Line);
			}
		}
		#region UpdateTemplateObject
		private void handleNewButtonValue(ToolStripItem button)
		{
			if (button == dropDownLineStyle)
			{
				this.dropDownLineStyle_SelectedIndexChanged(null, null);
			}
			else if (button == dropDownLineWeight)
			{
				this.dropDownLineWeight_SelectedIndexChanged(null, null);
			}
			else if (button == lineColorDropDownButton)
			{
				// The handler ignores both arguments, so nulls are passed here.
				LineColor_Picked(null, null);
			}
		}
		private void dropDownLineStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A style of None disables weight and color. The weight dropdown takes the style's
			// dash pattern so its samples are drawn in that dash.
			dropDownLineWeight.Enabled = lineColorDropDownButton.Enabled = dropDownLineStyle.LineStyle != LineStyle.None;
			dropDownLineWeight.GdiDashStyle = dropDownLineStyle.GdiDashStyle;
			tbarLineStyle.Invalidate();
			if (!suppressUpdateData)
				currentLine.Style = dropDownLineStyle.LineStyle;
			// Notifies the template picker on every call, even while writes are suppressed.
			dropDownChooseStyle.OnObjectChanged();
			tbarLineStyle.Invalidate();
		}

		private void dropDownLineWeight_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!suppressUpdateData)
				currentLine.Weight = dropDownLineWeight.Weight;
			dropDownChooseStyle.OnObjectChanged();
			tbarLineStyle.Invalidate();
		}

		private void LineColor_Picked(object sender, PickerEventArgs e)
		{
			if (!suppressUpdateData)
				currentLine.Color = dropDownLineColor.Color;
			dropDownChooseStyle.OnObjectChanged();
			tbarLineStyle.Invalidate();
		}
		#endregion
		#endregion
	}
}
