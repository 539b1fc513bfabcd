using System;
using VELROVEX.ActiveReports.Chart.Win.Support;

namespace GrapeCity.ActiveReports.Chart.Win
{
	/// <summary>Helpers of the property editors; they share ChartUiHelpers' lists and items.</summary>
	internal static class Utils
	{
		/// <summary>An enum value shown by its display name; equal to items of the same value.</summary>
		public class FlatComboBoxItem : ChartUiHelpers.DisplayItem
		{
			public FlatComboBoxItem(object value, Type enumType)
				: base(value, enumType)
			{
			}
		}

		public static string[] GetFormattedValueTemplates()
		{
			return ChartUiHelpers.GetStdLabelsFormats();
		}

		/// <summary>Throws ArgumentException when the marker's label format can't format a value.</summary>
		public static void ValidateFormattedValueTemplate(Marker marker)
		{
			marker.Label.CheckPropertiesValidity();
		}
	}
}
