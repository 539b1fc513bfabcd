using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Expression;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Themes;
using GrapeCity.DataVisualization.TypeDescriptor;
using System;
using System.Text.Json;
using inherit = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.StyledElement;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{    
    /// <summary>An options defining a graphical shape as header, footer or data label of a data point</summary>
    internal class StyledElement : ElementOptions, IStyledElement, ConditionOption, IChartOption
    {
        #region properties
        /// <summary>Gets or sets the type of the shape used to represent a pie slice</summary>
        [ValueConverter(typeof(StringConverter), new object[] {true})]
        public string Type
        {
            get 
    		{
                return this.typeName;
    		}
    		set 
    		{
    		}
        } // Type
    	private BackgroundStyle hjz; /// <summary>Gets or sets the set of options defining, how the shape is displayed</summary>
    	[ValueConverter(typeof(ObjectConverter), new object[] {true, "_StyleOption", false, false, ErrorCode.StyleRequired})]
    	public BackgroundStyle style
    	{
    		get 
    		{
    			return this.hjz;
    		}
    		set 
    		{
    			if (this.hjz != value)
    			{
                    if (value == null)
                    {
                        value = new StyleOption();
                    }
    				this.hjz = value;
    			}
    		}
    	} // style
        #endregion properties
        public StyledElement(JsonElement? json = null, bool? needFallback = null) : base(null, needFallback)
        {
            this.typeName = "";
            this.hjz = null;
            if (json != null)
            {
                OptionHelper.LoadOptions(this, json, needFallback);
            }
        }
    } // StyledElement
} // GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
