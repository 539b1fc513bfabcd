/*
 * Tests ReportView's services directly: ReportEngineService.LoadReport applying settings to a
 * template, ConfigurationService creating, saving and reading back ReportConfig.json in the
 * application folder, settings validation, and LoggingService writing an error to the day's log.
 * StartConfiguration builds a fresh service through the non-public constructor so the file is read
 * again, while the Instance singleton keeps its settings. Sharing the Printer collection keeps
 * these tests from running alongside the job tests, which change the same settings.
 */
using System;
using System.IO;
using System.Linq;
using ReportView;
using Xunit;

namespace Tests.Part008
{
	// Shares the collection of the job tests, which change the settings (and so ReportConfig.json) for a run.
	[Collection("Printer")]
	public class ReportViewServicesTests
	{
		private static readonly string Templates = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Part008");
		private static readonly string ConfigFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReportConfig.json");

		// A new service, as a new start of the program reads the settings file.
		private static ConfigurationService StartConfiguration() => (ConfigurationService)Activator.CreateInstance(typeof(ConfigurationService), true);

		[Fact]
		public void LoadReportTurnsTheMarginsOfALandscapeTemplateSplitsTheTemplatesAndSetsTheWatermark()
		{
			var settings = new ReportSetting(false, false, "DRAFT", "mark.png", 0, 0, 1.5, 1.2, true, false);

			// For the landscape template the left and right settings of 1.5 and 1.2 cm come out as
			// top and bottom margins, and left and right read 2.5 cm, not the 0 in the settings.
			var report = ReportEngineService.Instance.LoadReport(Templates, "Landscape.rdlx", settings).Report;

			var page = report.ReportSections[0].Page;
			Assert.Equal(1.5, page.TopMargin.ToCentimeters(), 6);
			Assert.Equal(1.2, page.BottomMargin.ToCentimeters(), 6);
			Assert.Equal(2.5, page.LeftMargin.ToCentimeters(), 6);
			Assert.Equal(2.5, page.RightMargin.ToCentimeters(), 6);
			// The watermark text and image name arrive as default values of the fourth and fifth
			// report parameters.
			Assert.Equal("DRAFT", report.ReportParameters[3].DefaultValue.Values.Single().Expression);
			Assert.Equal("mark.png", report.ReportParameters[4].DefaultValue.Values.Single().Expression);
		}

		[Fact]
		public void AMissingTemplateLoadsEmptyView()
		{
			var report = ReportEngineService.Instance.LoadReport(Templates, "Missing.rdlx", new ReportSetting(false, false, "", "", 1, 1, 1, 1, false, false));

			// A missing file throws nothing here: the returned report has the description
			// EmptyView and a 1 cm top margin.
			Assert.Equal("EmptyView", report.Report.Description);
			Assert.Equal(1, report.Report.ReportSections[0].Page.TopMargin.ToCentimeters(), 6);
		}

		[Fact]
		public void SettingsAreCreatedWithOneCentimetreMarginsSavedAndReadBack()
		{
			// Deleting the file first makes the new service create it with 1 cm margins.
			File.Delete(ConfigFile);
			var first = StartConfiguration();
			Assert.True(File.Exists(ConfigFile));
			Assert.Equal(new[] { 1d, 1d, 1d, 1d }, new[] { first.CurrentSettings.topMargins, first.CurrentSettings.bottomMargins, first.CurrentSettings.leftMargins, first.CurrentSettings.rightMargins });

			// A second fresh service reads the values back, which shows UpdateSettings writes them
			// to the file.
			first.UpdateSettings(new ReportSetting(true, true, "T", "F", 2, 3, 4, 5, true, true));

			var again = StartConfiguration().CurrentSettings;
			Assert.Equal(5, again.rightMargins);
			Assert.True(again.continousPaperNumber);
			Assert.Equal("T", again.warterMarkText);
		}

		[Fact]
		public void NegativeMarginsAreRefusedAndACorruptFileGivesZeroedSettings()
		{
			// A negative left margin fails validation while all zeros pass, so zero is the lowest
			// margin allowed.
			Assert.False(ConfigurationService.Instance.ValidateSettings(new ReportSetting(false, false, "", "", 1, 1, -0.1, 1, false, false)));
			Assert.True(ConfigurationService.Instance.ValidateSettings(new ReportSetting(false, false, "", "", 0, 0, 0, 0, false, false)));

			File.WriteAllText(ConfigFile, "{ not json");
			// A file that is not JSON gives settings equal to default(ReportSetting) rather than
			// an exception; the file is deleted afterwards so later tests start from a missing
			// file.
			Assert.Equal(default(ReportSetting), StartConfiguration().CurrentSettings);
			File.Delete(ConfigFile);
		}

		[Fact]
		public void AnErrorIsLoggedOnOneLineWithItsExceptionOnTheNext()
		{
			var marker = Guid.NewGuid().ToString();
			LoggingService.Instance.Error(marker, new InvalidOperationException("broken"));

			// The log sits in Logs under the application folder, one file per day named from
			// today's date.
			var log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", $"ReportLog_{DateTime.Now:yyyyMMdd}.log");
			var lines = File.ReadAllLines(log);
			// The GUID picks out this entry among earlier ones; its line must end with "[Error] "
			// and the message, and the next line gives the exception's type name and message.
			var index = Array.FindIndex(lines, l => l.EndsWith("[Error] " + marker));
			Assert.True(index >= 0);
			Assert.Equal("Exception: InvalidOperationException: broken", lines[index + 1]);
		}
	}
}
