/*
 * Mutable holder for one pie slice's layout values: start angle, sweep, an angle, a size, a radius
 * and an offset. The properties are plain get/set with no checks, and setting one never updates
 * another, so values that depend on each other must be set together.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PieSliceLayout
	{
		private double _startAngle;
		private double _sweep;
		private double _angle;
		private ISize _size;
		private double _radius;
		private double _offset;
		public double startAngle
		{
			get
			{
				return _startAngle;
			}
			set
			{
				_startAngle = value;
			}
		}
		public double sweep
		{
			get
			{
				return _sweep;
			}
			set
			{
				_sweep = value;
			}
		}
		public double angle
		{
			get
			{
				return _angle;
			}
			set
			{
				_angle = value;
			}
		}
		public ISize Size
		{
			get
			{
				return _size;
			}
			set
			{
				_size = value;
			}
		}
		public double radius
		{
			get
			{
				return _radius;
			}
			set
			{
				_radius = value;
			}
		}
		public double offset
		{
			get
			{
				return _offset;
			}
			set
			{
				_offset = value;
			}
		}
	}
}
