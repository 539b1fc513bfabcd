using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class ChartRendererBaseTests
	{
		private class Renderer : ChartRendererBase
		{
			protected override IRenderTarget CreateRenderSource() => null;

			public override ISize measureString(string text) => null;

			public IContainerElement Current => currentGroup;
		}

		[Fact]
		public void AStartedGroupIsAChildOfTheGroupThatHoldsIt()
		{
			var renderer = new Renderer();
			renderer.beginRender();
			IContainerElement root = renderer.Current;
			renderer.startGroup("series");
			IContainerElement group = renderer.Current;
			renderer.endGroup();
			Assert.Same(root, renderer.Current);
			Assert.Contains(group, root.children);
			Assert.DoesNotContain(group, group.children);
		}
	}
}
