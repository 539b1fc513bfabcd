using GrapeCity.ActiveReports.Chart.Graphics;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// Contract for applying a style to backdrops, lines and text styles, each call taking a flag,
	/// and for resetting that style.
	/// </summary>
	internal interface IStyleApplier
	{
		Backdrop ApplyStyle(Backdrop backdrop, bool flag);

		Line ApplyStyle(Line line, bool flag);

		TextStyle ApplyStyle(TextStyle textStyle, bool flag);

		void Reset();
	}
}
