using System.Collections.Generic;
using GrapeCity.SpreadBuilder.Style;
using VELROVEX.ActiveReports.SpreadBuilder.OpenXmlConversion;

namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// The built-in cell styles of a workbook.
	/// </summary>
	internal class BuiltInStyleTable
	{
		readonly List<BuiltInStyle> _styles = new List<BuiltInStyle>();

		public IEnumerable<BuiltInStyle> AllStyles => _styles;

		public void AddDefaults()
		{
			_styles.AddRange(SpreadsheetHelper.DEFAULT_BUILTINSTYLES);
		}
	}
}
