using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Expression;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Themes;
using GrapeCity.DataVisualization.TypeDescriptor;
using System.Collections.Generic;
using System.Text.Json;
using inherit = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.FunnelSteps;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{    
    /// <summary>An options defining steps of scale for an axis with numeric values.</summary>
    internal class FunnelSteps : OptionBase, IBinSteps, IChartOption
    {
        #region properties
    	private List<double> hkh; /// <summary>Steps of scale for an axis with numeric values. By default axis created itself automatically picks the proper values for steps</summary>
    	[ValueConverter(typeof(DynamicJsonConverter), new object[] {false, "number", false})]
    	[Validator(typeof(AscendingStepsValidator), new object[] {false})]
    	public List<double> steps
    	{
    		get 
    		{
    			return this.hkh;
    		}
    		set 
    		{
    			value = new AscendingStepsValidator(false).validate(value, "steps", this);
    			if (this.hkh != value)
    			{
    				this.hkh = value;
    			}
    		}
    	} // steps
        #endregion properties
        public FunnelSteps(JsonElement? json = null, bool? needFallback = null) : base(null, needFallback)
        {
            this.hkh = null;
            if (json != null)
            {
                OptionHelper.LoadOptions(this, json, needFallback);
            }
        }
    } // FunnelSteps
} // GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
