/*
 * Holds a polygon as two parallel coordinate lists with fill and stroke settings, and paints it
 * onto a render target. The constructor takes the lists as given and copies seven style values
 * from an IStyle2. draw sets those values on the target and then calls renderPolygon with the
 * lists and with the clipping and transform from ShapeBase2.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PolygonElement : ShapeBase2, IPolygonElement
	{
		private List<double> _xs;
		private List<double> _ys;
		private double? _fillOpacity;
		private IColor _fill;
		private double? _strokeOpacity;
		private IColor _stroke;
		private double? _strokeWidth;
		private string _strokeDasharray;
		private bool? _scalingStroke;

		/// <summary>
		/// The xs and ys list references are stored as passed, so later changes to the caller's
		/// lists change what is drawn; nothing here checks that both lists have the same length or
		/// are non-empty.
		/// </summary>
		public PolygonElement(IContainerElement parent, List<double> xs, List<double> ys, IStyle2 style, IRegion clipping, IMatrix transform) : base(parent, clipping, transform)
		{
			this.xs = xs;
			this.stroke = style.stroke;
			this.strokeDasharray = style.strokeDasharray;
			this.scalingStroke = style.scalingStroke;
			this.strokeWidth = style.strokeWidth;
			this.fillOpacity = style.fillOpacity;
			this.strokeOpacity = style.strokeOpacity;
			this.fill = style.Fill;
			this.ys = ys;
		}

		public List<double> xs
		{
			get
			{
				return this._xs;
			}
			private set
			{
				this._xs = value;
			}
		}

		public List<double> ys
		{
			get
			{
				return this._ys;
			}
			private set
			{
				this._ys = value;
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
		/// All seven style properties are written before renderPolygon, null values included, so
		/// the target holds exactly this polygon's settings during the call.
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
			target.renderPolygon(this.xs, this.ys, this.clipping, this.transform);
		}
	}
}
