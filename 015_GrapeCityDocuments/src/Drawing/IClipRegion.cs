using System;

namespace GrapeCity.Documents.Drawing
{
	/// <summary>
	/// A clip made by a graphics, to be pushed and popped on it.
	/// </summary>
	public interface IClipRegion : IDisposable
	{
	}
}
