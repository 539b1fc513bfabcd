namespace GrapeCity.Documents.Svg
{
	/// <summary>
	/// How the view box is fitted into the viewport, as the preserveAspectRatio attribute
	/// writes it.
	/// </summary>
	public struct SvgPreserveAspectRatio
	{
		private SvgPreserveAspectRatio(string value)
		{
			Value = value;
		}

		/// <summary>Stretches the view box over the viewport, whatever its proportions.</summary>
		public static SvgPreserveAspectRatio None => new SvgPreserveAspectRatio("none");

		internal string Value { get; }
	}
}
