/*
 * Draws a Sankey flow that has a source node but no end node, as a closed shape that leaves the
 * source and bends away to the right and downward. The band is curveWidth tall, centred on the
 * start point's Y. Its horizontal reach is the source rectangle's width divided by a loader value.
 * RenderContent builds the outline through BuildCurvePath, keeps it in FlowPath and fills it.
 * CreateAdornerLocations returns a rectangle covering the straight band only.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
/// <summary>
/// The base gets null for the end node view and the end point is cleared, so only the start point
/// locates the shape.
/// </summary>
internal class SankeyCurveFlowView:SankeyFlowView{public SankeyCurveFlowView(ISankeyXyPlotView plotView,ISankeyFlowDataModel flow,ISankeyXyNodeView sourceNodeView,IPointStyleBuilder styleBuilder):base(plotView,flow,sourceNodeView,null,styleBuilder){_setEnd(null);}
/// <summary>
/// Corners in order: top-left, top-right, bottom-right, bottom-left. They span start.X to start.X
/// plus the X length, and start.Y plus or minus half the curve width.
/// </summary>
protected override List<IPoint> CreateAdornerLocations(){IPoint start=_getStart();double curveWidth=_getCurveWidth();List<IPoint> result;Point2D c0=new Point2D(start.X,start.Y-curveWidth/2.0);Point2D p2=new Point2D(start.X+GetLengthX(),start.Y-curveWidth/2.0);Point2D p3=new Point2D(start.X+GetLengthX(),start.Y+curveWidth/2.0);Point2D c1=new Point2D(start.X,start.Y+curveWidth/2.0);{result=new List<IPoint>();result.Add(c0);result.Add(p2);result.Add(p3);result.Add(c1);
return result;}}
/// <summary>
/// The style is applied after beginTransform, and restoreTransform undoes it once the path is
/// drawn.
/// </summary>
protected override void RenderContent(IRenderSurface renderer,IRenderState context){renderer.beginTransform();IStyle2 style=_calculateStyle(context);StyleBuilder._applyStyle(renderer,style);double lengthx=GetLengthX();FlowPath=BuildCurvePath(_getStart(),_getCurveWidth(),lengthx);renderer.drawPath(FlowPath,PathFillType.EvenOdd,LineCap.Butt,LineJoin.Miter,null,null);renderer.restoreTransform();}
private double GetLengthX(){return _source._getRectangle().width/ChartDataLoader.GetDoubleValue(40);}
/// <summary>
/// With start (0,0), width 10 and lengthx 20, the path is: move to (0,-5), clockwise arc of radius
/// 20 to (20,15), line to (20,5), line to (10,25), line to (0,5), then close.
/// </summary>
private IPath BuildCurvePath(IPoint start,double curveWidth,double lengthx){List<IPathCommand> commands=default(List<IPathCommand>);IPathCommandBuilder builder=PathCommandBuilder._defaultPathCommandBuilder;commands=new List<IPathCommand>();commands.Add(builder._buildMoveToPathCommand(start.X,start.Y-curveWidth/2.0,false,0,0));commands.Add(builder._buildSvgArcToPathCommand(lengthx,lengthx,0,0,1,start.X+lengthx,start.Y-curveWidth/2.0+lengthx,false,0,0));commands.Add(builder._buildLineToPathCommand(start.X+lengthx,start.Y+curveWidth/2.0,false,0,0));commands.Add(builder._buildLineToPathCommand(start.X+lengthx/2.0,start.Y+curveWidth/2.0+lengthx,false,0,0));commands.Add(builder._buildLineToPathCommand(start.X,start.Y+curveWidth/2.0,false,0,0));commands.Add(builder._buildClosePathCommand());
return ChartPathBuilder._defaultPathBuilder._buildPath(commands);}
}}
