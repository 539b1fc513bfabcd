/*
 * Checks member lookup by name on a Version object: a lowercase name matches the Major property
 * only when the last argument asks to ignore case, and the exact name matches either way.
 */
using System;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class EnumHelpersTests
	{
		[Fact]
		public void AMemberIsFoundInAnotherCaseOnlyWhenCaseIsIgnored()
		{
			Assert.True(EnumHelpers.hasProperty(new Version(1, 2), "major", true));
			Assert.False(EnumHelpers.hasProperty(new Version(1, 2), "major", false));
			Assert.True(EnumHelpers.hasProperty(new Version(1, 2), "Major", false));
		}
	}
}
