/*
 * Checks era-based formatting of Japanese dates after InitJpCalendar, and that the invariant
 * culture formats the same date as a plain Gregorian date.
 */
using System;
using System.Globalization;
using GrapeCity.ActiveReports.JpCalendar;
using Xunit;

namespace Tests.Part016
{
	public class JpCalendarTests
	{
		[Fact]
		public void JapaneseDatesAreFormattedWithTheirEra()
		{
			CultureInfoExtension.InitJpCalendar();
			Assert.Equal("令和2年5月1日", new CultureInfo("ja-JP").FormatJpDate(new DateTime(2020, 5, 1), "ggy年M月d日"));
			Assert.Equal("2020/05/01", CultureInfo.InvariantCulture.FormatJpDate(new DateTime(2020, 5, 1), "yyyy/MM/dd"));
		}
	}
}
