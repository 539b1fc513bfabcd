using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using GrapeCity.ActiveReports.Printing;

namespace GrapeCity.ActiveReports.Win.Internal
{
	/// <summary>
	/// Print controller that hands the work to another controller and tells, after each page, how
	/// many pages are printed, and at the end whether the job was cancelled.
	/// </summary>
	internal sealed class ProgressPrintController : PrintController
	{
		private readonly PrintController _controller;
		private int _pageNumber;

		public ProgressPrintController(PrintController controller)
		{
			_controller = controller;
		}

		public event PrintProgressEventHandler PrintingProgress;

		public event PrintAbortedEventHandler PrintAborted;

		public override bool IsPreview => _controller.IsPreview;

		/// <summary>
		/// The handlers of <see cref="PrintingProgress"/>.
		/// </summary>
		public IEnumerable<Delegate> GetDelegates()
		{
			return PrintingProgress?.GetInvocationList() ?? new Delegate[0];
		}

		public override void OnStartPrint(PrintDocument document, PrintEventArgs e)
		{
			_pageNumber = 0;
			_controller.OnStartPrint(document, e);
		}

		public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
		{
			return _controller.OnStartPage(document, e);
		}

		public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
		{
			_controller.OnEndPage(document, e);
			PrintingProgress?.Invoke(this, new PrintProgressEventArgs(++_pageNumber));
		}

		public override void OnEndPrint(PrintDocument document, PrintEventArgs e)
		{
			_controller.OnEndPrint(document, e);
			if (e.Cancel)
				PrintAborted?.Invoke(this, EventArgs.Empty);
		}
	}
}
