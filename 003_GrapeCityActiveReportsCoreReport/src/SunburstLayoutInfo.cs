/*
 * Holds the geometry of one sunburst ring: centre, inner and outer radius, start and sweep angle,
 * thickness, depth and the nodes drawn on it. Every value is set through the constructor, and all
 * but the outer radius can be changed later through properties.
 */
using GrapeCity.ActiveReports;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart.Components.Layout;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class SunburstLayoutInfo{private double innerRadius;private readonly double outerRadius;private double sweepAngle;private double startAngle;private List<IHierarchyPointView> visibleNodes;private double depth;private double centerX;private double centerY;private double thickness;
/// <summary>
/// Only nodes whose _isVisible() is true are kept, so VisibleNodes can be shorter than the list
/// passed in.
/// </summary>
public SunburstLayoutInfo(List<IHierarchyPointView> nodes,double centerXValue,double centerYValue,double innerRadiusValue,double outerRadiusValue,double startAngleValue,double sweepAngleValue,double thicknessValue,double depthValue){VisibleNodes=nodes.filter(node=>node._isVisible());
CenterX=centerXValue;CenterY=centerYValue;InnerRadius=innerRadiusValue;outerRadius=outerRadiusValue;StartAngle=startAngleValue;SweepAngle=sweepAngleValue;Thickness=thicknessValue;Depth=depthValue;}
/// <summary>
/// Computed on each read, so it follows later InnerRadius changes; an inner radius of 20 and an
/// outer radius of 50 give 30.
/// </summary>
public double RingWidth{get{
return outerRadius-InnerRadius;}}
public double InnerRadius{get{
return innerRadius;}set{innerRadius=value;}}
public double SweepAngle{get{
return sweepAngle;}set{sweepAngle=value;}}
public double StartAngle{get{
return startAngle;}set{startAngle=value;}}
public List<IHierarchyPointView> VisibleNodes{get{
return visibleNodes;}set{visibleNodes=value;}}
public double Depth{get{
return depth;}set{depth=value;}}
public double CenterX{get{
return centerX;}set{centerX=value;}}
public double CenterY{get{
return centerY;}set{centerY=value;}}
public double Thickness{get{
return thickness;}set{thickness=value;}}
}}
