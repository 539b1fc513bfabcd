using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class CharacterCountWrapPolicyTests
	{
		private class Renderer : ChartRendererBase
		{
			protected override IRenderTarget CreateRenderSource() => null;

			public override ISize measureString(string text) => new Size { width = 10 * text.Length, height = 10 };
		}

		private class Size : ISize
		{
			public double width { get; set; }
			public double height { get; set; }
			public ISize clone() => this;
			public bool equalsWith(ISize other) => false;
		}

		[Fact]
		public void AWordTooWideForOneLineKeepsBothOfItsPieces()
		{
			// Ten characters of 10 each in 60: six fit, four go to the next line.
			var wrapped = new CharacterCountWrapPolicy().buildWrappedStrings(new Renderer(), "abcdefghij", 60, null);
			Assert.Equal(new[] { "abcdef", "ghij" }, wrapped.lines);
		}
	}
}
