using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Expression;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Themes;
using GrapeCity.DataVisualization.TypeDescriptor;
using System.Text.Json;
using inherit = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.DateValueSettings;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{    
    /// <summary>An options for timeSeries x-axis sorting points by time.</summary>
    internal class DateValueSettings : OptionBase, IAxisBound, IChartOption
    {
        #region properties
    	private double? hjr; /// <summary>Gets or sets date-time value used for conversion to timeSeries value of x-axis points when x-axis is categorical</summary>
    	[Validator(typeof(FiniteNumberValidator), new object[] {true})]
    	[ValueConverter(typeof(NullableDoubleConverter), new object[] {true, null, false, ErrorCode.PositiveNumberExpected})]
    	public double? value
    	{
    		get 
    		{
    			return this.hjr;
    		}
    		set 
    		{
    			value = new FiniteNumberValidator(true).validate(value, "value", this);
    			if (!this.hjr.HasValue || !value.HasValue || this.hjr.Value != value.Value)
    			{
    				this.hjr = value;
    			}
    		}
    	} // value
    	private GrapeCity.DataVisualization.Options.DateMode? hjs; /// <summary>Gets or sets whether the value option is to be used as start or end date-time value used for conversion</summary>
    	[ValueConverter(typeof(NullableIntJsonConverter), new object[] {true, typeof(GrapeCity.DataVisualization.Options.DateMode)})]
    	public GrapeCity.DataVisualization.Options.DateMode? dateMode
    	{
    		get 
    		{
    			return this.hjs;
    		}
    		set 
    		{
    			if (!this.hjs.HasValue || !value.HasValue || this.hjs.Value != value.Value)
    			{
    				this.hjs = value;
    			}
    		}
    	} // dateMode
        #endregion properties
        public DateValueSettings(JsonElement? json = null, bool? needFallback = null) : base(null, needFallback)
        {
            this.hjr = null;
            this.hjs = null;
            if (json != null)
            {
                OptionHelper.LoadOptions(this, json, needFallback);
            }
        }
    } // DateValueSettings
} // GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
