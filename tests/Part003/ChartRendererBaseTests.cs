/*
 * Tests group nesting with a renderer that measures each character as 10 wide and 10 high and
 * exposes the current group. startGroup makes a child of the current group, and endGroup returns
 * to that parent.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class ChartRendererBaseTests
	{
		/// <summary>A renderer of the tests' own: each character measures 10 by 10.</summary>
		internal class Renderer : ChartRendererBase
		{
			protected override IRenderTarget CreateRenderSource() => null;

			public override ISize measureString(string text) => new Size { width = 10 * text.Length, height = 10 };

			public IContainerElement Current => currentGroup;
		}

		private class Size : ISize
		{
			public double width { get; set; }
			public double height { get; set; }
			/// <summary>
			/// clone returns the same object, so a change to a clone also reaches the original.
			/// </summary>
			public ISize clone() => this;
			public bool equalsWith(ISize other) => false;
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
