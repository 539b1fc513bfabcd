using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Design;
using System.Windows.Forms;
using GrapeCity.ActiveReports.Chart.Win.Designer;
using VELROVEX.ActiveReports.Chart.Win.Support;

namespace GrapeCity.ActiveReports.Chart.Win.Wizard
{
	/// <summary>
	/// The chart wizard: its pages edit a preview copy of the chart, shown beside them; Finish copies
	/// the preview back into the chart, Cancel leaves the chart as it was. Back and Next step through
	/// the pages.
	/// </summary>
	internal class WizardForm : Form
	{
		private readonly SharpGraph chart;
		private readonly SharpGraph previewControl;
		private readonly IDesignerHost designerHost;
		private readonly List<Control> pages = new List<Control>();
		private readonly Panel pagePanel = new Panel();
		private readonly Button buttonBack = new Button();
		private readonly Button buttonNext = new Button();
		private readonly Button buttonFinish = new Button();
		private readonly Button buttonCancel = new Button();
		private int pageIndex = -1;

		public WizardForm(SharpGraph chart, IDesignerHost designerHost)
		{
			this.chart = chart;
			this.designerHost = designerHost;
			previewControl = ChartUiHelpers.CloneGraph(chart);
			previewControl.ParentHost = chart.ParentHost;

			Font = DefaultFontFactory.DefaultWinFormsFont;
			ClientSize = new System.Drawing.Size(900, 520);
			StartPosition = FormStartPosition.CenterScreen;

			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
			buttonCancel.Text = "X";
			buttonFinish.Text = "OK";
			buttonNext.Text = ">";
			buttonBack.Text = "<";
			buttons.Controls.AddRange(new Control[] { buttonCancel, buttonFinish, buttonNext, buttonBack });
			buttonBack.Click += (s, e) => ShowPage(pageIndex - 1);
			buttonNext.Click += (s, e) => ShowPage(pageIndex + 1);
			buttonFinish.Click += (s, e) => Finish();
			buttonCancel.DialogResult = DialogResult.Cancel;
			CancelButton = buttonCancel;

			previewControl.Dock = DockStyle.Right;
			previewControl.Width = 380;
			pagePanel.Dock = DockStyle.Fill;
			Controls.Add(pagePanel);
			Controls.Add(previewControl);
			Controls.Add(buttons);

			AddPage(new WizardChartSeriesPage());
			AddPage(new WizardTitlesPage());
			ShowPage(0);
		}

		/// <summary>The copy of the chart that the pages edit.</summary>
		public SharpGraph PreviewControl
		{
			get { return previewControl; }
		}

		/// <summary>The chart type the wizard works with: that of the preview's first series (Bar without one).</summary>
		public ChartTypeDesc CurrentChartTypeDesc
		{
			get
			{
				if (previewControl.Series.Count > 0)
					return ChartTypeDesc.FromSeries(previewControl.Series[0]);
				return new ChartTypeDesc(VELROVEX.ActiveReports.Chart.Win.I.ChartTypeInfo.GetByGroup(ChartTypeGroup.Bar, true).Cast<VELROVEX.ActiveReports.Chart.Win.I.ChartTypeImageItem>().First().Info);
			}
		}

		public IDesignerHost DesignerHost
		{
			get { return designerHost; }
		}

		public IList<Control> Pages
		{
			get { return pages.AsReadOnly(); }
		}

		public Control CurrentPage
		{
			get { return pageIndex < 0 ? null : pages[pageIndex]; }
		}

		private void AddPage(Control page)
		{
			page.Dock = DockStyle.Fill;
			page.Visible = false;
			pagePanel.Controls.Add(page);
			pages.Add(page);
			((IWizardPage)page).WizardForm = this;
		}

		/// <summary>Shows the page at the index; an index outside the pages is ignored.</summary>
		public void ShowPage(int index)
		{
			if (index < 0 || index >= pages.Count)
				return;
			if (pageIndex >= 0)
				pages[pageIndex].Visible = false;
			pageIndex = index;
			pages[index].Visible = true;
			Text = pages[index].Text;
			buttonBack.Enabled = index > 0;
			buttonNext.Enabled = index < pages.Count - 1;
		}

		public void NextPage()
		{
			ShowPage(pageIndex + 1);
		}

		public void PreviousPage()
		{
			ShowPage(pageIndex - 1);
		}

		/// <summary>Tells every page but the sender that the preview's data source changed.</summary>
		public void OnDataSourceChanged(object sender)
		{
			foreach (Control page in pages)
				if (page != sender)
					((IWizardPage)page).OnDatasourceChanged();
			previewControl.Invalidate();
		}

		/// <summary>Copies the preview into the chart and closes the wizard with OK.</summary>
		public void Finish()
		{
			ValidateChildren();
			ChartUiHelpers.CopyGraph(previewControl, chart);
			chart.Invalidate();
			DialogResult = DialogResult.OK;
		}
	}
}
