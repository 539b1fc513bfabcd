/*
 * A popup editor for a chart area's 3D view settings: horizontal and vertical rotation, orthogonal
 * or perspective projection with their own parameters, and Z depth ratio. InitFrom puts a clone of
 * the area's projection into a private preview chart and loads the controls from it. Trackbars,
 * spinners and mouse drags on the preview then all edit that one clone, and each paired control is
 * kept in step with its partner. StoreTo writes a fresh clone and the depth back to a chart area.
 * Every handler except the Z depth one does nothing until InitFrom has run.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using GrapeCity.ActiveReports.Chart.Exchange;
using GrapeCity.ActiveReports.Chart.Graphics;
using GrapeCity.ActiveReports.Chart.Win.Designer.Controls;
using GrapeCity.ActiveReports.Chart.Win.Globalization;
using VELROVEX.ActiveReports.Chart.Win.Support;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.Controls
{
    internal sealed class ViewPointProjectionCtl : UserControl
    {
        private IContainer components;
        private TrackBar trackBarHorizontalRotation;
        private Label labelHorizontalRotation;
        private Label labelVerticalRotation;
        private TrackBar trackBarVerticalRotation;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private FlickerFreePanel panelViewPoint;
        private FlatNumericUpDown nudZDepth;
        private FlatNumericUpDown nudDY;
        private FlatNumericUpDown nudDX;
        private Label label7;
        private Label label8;
        private Label label9;
        private CheckBox checkBoxOrtogonal;
        private FlatButton buttonOK;
        private Panel panelOrtho;
        private Panel panelPerspective;
        private Label label10;
        private Label label11;
        private Label label13;
        private TrackBar trackBarPerspRatio;
        private FlatNumericUpDown nudPerspRatio;
        private FlatNumericUpDown nudHR;
        private FlatNumericUpDown nudVR;
        private ErrorProvider errorProvider;

        /// <summary>
        /// Preview chart hosted in panelViewPoint; after InitFrom its first chart area holds the
        /// same Projection object as _projection, so edits land there directly.
        /// </summary>
        private readonly SharpGraph sgrph;
        /// <summary>
        /// True only between a left-button press on the preview and the next button release.
        /// </summary>
        private bool _trackingAngles = false;

        // Store the delegate
        Func<System.Drawing.Graphics, GrapeCity.ActiveReports.Chart.Graphics.Canvas> _canvasFactory;

        /// <summary>
        /// Passes the factory straight on to the preview chart, so it can be supplied after
        /// construction.
        /// </summary>
        internal void SetCanvasFactory(Func<System.Drawing.Graphics, GrapeCity.ActiveReports.Chart.Graphics.Canvas> canvasFactory)
        {
            _canvasFactory = canvasFactory;
            sgrph.SetCanvasFactory(canvasFactory);
        }

        /// <summary>
        /// Null until InitFrom; the handlers test it so events raised while the controls are being
        /// set up change nothing.
        /// </summary>
        private Projection _projection = null;
        /// <summary>
        /// Reference point for drag deltas; it is moved only as rotation is actually applied, so
        /// small movements accumulate across events.
        /// </summary>
        private Point _lastMousePos = Point.Empty;

        public ViewPointProjectionCtl()
        {
            InitializeComponent();

            // Raises these controls in the z-order so they draw over siblings whose bounds overlap
            // theirs.
            nudDX.BringToFront();
            nudDY.BringToFront();
            labelVerticalRotation.BringToFront();
            nudPerspRatio.BringToFront();

            Font = DefaultFontFactory.DefaultWinFormsFont;
            LocalizeComponent();
            // Leaves equal margins above and below the preview, e.g. control height 300 and top 10
            // give a panel height of 280.
            panelViewPoint.Height = Height - panelViewPoint.Top * 2;

            // The two panels share one spot; the projection type decides which one is visible.
            panelPerspective.Location = panelOrtho.Location;

            // The spinners need the same -90..90 range as the trackbars, and setting it here after
            // InitializeComponent replaces the range the designer code gave them.
            nudHR.Maximum = nudVR.Maximum = 90;
            nudHR.Minimum = nudVR.Minimum = -90;

            sgrph = new SharpGraph(null);
            sgrph.SetCanvasFactory(this._canvasFactory);
            try
            {

                // Builds the preview from a chart template in the assembly resources; a missing
                // resource or bad XML sends control to the catch.
                string charttemplate = new System.Resources.ResourceManager(LocalizationKeys.atj(51848), this.GetType().Assembly).GetString(LocalizationKeys.atj(51827),
                  System.Globalization.CultureInfo.CurrentCulture);
                XmlDocument doc = new XmlDocument();
                System.IO.StringReader str = new StringReader(charttemplate);
                doc.Load(str);

                Persistence.FromXml(sgrph, doc.DocumentElement);
            }

            catch
            {
                // InitFrom and the Z depth handler index ChartAreas[0], so at least one area is
                // added when loading left none.
                if (sgrph.ChartAreas.Count == 0)
                {
                    sgrph.ChartAreas.Add(new ChartArea(true));
                }
            }
            sgrph.SetDesignMode(true);
            sgrph.Cursor = System.Windows.Forms.Cursors.SizeAll;
            sgrph.MouseDown += sgrph_MouseDown;
            sgrph.MouseUp += sgrph_MouseUp;
            sgrph.MouseMove += sgrph_MouseMove;

            // Layout is suspended so adding and docking the chart cause a single layout pass.
            panelViewPoint.SuspendLayout();
            panelViewPoint.Controls.Add(sgrph);
            sgrph.Dock = System.Windows.Forms.DockStyle.Fill;
            panelViewPoint.ResumeLayout(true);
        }

        /// <summary>
        /// Runs after InitializeComponent, so these texts replace the ones applied from resources.
        /// </summary>
        private void LocalizeComponent()
        {
            labelHorizontalRotation.Text = strings.byl;
            labelVerticalRotation.Text = strings.bym;
            label7.Text = strings.byi;
            label8.Text = strings.byj;
            label9.Text = strings.byk;
            checkBoxOrtogonal.Text = strings.byg;
            label11.Text = strings.byh;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components owns the errorProvider created in InitializeComponent; child controls
                // are disposed through the base call.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewPointProjectionCtl));
            this.trackBarHorizontalRotation = new System.Windows.Forms.TrackBar();
            this.labelHorizontalRotation = new System.Windows.Forms.Label();
            this.labelVerticalRotation = new System.Windows.Forms.Label();
            this.trackBarVerticalRotation = new System.Windows.Forms.TrackBar();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.checkBoxOrtogonal = new System.Windows.Forms.CheckBox();
            this.panelOrtho = new System.Windows.Forms.Panel();
            this.panelPerspective = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.trackBarPerspRatio = new System.Windows.Forms.TrackBar();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.nudDX = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatNumericUpDown();
            this.nudDY = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatNumericUpDown();
            this.nudVR = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatNumericUpDown();
            this.nudHR = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatNumericUpDown();
            this.nudZDepth = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatNumericUpDown();
            this.buttonOK = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatButton();
            this.panelViewPoint = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlickerFreePanel();
            this.nudPerspRatio = new GrapeCity.ActiveReports.Chart.Win.Designer.Controls.FlatNumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarHorizontalRotation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVerticalRotation)).BeginInit();
            this.panelOrtho.SuspendLayout();
            this.panelPerspective.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPerspRatio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudZDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPerspRatio)).BeginInit();
            this.SuspendLayout();
            // 
            // trackBarHorizontalRotation
            // 
            resources.ApplyResources(this.trackBarHorizontalRotation, "trackBarHorizontalRotation");
            this.trackBarHorizontalRotation.LargeChange = 15;
            this.trackBarHorizontalRotation.Maximum = 90;
            this.trackBarHorizontalRotation.Minimum = -90;
            this.trackBarHorizontalRotation.Name = "trackBarHorizontalRotation";
            this.trackBarHorizontalRotation.SmallChange = 5;
            this.trackBarHorizontalRotation.TickFrequency = 15;
            this.trackBarHorizontalRotation.Scroll += new System.EventHandler(this.trackBarRotation_Scroll);
            // 
            // labelHorizontalRotation
            // 
            resources.ApplyResources(this.labelHorizontalRotation, "labelHorizontalRotation");
            this.labelHorizontalRotation.Name = "labelHorizontalRotation";
            // 
            // labelVerticalRotation
            // 
            resources.ApplyResources(this.labelVerticalRotation, "labelVerticalRotation");
            this.labelVerticalRotation.Name = "labelVerticalRotation";
            // 
            // trackBarVerticalRotation
            // 
            resources.ApplyResources(this.trackBarVerticalRotation, "trackBarVerticalRotation");
            this.trackBarVerticalRotation.LargeChange = 15;
            this.trackBarVerticalRotation.Maximum = 90;
            this.trackBarVerticalRotation.Minimum = -90;
            this.trackBarVerticalRotation.Name = "trackBarVerticalRotation";
            this.trackBarVerticalRotation.SmallChange = 5;
            this.trackBarVerticalRotation.TickFrequency = 15;
            this.trackBarVerticalRotation.Scroll += new System.EventHandler(this.trackBarRotation_Scroll);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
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
            // checkBoxOrtogonal
            // 
            this.checkBoxOrtogonal.Checked = true;
            this.checkBoxOrtogonal.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.checkBoxOrtogonal, "checkBoxOrtogonal");
            this.checkBoxOrtogonal.Name = "checkBoxOrtogonal";
            this.checkBoxOrtogonal.CheckedChanged += new System.EventHandler(this.checkBoxOrtogonal_CheckedChanged);
            // 
            // panelOrtho
            // 
            this.panelOrtho.Controls.Add(this.label7);
            this.panelOrtho.Controls.Add(this.nudDX);
            this.panelOrtho.Controls.Add(this.label8);
            this.panelOrtho.Controls.Add(this.nudDY);
            resources.ApplyResources(this.panelOrtho, "panelOrtho");
            this.panelOrtho.Name = "panelOrtho";
            // 
            // panelPerspective
            // 
            this.panelPerspective.BackColor = System.Drawing.SystemColors.Control;
            this.panelPerspective.Controls.Add(this.label13);
            this.panelPerspective.Controls.Add(this.label10);
            this.panelPerspective.Controls.Add(this.label11);
            this.panelPerspective.Controls.Add(this.nudPerspRatio);
            this.panelPerspective.Controls.Add(this.trackBarPerspRatio);
            resources.ApplyResources(this.panelPerspective, "panelPerspective");
            this.panelPerspective.Name = "panelPerspective";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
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
            // trackBarPerspRatio
            // 
            resources.ApplyResources(this.trackBarPerspRatio, "trackBarPerspRatio");
            this.trackBarPerspRatio.Maximum = 100;
            this.trackBarPerspRatio.Name = "trackBarPerspRatio";
            this.trackBarPerspRatio.SmallChange = 5;
            this.trackBarPerspRatio.TickFrequency = 15;
            this.trackBarPerspRatio.Scroll += new System.EventHandler(this.trackBarPerspRatio_Scroll);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            resources.ApplyResources(this.errorProvider, "errorProvider");
            // 
            // nudDX
            // 
            this.nudDX.DecimalPlaces = 2;
            this.nudDX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.nudDX, "nudDX");
            this.nudDX.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudDX.Name = "nudDX";
            this.nudDX.ValueChanged += new System.EventHandler(this.nudDX_ValueChanged);
            this.nudDX.Validated += new System.EventHandler(this.nudDX_ValueChanged);
            // 
            // nudDY
            // 
            this.nudDY.DecimalPlaces = 2;
            this.nudDY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.nudDY, "nudDY");
            this.nudDY.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudDY.Name = "nudDY";
            this.nudDY.ValueChanged += new System.EventHandler(this.nudDY_ValueChanged);
            this.nudDY.Validated += new System.EventHandler(this.nudDY_ValueChanged);
            // 
            // nudVR
            // 
            resources.ApplyResources(this.nudVR, "nudVR");
            this.nudVR.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.nudVR.Minimum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.nudVR.Name = "nudVR";
            this.nudVR.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.nudVR.ValueChanged += new System.EventHandler(this.flatVR_ValueChanged);
            this.nudVR.Validated += new System.EventHandler(this.flatVR_ValueChanged);
            // 
            // nudHR
            // 
            resources.ApplyResources(this.nudHR, "nudHR");
            this.nudHR.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.nudHR.Minimum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.nudHR.Name = "nudHR";
            this.nudHR.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.nudHR.ValueChanged += new System.EventHandler(this.flatHR_ValueChanged);
            this.nudHR.Validated += new System.EventHandler(this.flatHR_ValueChanged);
            // 
            // nudZDepth
            // 
            this.nudZDepth.DecimalPlaces = 2;
            this.nudZDepth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.nudZDepth, "nudZDepth");
            this.nudZDepth.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudZDepth.Name = "nudZDepth";
            this.nudZDepth.ValueChanged += new System.EventHandler(this.nudZDepth_ValueChanged);
            this.nudZDepth.Validated += new System.EventHandler(this.nudZDepth_ValueChanged);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // panelViewPoint
            // 
            this.panelViewPoint.BackColor = System.Drawing.Color.Transparent;
            this.panelViewPoint.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelViewPoint.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.panelViewPoint, "panelViewPoint");
            this.panelViewPoint.Name = "panelViewPoint";
            // 
            // nudPerspRatio
            // 
            resources.ApplyResources(this.nudPerspRatio, "nudPerspRatio");
            this.nudPerspRatio.Name = "nudPerspRatio";
            this.nudPerspRatio.ValueChanged += new System.EventHandler(this.nudPerspRatio_ValueChanged);
            this.nudPerspRatio.Validated += new System.EventHandler(this.nudPerspRatio_ValueChanged);
            // 
            // ViewPointProjectionCtl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panelOrtho);
            this.Controls.Add(this.nudVR);
            this.Controls.Add(this.nudHR);
            this.Controls.Add(this.checkBoxOrtogonal);
            this.Controls.Add(this.nudZDepth);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelHorizontalRotation);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.panelViewPoint);
            this.Controls.Add(this.labelVerticalRotation);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.trackBarVerticalRotation);
            this.Controls.Add(this.trackBarHorizontalRotation);
            this.Controls.Add(this.panelPerspective);
            this.Name = "ViewPointProjectionCtl";
            ((System.ComponentModel.ISupportInitialize)(this.trackBarHorizontalRotation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarVerticalRotation)).EndInit();
            this.panelOrtho.ResumeLayout(false);
            this.panelPerspective.ResumeLayout(false);
            this.panelPerspective.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarPerspRatio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudZDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPerspRatio)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public void InitFrom(ChartArea area)
        {
            // The clone keeps edits away from the caller's area until StoreTo; _projection must be
            // set first so the handlers fired by the assignments below pass their null check.
            _projection = sgrph.ChartAreas[0].Projection = (Projection)area.Projection.Clone();
            // The trackbar holds the negated horizontal angle, e.g. a rotation of 30 puts the
            // thumb at -30. Any value outside a control's range throws here, since InitFrom has no
            // catch.
            trackBarHorizontalRotation.Value = -(int)_projection.HorizontalRotation;
            trackBarVerticalRotation.Value = (int)_projection.VerticalRotation;
            nudDX.Value = (decimal)_projection.ProjectionDX;
            nudDY.Value = (decimal)_projection.ProjectionDY;
            nudZDepth.Value = (decimal)area.ZDepthRatio;
            // Truncates the ratio, e.g. 37.6 becomes 37 in both controls.
            nudPerspRatio.Value = trackBarPerspRatio.Value = (int)_projection.PerspectiveRatioPct;
            checkBoxOrtogonal.Checked = _projection.ProjectionType == ProjectionType.Ortogonal;
            panelPerspective.Visible = _projection.ProjectionType == ProjectionType.Perspective;
            panelOrtho.Visible = _projection.ProjectionType == ProjectionType.Ortogonal;
            // Setting TrackBar.Value in code does not raise Scroll, so the handler is called
            // directly to bring nudVR and nudHR in line.
            this.trackBarRotation_Scroll(this.trackBarVerticalRotation, new System.EventArgs());
            this.trackBarRotation_Scroll(this.trackBarHorizontalRotation, new System.EventArgs());
        }

        public void StoreTo(ChartArea area)
        {
            // A fresh clone so the target area does not share the object this editor keeps
            // changing.
            area.Projection = (Projection)_projection.Clone();
            // Depth is taken from the spinner, not from the preview area.
            area.ZDepthRatio = (float)nudZDepth.Value;
        }

        void sgrph_MouseMove(object sender, MouseEventArgs e)
        {
            if (_projection == null) return;
            if (!_trackingAngles) return;
            if (sgrph.Width == 0) return;
            if (sgrph.Height == 0) return;

            // A drag across the full width or height is worth 180 degrees, e.g. 20 px right on a
            // 360 px wide preview adds 10 to the horizontal trackbar, and the projection's
            // horizontal rotation drops by 10.
            float xAngle = (float)(e.X - _lastMousePos.X) / (float)sgrph.Width;
            float yAngle = (float)(e.Y - _lastMousePos.Y) / (float)sgrph.Height;
            float hr = this.trackBarHorizontalRotation.Value;
            float vr = this.trackBarVerticalRotation.Value;
            if (_trackingAngles)
            {
                hr += xAngle * 180;
                vr += yAngle * 180;
            }
            // The clamp to [-90, 90] keeps the value inside the trackbar range, where an
            // out-of-range Value would throw. The cast truncates toward zero, so the last position
            // only advances on an axis once that axis has moved by a whole degree or hit a limit.
            int newHr = (int)Math.Min(Math.Max(hr, -90), 90);
            int newVr = (int)Math.Min(Math.Max(vr, -90), 90);
            if (newHr != this.trackBarHorizontalRotation.Value || Math.Abs(hr) >= 90) _lastMousePos.X = e.X;
            if (newVr != this.trackBarVerticalRotation.Value || Math.Abs(vr) >= 90) _lastMousePos.Y = e.Y;
            this.trackBarHorizontalRotation.Value = newHr;
            this.trackBarVerticalRotation.Value = newVr;
            // Horizontal rotation is negated back from the trackbar value; setting the spinners
            // raises their ValueChanged handlers, which write the same values again.
            nudHR.Value = -this.trackBarHorizontalRotation.Value;
            nudVR.Value = this.trackBarVerticalRotation.Value;
            _projection.HorizontalRotation = -this.trackBarHorizontalRotation.Value;
            _projection.VerticalRotation = this.trackBarVerticalRotation.Value;
        }

        void sgrph_MouseDown(object sender, MouseEventArgs e)
        {
            // Any button other than the left one ends tracking rather than starting it.
            _trackingAngles = e.Button == System.Windows.Forms.MouseButtons.Left;
            _lastMousePos = new Point(e.X, e.Y);
        }

        void sgrph_MouseUp(object sender, MouseEventArgs e)
        {
            _trackingAngles = false;
        }

        void buttonOK_Click(object sender, EventArgs e)
        {
            // Closes the hosting dropdown when there is one, and does nothing otherwise.
            ToolStripDropDown toolStrip = this.Parent as ToolStripDropDown;
            if (toolStrip == null)
            {
                return;
            }
            toolStrip.Close();
        }

        private void trackBarRotation_Scroll(object sender, EventArgs e)
        {
            if (_projection == null) return;
            try
            {
                // Clears any earlier error first, so the icon goes away once a change succeeds.
                errorProvider.SetError(sender as Control, string.Empty);
                TrackBar tb = sender as TrackBar;
                if (tb == this.trackBarHorizontalRotation)
                {
                    _projection.HorizontalRotation = -tb.Value;
                    nudHR.Value = -tb.Value;
                }
                else if (tb == this.trackBarVerticalRotation)
                {
                    _projection.VerticalRotation = tb.Value;
                    nudVR.Value = tb.Value;
                }
            }
            catch (Exception ex)
            {
                errorProvider.SetError(sender as Control, ex.Message);
            }
        }

        /// <summary>
        /// Switches the projection type and shows only the parameter panel that matches it.
        /// </summary>
        private void checkBoxOrtogonal_CheckedChanged(object sender, EventArgs e)
        {
            if (_projection == null) return;
            try
            {
                errorProvider.SetError(sender as Control, string.Empty);
                bool isOrto = this.checkBoxOrtogonal.Checked;
                if (isOrto)
                {
                    _projection.ProjectionType = ProjectionType.Ortogonal;
                    this.panelPerspective.Visible = false;
                    this.panelOrtho.Visible = true;

                }
                else
                {
                    _projection.ProjectionType = ProjectionType.Perspective;
                    this.panelOrtho.Visible = false;
                    this.panelPerspective.Visible = true;
                }
            }
            catch (Exception ex)
            {
                errorProvider.SetError(sender as Control, ex.Message);
            }
        }

        void nudZDepth_ValueChanged(object sender, EventArgs e)
        {
            // sgrph is created only after InitializeComponent, so this guard covers events raised
            // before then; this handler writes to the preview area rather than _projection and so
            // works before InitFrom.
            if (sgrph == null) return;
            try
            {
                errorProvider.SetError(sender as Control, string.Empty);
                sgrph.ChartAreas[0].ZDepthRatio = (float)nudZDepth.Value;
            }
            catch (Exception ex)
            {
                errorProvider.SetError(sender as Control, ex.Message);
            }
        }

        void nudDX_ValueChanged(object sender, EventArgs e)
        {
            if (_projection == null) return;
            try
            {
                errorProvider.SetError(sender as Control, string.Empty);
                // A failure shows on the spinner through the error provider rather than
                // propagating.
                _projection.ProjectionDX = (float)nudDX.Value;
            }
            catch (Exception ex)
            {
                errorProvider.SetError(sender as Control, ex.Message);
            }
        }

        void nudDY_ValueChanged(object sender, EventArgs e)
        {
            if (_projection == null) return;
            try
            {
                errorProvider.SetError(sender as Control, string.Empty);
                _projection.ProjectionDY = (float)nudDY.Value;
            }
            catch (Exception ex)
            {
                errorProvider.SetError(sender as Control, ex.Message);
            }
        }

        private void flatHR_ValueChanged(object sender, EventArgs e)
        {
            if (_projection == null) return;
            try
            {
                errorProvider.SetError(sender as Control, string.Empty);
                // The spinner shows the projection's angle, and the trackbar gets its negation,
                // e.g. 45 puts the thumb at -45 and stores 45 in the projection.
                trackBarHorizontalRotation.Value = (int)-nudHR.Value;
                _projection.HorizontalRotation = -trackBarHorizontalRotation.Value;
            }
            catch (Exception ex)
            {
                errorProvider.SetError(sender as Control, ex.Message);
            }
        }

        private void flatVR_ValueChanged(object sender, EventArgs e)
        {
            if (_projection == null) return;
            try
            {
                errorProvider.SetError(sender as Control, string.Empty);
                // Vertical rotation is not negated: the trackbar takes the spinner value and the
                // projection takes the trackbar's value.
                _projection.VerticalRotation = (trackBarVerticalRotation.Value = (int)nudVR.Value);
            }
            catch (Exception ex)
            {
                errorProvider.SetError(sender as Control, ex.Message);
            }
        }


        private void trackBarPerspRatio_Scroll(object sender, EventArgs e)
        {
            if (_projection == null) return;
            try
            {
                errorProvider.SetError(sender as Control, string.Empty);
                // The comparison keeps the two ratio handlers from feeding each other
                // indefinitely.
                if (_projection.PerspectiveRatioPct != trackBarPerspRatio.Value)
                {
                    // Setting the spinner first raises nudPerspRatio_ValueChanged, which stores
                    // the ratio itself; the assignment here then writes the same value once more.
                    _projection.PerspectiveRatioPct = (float)(nudPerspRatio.Value = trackBarPerspRatio.Value);
                }
            }
            catch (Exception ex)
            {
                errorProvider.SetError(sender as Control, ex.Message);
            }
        }

        private void nudPerspRatio_ValueChanged(object sender, EventArgs e)
        {
            if (_projection == null) return;
            try
            {
                errorProvider.SetError(sender as Control, string.Empty);
                if (_projection.PerspectiveRatioPct != (int)nudPerspRatio.Value)
                {
                    // Setting the trackbar in code does not raise Scroll, so this write does not
                    // come back into trackBarPerspRatio_Scroll.
                    _projection.PerspectiveRatioPct = (float)(trackBarPerspRatio.Value = (int)nudPerspRatio.Value) ;
                }
            }
            catch (Exception ex)
            {
                errorProvider.SetError(sender as Control, ex.Message);
            }
        }
    }
}
