/*
 * Interpolable shape state that adds a symbol size and a text to the connector shape. `clone`,
 * `assign`, `lerp` and `equalsWith` each call the base implementation, then handle these two
 * fields. Size is copied by cloning and interpolated per dimension, and text goes through
 * `ChartHelpers.ReplaceWithFormat`.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class SymbolStyle : ConnectorShape, ISymbolShape, IShapeBox, IRotatable, IInterpolable, IValueEquatable<IInterpolable>, ICloneable<IInterpolable>{
private ISize _symbolSize;
private string _text;
public SymbolStyle()
{               
}public ISize _getSymbolSize()
{
return _symbolSize;
}
public void _setSymbolSize(double a,double b)
{
_symbolSize=new RegionSize(a,b);
}
public string _getText()
{
return _text;
}
public void _setText(string a)
{
_text=a;
}
public override IInterpolable clone()
{
var a=new SymbolStyle();a.assign(this);return a;
}
public override void init()
{
// After the base reset, both the size and the text are cleared to null.
base.init();_symbolSize=null;_text=null;
}
public override void assign(IInterpolable a)
{
// When the source has no symbol size, the current size is left untouched rather than cleared; the
// text is always copied.
base.assign(a);ISymbolShape b=(object)a as ISymbolShape;if (b._getSymbolSize()!=null)
{
_symbolSize=b._getSymbolSize().clone();
}_text=b._getText();
}
public override void lerp(IInterpolable a,IInterpolable b,double c)
{
ISymbolShape d=(object)a as ISymbolShape,e=(object)b as ISymbolShape;
// Size interpolation writes into the existing `_symbolSize`, so a size must already be present
// here, for example from an earlier `assign` or `clone`. It is skipped unless both ends carry a
// size.
base.lerp(a,b,c);if (d._getSymbolSize()!=null&&e._getSymbolSize()!=null)
{
_symbolSize.width=ChartHelpers.InterpolateLinear(new double?(d._getSymbolSize().width),new double?(e._getSymbolSize().width),c);
_symbolSize.height=ChartHelpers.InterpolateLinear(new double?(d._getSymbolSize().height),new double?(e._getSymbolSize().height),c);
}_text=ChartHelpers.ReplaceWithFormat(d._getText(),e._getText(),c);
}
public override bool equalsWith(IInterpolable a)
{
// Two styles are equal only when both sizes are null or both are equal, and their texts match
// under string equality. The base comparison then decides, and any other input gives the non-equal
// result.
if ((object)a is SymbolStyle)
{
if (_symbolSize==null&&((object)a as SymbolStyle)._getSymbolSize()==null&&_text==((object)a as SymbolStyle)._getText())
{
return base.equalsWith((IInterpolable)((object)a as SymbolStyle));
}if (_symbolSize!=null&&((object)a as SymbolStyle)._getSymbolSize()!=null&&_symbolSize.equalsWith(((object)a as SymbolStyle)._getSymbolSize())&&_text==((object)a as SymbolStyle)._getText())
{
return base.equalsWith((IInterpolable)((object)a as SymbolStyle));
}
}
return ChartDataLoader.GetIntValue(0)!=0;
}
}
}
