namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// The widths of the four sides of a border, as the engine lays them out.
	/// </summary>
	internal sealed class DrawCanvas
	{
		/// <summary>Left.</summary>
		public float Left;

		/// <summary>Right.</summary>
		public float Right;

		/// <summary>Top.</summary>
		public float Top;

		/// <summary>Bottom.</summary>
		public float Bottom;
	}
}
