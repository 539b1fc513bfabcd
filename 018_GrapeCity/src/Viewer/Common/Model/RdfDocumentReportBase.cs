using System;
using System.Threading;
using System.Threading.Tasks;
using GrapeCity.ActiveReports.Document;
using GrapeCity.Viewer.Common.Model.PageSetup;

namespace GrapeCity.Viewer.Common.Model
{
	/// <summary>
	/// A report that runs into a section document: run on a worker thread, its document goes to the viewer's model
	/// (through the synchronization context of the viewer, when there is one), and so do its errors.
	/// </summary>
	public abstract class RdfDocumentReportBase : ReportModel, IDisposable
	{
		private readonly SynchronizationContext _context;
		private readonly IDocumentConsumer _model;
		private volatile bool _loading;

		protected RdfDocumentReportBase(SynchronizationContext context, IDocumentConsumer model)
		{
			_context = context;
			_model = model;
		}

		/// <summary>
		/// Loads the report's layout through the loader.
		/// </summary>
		public abstract void Load(IDocumentLoader loader);

		/// <summary>
		/// Whether the viewer runs the report as soon as it is loaded.
		/// </summary>
		public virtual bool AutoRun => true;

		internal abstract ReportPageSettings PageSettings { get; }

		/// <summary>
		/// The page setup of a report: orientation, paper, and whether the paper is the printer's default.
		/// </summary>
		internal class ReportPageSettings
		{
			public ReportPageSettings(Orientation orientation, PaperSize paperSize, bool defaultPaperSize)
			{
				Orientation = orientation;
				PaperSize = paperSize;
				DefaultPaperSize = defaultPaperSize;
			}

			public Orientation Orientation { get; }

			public PaperSize PaperSize { get; }

			public bool DefaultPaperSize { get; }
		}

		/// <summary>
		/// The document the report runs into.
		/// </summary>
		public SectionDocument Document { get; protected set; }

		/// <summary>
		/// How many pages the viewer shows at most; 0 shows all.
		/// </summary>
		public int NumberOfPages { get; set; }

		/// <summary>
		/// Whether the document is shown without its interactive features.
		/// </summary>
		public bool InteractiveOff { get; set; }

		/// <summary>
		/// Gives the document the report runs into.
		/// </summary>
		protected abstract SectionDocument CreateDocument();

		/// <summary>
		/// Runs the report into its document.
		/// </summary>
		protected abstract void LoadDocument(SectionDocument document);

		/// <summary>
		/// Stops a run in progress, leaving the pages made so far.
		/// </summary>
		protected abstract void GracefullyStopReportLoading();

		/// <summary>
		/// Runs the report on a worker thread; its document, or the error that stopped it, goes to the viewer's
		/// model.
		/// </summary>
		public Task RunAsync() => Task.Run(() =>
		{
			try
			{
				var document = CreateDocument();
				_loading = true;
				try
				{
					LoadDocument(document);
				}
				finally
				{
					_loading = false;
				}
				SetDocument(new DocumentModel(document, NumberOfPages));
			}
			catch (Exception exception)
			{
				HandleError(exception);
			}
		});

		/// <summary>
		/// Asks the run in progress (one loading its document) to stop, without waiting for it; with none in
		/// progress it does nothing, so a run that cancels its report before it starts is not stopped.
		/// </summary>
		protected void CallCancelAsync()
		{
			if (_loading)
				Task.Run(() => GracefullyStopReportLoading());
		}

		protected void SetDocument(DocumentModel document) => Send(() => _model.SetDocument(document));

		protected void HandleError(Exception exception) => Send(() => _model.HandleError(exception));

		private void Send(Action action)
		{
			if (_context == null)
				action();
			else
				_context.Send(_ => action(), null);
		}

		public virtual void Dispose()
		{
		}
	}
}
