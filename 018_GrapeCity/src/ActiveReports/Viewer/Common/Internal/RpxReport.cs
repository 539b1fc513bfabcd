/*
 * Adapts a section report to the viewer's document model. A report comes in one of two ways.
 * Loading a layout from a file or stream makes this instance its owner, while LoadFromReport
 * leaves ownership with the caller. Each load path splits the report's parameters into prompted
 * and hidden lists, records the prompted defaults and raises the parameter update. The base class
 * then calls CreateDocument and LoadDocument to run the report, and Dispose frees the report only
 * when this instance owns it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.SectionReportModel;
using GrapeCity.Viewer.Common;
using GrapeCity.Viewer.Common.Model;
using GrapeCity.Viewer.Common.Model.PageSetup;
using Size = GrapeCity.Viewer.Common.Size;

namespace GrapeCity.ActiveReports.Viewer.Common.Internal
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class RpxReport : RdfDocumentReportBase, IParameterizedReport, ILoadableFromFileAndStream
	{
		#region private fields

		/// <summary>
		/// Starts as an empty array, so Parameters is never null before a report is loaded.
		/// </summary>
		private IList<IReportParameter> _parametersReadonly = new IReportParameter[0];
		private SectionReport _report;
		/// <summary>
		/// Set by the file and stream loaders and cleared by SetupReport; Dispose reads it to
		/// decide whether this instance owns the report.
		/// </summary>
		private bool _doReportDisposing = false;
		/// <summary>
		/// Holds the prompted parameters' defaults in the same order as _parametersReadonly, so
		/// Refresh can pair the two lists by position.
		/// </summary>
		private IList<object> _parametersDefaultValues;

		#endregion

		#region constructors and overrides

		public RpxReport(SynchronizationContext context, IDocumentConsumer model) : base(context, model)
		{
			HiddenParameters = new IReportParameter[0];
		}

		#endregion

		#region private logic and methods

		internal override ReportPageSettings PageSettings => CreatePageSettingsFromReport(_report);


		/// <summary>
		/// Landscape maps to Landscape and every other orientation to Portrait; the paper size is
		/// named after PaperKind and uses the report's paper width and height in US units.
		/// </summary>
		internal ReportPageSettings CreatePageSettingsFromReport(SectionReport report)
		{
			if (report == null)
				throw new ArgumentNullException(nameof(report));

			if (report.PageSettings == null)
				throw new ArgumentNullException(nameof(report));

			return new ReportPageSettings(
				report.PageSettings.Orientation == GrapeCity.ActiveReports.Document.Section.PageOrientation.Landscape ? Orientation.Landscape : Orientation.Portrait,
				new PaperSize(report.PageSettings.PaperKind.ToString(), PaperSizeUnit.US,
					new Size(report.PageSettings.PaperWidth, report.PageSettings.PaperHeight)),
				report.PageSettings.DefaultPaperSize);
		}

		protected virtual Boolean ShowParametersUI
		{
			get { return _report.ShowParameterUI; }
			set { _report.ShowParameterUI = value; }
		}

		protected void SetupParameters(ParameterCollection reportParameters)
		{
			if (reportParameters == null)
				throw new ArgumentNullException(nameof(reportParameters));

			// A parameter is prompted only if it asks for user input and the report's parameter UI
			// is on; with ShowParameterUI false this list is empty and every parameter becomes
			// hidden.
			var parameterDefinitions = reportParameters.Cast<Parameter>().Where(p => p.PromptUser && ShowParametersUI).ToList();
			reportParameters.SetParameterQueryAsCustom();
			this._parametersReadonly = parameterDefinitions.Select(p => new ReportParameter(p)).Cast<IReportParameter>().ToList().AsReadOnly();
			_parametersDefaultValues = new List<object>();
			parameterDefinitions.ForEach(p => _parametersDefaultValues.Add(p.DefaultValue));
			// Turns off the report's own prompt so that the viewer presents the prompted list; a
			// second call on the same report would therefore classify every parameter as hidden.
			ShowParametersUI = false;
			this.HiddenParameters = reportParameters.Cast<Parameter>().Where(p => !parameterDefinitions.Contains(p)).Select(p => new ReportParameter(p)).Cast<IReportParameter>().ToList().AsReadOnly();
		}

		#endregion

		#region overridden methods

		public override void Load(IDocumentLoader loader)
		{
			if (loader == null)
				throw new ArgumentNullException("loader");

			loader.Load(this);
		}

		public override bool AutoRun => !HasParameters;

		protected override void GracefullyStopReportLoading() => _report.Stop();

		/// <summary>
		/// Clears the displayed document and cancels any run in progress, then takes the report's
		/// document object, which LoadDocument fills.
		/// </summary>
		protected override SectionDocument CreateDocument()
		{
			SetDocument(DocumentModel.NullInstance);
			_report.Cancel();
			this.Document = _report.Document;
			return this.Document;
		}

		protected override void LoadDocument(SectionDocument document)
		{
			// A disposed report is not rerun, so loading does nothing.
			if (_report.IsDisposed)
				return;
			_report.Restart();
			_report.Run(false);
		}

		private void StopWork()
		{
			CallCancelAsync();
		}

		#endregion

		#region public interface

		public IList<IReportParameter> HiddenParameters { get; private set; }

		public IList<IReportParameter> Parameters => this._parametersReadonly;

		public void Refresh()
		{
			// The index walks both lists in step: with two prompted parameters whose defaults are
			// 5 and null, the first gets 5 and the second null.
			int index = 0;
			this._parametersReadonly.ForEach(p => p.Value = _parametersDefaultValues[index++]);
		}

		/// <summary>
		/// Disposing loaded report.
		/// 
		/// If the section report was created by this instance
		/// then its document and the section report itself are disposed, too.
		/// </summary>
		public override void Dispose()
		{
			if (_doReportDisposing)
			{
				_report.Document.Dispose();
				_report.Dispose();
				// Clearing the flag keeps a repeated Dispose from disposing the report a second
				// time.
				_doReportDisposing = false;
			}
			// Detaches the cancel handler that SetupReport attached; for file and stream loads,
			// which never attach it, the removal has no effect.
			if (_report != null)
				_report.OnCancel -= StopWork;

			base.Dispose();
		}

		#endregion

		#region interface ILoadableFromFileAndStream

		void ILoadableFromFileAndStream.LoadFromFile(FileInfo f)
		{
			_report = new SectionReport();
			_doReportDisposing = true;
			_report.LoadLayout(f.FullName);
			SetupParameters(_report.Parameters);
			OnParametersUpdate();
		}

		void ILoadableFromFileAndStream.LoadFromStream(Stream s) => ((ILoadableFromFileAndStream)this).LoadFromStream(s, null);

		void ILoadableFromFileAndStream.LoadFromStream(Stream s, Uri baseUri)
		{
			_report = new SectionReport();
			if (baseUri != null)
			{
				_report.ResourceLocator.BaseUri = baseUri;
			}
			_doReportDisposing = true;
			using (var reader = new System.Xml.XmlTextReader(s))
			{
				// With no resolver, the reader resolves no external DTDs or entities referenced by
				// the layout.
				reader.XmlResolver = null;
				_report.LoadLayout(reader);
			}
			SetupParameters(_report.Parameters);
			OnParametersUpdate();
		}

		public void LoadFromReport(SectionReport report, int maxPages, bool interactiveOff)
		{
			// An instance accepts only one report, so a second load is rejected.
			if (_report != null)
				throw new InvalidOperationException("Report was already loaded");

			NumberOfPages = maxPages;
			InteractiveOff = interactiveOff;
			SetupReport(report);
		}

		public void LoadFromReport(SectionReport report)
		{
			if (_report != null)
				throw new InvalidOperationException("Report was already loaded");

			SetupReport(report);
		}

		private void SetupReport(SectionReport report)
		{
			_report = report;
			// The caller owns a report passed in this way, so Dispose leaves it alive.
			_doReportDisposing = false;
			SetupParameters(_report.Parameters);
			OnParametersUpdate();
			// Cancelling the report then cancels the viewer's asynchronous load through StopWork.
			_report.OnCancel += StopWork;
		}

		public SectionReport Report => this._report;

		#endregion
	}
}
