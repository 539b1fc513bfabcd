/*
 * Forwards print progress and print-aborted events from a ProgressPrintController to two handlers
 * supplied at construction. Attach subscribes the relay's own forwarding methods and Detach
 * removes them, so both should receive the same controller. Dispose clears the stored handlers,
 * after which forwarded events reach nobody. SyncEvents separately copies progress subscribers
 * from one controller onto another.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using GrapeCity.ActiveReports.Printing;

namespace GrapeCity.ActiveReports.Win.Internal
{
	internal sealed class PrintEventRelay : IDisposable
	{
		private bool _isDisposed;

		private PrintAbortedEventHandler PrintAborted { get; set; }

		private PrintProgressEventHandler PrintProgress { get; set; }

		public PrintEventRelay(PrintProgressEventHandler printProgress, PrintAbortedEventHandler printAborted)
		{
			PrintProgress = printProgress;
			PrintAborted = printAborted;
		}

		public void Attach(PrintController controller)
		{
			// Any other controller type is ignored.
			if (controller is ProgressPrintController progressController)
			{
				progressController.PrintingProgress += OnPrintProgress;
				progressController.PrintAborted += OnPrintAborted;
			}
		}

		public void Detach(PrintController controller)
		{
			if (controller is ProgressPrintController progressController)
			{
				progressController.PrintingProgress -= OnPrintProgress;
				progressController.PrintAborted -= OnPrintAborted;
			}
		}

		public void SyncEvents(PrintController source, PrintController destination)
		{
			// With either controller missing there is nothing to copy, so the call does nothing.
			if (source == null || destination == null)
			{
				return;
			}
			foreach (Delegate eventSubscriber in GetEventSubscribers(source))
			{
				PrintProgressEventHandler printProgressEventHandler = (PrintProgressEventHandler)eventSubscriber;
				if (destination is ProgressPrintController progressController)
				{
					progressController.PrintingProgress += printProgressEventHandler;
				}
			}
		}

		private static IEnumerable<Delegate> GetEventSubscribers(PrintController controller)
		{
			if (!(controller is ProgressPrintController progressController))
			{
				// The empty array lets SyncEvents loop over non-progress controllers without a
				// special case.
				return new Delegate[0];
			}
			return progressController.GetDelegates();
		}

		private void OnPrintAborted(object sender, EventArgs e)
		{
			// After Dispose this handler is null, so late events are dropped.
			PrintAborted?.Invoke(sender, e);
		}

		private void OnPrintProgress(object sender, PrintProgressEventArgs e)
		{
			PrintProgress?.Invoke(sender, e);
		}

		public void Dispose()
		{
			// The flag makes repeated Dispose calls do nothing.
			if (!_isDisposed)
			{
				PrintProgress = null;
				PrintAborted = null;
				_isDisposed = true;
			}
		}
	}
}
