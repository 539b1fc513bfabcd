using System.IO;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Writes a workbook in one file format.
	/// </summary>
	internal interface IExportHandler
	{
		void Export(Workbook workbook, Stream stream);
		void Export(Workbook workbook, string filePath);
	}
}
