/*
 * Holds an axis-aligned rectangle given by left, top, width and height, with fill and stroke
 * settings, and paints it onto a render target. The constructor stores the bounds without checking
 * them and copies seven style values from an IStyle2. draw skips rectangles with no area;
 * otherwise it sets the style on the target and calls renderRect with the clipping and transform
 * from ShapeBase2.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class RectShape : ShapeBase2, IRectElement
	{
		private double _left;
		private double _top;
		private double _width;
		private double _height;
		private double? _fillOpacity;
		private IColor _fill;
		private double? _strokeOpacity;
		private IColor _stroke;
		private double? _strokeWidth;
		private string _strokeDasharray;
		private bool? _scalingStroke;

		/// <summary>
		/// Zero or negative sizes are accepted here; they are only filtered out when drawing.
		/// </summary>
		public RectShape(IContainerElement parent, double left, double top, double width, double height, IStyle2 style, IRegion clipping, IMatrix transform) : base(parent, clipping, transform)
		{
			this.left = left;
			this.top = top;
			this.width = width;
			this.height = height;
			this.stroke = style.stroke;
			this.strokeWidth = style.strokeWidth;
			this.fillOpacity = style.fillOpacity;
			this.strokeDasharray = style.strokeDasharray;
			this.fill = style.Fill;
			this.strokeOpacity = style.strokeOpacity;
			this.scalingStroke = style.scalingStroke;
		}

		public double left
		{
			get
			{
				return this._left;
			}
			private set
			{
				this._left = value;
			}
		}

		public double top
		{
			get
			{
				return this._top;
			}
			private set
			{
				this._top = value;
			}
		}

		public double width
		{
			get
			{
				return this._width;
			}
			private set
			{
				this._width = value;
			}
		}

		public double height
		{
			get
			{
				return this._height;
			}
			private set
			{
				this._height = value;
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
		/// The style values are set on the target only after the size check, so a skipped rectangle
		/// leaves the target's state untouched.
		/// </summary>
		public override void draw(IRenderTarget target)
		{
			// A width or height of zero or below means nothing is drawn; for example, a 10 by 0
			// rectangle returns here. NaN sizes fail both comparisons and still reach renderRect.
			if (this.width <= 0.0 || this.height <= 0.0)
			{
				return;
			}
			target.fillOpacity = this.fillOpacity;
			target.stroke = this.stroke;
			target.strokeDasharray = this.strokeDasharray;
			target.scalingStroke = this.scalingStroke;
			target.strokeWidth = this.strokeWidth;
			target.strokeOpacity = this.strokeOpacity;
			target.Fill = this.fill;
			target.renderRect(this.left, this.top, this.width, this.height, this.clipping, this.transform);
		}
	}
}
