namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
/// <summary>
/// Places a data label on a donut or pie sector by turning the sector's start angle, sweep and
/// radii into a location and a set of direction vectors, and by choosing a junction layouter for
/// the shared layout view.
/// </summary>
internal class PieLabelAttachment<TPoint>:PointAttachmentAgentBase where TPoint:ICartesianPointView,IArcView{
private readonly IChartPointView _pointView;private readonly IDataLabelLayout _layout;private readonly IJunctionLayoutView _layoutView;
protected IChartPointView GetSeriesView(){return _pointView;}
/// <summary>
/// Only points whose view is a donut bar are handled; any other point view makes this agent decline
/// the query.
/// </summary>
public override bool _filter(IInterfaceQuery query)=>GetSeriesView()is IDonutBarPointView;
/// <summary>
/// A non-donut point view yields null, so no attachment is made for it.
/// </summary>
public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery query){if(_pointView is IDonutBarPointView donut)return CreateAttachmentInfo(donut,_layout.xPlacement,_layout.yPlacement,_layout.angle);else return null;}
public PieLabelAttachment(IChartPointView pointView,IDataLabelLayout layout,IJunctionLayoutView layoutView){_pointView=pointView;_layout=layout;_layoutView=layoutView;}
private bool IsSwappedAxes(IPlotViewBase plotView){if(plotView is ICartesianPlotView cartesian)return cartesian._isSwapedAxes();else return false;}
/// <summary>
/// Hidden sectors return null before any geometry is computed. By default the label sits at the
/// sector's mid-angle, for example start 0 and sweep PI/2 give PI/4.
/// </summary>
private PointAttachmentInfo CreateAttachmentInfo(IDonutBarPointView point,GrapeCity.DataVisualization.Options.DataLabelAxisPlacement xPlacement,GrapeCity.DataVisualization.Options.DataLabelAxisPlacement yPlacement,GrapeCity.DataVisualization.Options.DataLabelAngleType angleType){IPlotViewBase plotView=point._getPlotView();if(!point._isVisible())return null;double angle=point._getStartAngle()+point._getSweep()/2;
// The default radius is halfway between the inner and outer radius, for example (100 + 40) / 2 =
// 70.
double radius=(point._getRadius()+point._getInnerRadius())/2;bool isSwapped=IsSwappedAxes(plotView);double xPosition=AxisPlacementHelper.xAxisPositionValue(point,xPlacement);double yPosition=AxisPlacementHelper.yAxisPositionValue(point,yPlacement);
// A non-zero x placement moves along the axis that x maps to: unswapped, it picks the outer
// (positive) or inner (negative) radius; swapped, it picks the end or the start angle of the
// sweep.
if(xPosition!=0){if(xPosition>0){if(isSwapped)angle=point._getStartAngle()+point._getSweep();else radius=point._getRadius();}else{if(isSwapped)angle=point._getStartAngle();else radius=point._getInnerRadius();}}
// The y placement mirrors the x rule. Unswapped it changes the angle and swapped it changes the
// radius, so together the two placements choose one corner, edge midpoint or centre of the sector.
if(yPosition!=0){if(yPosition>0){if(isSwapped)radius=point._getRadius();else angle=point._getStartAngle()+point._getSweep();}else{if(isSwapped)radius=point._getInnerRadius();else angle=point._getStartAngle();}}
// A zero radius, as with an inner placement on a pie whose inner radius is 0, is replaced by 70 so
// the label is not placed at the centre.
if(radius==0)radius=70;PointAttachmentInfo2 info;
// xDirection points radially outward at the chosen angle, and yDirection is that vector turned a
// quarter turn further.
IPoint location=point._getPointCoordOnDonutShape(angle,radius);Vector2D2 xDirection=new Vector2D2(MathHelper.cos(angle),MathHelper.sin(angle));Vector2D2 yDirection=new Vector2D2(MathHelper.cos(angle+MathHelper.PI/2),MathHelper.sin(angle+MathHelper.PI/2));
// Swapped axes exchange the two directions. Each one is then reversed when the matching axis's far
// direction is negative, so a positive placement keeps pointing toward that axis's far side.
if(isSwapped){Vector2D2 temp=yDirection;yDirection=xDirection;xDirection=temp;}if(AxisPlacementHelper.xAxisFarDirection(point)<0){xDirection=xDirection.reverse();}if(AxisPlacementHelper.yAxisFarDirection(point)<0){yDirection=yDirection.reverse();}
// For JunctionLine labels the frame stays horizontal and vertical, and the radial angle is stored
// so the segment junction finder can use it.
if(angleType==GrapeCity.DataVisualization.Options.DataLabelAngleType.JunctionLine){_layoutView._setJunctionLayouter(new SegmentJunctionFinder(_layout,_layoutView));info=new PointAttachmentInfo2(location,Vector2D2.horizon(),Vector2D2.vertical(),xDirection,yDirection);info.radialAngle=angle;}
else{Vector2D2 radial=new Vector2D2(MathHelper.cos(angle),MathHelper.sin(angle)),tangent=new Vector2D2(MathHelper.cos(angle-MathHelper.PI/2),MathHelper.sin(angle-MathHelper.PI/2));double radialAngle=Vector2D2.angle(radial,Vector2D2.horizon());double labelAngle=0;if(AxisPlacementHelper.IsEquivalent(angleType==GrapeCity.DataVisualization.Options.DataLabelAngleType.Horizontal,isSwapped))labelAngle+=-MathHelper.PI/2;if(MathHelper.cos(radialAngle+labelAngle)<0)labelAngle+=MathHelper.PI;_layoutView._setAngle(labelAngle);_layoutView._setJunctionLayouter(new JunctionPointCalculator(_layout,_layoutView));info=new PointAttachmentInfo2(location,radial,tangent,xDirection,yDirection);}
// The swap flag and both placement values travel with the info so the layouter can read them
// later.
info.swapped=isSwapped;info.xposition=xPosition;info.yposition=yPosition;return info;}
}
/// <summary>
/// Places a data label on a point of a circular or inverted Cartesian plot by rotating a chosen
/// spot of the point's bounding box about the box centre, by the point's radial angle.
/// </summary>
internal class CartesianLabelAttachment<TPoint>:PointAttachmentAgentBase where TPoint:ICartesianPointView,IMarkerView{
private readonly TPoint _point;private readonly IDataLabelLayout _layout;private readonly IJunctionLayoutView _layoutView;
public CartesianLabelAttachment(TPoint point,IDataLabelLayout layout,IJunctionLayoutView layoutView){_point=point;_layout=layout;_layoutView=layoutView;}
protected ICartesianPlotView GetCartesianPlotView(TPoint point)=>point._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView();
/// <summary>
/// Only the Circular and Innerverse axis modes are accepted; every other mode returns false.
/// </summary>
public override bool _filter(IInterfaceQuery query){TPoint point=_point;GrapeCity.DataVisualization.Options.AxisMode axisMode=point._getPlotView()._getDefinition()._plotConfigOption.axisMode;if(axisMode==GrapeCity.DataVisualization.Options.AxisMode.Circular)return true;if(axisMode==GrapeCity.DataVisualization.Options.AxisMode.Innerverse)return true;return false;}
public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery query)=>CreateAttachmentInfo(_point,_layout.xPlacement,_layout.yPlacement,_layout.angle);
/// <summary>
/// Finds the label's radial direction as an angle from the horizontal, measured through the plot
/// centre.
/// </summary>
private double GetLabelAngle(TPoint point){ICartesianPlotView plotView=GetCartesianPlotView(point);IPoint center=plotView._getCenter();IPoint pointCenter=point._getRectangle().center;double angle=0;
// A point centred exactly on the plot centre has no direction from the centre, so the middle of
// the vertical radial axis's sweep is used in its place.
if(pointCenter.equalsWith(center)){IRadialAxisLayout axis=plotView._verticalAxisView() as IRadialAxisLayout;double axisAngle=axis._startAngle()+axis._sweep/2;angle=Vector2D2.angle(new Vector2D2(MathHelper.cos(axisAngle),MathHelper.sin(axisAngle)),Vector2D2.horizon());}
else angle=Vector2D2.angle(new Vector2D2(pointCenter.X-center.X,pointCenter.Y-center.Y),Vector2D2.horizon());return angle;}
/// <summary>
/// A point without a bounding rectangle gets no attachment.
/// </summary>
private PointAttachmentInfo CreateAttachmentInfo(TPoint point,GrapeCity.DataVisualization.Options.DataLabelAxisPlacement xPlacement,GrapeCity.DataVisualization.Options.DataLabelAxisPlacement yPlacement,GrapeCity.DataVisualization.Options.DataLabelAngleType angleType){ICartesianPlotView plotView=GetCartesianPlotView(point);IRectangle bounds=point._getBoundingRectangle();if(bounds==null)return null;double angle=GetLabelAngle(point);
// The label starts at the box centre. The placements then move it to an edge before the rotation
// is applied.
IRectangle rect=bounds;bool isSwapped=plotView._isSwapedAxes();double xPosition=AxisPlacementHelper.xAxisPositionValue((IChartPointView)point,xPlacement);double yPosition=AxisPlacementHelper.yAxisPositionValue((IChartPointView)point,yPlacement);IPoint location=rect.center;
// Positive x goes to the right edge, or to the bottom edge when the axes are swapped. Negative x
// goes to the left edge, or to the top edge.
if(xPosition!=0){if(xPosition>0){if(isSwapped)location.Y=rect.bottom;else location.X=rect.right;}else{if(isSwapped)location.Y=rect.Top;else location.X=rect.Left;}}
// The y placement uses the other coordinate of the box in the same way, with bottom and right as
// its positive sides.
if(yPosition!=0){if(yPosition>0){if(isSwapped)location.X=rect.right;else location.Y=rect.bottom;}else{if(isSwapped)location.X=rect.Left;else location.Y=rect.Top;}}
// Rotating about the box centre by the radial angle turns the chosen edge spot so it lines up with
// the point's direction from the plot centre.
Matrix matrix=new Matrix(null);((IMatrix)matrix).translate(bounds.center.X-rect.center.X,bounds.center.Y-rect.center.Y);((IMatrix)matrix).rotate(angle,rect.center);location=PointTransforms._transformPoint(matrix,location,null);PointAttachmentInfo2 info;
// The direction vectors follow the same radial angle, so the label frame matches the rotated box.
Vector2D2 xDirection=new Vector2D2(MathHelper.cos(angle),MathHelper.sin(angle));Vector2D2 yDirection=new Vector2D2(MathHelper.cos(angle+MathHelper.PI/2),MathHelper.sin(angle+MathHelper.PI/2));
if(isSwapped){Vector2D2 temp=yDirection;yDirection=xDirection;xDirection=temp;}if(AxisPlacementHelper.xAxisFarDirection((IChartPointView)point)<0){xDirection=xDirection.reverse();}if(AxisPlacementHelper.yAxisFarDirection((IChartPointView)point)<0){yDirection=yDirection.reverse();}
// The angle choice below matches the donut case: JunctionLine keeps a horizontal frame and stores
// the angle, and any other type sets a label angle turned so its cosine is non-negative.
if(angleType==GrapeCity.DataVisualization.Options.DataLabelAngleType.JunctionLine){_layoutView._setJunctionLayouter(new SegmentJunctionFinder(_layout,_layoutView));info=new PointAttachmentInfo2(location,Vector2D2.horizon(),Vector2D2.vertical(),xDirection,yDirection);info.radialAngle=angle;}
else{Vector2D2 radial=new Vector2D2(MathHelper.cos(angle),MathHelper.sin(angle)),tangent=new Vector2D2(MathHelper.cos(angle-MathHelper.PI/2),MathHelper.sin(angle-MathHelper.PI/2));double radialAngle=Vector2D2.angle(radial,Vector2D2.horizon());double labelAngle=0;if(AxisPlacementHelper.IsEquivalent(angleType==GrapeCity.DataVisualization.Options.DataLabelAngleType.Horizontal,isSwapped))labelAngle+=-MathHelper.PI/2;if(MathHelper.cos(radialAngle+labelAngle)<0)labelAngle+=MathHelper.PI;_layoutView._setAngle(labelAngle);_layoutView._setJunctionLayouter(new JunctionPointCalculator(_layout,_layoutView));info=new PointAttachmentInfo2(location,radial,tangent,xDirection,yDirection);}
info.swapped=isSwapped;info.xposition=xPosition;info.yposition=yPosition;return info;}
}
/// <summary>
/// Extends the base attachment info with the swap flag, both placement values and a radial angle.
/// The radial angle is set only on the JunctionLine paths and otherwise keeps its default.
/// </summary>
internal class PointAttachmentInfo2:PointAttachmentInfo{private bool _swapped;private double _xPosition;private double _yPosition;private double _radialAngle;
public bool swapped{get{return _swapped;}set{_swapped=value;}}
public double xposition{get{return _xPosition;}set{_xPosition=value;}}
public double yposition{get{return _yPosition;}set{_yPosition=value;}}
public double radialAngle{get{return _radialAngle;}set{_radialAngle=value;}}
public PointAttachmentInfo2(IPoint location,Vector2D2 xAxis,Vector2D2 yAxis,Vector2D2 xDirection,Vector2D2 yDirection):base(location,xAxis,yAxis,xDirection,yDirection){}
}
/// <summary>
/// Places a data label on any point that has a bounding box, using fixed horizontal and vertical
/// axes with no rotation.
/// </summary>
internal class RectangleLabelAttachment<TPoint>:PointAttachmentAgentBase where TPoint:IChartPointView,IBoundingBox{
private readonly TPoint _point;private readonly IDataLabelLayout _layout;private readonly IJunctionLayoutView _layoutView;
/// <summary>
/// The box junction finder is installed once, here, rather than each time info is created, so every
/// label from this agent uses it.
/// </summary>
public RectangleLabelAttachment(TPoint point,IDataLabelLayout layout,IJunctionLayoutView layoutView){_point=point;_layout=layout;_layoutView=layoutView;_layoutView._setJunctionLayouter(new BoxJunctionFinder(_layout,_layoutView));}
protected IChartPointView GetSeriesView()=>(IChartPointView)_point;
/// <summary>
/// This agent accepts every query, so it can act as a fallback for points with a bounding box.
/// </summary>
public override bool _filter(IInterfaceQuery query)=>true;
public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery query)=>CreateAttachmentInfo(_point,_layout.xPlacement,_layout.yPlacement,_layout.angle);
private bool IsSwappedAxes(IPlotViewBase plotView){if(plotView is ICartesianPlotView cartesian)return cartesian._isSwapedAxes();else return false;}
/// <summary>
/// A missing bounding rectangle yields null, and the label otherwise starts at the box centre.
/// </summary>
private PointAttachmentInfo CreateAttachmentInfo(TPoint point,GrapeCity.DataVisualization.Options.DataLabelAxisPlacement xPlacement,GrapeCity.DataVisualization.Options.DataLabelAxisPlacement yPlacement,GrapeCity.DataVisualization.Options.DataLabelAngleType angleType){IPlotViewBase plotView=point._getPlotView();IRectangle bounds=point._getBoundingRectangle();if(bounds==null)return null;IPoint location=bounds.center;
bool isSwapped=IsSwappedAxes(plotView);double xPosition=AxisPlacementHelper.xAxisPositionValue((IChartPointView)point,xPlacement);double yPosition=AxisPlacementHelper.yAxisPositionValue((IChartPointView)point,yPlacement);
// In this agent positive x maps to the right edge, or to the top edge when swapped, which is not
// the Cartesian agent's choice of the bottom edge.
if(xPosition!=0){if(xPosition>0){if(isSwapped)location.Y=bounds.Top;else location.X=bounds.right;}else{if(isSwapped)location.Y=bounds.bottom;else location.X=bounds.Left;}}
// Positive y maps to the top edge, or to the right edge when swapped. Negative values take the
// opposite edge.
if(yPosition!=0){if(yPosition>0){if(isSwapped)location.X=bounds.right;else location.Y=bounds.Top;}else{if(isSwapped)location.X=bounds.Left;else location.Y=bounds.bottom;}}
// The label angle is set to -PI/2 only for non-JunctionLine labels where
// AxisPlacementHelper.IsEquivalent holds. Otherwise the layout view's angle is left unchanged, and
// the directions start from fixed axes before being swapped and reversed.
if(angleType!=GrapeCity.DataVisualization.Options.DataLabelAngleType.JunctionLine)if(AxisPlacementHelper.IsEquivalent(angleType==GrapeCity.DataVisualization.Options.DataLabelAngleType.Horizontal,isSwapped))_layoutView._setAngle(-MathHelper.PI/2);Vector2D2 xDirection=Vector2D2.horizon(),yDirection=Vector2D2.vertical();if(isSwapped){Vector2D2 temp=xDirection;xDirection=yDirection;yDirection=temp;}if(AxisPlacementHelper.xAxisFarDirection(point)<0)xDirection=xDirection.reverse();if(AxisPlacementHelper.yAxisFarDirection(point)<0)yDirection=yDirection.reverse();return new PointAttachmentInfo2(location,Vector2D2.horizon(),Vector2D2.vertical(),xDirection,yDirection){swapped=isSwapped,xposition=xPosition,yposition=yPosition};}
}
}
