using System;

namespace GrapeCity.ActiveReports
{
	/// <summary>
	/// The Latch class provides a gate that users can close temporarily.
	/// </summary>
	public sealed class Latch
	{
		/// <summary>
		///Gets a value indicating whether the Latch is closed. 
		/// </summary>
		public bool IsClosed { get; private set; }
		/// <summary>
		/// Executes the provided action in the executing context of the Latch.
		/// </summary>
		/// <param name="action">The action to execute.</param>
		public void Execute(Action action)
		{
			// The flag is set before the action runs, so nested ExecuteIfOpen calls made by the
			// action are skipped.
			IsClosed = true;
			try
			{
				action();
			}
			finally
			{
				// Reopened even when the action throws. A nested Execute reopens the latch when it
				// returns, before the outer action ends.
				IsClosed = false;
			}
		}
		/// <summary>
		/// Executes the provided action in the executing context of the Latch if it is not closed.
		/// </summary>
		/// <param name="action">The action to execute.</param>
		public void ExecuteIfOpen(Action action)
		{
			if (IsClosed)
			{
				return;
			}
			Execute(action);
		}
	}
}
