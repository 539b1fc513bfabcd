using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Expression;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Themes;
using GrapeCity.DataVisualization.TypeDescriptor;
using System.Linq;
using System.Text.Json;
using inherit = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.AggregateSortSettings;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{    
    /// <summary>An options, that defines how to group the y-values by category:als
    /// option value can be used value of some other property in the series</summary>
    internal class AggregateSortSettings : DataField, IAggregateSort, IFieldLabel, IChartOption
    {
        #region properties
    	private GrapeCity.DataVisualization.Options.Aggregate? hjt; /// <summary>Gets or sets the aggregate function for a single y-value of a series.
    	/// By default, all the values of single category are summed into total y-value
    	/// for a series. The output is displayed in by a single element inside a category.
    	/// In several chart types: column, bar, pie, funnel, all the y-value of the same category
    	/// are stacked.</summary>
    	[ValueConverter(typeof(NullableIntJsonConverter), new object[] {true, typeof(GrapeCity.DataVisualization.Options.Aggregate)})]
    	public GrapeCity.DataVisualization.Options.Aggregate? aggregate
    	{
    		get 
    		{
    			return this.hjt;
    		}
    		set 
    		{
    			if (this.hjt != value)
    			{
    				this.hjt = value;
    			}
    		}
    	} // aggregate
    	private ISortOrder hju; /// <summary>Gets or sets ordering of data points when it is accessed by name expression</summary>
    	[ValueConverter(typeof(OrderConverter), new object[] {true})]
    	public ISortOrder sort
    	{
    		get 
    		{
    			return this.hju;
    		}
    		set 
    		{
    			if (this.hju != value)
    			{
    				this.hju = value;
    			}
    		}
    	} // sort
        #endregion properties
        public AggregateSortSettings(JsonElement? json = null, bool? needFallback = null) : base(null, needFallback)
        {
            this.hjt = null;
            this.hju = null;
            if (json != null)
            {
                OptionHelper.LoadOptions(this, json, needFallback);
            }
        }
    } // AggregateSortSettings
} // GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
