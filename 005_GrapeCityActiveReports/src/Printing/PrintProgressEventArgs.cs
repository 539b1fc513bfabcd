using System;

namespace GrapeCity.ActiveReports.Printing
{
	/// <summary>
	/// Handles the progress of a print job.
	/// </summary>
	public delegate void PrintProgressEventHandler(object sender, PrintProgressEventArgs e);

	/// <summary>
	/// Handles a print job that was cancelled.
	/// </summary>
	public delegate void PrintAbortedEventHandler(object sender, EventArgs e);

	/// <summary>
	/// Progress of a print job: the number of the page just printed.
	/// </summary>
	public class PrintProgressEventArgs : EventArgs
	{
		public PrintProgressEventArgs(int pageNumber)
		{
			PageNumber = pageNumber;
		}

		public int PageNumber { get; }
	}
}
