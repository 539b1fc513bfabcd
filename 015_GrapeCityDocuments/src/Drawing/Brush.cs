using System;

namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// Base of the brushes that fill shapes.
	/// </summary>
	public abstract class Brush : IDisposable
	{
		/// <summary>
		/// False when the brush would leave every pixel as it is.
		/// </summary>
		public virtual bool Visible => true;

		public void Dispose()
		{
		}
	}
}
