using System;
using System.IO;

namespace GrapeCity.Viewer.Common.Model
{
	/// <summary>
	/// A report that loads its layout from a file or a stream (resources beside it found from the base address).
	/// </summary>
	public interface ILoadableFromFileAndStream
	{
		void LoadFromFile(FileInfo file);

		void LoadFromStream(Stream stream);

		void LoadFromStream(Stream stream, Uri baseUri);
	}

	/// <summary>
	/// Loads a report's layout from where the viewer was told to take it.
	/// </summary>
	public interface IDocumentLoader
	{
		void Load(ILoadableFromFileAndStream report);
	}
}
