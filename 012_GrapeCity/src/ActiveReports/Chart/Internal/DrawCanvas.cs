namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// The widths of the four sides of a border, as the engine lays them out.
	/// </summary>
	internal sealed class DrawCanvas
	{
		/// <summary>Left.</summary>
		public float cap;

		/// <summary>Right.</summary>
		public float caq;

		/// <summary>Top.</summary>
		public float car;

		/// <summary>Bottom.</summary>
		public float cas;
	}
}
