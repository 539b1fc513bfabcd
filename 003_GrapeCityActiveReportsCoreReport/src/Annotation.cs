/*
 * Places a chart annotation against whatever it is attached to. Bind picks an attachment agent
 * from the factory. OnLayoutAttached then asks that agent for donut-slice or rectangle geometry,
 * and DrawDonutAnchor or DrawRectAnchor turns it into an anchor point plus direction vectors for
 * ComputeConnectionPlacement. FindAttachmentPoint separately resolves a point on the annotation's
 * own transformed box. The position and placement settings, both Auto by default, steer each of
 * these choices, and _createTemplateFrom carries them, with size, rotation and offsets, into a new
 * instance.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class Annotation: BorderedAttachableShape, IAnnotationPlacement, IInterfaceQuery
  {
    /// <summary>
    /// Builds a copy that shares the source's attachment agent instead of binding a new one. Width
    /// and height each gain the source's stroke width, so a 100 by 40 source with stroke width 2
    /// gives a 102 by 42 template. Each rotation value is multiplied by
    /// ChartDataLoader.GetIntValue(78) and divided by MathHelper.PI, and a null rotation stays
    /// null.
    /// </summary>
    public static Annotation _createTemplateFrom(Annotation source)
    {
      Annotation template = new Annotation()
      {
        position = source.position,
        placement = source.placement
      };
      template._bindAttachmentAgent(source._attachmentAgent());
      template.width = source.width + source.GetStrokeWidth();
      template.height = source.height + source.GetStrokeWidth();
      double? rotation = source.rotate;
      template.rotate = (rotation.HasValue ? new double?(rotation.GetValueOrDefault() * ChartDataLoader.GetIntValue(78) / MathHelper.PI) : null);
      rotation = source.relativeRotate;
      template.relativeRotate = (rotation.HasValue ? new double?(rotation.GetValueOrDefault() * ChartDataLoader.GetIntValue(78) / MathHelper.PI) : null);
      template.xOffset = source.xOffset;
      template.yOffset = source.yOffset;
      return template;
    }

    public GrapeCity.DataVisualization.Options.Placement placement
    {
      get
      {
        return annotationPlacement;
      }
      set
      {
        // Assignment happens only when the value differs, and nothing else is triggered by the
        // change.
        if(annotationPlacement != value)
        {
          annotationPlacement = value;
        }
      }
    }

    public GrapeCity.DataVisualization.Options.AnnotationPosition position
    {
      get
      {
        return annotationPosition;
      }
      set
      {
        if(annotationPosition != value)
        {
          annotationPosition = value;
        }
      }
    }

    public Annotation(): base(default, default, default)
    {
      // Both settings start as Auto, which selects the first branch in FindAttachmentPoint,
      // DrawDonutAnchor and DrawRectAnchor.
      annotationPosition = GrapeCity.DataVisualization.Options.AnnotationPosition.Auto;
      annotationPlacement = GrapeCity.DataVisualization.Options.Placement.Auto;
    }

    public override IInterfaceQuery queryInterface(string name)
    {
      // Answers with this object for one specific interface name and hands every other name to the
      // base class.
      if(name == TextResources.DecodeText("", 59907))
      {
        return this;
      }
      return base.queryInterface(name);
    }

    protected override IPoint FindAttachmentPoint(PointAttachmentInfo info, IMatrix matrix)
    {
      // The transform info is cast to IShapeBox and dereferenced at once, so it must implement
      // that interface.
      IShapeBox box = (_getMatrixTransformInfo() as IShapeBox);
      double boxWidth = box._getWidth();
      double boxHeight = box._getHeight();
      switch(annotationPosition)
      {
      case GrapeCity.DataVisualization.Options.AnnotationPosition.Auto:
        // Auto maps the box width and height, each divided by ChartDataLoader.GetDoubleValue(16),
        // through the matrix.
        return PointTransforms._transformPoint(matrix, new Point2D(boxWidth / ChartDataLoader.GetDoubleValue(16), boxHeight / ChartDataLoader.GetDoubleValue(16)), null);
      case GrapeCity.DataVisualization.Options.AnnotationPosition.Near:
        // Near picks, among the transformed points from GetEdgeMidpoints, the one lying farthest
        // along info.yDir.
        return Vector2D2.farthestPoint(PointTransforms._transformPoints(matrix, GetEdgeMidpoints()), info.yDir).point();
      default:
        // Every other position reverses info.yDir and picks the point lying farthest the opposite
        // way.
        return Vector2D2.farthestPoint(PointTransforms._transformPoints(matrix, GetEdgeMidpoints()), info.yDir.reverse()).point();
      }
    }

    public override IAttachmentAgent Bind(IAttachmentAgentFactory factory)
    {
      // A null factory goes straight to the base binding. Otherwise two agent names are tried in
      // order, and the first non-null agent is bound and returned, so the first name wins when
      // both are available.
      if(factory != null)
      {
        IAttachmentAgent agent = factory._queryAttachmentAgent(TextResources.DecodeText("", 62903), this);
        if(agent != null)
        {
          _bindAttachmentAgent(agent);
          return agent;
        }
        agent = factory._queryAttachmentAgent(TextResources.DecodeText("", 62082), this);
        if(agent != null)
        {
          _bindAttachmentAgent(agent);
          return agent;
        }
      }
      return base.Bind(factory);
    }

    protected override void OnLayoutAttached(IRenderSurface surface, IAttachmentAgent agent, IRenderState state)
    {
      // Donut agents are checked before rectangle agents. If the matching agent yields no info,
      // the method returns without drawing and without calling the base. Only agents of neither
      // kind reach the base layout.
      if(agent is IDonutAttachment)
      {
        DonutAttachmentInfo donutInfo = (agent as IDonutAttachment).donutAttachmentInfo(this);
        if(donutInfo != null)
        {
          DrawDonutAnchor(donutInfo);
          return;
        }
      }
      else if(agent is RectAttachmentAgentBase)
      {
        RectAttachmentInfo rectInfo = (agent as RectAttachmentAgentBase).rectAttachmentInfo(this);
        if(rectInfo != null)
        {
          DrawRectAnchor(rectInfo);
          return;
        }
      }
      else
      {
        base.OnLayoutAttached(surface, agent, state);
      }
    }

    protected void DrawDonutAnchor(DonutAttachmentInfo info)
    {
      GrapeCity.DataVisualization.Options.AnnotationPosition currentPosition = annotationPosition;
      double angle = info.startAngle + info.sweep / ChartDataLoader.GetDoubleValue(16);
      double radius = info.radius;
      IPoint anchor;
      if(currentPosition == GrapeCity.DataVisualization.Options.AnnotationPosition.Auto)
      {
        // Auto subtracts (radius - innerRadius) divided by the loaded constant from the radius,
        // while other positions keep the outer radius for the anchor.
        radius -= (radius - info.innerRadius) / ChartDataLoader.GetDoubleValue(16);
        anchor = new Point2D(info.center.X + radius * MathHelper.cos(angle), info.center.Y + radius * MathHelper.sin(angle));
      }
      else
      {
        anchor = new Point2D(info.center.X + radius * MathHelper.cos(angle), info.center.Y + radius * MathHelper.sin(angle));
      }
      // primary points along the ray at angle from the centre, and secondary is that direction
      // turned by MathHelper.PI over the loaded constant.
      Vector2D2 primary = new Vector2D2(MathHelper.cos(angle), MathHelper.sin(angle));
      Vector2D2 secondary = new Vector2D2(MathHelper.cos(angle + MathHelper.PI / ChartDataLoader.GetDoubleValue(16)), MathHelper.sin(angle + MathHelper.PI / ChartDataLoader.GetDoubleValue(16)));
      // The base directions are captured before the swap and reversals below, so swapAxes,
      // xReversed and yReversed change only the last two vectors passed to PointAttachmentInfo.
      Vector2D2 baseXDir = secondary;
      Vector2D2 baseYDir = primary;
      if(info.swapAxes)
      {
        Vector2D2 swap = primary;
        primary = secondary;
        secondary = swap;
      }
      // Reversal happens after the swap, so xReversed flips whichever vector ended up as primary.
      primary = (info.xReversed) ? primary.reverse() : primary;
      secondary = (info.yReversed) ? secondary.reverse() : secondary;
      PointAttachmentInfo attachment = new PointAttachmentInfo(anchor, baseXDir, baseYDir, primary, secondary);
      ComputeConnectionPlacement(attachment);
    }

    protected void DrawRectAnchor(RectAttachmentInfo rect)
    {
      GrapeCity.DataVisualization.Options.AnnotationPosition currentPosition = annotationPosition;
      GrapeCity.DataVisualization.Options.Placement currentPlacement = (placement);
      // xAxis runs along the bottom edge from leftBottom to rightBottom, and yAxis runs from
      // leftBottom to leftTop. Whatever branch is taken, they become the last two vectors of the
      // attachment. For leftBottom (0,0), rightBottom (10,0) and leftTop (0,5), xAxis is (10,0)
      // and yAxis is (0,5).
      Vector2D2 xAxis = new Vector2D2(rect.rightBottom.X - rect.leftBottom.X, rect.rightBottom.Y - rect.leftBottom.Y);
      Vector2D2 yAxis = new Vector2D2(rect.leftTop.X - rect.leftBottom.X, rect.leftTop.Y - rect.leftBottom.Y);
      Vector2D2 xDir = null;
      Vector2D2 yDir = null;
      System.Collections.Generic.List<IPoint> points = ChartGeometryHelpers.getRectangleAttachmentPoints(rect);
      IPoint anchor = new Point2D(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
      switch(currentPosition)
      {
      // Auto position ignores placement. It uses the rect's AutoXDir and AutoYDir when present,
      // otherwise the edge vectors. Its anchor comes from the leftTop and rightBottom coordinates
      // divided by the loaded constant.
      case GrapeCity.DataVisualization.Options.AnnotationPosition.Auto:
        xDir = (rect.AutoXDir != null) ? rect.AutoXDir : xAxis;
        yDir = (rect.AutoYDir != null) ? rect.AutoYDir : yAxis;
        anchor.X = (rect.leftTop.X + rect.rightBottom.X) / ChartDataLoader.GetDoubleValue(16);
        anchor.Y = (rect.leftTop.Y + rect.rightBottom.Y) / ChartDataLoader.GetDoubleValue(16);
        break;
      default:
      {
        // A non-Auto position takes its directions from placement, where Top, Left, Right and
        // Bottom use fixed vectors instead of the rectangle's edges.
        switch(currentPlacement)
        {
        case GrapeCity.DataVisualization.Options.Placement.Auto:
          xDir = (rect.AutoXDir != null) ? rect.AutoXDir : xAxis;
          yDir = (rect.AutoYDir != null) ? rect.AutoYDir : yAxis;
          break;
        case GrapeCity.DataVisualization.Options.Placement.Top:
          yDir = Vector2D2.vertical();
          xDir = Vector2D2.horizon();
          break;
        case GrapeCity.DataVisualization.Options.Placement.Left:
          yDir = (new Vector2D2(ChartDataLoader.GetDoubleValue(26), ChartDataLoader.GetDoubleValue(0)));
          xDir = Vector2D2.vertical();
          break;
        case GrapeCity.DataVisualization.Options.Placement.Right:
          yDir = Vector2D2.horizon();
          xDir = new Vector2D2(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(1));
          break;
        case GrapeCity.DataVisualization.Options.Placement.Bottom:
          yDir = new Vector2D2(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(1));
          xDir = (new Vector2D2(ChartDataLoader.GetDoubleValue(26), ChartDataLoader.GetDoubleValue(0)));
          break;
        }
        // The anchor is whichever rectangle attachment point lies farthest along yDir, so the
        // chosen placement decides where on the rectangle the annotation attaches.
        anchor = Vector2D2.farthestPoint(points, yDir).point();
      }
      break;
      }
      PointAttachmentInfo attachment = new PointAttachmentInfo(anchor, xDir, yDir, xAxis, yAxis);
      ComputeConnectionPlacement(attachment);
    }

    /// <summary>
    /// Backing field for position, which the layout methods read directly.
    /// </summary>
    private GrapeCity.DataVisualization.Options.AnnotationPosition annotationPosition;
    /// <summary>
    /// Backing field for placement, read directly by DrawRectAnchor through the property.
    /// </summary>
    private GrapeCity.DataVisualization.Options.Placement annotationPlacement;
  }
}
