/*
 * Runs a compiled section report type inside a separate AppDomain built for a bin folder, creating
 * a fresh report instance for each operation and unloading the domain afterwards. Init must run
 * first: it stores the type and bin path, then reads parameters and page settings as XML from
 * isolated instances and loads them into local SectionReport objects. ShowParametersUI caches the
 * report's flag on first read. CreateDocument applies the stored parameters to a new instance,
 * runs it into a memory stream and loads the output into a SectionDocument. Errors go to
 * HandleError, and a failed CreateDocument returns an empty document.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Xml;
using GrapeCity.ActiveReports.SectionReportModel;
using GrapeCity.Viewer.Common;
using GrapeCity.Viewer.Common.Model;
using Parameter = GrapeCity.ActiveReports.SectionReportModel.Parameter;

namespace GrapeCity.ActiveReports.Viewer.Common.Internal
{
	internal class CodeBasedReport : RpxReport
	{
		private Type _reportType;
		private string _binPath;
		private RdfDocumentReportBase.ReportPageSettings _pageSettings;
		private ParameterCollection _reportParameters;
		/// <summary>
		/// Null until first read or set; once it has a value, UsingReport also pushes it to each
		/// new wrapper, so later instances share the same flag.
		/// </summary>
		private bool? showParamUI;

		public CodeBasedReport(SynchronizationContext context, IDocumentConsumer model) : base(context, model)
		{
		}

		internal override RdfDocumentReportBase.ReportPageSettings PageSettings => _pageSettings;

		protected override bool ShowParametersUI
		{
			get
			{
				if (showParamUI != null)
				{
					return showParamUI.Value;
				}
				try
				{
					// Building and unloading a whole domain just to read the flag is costly, so
					// the result is cached and this runs once.
					showParamUI = UsingReport(report => report.ShowParametersUi);
				}
				catch (Exception ex)
				{
					HandleError(ex);
					// The failure result is not cached, so the next read tries again.
					return false;
				}
				return showParamUI.Value;
			}
			set
			{
				showParamUI = value;
			}
		}

		/// <summary>
		/// Every call sets up a new domain, loads the report assembly into it and creates a fresh
		/// instance. It then runs action and unloads the domain. No instance survives between
		/// calls, so state such as parameters must be applied again on each call.
		/// </summary>
		private T UsingReport<T>(Func<SectionReportWrapper, T> action)
		{
			var domain = SectionReportDomainHelper.SetupDomain(_binPath);
			var errorHandler = new ErrorHandler();
			try
			{
				// ErrorHandler derives from MarshalByRefObject, so the isolated domain can call
				// back into it across the domain boundary to record non-terminating unhandled
				// exceptions.
				domain.UnhandledException += errorHandler.DomainOnUnhandledException;
				// The assembly is loaded by its file name under _binPath, not from its original
				// location.
				string file = Path.Combine(_binPath, Path.GetFileName(_reportType.Assembly.Location));
				using (var wr = SectionReportWrapper.FromObject(domain.CreateInstanceFromAndUnwrap(file, _reportType.FullName)))
				{
					wr.BinPath = _binPath;
					if (showParamUI != null)
					{
						wr.ShowParametersUi = showParamUI.Value;
					}
					return action(wr);
				}
			}
			finally
			{
				// Errors from reporting and from unloading are swallowed so they cannot replace
				// the return value or the exception from action.
				try
				{
					if (errorHandler.Error != null)
					{
						HandleError(errorHandler.Error);
					}
				}
				catch
				{
				}
				try
				{
					AppDomain.Unload(domain);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Keeps only the most recent non-terminating exception; a later one overwrites an earlier
		/// one, and terminating ones are ignored.
		/// </summary>
		[Serializable]
		private class ErrorHandler : MarshalByRefObject
		{
			public Exception Error
			{
				get;
				private set;
			}

			public void DomainOnUnhandledException(object sender, UnhandledExceptionEventArgs e)
			{
				if (e.IsTerminating)
				{
					return;
				}
				var error = e.ExceptionObject as Exception;
				if (error != null)
				{
					Error = error;
				}
			}
		}

		/// <summary>
		/// Stores the page count, then continues through the two-argument Init.
		/// </summary>
		public void Init(Type reportType, string binPath, int numberOfPages)
		{
			NumberOfPages = numberOfPages;
			Init(reportType, binPath);
		}

		public void Init(Type reportType, string binPath)
		{
			_reportType = reportType;
			if (binPath == null)
			{
				// A null binPath falls back to the folder of the report type's assembly.
				binPath = Path.GetDirectoryName(reportType.Assembly.Location);
			}
			_binPath = binPath;
			string xml;
			try
			{
				// Parameters and page settings are read from the report in two separate domain
				// loads, each layout loaded into a local SectionReport of its own (loading a layout
				// clears what an earlier one set). If either read
				// fails, the error is reported and initialization stops, leaving page settings and
				// parameters unset.
				xml = UsingReport(report => report.SaveParametersAsXml());
			}
			catch (Exception ex)
			{
				HandleError(ex);
				return;
			}
			SectionReport sr = new SectionReport();
			sr.LoadLayout(new XmlTextReader(new StringReader(xml)));
			try
			{
				xml = UsingReport(report => report.SavePageSettingsAsXml());
			}
			catch (Exception ex)
			{
				HandleError(ex);
				return;
			}

			SectionReport pageSettingsReport = new SectionReport();
			pageSettingsReport.LoadLayout(new XmlTextReader(new StringReader(xml)));
			_pageSettings = CreatePageSettingsFromReport(pageSettingsReport);
			// Parameters are stored and passed to SetupParameters only after both reads have
			// succeeded.
			_reportParameters = sr.Parameters;
			SetupParameters(_reportParameters);
		}

		protected override GrapeCity.ActiveReports.Document.SectionDocument CreateDocument()
		{
			try
			{
				return CreateDocumentImpl();
			}
			catch (Exception ex)
			{
				HandleError(ex);
			}
			// On failure an empty document is returned instead of throwing.
			return new GrapeCity.ActiveReports.Document.SectionDocument();
		}

		private GrapeCity.ActiveReports.Document.SectionDocument CreateDocumentImpl()
		{
			return UsingReport(
				report =>
					{
						var doc = new GrapeCity.ActiveReports.Document.SectionDocument();
						if (_reportParameters != null)
						{
							for (int i = 0; i < _reportParameters.Count; i++)
							{
								Parameter p = _reportParameters[i];
								// Each value is passed by Key as an invariant-culture string; for
								// example, a double 1.5 becomes "1.5" whatever the current culture
								// is.
								report.SetParameter(p.Key, Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture));
							}
						}
						var ms = new MemoryStream();
						// Output crosses back from the isolated domain as bytes in the stream, so
						// the stream is rewound before loading.
						report.RunAndSaveDocument(ms);
						ms.Position = 0;
						doc.Load(ms);
						doc.PrinterSettings = report.PrinterSettings;
						return doc;
					});
		}

		protected override void GracefullyStopReportLoading()
		{
		}

		protected override void LoadDocument(GrapeCity.ActiveReports.Document.SectionDocument document)
		{
		}
	}
}
