using System.IO;

namespace GrapeCity.ActiveReports
{
	/// <summary>
	/// A resource found by a <see cref="ResourceLocator"/>.
	/// </summary>
	public struct Resource
	{
		public Resource(Stream value)
		{
			Value = value;
		}

		/// <summary>
		/// Gets the contents of the resource, or null when it was not found.
		/// </summary>
		public Stream Value { get; }
	}
}
