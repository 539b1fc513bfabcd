/*
 * Annotation that holds a set of paths and uses them for hit testing, sizing, attachment and
 * drawing. `ApplySize`, `FindAttachmentPoint` and the stroke hit test all work from the same
 * `_paths` list. Size and attachment also use the union of the paths' bounding rectangles. Drawing
 * runs inside a transform group built from `MatrixSource`.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class PathElement : Annotation{

private List<IPath> _paths;

private IPoint _join;

private GrapeCity.DataVisualization.Options.PathFillType _fillType;

private GrapeCity.DataVisualization.Options.LineCap _lineCap;

private GrapeCity.DataVisualization.Options.LineJoin _lineJoin;

private IStyle2 _style;

public override bool _containStroke(IPoint a)
{
HitTester b=default;
double? c=default;

// Hit testing happens in path space, so the incoming point is mapped through the inverse of the
// element's matrix first.
if (MatrixSource!=null)
{               a=PointTransforms._transformPoint(MatrixSource.invert(),a,null);
}
b=new HitTester();
c=_annotationStyle().strokeWidth;
// Paths are tested only when the style's stroke width is set and above the threshold. The loop
// returns on the first path whose stroke contains the point; otherwise it falls through to the
// no-hit result.
foreach (var d in _paths)
{
if (c.HasValue)
{				double? e=c;
double f=ChartDataLoader.GetDoubleValue(0);
if (e.GetValueOrDefault()>f&e.HasValue)
{
if (b.containStroke(d,(double)c.Value,a.X,a.Y))
{
return ChartDataLoader.GetIntValue(1)!=0;
}
}
}
}           return ChartDataLoader.GetIntValue(0)!=0;
}
public List<IPath> paths
{
set
{
// Values that `ArrayUtil.isArray` rejects are ignored, leaving the previous list in place; there
// is no getter.
if (ArrayUtil.isArray(value))
{
_paths=ArrayExtensions.slice<IPath>(value);             }
}
}
public IPoint join
{
get
{
return _join;
}set
{
// Null is ignored. A non-null point is stored as a new `Point2D`, so the caller's object is not
// held.
if (value!=null)
{
_join=new Point2D(value.X,value.Y);
}
}
}
public GrapeCity.DataVisualization.Options.LineCap lineCap
{
get
{
return _lineCap;
}set
{
if (_lineCap!=value)
{
_lineCap=value;
}
}
}
public GrapeCity.DataVisualization.Options.LineJoin lineJoin
{
get
{
return _lineJoin;
}set
{
if (_lineJoin!=value)
{
_lineJoin=value;
}
}
}
public GrapeCity.DataVisualization.Options.PathFillType fillType
{
get
{
return _fillType;
}set
{
if (_fillType!=value)
{
_fillType=value;
}
}
}
public PathElement()
{
_fillType=(GrapeCity.DataVisualization.Options.PathFillType)ChartDataLoader.GetIntValue(0);
_lineCap=(GrapeCity.DataVisualization.Options.LineCap)ChartDataLoader.GetIntValue(0);
_lineJoin=(GrapeCity.DataVisualization.Options.LineJoin)ChartDataLoader.GetIntValue(0);
}
/// <summary>
/// The style is built once and cached. `GetCustomStyle` is read only on that first call, and its
/// settings are layered over the default style with scaling stroke set.
/// </summary>
public override IStyle2 _annotationStyle()
{
if (_style==null)
{
IStyle2 a=GetDefaultStyle()!=null?GetDefaultStyle():StyleBuilder._buildStyle(default(double?),null,default(double?),null,default(double?),null,default(bool?));
a.scalingStroke=new bool?(ChartDataLoader.GetIntValue(0)!=0);
StyleBuilder._applyAllStyle(a,GetCustomStyle());
_style=a;
}return _style;
}
protected override void ApplySize(IRenderSurface a)
{
IRectangle c=default;IShapeBox b=(object)_getMatrixTransformInfo()as IShapeBox;

// The box takes the element's width and height even when there are no paths; only the scaling is
// skipped when the bounds are null.
c=GetPathsBounds(_paths);b._setWidth(width);b._setHeight(height);if (c==null)
{
return;
}
// The scale factor stretches the path bounds to the element size. For example, a width of 200, a
// bounds width of 50 and a current scaleX of 1 give a new scaleX of 4.
if(c.width>ChartDataLoader.GetDoubleValue(0))
{               b._setScaleX((b._getScaleX())*width/c.width);
}if(c.height>ChartDataLoader.GetDoubleValue(0))
{
b._setScaleY((b._getScaleY())*height/c.height);
}
}
/// <summary>
/// Returns null for an empty list. Otherwise it folds each path's rectangle into a running union
/// with `RectangleUtil._unionOfRectangles`.
/// </summary>
private IRectangle GetPathsBounds(List<IPath> a)
{
IRectangle b=null;
foreach (var c in a)
{
var d=PathBoundRectangleBuilder._defaultPathBoundRectangleBuilder._buildPathBoundRectangle(c);
if (b==null)
{
b=d;
}else
{
var f=new IRectangle[ChartDataLoader.GetIntValue(3)];
f[ChartDataLoader.GetIntValue(0)]=b;
f[ChartDataLoader.GetIntValue(1)]=d;
b=RectangleUtil._unionOfRectangles(f);
}
}
return b;
}
protected override IPoint FindAttachmentPoint(PointAttachmentInfo a,IMatrix b)
{
// The attachment point is chosen in this order: the explicit join, then the centre of the path
// bounds, then a fixed fallback point, each transformed by `b`. The join is cloned before it is
// passed to the transform, so the stored point is not handed over.
if (join!=null)
{
return PointTransforms._transformPoint(b,join.clone(),null);
}var c=GetPathsBounds(_paths);if (c!=null)
{
return PointTransforms._transformPoint(b,c.center,null);
}return PointTransforms._transformPoint(b,new Point2D(ChartDataLoader.GetDoubleValue(54),ChartDataLoader.GetDoubleValue(54)),null);

}
protected override double GetStrokeWidth()
{
return ChartDataLoader.GetDoubleValue(0);
}
protected override void OnRenderOverlay(IRenderSurface a,IRenderState b)
{
// Nothing is drawn until paths have been set and both the width and height exceed the threshold.
if (_paths!=null&width>ChartDataLoader.GetDoubleValue(0))
{
if (height>ChartDataLoader.GetDoubleValue(0))
{
a.beginTransform();
// The paths are drawn through the `DrawPaths` callback, grouped under `MatrixSource` between the
// begin and restore transform calls.
a.drawGroup(null,null,MatrixSource,new RenderCallback(DrawPaths));
a.restoreTransform();
}
}
}
private void DrawPaths(IRenderSurface a)
{
foreach (var b in _paths)
{
// Every path shares the element's fill type, line cap and line join.
a.drawPath(b,fillType,lineCap,lineJoin,null,null);
}
}
}
}
