/*
 * Collects oriented axes from grid-line views. gridLines asks each visible view for an interface
 * by name and keeps any non-null answer in input order. The provider's own queryInterface always
 * returns null.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
	internal class GridLinesProvider : IGridLinesProvider, IInterfaceQuery {
		private readonly List<IGridLineView> gridLineViews;
		public GridLinesProvider(List<IGridLineView> views) {
			gridLineViews=views;
		}
		public List<IOrientedAxis> gridLines() {
			var result=new List<IOrientedAxis>();
			foreach(IGridLineView view in gridLineViews) {
				if(view._visible) {
					IInterfaceQuery query=view.queryInterface("goog.ml");
					if(query!=null) {
						// If the returned object is not an IOrientedAxis, the `as` cast yields
						// null and that null is still added.
						IOrientedAxis axis=query as IOrientedAxis;
						ArrayExtensions.Push(result, new IOrientedAxis[] { axis });
					}
				}
			}
			return result;
		}
		public IInterfaceQuery queryInterface(string name) {
			return null;
		}
	}
}
