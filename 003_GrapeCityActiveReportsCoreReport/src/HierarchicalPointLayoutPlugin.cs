/*
 * Supplies a layout policy for hierarchical point views. The policy decides which points are
 * filtered out and what value sizes each one. It hands itself out as that policy only for views
 * that are both hierarchical and sunburst plot views. queryInterface returns the same instance for
 * three names, and defaultPlugin holds a shared instance.
 */
using GrapeCity.ActiveReports;
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class HierarchicalPointLayoutPlugin:IHierarchyPointLayoutPolicy,IHierarchyPointLayoutPolicyBuilder,IInterfaceQuery,IPlugin{public HierarchicalPointLayoutPlugin(){Name=TextResources.DecodeText("",61890);Type=TextResources.DecodeText("",60040);priority=ChartDataLoader.GetDoubleValue(1);}
public string Name{get;private set;}public string Type{get;private set;}public double priority{get;private set;}
/// <summary>
/// Non-point views, keyless points deeper than the ChartDataLoader.GetIntValue(1) threshold and
/// points with a non-positive summary value all get the GetIntValue(1) result; only a point passing
/// all three checks gets the GetIntValue(0) result.
/// </summary>
public bool _shouldFilter(IHierarchyPointView view){if(!(view is IPointView)){return ChartDataLoader.GetIntValue(1)!=0;}IPointView point=view as IPointView;
if(point.GetKey()==null&&point._depth()>ChartDataLoader.GetIntValue(1)){return ChartDataLoader.GetIntValue(1)!=0;}
double value=_getDataSummaryValue(point);if(value<=ChartDataLoader.GetDoubleValue(0)){return ChartDataLoader.GetIntValue(1)!=0;}
return ChartDataLoader.GetIntValue(0)!=0;}
/// <summary>
/// Non-point views are sized by GetDoubleValue(0), while points use their own data summary value,
/// the same value _shouldFilter tests.
/// </summary>
public double _getLayoutVisualValue(IHierarchyPointView view){if(!(view is IPointView)){return ChartDataLoader.GetDoubleValue(0);}var point=view as IPointView;
return _getDataSummaryValue(point);}
private double _getDataSummaryValue(IPointView point){
return point._getDataSummaryValue();}
public IHierarchyPointLayoutPolicy _buildHierarchicalPointViewLayoutPolicy(IPlotViewBase view){if(!(view is IHierarchicalPlotView)){return null;}if(!(view is ISunburstPlotView)){return null;}
return this;}
public IInterfaceQuery queryInterface(string name){if(name==TextResources.DecodeText("",62579)||name==TextResources.DecodeText("",57788)||name==TextResources.DecodeText("",60514)){return this;}
return null;}
public static readonly HierarchicalPointLayoutPlugin defaultPlugin=new HierarchicalPointLayoutPlugin();}}
