using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class GroupItem : ShapeBase2, IClassedElement, IContainerElement, IElement
	{
		public GroupItem
			(
				IContainerElement parent,
				string className,
				IRegion clipping, IMatrix transform
			)
			: base(parent, clipping, transform)
		{
			this.className = className;
			children = new List<IElement>();
		}

		#region Props
		public string className { get; private set; }
		public List<IElement> children { get; private set; }
		#endregion

		#region Implemented
		public override void draw(IRenderTarget registry)
		{
			registry.startRenderGroup(className, clipping, transform);
			foreach (var child in children)
			{
				child.draw(registry);
			}

			registry.endRenderGroup();
		}
		#endregion
	} //class GroupItem

	/// <summary>
	/// Represents the chart itself as rendered into report.
	/// </summary>
	internal class RenderSurface : GroupItem, IRenderLayer
	{
		private double mOffsetX;
		private double mOffsetY;

		public RenderSurface
			(
				IContainerElement parent,
				string className,
				IRegion clipping, IMatrix transform,
				IStyle2 styleContext, IRectangle viewport,
				double width, double height
			)
			: base(parent, className, clipping, transform)
		{
			//Self-contained.

			this.styleContext = ShapeStyleCloner._styleCloneMaker._cloneOf(styleContext);

			this.viewport = viewport;
			this.width = width;
			this.height = height;

			mOffsetX = 0.0;
			mOffsetY = 0.0;
		}

		#region Props
		public IStyle2 styleContext { get; } //Self-contained.
		public IRectangle viewport { get; }
		public double width { get; }
		public double height { get; }

		public double offsetX
		{
			get { return mOffsetX; }
			set
			{
				if (mOffsetX != value)
				{
					mOffsetX = value;
					OnPropertyChanged(TextResources.DecodeText("", 60358));
				}
			}
		}

		public double offsetY
		{
			get { return mOffsetY; }
			set
			{
				if (mOffsetY != value)
				{
					mOffsetY = value;
					OnPropertyChanged(TextResources.DecodeText("", 60090));
				}
			}
		}
		#endregion

		#region Implemented
		public virtual void flush() { }
		public virtual void dirty() { }
		#endregion
	} //class RenderSurface

	internal class ImageItem
			: ShapeBase2, IImageElement, IElement
	{
		public ImageItem
			(
				IContainerElement parent,
				IImageInfo image,
				double x, double y,
				double width, double height,
				IStyle2 styleContext,
				IRegion clipping, IMatrix transform
			)
			: base(parent, clipping, transform)
		{
			this.image = image;

			left = x;
			top = y;
			this.width = width;

			this.height = height;
			opacity = styleContext.fillOpacity;
		}

		#region Props


		/// <summary>
		/// Image.
		/// </summary> 
		public IImageInfo image { get; private set; }

		/// <summary>
		/// X coordinate of a left margin of the element.
		/// </summary>
		public double left { get; private set; }

		/// <summary>
		/// Y coordinate of a top margin of the element.
		/// </summary>
		public double top { get; private set; }

		/// <summary>
		/// Width of the element.
		/// </summary>
		public double width { get; private set; }

		/// <summary>
		/// Height of the element.
		/// </summary>
		public double height { get; private set; }

		/// <summary>
		/// Opacity of the image.
		/// </summary>
		public double? opacity { get; set; }
		#endregion

		#region Implemented from IElement
		public override void draw(IRenderTarget registry)
		{
			registry.fillOpacity = opacity;
			registry.renderImage(image, left, top, width, height, clipping, transform);
		}
		#endregion

	} //class ImageItem

	/// <summary>
	/// Straight poly-line.
	/// </summary>    
	internal class PolylineItem
		: ShapeBase2, IPolylineElement, IElement
	{
		/// <summary>
		/// Creates chart straight polyline.
		/// </summary>
		/// <param name="parent">Parent element.</param>
		/// <param name="xs">
		/// Array of the X coordinates of the points lining the line.
		/// </param>
		/// <param name="ys">
		/// Array of the Y coordinates of the points lining the line.
		/// </param>
		/// <param name="styleContext">
		/// Current style.
		/// </param>
		/// <param name="clipping">
		/// Clipping region.
		/// </param>
		/// <param name="transform">
		/// Transformation matrix.
		/// </param>
		public PolylineItem
			(
				IContainerElement parent,
				List<double> xs, List<double> ys,
				IStyle2 styleContext,
				IRegion clipping, IMatrix transform
			)
			: base(parent, clipping, transform)
		{
			XPoints = xs;
			YPoints = ys;

			#region Element's internals
			strokeOpacity = styleContext.strokeOpacity;
			stroke = styleContext.stroke;
			strokeWidth = styleContext.strokeWidth;
			strokeDasharray = styleContext.strokeDasharray;
			scalingStroke = styleContext.scalingStroke;
			#endregion
		}

		#region Props
		/// <summary>
		/// X coordinates of the straight polyline.
		/// </summary>
		public List<double> XPoints { get; private set; }

		/// <summary>
		/// Y coordinates of the straight polyline.
		/// </summary>
		public List<double> YPoints { get; private set; }


		/// <summary>
		/// Outline opacity of this element.
		/// </summary>
		public double? strokeOpacity { get; set; }

		/// <summary>
		/// Outline color of this element.
		/// </summary>		
		public IColor stroke { get; set; }

		/// <summary>
		/// Outline width of this element.
		/// </summary>		
		public double? strokeWidth { get; set; }

		/// <summary>
		/// An array of one or more numbers indicating the distances in default coordinates.
		/// </summary>		
		public string strokeDasharray { get; set; }

		/// <summary>
		/// Handling the scaling strokes of this element.
		/// </summary>
		public bool? scalingStroke { get; set; }

		/// <summary>
		/// Renders straight polyline in the provided registry.
		/// </summary>
		/// <param name="registry">
		/// Registry to render polyline directly in.
		/// </param>
		public override void draw(IRenderTarget registry)
		{
			registry.strokeOpacity = strokeOpacity;
			registry.stroke = stroke;
			registry.strokeWidth = strokeWidth;
			registry.strokeDasharray = strokeDasharray;
			registry.scalingStroke = scalingStroke;

			registry.renderLines(XPoints, YPoints, clipping, transform);
		}
		#endregion

	} //class PolylineItem

	internal class EllipseItem
		: ShapeBase2, IEllipseElement, IElement
	{
		public EllipseItem
			(
				IContainerElement parent,
				double cx, double cy,
				double rx, double ry,
				IStyle2 styleContext,
				IRegion clipping, IMatrix transform
			)
			: base(parent, clipping, transform)
		{
			CenterX = cx;
			CenterY = cy;

			RadiusX = rx;
			RadiusY = ry;


			{
				fillOpacity = styleContext.fillOpacity;
				fill = styleContext.Fill;
				strokeOpacity = styleContext.strokeOpacity;
				stroke = styleContext.stroke;
				strokeWidth = styleContext.strokeWidth;
				strokeDasharray = styleContext.strokeDasharray;
				scalingStroke = styleContext.scalingStroke;
			}
		}

		#region Props
		/// <summary>
		/// X coordinate of the center of ellipse.
		/// </summary>
		public double CenterX { get; private set; }

		/// <summary>
		/// Y coordinate of the center of ellipse.
		/// </summary>
		public double CenterY { get; private set; }

		/// <summary>
		/// X radius of ellipse.
		/// </summary>
		public double RadiusX { get; private set; }

		/// <summary>
		/// Y radius of ellipse.
		/// </summary>
		public double RadiusY { get; private set; }

		/// <summary>
		/// Used for opacity of the ellipse.
		/// </summary>
		public double? fillOpacity { get; set; }

		/// <summary>
		/// Fill color of ellipse.
		/// </summary>
		public IColor fill { get; set; }

		/// <summary>
		/// Outline opacity of this element.
		/// </summary>
		public double? strokeOpacity { get; set; }

		/// <summary>
		/// Outline color of this element.
		/// </summary>		
		public IColor stroke { get; set; }

		/// <summary>
		/// Outline width of this element.
		/// </summary>		
		public double? strokeWidth { get; set; }

		/// <summary>
		/// An array of one or more numbers indicating the distances in default coordinates.
		/// </summary>		
		public string strokeDasharray { get; set; }

		/// <summary>
		/// Handling the scaling strokes of this element.
		/// </summary>
		public bool? scalingStroke { get; set; }
		#endregion

		#region Implemented
		public override void draw(IRenderTarget registry)
		{
			registry.fillOpacity = fillOpacity;
			registry.Fill = fill;
			registry.strokeOpacity = strokeOpacity;
			registry.stroke = stroke;
			registry.strokeWidth = strokeWidth;
			registry.strokeDasharray = strokeDasharray;
			registry.scalingStroke = scalingStroke;

			registry.renderEllipse(CenterX, CenterY, RadiusX, RadiusY, clipping, transform);
		}
		#endregion
	} //class EllipseItem

	internal class LineItem
			: ShapeBase2, ILineElement, IElement
	{
		public LineItem
			(
				IContainerElement parent,
				double x1, double y1,
				double x2, double y2,
				IStyle2 styleContext,
				IRegion clipping, IMatrix transform
			)
			: base(parent, clipping, transform)
		{
			StartX = x1;
			StartY = y1;

			EndX = x2;
			EndY = y2;


			#region Element's internals
			strokeOpacity = styleContext.strokeOpacity;
			stroke = styleContext.stroke;
			strokeWidth = styleContext.strokeWidth;
			strokeDasharray = styleContext.strokeDasharray;
			scalingStroke = styleContext.scalingStroke;
			#endregion
		}

		#region Props

		/// <summary>
		/// X coordinate of the start of line.
		/// </summary>
		public double StartX { get; private set; }

		/// <summary>
		/// Y coordinate of the start of line.
		/// </summary>
		public double StartY { get; private set; }

		/// <summary>
		/// X coordinate of the end of line.
		/// </summary>
		public double EndX { get; private set; }

		/// <summary>
		/// Y coordinate of the end of line.
		/// </summary>
		public double EndY { get; private set; }

		/// <summary>
		/// Outline opacity of this element.
		/// </summary>
		public double? strokeOpacity { get; set; }

		/// <summary>
		/// Outline color of this element.
		/// </summary>		
		public IColor stroke { get; set; }

		/// <summary>
		/// Outline width of this element.
		/// </summary>		
		public double? strokeWidth { get; set; }

		/// <summary>
		/// An array of one or more numbers indicating the distances in default coordinates.
		/// </summary>		
		public string strokeDasharray { get; set; }

		/// <summary>
		/// Handling the scaling strokes of this element.
		/// </summary>
		public bool? scalingStroke { get; set; }
		#endregion

		#region Implemented
		public override void draw(IRenderTarget registry)
		{
			if (StartX == EndX && StartY == EndY)
			{
				return;
			}

			registry.strokeOpacity = strokeOpacity;
			registry.strokeWidth = strokeWidth;

			registry.strokeDasharray = strokeDasharray;
			registry.scalingStroke = scalingStroke;
			registry.stroke = stroke;

			registry.renderLine(StartX, StartY, EndX, EndY, clipping, transform);
		}
		#endregion

	} //class LineItem
}
