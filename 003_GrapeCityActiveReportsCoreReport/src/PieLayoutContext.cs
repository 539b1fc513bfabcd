/*
 * Holds the shared inputs for pie label layout: label position info, the pie centre, the view
 * rectangle, a clockwise flag and layout options. Every property is a plain get/set with no checks
 * or derived values, so any value left unset keeps its default (null or false).
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PieLayoutContext
	{
		private PieLabelPositionInfo _posInfo;
		private IPoint _pieCenter;
		private IRectangle _viewRect;
		private bool _clockwise;
		private LabelLayoutOptions _layoutOption;
		public PieLabelPositionInfo posInfo
		{
			get
			{
				return _posInfo;
			}
			set
			{
				_posInfo = value;
			}
		}
		public IPoint pieCenter
		{
			get
			{
				return _pieCenter;
			}
			set
			{
				_pieCenter = value;
			}
		}
		public IRectangle viewRect
		{
			get
			{
				return _viewRect;
			}
			set
			{
				_viewRect = value;
			}
		}
		public bool clockwise
		{
			get
			{
				return _clockwise;
			}
			set
			{
				_clockwise = value;
			}
		}
		public LabelLayoutOptions layoutOption
		{
			get
			{
				return _layoutOption;
			}
			set
			{
				_layoutOption = value;
			}
		}
	}
}
