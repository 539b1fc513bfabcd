/*
 * Runs an in-memory section report in a separate AppDomain. It copies the report's layout and
 * settings into a fresh instance of the same type created there. When that instance cannot be
 * created or set up, it falls back to running the original report in the current domain. Rendered
 * output comes back through a memory stream and is loaded into the document from the base
 * CreateDocument. LocateCredentials requests raised by the isolated instance go to subscribers
 * with the original report as sender. Errors, including non-terminating unhandled exceptions
 * caught by ErrorHandler, go to HandleError, and the domain is unloaded at the end.
 */
using System;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using GrapeCity.ActiveReports.Chart.Designer;
using GrapeCity.Viewer.Common;
using GrapeCity.Viewer.Common.Model;

namespace GrapeCity.ActiveReports.Viewer.Common.Internal
{
	internal class IsolatedRpxReport : RpxReport
	{
		/// <summary>
		/// Backing delegate for LocateCredentials, changed only by compare-and-swap in the
		/// accessors.
		/// </summary>
		private LocateCredentialsEventHandler _locateCredentialsHandler;

		/// <summary>
		/// This event allows User to override ResourceLocator and DataSource Credentials in case of Domain Association.
		/// IsolatedRpxReport derives from RpxReport
		/// </summary>
		public event LocateCredentialsEventHandler LocateCredentials
		{
			add
			{
				var handler = _locateCredentialsHandler;
				LocateCredentialsEventHandler expected;
				// Lock-free add: combine with a snapshot and retry if another thread changed the
				// field meanwhile; if two threads add at once, the loser sees handler != expected
				// and combines again with the new value.
				do
				{
					expected = handler;
					handler = System.Threading.Interlocked.CompareExchange(ref _locateCredentialsHandler,
						(LocateCredentialsEventHandler)Delegate.Combine(expected, value), expected);
				}
				while (handler != expected);
			}
			remove
			{
				var handler = _locateCredentialsHandler;
				LocateCredentialsEventHandler expected;
				// Same retry loop as add, removing value from the current snapshot.
				do
				{
					expected = handler;
					handler = System.Threading.Interlocked.CompareExchange(ref _locateCredentialsHandler,
						(LocateCredentialsEventHandler)Delegate.Remove(expected, value), expected);
				}
				while (handler != expected);
			}
		}

		public IsolatedRpxReport(SynchronizationContext context, IDocumentConsumer model) : base(context, model)
		{
		}

		protected override GrapeCity.ActiveReports.Document.SectionDocument CreateDocument()
		{
			var report = Report;

			var type = report.GetType();
			// Every path returns this base document, filled by RunReport or left as is when
			// nothing runs.
			var doc = base.CreateDocument();
			var binDir = report.BinPath ?? Path.GetDirectoryName(type.Assembly.Location);
			// With no bin folder, no domain is built and the unrun base document is returned.
			if (string.IsNullOrEmpty(binDir))
			{
				return doc;
			}
			var domain = SectionReportDomainHelper.SetupDomain(binDir);
			var errorHandler = new ErrorHandler();
			bool run = false;
			try
			{
				domain.UnhandledException += errorHandler.DomainOnUnhandledException;
				string file = Path.Combine(binDir, Path.GetFileName(type.Assembly.Location));
				var wr = domain.CreateInstanceFromAndUnwrap(file, type.FullName);
				if (wr != null)
				{
					using (var wrapper = SectionReportWrapper.FromObject(wr))
					{
						if (wrapper != null)
						{
							var ms = new MemoryStream();
							// Sends the layout as Report currently holds it to the isolated
							// instance as UTF-16 XML, instead of the one its type would build.
							report.SaveLayout(new XmlTextWriter(ms, Encoding.Unicode));
							ms.Position = 0;
							wrapper.LoadLayout(ms);
							wrapper.MaxPages = report.MaxPages;
							wrapper.BinPath = binDir;
							wrapper.ShowParametersUi = report.ShowParameterUI;
							if (report.ResourceLocator != null && report.ResourceLocator.BaseUri != null)
							{
								wrapper.SetResourceLocatorBaseUri(report.ResourceLocator.BaseUri.AbsoluteUri);
							}
							// The original report, not the wrapper, is passed as sender to
							// subscribers.
							wrapper.LocateCredentials += (sender, args) => _locateCredentialsHandler?.Invoke(report, args);
							if (Parameters != null)
							{
								for (int i = 0; i < Parameters.Count; i++)
								{
									IReportParameter p = Parameters[i];
									wrapper.SetParameter(p.Name, Convert.ToString(p.Value, CultureInfo.InvariantCulture));
								}
							}

							// Set before running, so a failure during the run is reported rather
							// than retried in the current domain.
							run = true;
							RunReport(
								s => wrapper.RunAndSaveDocument(s),
								wrapper.PrinterSettings,
								doc);
							return doc;
						}
					}
				}
				// Reached only when the instance or wrapper is null; the report then runs locally,
				// and its unhandled exceptions are captured too.
				AppDomain.CurrentDomain.UnhandledException += errorHandler.DomainOnUnhandledException;
				run = true;
				RunReport(s => report.RunAndSaveDocument(s), report.PrinterSettings, doc);
			}
			catch (Exception ex)
			{
				if (run)
				{
					try
					{
						HandleError(ex);
					}
					catch
					{
					}
					return doc;
				}
				// Setup of the isolated instance failed before any run, so the original report is
				// run locally instead.
				try
				{
					AppDomain.CurrentDomain.UnhandledException += errorHandler.DomainOnUnhandledException;

					RunReport(s => report.RunAndSaveDocument(s), report.PrinterSettings, doc);
					return doc;
				}
				catch (Exception ex2)
				{
					try
					{
						HandleError(ex2);
					}
					catch
					{
					}
				}
			}
			finally
			{
				// Runs on every path; removing a handler that was never added is a no-op.
				AppDomain.CurrentDomain.UnhandledException -= errorHandler.DomainOnUnhandledException;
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
			return doc;
		}

		/// <summary>
		/// Loads the target only if the run wrote something, so empty output leaves it unchanged;
		/// printer settings are copied only when not null.
		/// </summary>
		private static void RunReport(
			Action<Stream> runAnSave,
			byte[] printerSettings,
			GrapeCity.ActiveReports.Document.SectionDocument targetDocument)
		{
			var memoryStream = new MemoryStream();

			runAnSave(memoryStream);
			if (memoryStream.Length > 0)
			{
				memoryStream.Position = 0;
				targetDocument.Load(memoryStream);

				if (printerSettings != null)
				{
					targetDocument.PrinterSettings = printerSettings;
				}
			}
		}

		protected override void GracefullyStopReportLoading()
		{
		}

		protected override void LoadDocument(GrapeCity.ActiveReports.Document.SectionDocument document)
		{
		}

		/// <summary>
		/// Keeps only the most recent non-terminating exception; terminating ones are ignored.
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
	}
}
