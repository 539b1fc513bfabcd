/*
 * Chooses which attachment agents compute annotation anchors for a chart point from the point
 * view's runtime type, then wraps them with the label's placement info. The type checks run in
 * order, so a point that is both ISymbolPointView and ICartesianPointView gets the symbol pair.
 * The method returns null when the point matches none of the four view interfaces.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// 坐标注释构建器的构建提供类。
	/// </summary>
	internal class PointAttachmentInfoProviderBuilderProvider
	{
		/// <summary>
		/// 获取特定的绘图区域、坐标注释点，获取坐标注释构建器。
		/// </summary>
		/// <param name="_point">point定义。</param>
		/// <param name="_style">样式定义。</param>
		/// <returns>AttachmentInfo提供器构造器。</returns>
		public static IAttachmentAgentFactory _build(IChartPointView _point, IPieDataLabel _style)
		{
			AttachmentAgentManager _attachmentInfoProvider = null;
			bool flag = _point is ISymbolPointView;
			if (flag)
			{
				// Symbol points get the overlay provider first and the cartesian rectangle
				// provider second, and AttachmentAgentManager receives them in this order.
				AttachmentAgent[] array = new AttachmentAgent[2];
				array[0] = new OverlayAttachmentProvider(_point as ISymbolPointView);
				array[1] = new PointAttachmentInfoProvider<ISymbolPointView>(_point as ISymbolPointView);
				_attachmentInfoProvider = new AttachmentAgentManager(array);
			}
			else
			{
				bool flag2 = _point is IDonutBarPointView;
				if (flag2)
				{
					// Donut bar points get both polar providers. Their _filter methods accept
					// opposite results of _isSwapedAxes, so at most one of them applies in a polar
					// axis mode.
					AttachmentAgent[] array2 = new AttachmentAgent[2];
					array2[0] = new UnrotatedPolarAttachmentInfoProvider(_point as IDonutBarPointView);
					array2[1] = new UnrotatedPolarSeriesAttachmentInfoProvider(_point as IDonutBarPointView);
					_attachmentInfoProvider = new AttachmentAgentManager(array2);
				}
				else
				{
					bool flag3 = _point is ICartesianPointView;
					if (flag3)
					{
						AttachmentAgent[] array3 = new AttachmentAgent[1];
						array3[0] = new PointAttachmentInfoProvider<ICartesianPointView>(_point as ICartesianPointView);
						_attachmentInfoProvider = new AttachmentAgentManager(array3);
					}
					else
					{
						bool flag4 = _point is IPointView;
						if (flag4)
						{
							// A point that matches only IPointView among these checks gets the
							// nested-series provider.
							AttachmentAgent[] array4 = new AttachmentAgent[1];
							array4[0] = new NestedChartSeriesPointAttachmentInfoProvider(_point as IPointView);
							_attachmentInfoProvider = new AttachmentAgentManager(array4);
						}
					}
				}
			}
			bool flag6 = _attachmentInfoProvider == null;
			IAttachmentAgentFactory result;
			if (flag6)
			{
				result = null;
			}
			else
			{
				// The style is wrapped in AnnotationPlacementInfo and handed to the group together
				// with the manager.
				result = new AttachmentAgentGroup(_attachmentInfoProvider, new AnnotationPlacementInfo(_style));
			}
			return result;
		}
	}
}
