/*
 * Shows nine flat buttons, three in a top panel, three directly on the control and three in a
 * bottom panel, each standing for one Alignment value. The constructor builds the layout from
 * resources, replaces the tooltips with localized strings, then tags each button with its
 * Alignment. All nine buttons share one click handler, which stores the tagged value in the public
 * Alignment field, raises Picked and closes a hosting ToolStripDropDown, so the control can act as
 * a drop-down picker.
 */
using GrapeCity.ActiveReports.Chart.Win.Designer.Controls;
using GrapeCity.ActiveReports.Chart.Win.Globalization;
using System;
using System.Text;
using System.Windows.Forms;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.ToolBtns
{
  internal class TextAlignPicker : UserControl
  {
    #region Constructor and Component Designer generated code
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.Panel panelTop;
    private System.Windows.Forms.Panel panelBottom;
    private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton btnTopLeft;
    private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton btnTopRight;
    private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton btnTop;
    private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton btnCenter;
    private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton btnRight;
    private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton btnLeft;
    private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton btnBottom;
    private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton btnBottomRight;
    private GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton btnBottomLeft;
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Constructor
    /// </summary>
    public TextAlignPicker()
    {
      InitializeComponent();
      // Runs after InitializeComponent because toolTip1 and the buttons are created there; its
      // SetToolTip calls replace the tooltips that InitializeComponent loaded from resources.
      LocalizeComponent();

      // These tags are what button_Click casts back to Alignment, so a new button wired to
      // button_Click also needs a tag here.
      btnTop.Tag = Alignment.Top;
      btnLeft.Tag = Alignment.Left;
      btnRight.Tag = Alignment.Right;
      btnBottom.Tag = Alignment.Bottom;
      btnCenter.Tag = Alignment.Center;
      btnTopLeft.Tag = Alignment.TopLeft;
      btnTopRight.Tag = Alignment.TopRight;
      btnBottomLeft.Tag = Alignment.BottomLeft;
      btnBottomRight.Tag = Alignment.BottomRight;
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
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
    private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TextAlignPicker));
            panelTop = new System.Windows.Forms.Panel();
            btnTop = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton();
            btnTopRight = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton();
            btnTopLeft = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            btnCenter = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton();
            btnRight = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton();
            btnLeft = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton();
            btnBottom = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton();
            btnBottomRight = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton();
            btnBottomLeft = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton();
            panelBottom = new System.Windows.Forms.Panel();
            panelTop.SuspendLayout();
            panelBottom.SuspendLayout();
            SuspendLayout();
            // 
            // panelTop
            // 
            panelTop.AccessibleDescription = resources.GetString("panelTop.AccessibleDescription");
            panelTop.AccessibleName = resources.GetString("panelTop.AccessibleName");
            panelTop.Anchor = (AnchorStyles)resources.GetObject("panelTop.Anchor");
            panelTop.AutoScroll = (bool)resources.GetObject("panelTop.AutoScroll");
            panelTop.AutoScrollMargin = (System.Drawing.Size)resources.GetObject("panelTop.AutoScrollMargin");
            panelTop.AutoScrollMinSize = (System.Drawing.Size)resources.GetObject("panelTop.AutoScrollMinSize");
            panelTop.BackgroundImage = (System.Drawing.Image)resources.GetObject("panelTop.BackgroundImage");
            panelTop.Controls.Add(btnTop);
            panelTop.Controls.Add(btnTopRight);
            panelTop.Controls.Add(btnTopLeft);
            panelTop.Dock = (DockStyle)resources.GetObject("panelTop.Dock");
            panelTop.Enabled = (bool)resources.GetObject("panelTop.Enabled");
            panelTop.Font = (System.Drawing.Font)resources.GetObject("panelTop.Font");
            panelTop.ImeMode = (ImeMode)resources.GetObject("panelTop.ImeMode");
            panelTop.Location = (System.Drawing.Point)resources.GetObject("panelTop.Location");
            panelTop.Name = "panelTop";
            panelTop.RightToLeft = (RightToLeft)resources.GetObject("panelTop.RightToLeft");
            panelTop.Size = (System.Drawing.Size)resources.GetObject("panelTop.Size");
            panelTop.TabIndex = (int)resources.GetObject("panelTop.TabIndex");
            panelTop.Text = resources.GetString("panelTop.Text");
            toolTip1.SetToolTip(panelTop, resources.GetString("panelTop.ToolTip"));
            panelTop.Visible = (bool)resources.GetObject("panelTop.Visible");
            // 
            // btnTop
            // 
            btnTop.AccessibleDescription = resources.GetString("btnTop.AccessibleDescription");
            btnTop.AccessibleName = resources.GetString("btnTop.AccessibleName");
            btnTop.Anchor = (AnchorStyles)resources.GetObject("btnTop.Anchor");
            btnTop.BackgroundImage = (System.Drawing.Image)resources.GetObject("btnTop.BackgroundImage");
            btnTop.Dock = (DockStyle)resources.GetObject("btnTop.Dock");
            btnTop.Enabled = (bool)resources.GetObject("btnTop.Enabled");
            btnTop.FlatStyle = (FlatStyle)resources.GetObject("btnTop.FlatStyle");
            btnTop.Font = (System.Drawing.Font)resources.GetObject("btnTop.Font");
            btnTop.Image = (System.Drawing.Image)resources.GetObject("btnTop.Image");
            btnTop.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnTop.ImageAlign");
            btnTop.ImageIndex = (int)resources.GetObject("btnTop.ImageIndex");
            btnTop.ImeMode = (ImeMode)resources.GetObject("btnTop.ImeMode");
            btnTop.Location = (System.Drawing.Point)resources.GetObject("btnTop.Location");
            btnTop.Name = "btnTop";
            btnTop.RightToLeft = (RightToLeft)resources.GetObject("btnTop.RightToLeft");
            btnTop.Size = (System.Drawing.Size)resources.GetObject("btnTop.Size");
            btnTop.TabIndex = (int)resources.GetObject("btnTop.TabIndex");
            btnTop.Text = resources.GetString("btnTop.Text");
            btnTop.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnTop.TextAlign");
            toolTip1.SetToolTip(btnTop, resources.GetString("btnTop.ToolTip"));
            btnTop.Visible = (bool)resources.GetObject("btnTop.Visible");
            btnTop.Click += button_Click;
            // 
            // btnTopRight
            // 
            btnTopRight.AccessibleDescription = resources.GetString("btnTopRight.AccessibleDescription");
            btnTopRight.AccessibleName = resources.GetString("btnTopRight.AccessibleName");
            btnTopRight.Anchor = (AnchorStyles)resources.GetObject("btnTopRight.Anchor");
            btnTopRight.BackgroundImage = (System.Drawing.Image)resources.GetObject("btnTopRight.BackgroundImage");
            btnTopRight.Dock = (DockStyle)resources.GetObject("btnTopRight.Dock");
            btnTopRight.Enabled = (bool)resources.GetObject("btnTopRight.Enabled");
            btnTopRight.FlatStyle = (FlatStyle)resources.GetObject("btnTopRight.FlatStyle");
            btnTopRight.Font = (System.Drawing.Font)resources.GetObject("btnTopRight.Font");
            btnTopRight.Image = (System.Drawing.Image)resources.GetObject("btnTopRight.Image");
            btnTopRight.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnTopRight.ImageAlign");
            btnTopRight.ImageIndex = (int)resources.GetObject("btnTopRight.ImageIndex");
            btnTopRight.ImeMode = (ImeMode)resources.GetObject("btnTopRight.ImeMode");
            btnTopRight.Location = (System.Drawing.Point)resources.GetObject("btnTopRight.Location");
            btnTopRight.Name = "btnTopRight";
            btnTopRight.RightToLeft = (RightToLeft)resources.GetObject("btnTopRight.RightToLeft");
            btnTopRight.Size = (System.Drawing.Size)resources.GetObject("btnTopRight.Size");
            btnTopRight.TabIndex = (int)resources.GetObject("btnTopRight.TabIndex");
            btnTopRight.Text = resources.GetString("btnTopRight.Text");
            btnTopRight.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnTopRight.TextAlign");
            toolTip1.SetToolTip(btnTopRight, resources.GetString("btnTopRight.ToolTip"));
            btnTopRight.Visible = (bool)resources.GetObject("btnTopRight.Visible");
            btnTopRight.Click += button_Click;
            // 
            // btnTopLeft
            // 
            btnTopLeft.AccessibleDescription = resources.GetString("btnTopLeft.AccessibleDescription");
            btnTopLeft.AccessibleName = resources.GetString("btnTopLeft.AccessibleName");
            btnTopLeft.Anchor = (AnchorStyles)resources.GetObject("btnTopLeft.Anchor");
            btnTopLeft.BackgroundImage = (System.Drawing.Image)resources.GetObject("btnTopLeft.BackgroundImage");
            btnTopLeft.Dock = (DockStyle)resources.GetObject("btnTopLeft.Dock");
            btnTopLeft.Enabled = (bool)resources.GetObject("btnTopLeft.Enabled");
            btnTopLeft.FlatStyle = (FlatStyle)resources.GetObject("btnTopLeft.FlatStyle");
            btnTopLeft.Font = (System.Drawing.Font)resources.GetObject("btnTopLeft.Font");
            btnTopLeft.Image = (System.Drawing.Image)resources.GetObject("btnTopLeft.Image");
            btnTopLeft.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnTopLeft.ImageAlign");
            btnTopLeft.ImageIndex = (int)resources.GetObject("btnTopLeft.ImageIndex");
            btnTopLeft.ImeMode = (ImeMode)resources.GetObject("btnTopLeft.ImeMode");
            btnTopLeft.Location = (System.Drawing.Point)resources.GetObject("btnTopLeft.Location");
            btnTopLeft.Name = "btnTopLeft";
            btnTopLeft.RightToLeft = (RightToLeft)resources.GetObject("btnTopLeft.RightToLeft");
            btnTopLeft.Size = (System.Drawing.Size)resources.GetObject("btnTopLeft.Size");
            btnTopLeft.TabIndex = (int)resources.GetObject("btnTopLeft.TabIndex");
            btnTopLeft.Text = resources.GetString("btnTopLeft.Text");
            btnTopLeft.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnTopLeft.TextAlign");
            toolTip1.SetToolTip(btnTopLeft, resources.GetString("btnTopLeft.ToolTip"));
            btnTopLeft.Visible = (bool)resources.GetObject("btnTopLeft.Visible");
            btnTopLeft.Click += button_Click;
            // 
            // btnCenter
            // 
            btnCenter.AccessibleDescription = resources.GetString("btnCenter.AccessibleDescription");
            btnCenter.AccessibleName = resources.GetString("btnCenter.AccessibleName");
            btnCenter.Anchor = (AnchorStyles)resources.GetObject("btnCenter.Anchor");
            btnCenter.BackgroundImage = (System.Drawing.Image)resources.GetObject("btnCenter.BackgroundImage");
            btnCenter.Dock = (DockStyle)resources.GetObject("btnCenter.Dock");
            btnCenter.Enabled = (bool)resources.GetObject("btnCenter.Enabled");
            btnCenter.FlatStyle = (FlatStyle)resources.GetObject("btnCenter.FlatStyle");
            btnCenter.Font = (System.Drawing.Font)resources.GetObject("btnCenter.Font");
            btnCenter.Image = (System.Drawing.Image)resources.GetObject("btnCenter.Image");
            btnCenter.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnCenter.ImageAlign");
            btnCenter.ImageIndex = (int)resources.GetObject("btnCenter.ImageIndex");
            btnCenter.ImeMode = (ImeMode)resources.GetObject("btnCenter.ImeMode");
            btnCenter.Location = (System.Drawing.Point)resources.GetObject("btnCenter.Location");
            btnCenter.Name = "btnCenter";
            btnCenter.RightToLeft = (RightToLeft)resources.GetObject("btnCenter.RightToLeft");
            btnCenter.Size = (System.Drawing.Size)resources.GetObject("btnCenter.Size");
            btnCenter.TabIndex = (int)resources.GetObject("btnCenter.TabIndex");
            btnCenter.Text = resources.GetString("btnCenter.Text");
            btnCenter.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnCenter.TextAlign");
            toolTip1.SetToolTip(btnCenter, resources.GetString("btnCenter.ToolTip"));
            btnCenter.Visible = (bool)resources.GetObject("btnCenter.Visible");
            btnCenter.Click += button_Click;
            // 
            // btnRight
            // 
            btnRight.AccessibleDescription = resources.GetString("btnRight.AccessibleDescription");
            btnRight.AccessibleName = resources.GetString("btnRight.AccessibleName");
            btnRight.Anchor = (AnchorStyles)resources.GetObject("btnRight.Anchor");
            btnRight.BackgroundImage = (System.Drawing.Image)resources.GetObject("btnRight.BackgroundImage");
            btnRight.Dock = (DockStyle)resources.GetObject("btnRight.Dock");
            btnRight.Enabled = (bool)resources.GetObject("btnRight.Enabled");
            btnRight.FlatStyle = (FlatStyle)resources.GetObject("btnRight.FlatStyle");
            btnRight.Font = (System.Drawing.Font)resources.GetObject("btnRight.Font");
            btnRight.Image = (System.Drawing.Image)resources.GetObject("btnRight.Image");
            btnRight.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnRight.ImageAlign");
            btnRight.ImageIndex = (int)resources.GetObject("btnRight.ImageIndex");
            btnRight.ImeMode = (ImeMode)resources.GetObject("btnRight.ImeMode");
            btnRight.Location = (System.Drawing.Point)resources.GetObject("btnRight.Location");
            btnRight.Name = "btnRight";
            btnRight.RightToLeft = (RightToLeft)resources.GetObject("btnRight.RightToLeft");
            btnRight.Size = (System.Drawing.Size)resources.GetObject("btnRight.Size");
            btnRight.TabIndex = (int)resources.GetObject("btnRight.TabIndex");
            btnRight.Text = resources.GetString("btnRight.Text");
            btnRight.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnRight.TextAlign");
            toolTip1.SetToolTip(btnRight, resources.GetString("btnRight.ToolTip"));
            btnRight.Visible = (bool)resources.GetObject("btnRight.Visible");
            btnRight.Click += button_Click;
            // 
            // btnLeft
            // 
            btnLeft.AccessibleDescription = resources.GetString("btnLeft.AccessibleDescription");
            btnLeft.AccessibleName = resources.GetString("btnLeft.AccessibleName");
            btnLeft.Anchor = (AnchorStyles)resources.GetObject("btnLeft.Anchor");
            btnLeft.BackgroundImage = (System.Drawing.Image)resources.GetObject("btnLeft.BackgroundImage");
            btnLeft.Dock = (DockStyle)resources.GetObject("btnLeft.Dock");
            btnLeft.Enabled = (bool)resources.GetObject("btnLeft.Enabled");
            btnLeft.FlatStyle = (FlatStyle)resources.GetObject("btnLeft.FlatStyle");
            btnLeft.Font = (System.Drawing.Font)resources.GetObject("btnLeft.Font");
            btnLeft.Image = (System.Drawing.Image)resources.GetObject("btnLeft.Image");
            btnLeft.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnLeft.ImageAlign");
            btnLeft.ImageIndex = (int)resources.GetObject("btnLeft.ImageIndex");
            btnLeft.ImeMode = (ImeMode)resources.GetObject("btnLeft.ImeMode");
            btnLeft.Location = (System.Drawing.Point)resources.GetObject("btnLeft.Location");
            btnLeft.Name = "btnLeft";
            btnLeft.RightToLeft = (RightToLeft)resources.GetObject("btnLeft.RightToLeft");
            btnLeft.Size = (System.Drawing.Size)resources.GetObject("btnLeft.Size");
            btnLeft.TabIndex = (int)resources.GetObject("btnLeft.TabIndex");
            btnLeft.Text = resources.GetString("btnLeft.Text");
            btnLeft.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnLeft.TextAlign");
            toolTip1.SetToolTip(btnLeft, resources.GetString("btnLeft.ToolTip"));
            btnLeft.Visible = (bool)resources.GetObject("btnLeft.Visible");
            btnLeft.Click += button_Click;
            // 
            // btnBottom
            // 
            btnBottom.AccessibleDescription = resources.GetString("btnBottom.AccessibleDescription");
            btnBottom.AccessibleName = resources.GetString("btnBottom.AccessibleName");
            btnBottom.Anchor = (AnchorStyles)resources.GetObject("btnBottom.Anchor");
            btnBottom.BackgroundImage = (System.Drawing.Image)resources.GetObject("btnBottom.BackgroundImage");
            btnBottom.Dock = (DockStyle)resources.GetObject("btnBottom.Dock");
            btnBottom.Enabled = (bool)resources.GetObject("btnBottom.Enabled");
            btnBottom.FlatStyle = (FlatStyle)resources.GetObject("btnBottom.FlatStyle");
            btnBottom.Font = (System.Drawing.Font)resources.GetObject("btnBottom.Font");
            btnBottom.Image = (System.Drawing.Image)resources.GetObject("btnBottom.Image");
            btnBottom.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnBottom.ImageAlign");
            btnBottom.ImageIndex = (int)resources.GetObject("btnBottom.ImageIndex");
            btnBottom.ImeMode = (ImeMode)resources.GetObject("btnBottom.ImeMode");
            btnBottom.Location = (System.Drawing.Point)resources.GetObject("btnBottom.Location");
            btnBottom.Name = "btnBottom";
            btnBottom.RightToLeft = (RightToLeft)resources.GetObject("btnBottom.RightToLeft");
            btnBottom.Size = (System.Drawing.Size)resources.GetObject("btnBottom.Size");
            btnBottom.TabIndex = (int)resources.GetObject("btnBottom.TabIndex");
            btnBottom.Text = resources.GetString("btnBottom.Text");
            btnBottom.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnBottom.TextAlign");
            toolTip1.SetToolTip(btnBottom, resources.GetString("btnBottom.ToolTip"));
            btnBottom.Visible = (bool)resources.GetObject("btnBottom.Visible");
            btnBottom.Click += button_Click;
            // 
            // btnBottomRight
            // 
            btnBottomRight.AccessibleDescription = resources.GetString("btnBottomRight.AccessibleDescription");
            btnBottomRight.AccessibleName = resources.GetString("btnBottomRight.AccessibleName");
            btnBottomRight.Anchor = (AnchorStyles)resources.GetObject("btnBottomRight.Anchor");
            btnBottomRight.BackgroundImage = (System.Drawing.Image)resources.GetObject("btnBottomRight.BackgroundImage");
            btnBottomRight.Dock = (DockStyle)resources.GetObject("btnBottomRight.Dock");
            btnBottomRight.Enabled = (bool)resources.GetObject("btnBottomRight.Enabled");
            btnBottomRight.FlatStyle = (FlatStyle)resources.GetObject("btnBottomRight.FlatStyle");
            btnBottomRight.Font = (System.Drawing.Font)resources.GetObject("btnBottomRight.Font");
            btnBottomRight.Image = (System.Drawing.Image)resources.GetObject("btnBottomRight.Image");
            btnBottomRight.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnBottomRight.ImageAlign");
            btnBottomRight.ImageIndex = (int)resources.GetObject("btnBottomRight.ImageIndex");
            btnBottomRight.ImeMode = (ImeMode)resources.GetObject("btnBottomRight.ImeMode");
            btnBottomRight.Location = (System.Drawing.Point)resources.GetObject("btnBottomRight.Location");
            btnBottomRight.Name = "btnBottomRight";
            btnBottomRight.RightToLeft = (RightToLeft)resources.GetObject("btnBottomRight.RightToLeft");
            btnBottomRight.Size = (System.Drawing.Size)resources.GetObject("btnBottomRight.Size");
            btnBottomRight.TabIndex = (int)resources.GetObject("btnBottomRight.TabIndex");
            btnBottomRight.Text = resources.GetString("btnBottomRight.Text");
            btnBottomRight.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnBottomRight.TextAlign");
            toolTip1.SetToolTip(btnBottomRight, resources.GetString("btnBottomRight.ToolTip"));
            btnBottomRight.Visible = (bool)resources.GetObject("btnBottomRight.Visible");
            btnBottomRight.Click += button_Click;
            // 
            // btnBottomLeft
            // 
            btnBottomLeft.AccessibleDescription = resources.GetString("btnBottomLeft.AccessibleDescription");
            btnBottomLeft.AccessibleName = resources.GetString("btnBottomLeft.AccessibleName");
            btnBottomLeft.Anchor = (AnchorStyles)resources.GetObject("btnBottomLeft.Anchor");
            btnBottomLeft.BackgroundImage = (System.Drawing.Image)resources.GetObject("btnBottomLeft.BackgroundImage");
            btnBottomLeft.Dock = (DockStyle)resources.GetObject("btnBottomLeft.Dock");
            btnBottomLeft.Enabled = (bool)resources.GetObject("btnBottomLeft.Enabled");
            btnBottomLeft.FlatStyle = (FlatStyle)resources.GetObject("btnBottomLeft.FlatStyle");
            btnBottomLeft.Font = (System.Drawing.Font)resources.GetObject("btnBottomLeft.Font");
            btnBottomLeft.Image = (System.Drawing.Image)resources.GetObject("btnBottomLeft.Image");
            btnBottomLeft.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnBottomLeft.ImageAlign");
            btnBottomLeft.ImageIndex = (int)resources.GetObject("btnBottomLeft.ImageIndex");
            btnBottomLeft.ImeMode = (ImeMode)resources.GetObject("btnBottomLeft.ImeMode");
            btnBottomLeft.Location = (System.Drawing.Point)resources.GetObject("btnBottomLeft.Location");
            btnBottomLeft.Name = "btnBottomLeft";
            btnBottomLeft.RightToLeft = (RightToLeft)resources.GetObject("btnBottomLeft.RightToLeft");
            btnBottomLeft.Size = (System.Drawing.Size)resources.GetObject("btnBottomLeft.Size");
            btnBottomLeft.TabIndex = (int)resources.GetObject("btnBottomLeft.TabIndex");
            btnBottomLeft.Text = resources.GetString("btnBottomLeft.Text");
            btnBottomLeft.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnBottomLeft.TextAlign");
            toolTip1.SetToolTip(btnBottomLeft, resources.GetString("btnBottomLeft.ToolTip"));
            btnBottomLeft.Visible = (bool)resources.GetObject("btnBottomLeft.Visible");
            btnBottomLeft.Click += button_Click;
            // 
            // panelBottom
            // 
            panelBottom.AccessibleDescription = resources.GetString("panelBottom.AccessibleDescription");
            panelBottom.AccessibleName = resources.GetString("panelBottom.AccessibleName");
            panelBottom.Anchor = (AnchorStyles)resources.GetObject("panelBottom.Anchor");
            panelBottom.AutoScroll = (bool)resources.GetObject("panelBottom.AutoScroll");
            panelBottom.AutoScrollMargin = (System.Drawing.Size)resources.GetObject("panelBottom.AutoScrollMargin");
            panelBottom.AutoScrollMinSize = (System.Drawing.Size)resources.GetObject("panelBottom.AutoScrollMinSize");
            panelBottom.BackgroundImage = (System.Drawing.Image)resources.GetObject("panelBottom.BackgroundImage");
            panelBottom.Controls.Add(btnBottom);
            panelBottom.Controls.Add(btnBottomRight);
            panelBottom.Controls.Add(btnBottomLeft);
            panelBottom.Dock = (DockStyle)resources.GetObject("panelBottom.Dock");
            panelBottom.Enabled = (bool)resources.GetObject("panelBottom.Enabled");
            panelBottom.Font = (System.Drawing.Font)resources.GetObject("panelBottom.Font");
            panelBottom.ImeMode = (ImeMode)resources.GetObject("panelBottom.ImeMode");
            panelBottom.Location = (System.Drawing.Point)resources.GetObject("panelBottom.Location");
            panelBottom.Name = "panelBottom";
            panelBottom.RightToLeft = (RightToLeft)resources.GetObject("panelBottom.RightToLeft");
            panelBottom.Size = (System.Drawing.Size)resources.GetObject("panelBottom.Size");
            panelBottom.TabIndex = (int)resources.GetObject("panelBottom.TabIndex");
            panelBottom.Text = resources.GetString("panelBottom.Text");
            toolTip1.SetToolTip(panelBottom, resources.GetString("panelBottom.ToolTip"));
            panelBottom.Visible = (bool)resources.GetObject("panelBottom.Visible");
            // 
            // TextAlignPicker
            // 
            AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            AccessibleName = resources.GetString("$this.AccessibleName");
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScaleDimensions = (System.Drawing.SizeF)resources.GetObject("$this.AutoScaleBaseSize");
            AutoScroll = (bool)resources.GetObject("$this.AutoScroll");
            AutoScrollMargin = (System.Drawing.Size)resources.GetObject("$this.AutoScrollMargin");
            AutoScrollMinSize = (System.Drawing.Size)resources.GetObject("$this.AutoScrollMinSize");
            BackgroundImage = (System.Drawing.Image)resources.GetObject("$this.BackgroundImage");
            Controls.Add(btnCenter);
            Controls.Add(btnRight);
            Controls.Add(btnLeft);
            Controls.Add(panelTop);
            Controls.Add(panelBottom);
            Enabled = (bool)resources.GetObject("$this.Enabled");
            Font = (System.Drawing.Font)resources.GetObject("$this.Font");
            ImeMode = (ImeMode)resources.GetObject("$this.ImeMode");
            Location = (System.Drawing.Point)resources.GetObject("$this.Location");
            Name = "TextAlignPicker";
            RightToLeft = (RightToLeft)resources.GetObject("$this.RightToLeft");
            Size = (System.Drawing.Size)resources.GetObject("$this.Size");
            toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            panelTop.ResumeLayout(false);
            panelBottom.ResumeLayout(false);
            ResumeLayout(false);

    }

    #endregion
    #endregion

    #region Localize UI

    private void LocalizeComponent() {
      toolTip1.SetToolTip(btnTopLeft,     strings.TextAlignPicker_TopLeft);
      toolTip1.SetToolTip(btnTop,         strings.TextAlignPicker_Top);
      toolTip1.SetToolTip(btnTopRight,    strings.TextAlignPicker_TopRight);
      toolTip1.SetToolTip(btnLeft,        strings.TextAlignPicker_Left);
      toolTip1.SetToolTip(btnCenter,      strings.TextAlignPicker_Center);
      toolTip1.SetToolTip(btnRight,       strings.TextAlignPicker_Right);
      toolTip1.SetToolTip(btnBottomLeft,  strings.TextAlignPicker_BottomLeft);
      toolTip1.SetToolTip(btnBottom,      strings.TextAlignPicker_Bottom);
      toolTip1.SetToolTip(btnBottomRight, strings.TextAlignPicker_BottomRight);
    }

    #endregion

    #region Interateractive perform
    /// <summary>
    /// Raised with null EventArgs only after Alignment has been updated, so handlers can read the
    /// new value from the sender.
    /// </summary>
    public event EventHandler Picked;

    /// <summary>
    /// Holds TopLeft until a button is clicked.
    /// </summary>
    public Alignment Alignment= Alignment.TopLeft;
    #endregion

    #region Event handling

    private void button_Click(object sender, EventArgs e)
    {
      var btn = sender as Button;
      // The unboxing cast relies on the Tag assigned in the constructor.
      Alignment = (Alignment)btn.Tag;
      if(Picked != null)
        Picked(this, null);

      // Picking closes the drop-down only when the control is hosted in a ToolStripDropDown;
      // hosted elsewhere, it stays visible.
      if (this.Parent is ToolStripDropDown)
        (this.Parent as ToolStripDropDown).Close();
    }
    #endregion
  }
}
