/*
 * Provides a value-axis scale that also acts as its own scale policy provider.
 * buildAxisScalePolicy returns this instance only when both the scale type and the option's axis
 * type equal a value read from ChartDataLoader, and null otherwise. Interface queries resolve to
 * this object for two names and to the base class for the rest.
 */
using GrapeCity.ActiveReports.Core.Export.Drawing.V2;
using System;
using System.Linq.Expressions;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Charts.Drawing;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Charts;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class ChartPlugin6:ValueAxisScale,IAxisScalePolicyProvider,IInterfaceQuery,IPlugin
{
	private string _name;
	private string _type;
	private double _priority;
	public ChartPlugin6()
	{
		Name=TextResources.DecodeText("",60953);
		Type=TextResources.DecodeText("",60461);
		priority=ChartDataLoader.GetDoubleValue(0);
	}
	public string Name
	{
		get
		{
			return _name;
		}
		private set
		{
			_name=value;
		}
	}
	public string Type
	{
		get
		{
			return _type;
		}
		private set
		{
			_type=value;
		}
	}
	public double priority
	{
		get
		{
			return _priority;
		}
		private set
		{
			_priority=value;
		}
	}
	public IAxisScale buildAxisScalePolicy(IAxisOptionModel option,GrapeCity.DataVisualization.Options.ValueScaleType scaleType)
	{
		if((int)scaleType==ChartDataLoader.GetIntValue(1))
		{
			if((int)option.axisType==ChartDataLoader.GetIntValue(1))
			{
				return this;
			}
		}
		return null;
	}
	/// <summary>
	/// Any name other than the two decoded ones is passed on to ValueAxisScale.
	/// </summary>
	public override IInterfaceQuery queryInterface(string interfaceName)
	{
		if(interfaceName==TextResources.DecodeText("",62081)||interfaceName==TextResources.DecodeText("",57888))
		{
			return this;
		}
		return base.queryInterface(interfaceName);
	}
	/// <summary>
	/// A single shared instance, created once when the type initializes, so every caller sees the
	/// same Name, Type and priority.
	/// </summary>
	public static readonly ChartPlugin6 defaultPlugin=new ChartPlugin6();
}
}
