namespace GrapeCity.ActiveReports.Extensibility.Rendering.IO
{
	/// <summary>
	/// Hands out the streams a renderer writes into: one primary stream and any number of secondary
	/// streams (images, subreports) that the primary one links to.
	/// </summary>
	public abstract class StreamProvider
	{
		/// <summary>
		/// Creates the primary stream.
		/// </summary>
		public abstract StreamInfo CreatePrimaryStream(string mimeType, string suggestedFileExtension);

		/// <summary>
		/// Creates a secondary stream named relative to the primary one.
		/// </summary>
		public abstract StreamInfo CreateSecondaryStream(string relativeName, string mimeType, string suggestedFileExtension);

		/// <summary>
		/// Gets the primary stream created before, or null.
		/// </summary>
		public abstract StreamInfo GetPrimaryStream();

		/// <summary>
		/// Gets the secondary streams created so far.
		/// </summary>
		public abstract StreamInfo[] GetSecondaryStreams();

		/// <summary>
		/// Called by a renderer that failed, so that the streams created so far are released.
		/// </summary>
		public virtual void CleanUpOnError()
		{
		}
	}
}
