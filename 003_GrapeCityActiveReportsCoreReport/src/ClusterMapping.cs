using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Expression;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Themes;
using GrapeCity.DataVisualization.TypeDescriptor;
using System.Text.Json;
using inherit = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.ClusterMapping;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{    
    /// <summary>An options for valueStage and valuePoint chart types</summary>
    internal class ClusterMapping : OptionBase, IClusterBar, IChartOption
    {
        
        #region properties
    	private string hjv; /// <summary>Gets or sets the expression applied to an element of the data collection to get the y-value of the element</summary>
    	[ValueConverter(typeof(StringConverter), new object[] {true})]
    	public string valueField
    	{
    		get 
    		{
    			return this.hjv;
    		}
    		set 
    		{
    			if (this.hjv != value)
    			{
    				this.hjv = value;
    			}
    		}
    	} /// <summary>Gets or sets the name of a category field inside the data collection.
    	/// All the categories sharing the same name are grouped into a one category</summary>
    	// valueField
    	private AggregateValue hjw;
    	[ValueConverter(typeof(PrimitiveValueJsonConverter), new object[] {true})]
    	public AggregateValue key
    	{
    		get 
    		{
    			return this.hjw;
    		}
    		set 
    		{
    			if (this.hjw != value)
    			{
    				this.hjw = value;
    			}
    		}
    	} // key
    	private double? hjx; /// <summary>Gets or sets width of bars as percent of width of categories</summary>
    	[Validator(typeof(NullableDoubleValidator), new object[] {false, 0, 1, true})]
    	[ValueConverter(typeof(NullableDoubleConverter), new object[] {true})]
    	public double? width
    	{
    		get 
    		{
    			return this.hjx;
    		}
    		set 
    		{
    			value = new NullableDoubleValidator(false, 0, 1, true, false, false, false).validate(value, "width", this);
    			if (value.HasValue && (!this.hjx.HasValue || this.hjx.Value != value.Value))
    			{
    				this.hjx = value;
    			}
    		}
    	} /// <summary>Gets or sets name of the field to split bars into several clusters</summary>
    	private string hjy;
    	[ValueConverter(typeof(StringConverter), new object[] {true})]
    	public string cluster
    	{
    		get 
    		{
    			return this.hjy;
    		}
    		set 
    		{
    			if (value != null && this.hjy != value || value == null && this.hjy != null)
    			{
    				this.hjy = value;
    			}
    		}
    	} // cluster
        #endregion properties
        public ClusterMapping(JsonElement? json = null, bool? needFallback = null) : base(null, needFallback)
        {
            this.hjv = null;
            this.hjw = null;
            this.hjx = null;
            this.hjy = null;
            if (json != null)
            {
                OptionHelper.LoadOptions(this, json, needFallback);
            }
        }
    } // ClusterMapping
} // GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
