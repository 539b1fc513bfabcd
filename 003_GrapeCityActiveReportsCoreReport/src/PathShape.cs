/*
 * Holds a path together with the fill and stroke settings needed to paint it, and replays them
 * onto a render target. The constructor reads seven style values from an IStyle2 once and takes
 * the fill type, line cap and line join as separate arguments. draw pushes the style values into
 * the target and then calls renderPath with the geometry and with the clipping and transform kept
 * by ShapeBase2. The geometry and line options are fixed after construction, while the style
 * values can be reassigned before drawing.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PathShape : ShapeBase2, IPathElement
	{
		private IPath _path;
		private PathFillType _fillType;
		private LineCap _lineCap;
		private LineJoin _lineJoin;
		private double? _fillOpacity;
		private IColor _fill;
		private double? _strokeOpacity;
		private IColor _stroke;
		private double? _strokeWidth;
		private string _strokeDasharray;
		private bool? _scalingStroke;

		/// <summary>
		/// style is read only here, so the shape draws with the values taken at this point rather
		/// than tracking the style object; a null style fails on its first read.
		/// </summary>
		public PathShape(IContainerElement parent, IPath path, PathFillType fillType, LineCap lineCap, LineJoin lineJoin, IStyle2 style, IRegion clipping, IMatrix transform) : base(parent, clipping, transform)
		{
			this.path = path;
			this.stroke = style.stroke;
			this.strokeDasharray = style.strokeDasharray;
			this.scalingStroke = style.scalingStroke;
			this.lineCap = lineCap;
			this.lineJoin = lineJoin;
			this.strokeWidth = style.strokeWidth;
			this.fillOpacity = style.fillOpacity;
			this.strokeOpacity = style.strokeOpacity;
			this.fill = style.Fill;
			this.fillType = fillType;
		}

		public IPath path
		{
			get
			{
				return this._path;
			}
			private set
			{
				this._path = value;
			}
		}

		public PathFillType fillType
		{
			get
			{
				return this._fillType;
			}
			private set
			{
				this._fillType = value;
			}
		}

		public LineCap lineCap
		{
			get
			{
				return this._lineCap;
			}
			private set
			{
				this._lineCap = value;
			}
		}

		public LineJoin lineJoin
		{
			get
			{
				return this._lineJoin;
			}
			private set
			{
				this._lineJoin = value;
			}
		}

		public double? fillOpacity
		{
			get
			{
				return this._fillOpacity;
			}
			set
			{
				this._fillOpacity = value;
			}
		}

		public IColor fill
		{
			get
			{
				return this._fill;
			}
			set
			{
				this._fill = value;
			}
		}

		public double? strokeOpacity
		{
			get
			{
				return this._strokeOpacity;
			}
			set
			{
				this._strokeOpacity = value;
			}
		}

		public IColor stroke
		{
			get
			{
				return this._stroke;
			}
			set
			{
				this._stroke = value;
			}
		}

		public double? strokeWidth
		{
			get
			{
				return this._strokeWidth;
			}
			set
			{
				this._strokeWidth = value;
			}
		}

		public string strokeDasharray
		{
			get
			{
				return this._strokeDasharray;
			}
			set
			{
				this._strokeDasharray = value;
			}
		}

		public bool? scalingStroke
		{
			get
			{
				return this._scalingStroke;
			}
			set
			{
				this._scalingStroke = value;
			}
		}

		/// <summary>
		/// Every draw assigns all seven style properties on the target, null values included, so
		/// settings left on the target by a previously drawn element never carry over into this
		/// path.
		/// </summary>
		public override void draw(IRenderTarget target)
		{
			target.fillOpacity = this.fillOpacity;
			target.stroke = this.stroke;
			target.strokeDasharray = this.strokeDasharray;
			target.scalingStroke = this.scalingStroke;
			target.strokeWidth = this.strokeWidth;
			target.strokeOpacity = this.strokeOpacity;
			target.Fill = this.fill;
			// Clipping and transform come from ShapeBase2 and are passed with each render call
			// rather than set on the target.
			target.renderPath(this.path, this.fillType, this.lineCap, this.lineJoin, this.clipping, this.transform);
		}
	}
}
