using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Expression;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Themes;
using GrapeCity.DataVisualization.TypeDescriptor;
using System.Text.Json;
using inherit = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.FunnelOptions;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{    
    /// <summary>An options for the funnel chart type</summary>
    internal class FunnelOptions : OptionBase, IFunnelShape, IChartOption
    {
        #region properties
    	private double? hka; /// <summary>Gets or sets height of the neck as percents of height of plot area (only for "Default" funnel type)</summary>
    	[ValueConverter(typeof(NullableDoubleConverter), new object[] {true})]
    	[Validator(typeof(NullableDoubleValidator), new object[] {false, 0, 1, true})]
    	public double? neckHeight
    	{
    		get 
    		{
    			return this.hka;
    		}
    		set 
    		{
    			value = new NullableDoubleValidator(false, 0, 1, true, false, false, false).validate(value, "neckHeight", this);
    			if (value.HasValue && (!this.hka.HasValue || this.hka.Value != value.Value))
    			{
    				this.hka = value;
    			}
    		}
    	} /// <summary>Gets or sets width of the funnel as percents of width of plot area</summary>
    	private double? hkb;
    	[Validator(typeof(NullableDoubleValidator), new object[] {false, 0, 1, true})]
    	[ValueConverter(typeof(NullableDoubleConverter), new object[] {true})]
    	public double? width
    	{
    		get 
    		{
    			return this.hkb;
    		}
    		set 
    		{
    			value = new NullableDoubleValidator(false, 0, 1, true, false, false, false).validate(value, "width", this);
    			if (value.HasValue && (!this.hkb.HasValue || this.hkb.Value != value.Value))
    			{
    				this.hkb = value;
    			}
    		}
    	} /// <summary>Gets or sets the width of the bottom line of trapezium or the neck of the funnel as percents of width of plot area</summary>
    	private double? hkc;
    	[ValueConverter(typeof(NullableDoubleConverter), new object[] {true})]
    	[Validator(typeof(NullableDoubleValidator), new object[] {false, 0, 1, true})]
    	public double? bottomWidth
    	{
    		get 
    		{
    			return this.hkc;
    		}
    		set 
    		{
    			value = new NullableDoubleValidator(false, 0, 1, true, false, false, false).validate(value, "bottomWidth", this);
    			if (value.HasValue && (!this.hkc.HasValue || this.hkc.Value != value.Value))
    			{
    				this.hkc = value;
    			}
    		}
    	} /// <summary>Gets or sets height of the second (top) line of trapezium as percents of width of plot area</summary>
    	private double? hkd;
    	[ValueConverter(typeof(NullableDoubleConverter), new object[] {true})]
    	[Validator(typeof(NullableDoubleValidator), new object[] {false, 0, 1, true})]
    	public double? topWidth
    	{
    		get 
    		{
    			return this.hkd;
    		}
    		set 
    		{
    			value = new NullableDoubleValidator(false, 0, 1, true, false, false, false).validate(value, "topWidth", this);
    			if (value.HasValue && (!this.hkd.HasValue || this.hkd.Value != value.Value))
    			{
    				this.hkd = value;
    			}
    		}
    	} /// <summary>The overlap into next trapeziums, only for the "Weighted" funnel type. 
    	/// If it is -1, the overlap will be auto detected</summary>
    	private double? hke;
    	[ValueConverter(typeof(NullableDoubleConverter), new object[] {true})]
    	[Validator(typeof(NullableDoubleValidator), new object[] {false, -1, 1, true})]
    	public double? overlap
    	{
    		get 
    		{
    			return this.hke;
    		}
    		set 
    		{
    			value = new NullableDoubleValidator(false, -1, 1, true, false, false, false).validate(value, "overlap", this);
    			if ((!this.hke.HasValue || !value.HasValue || this.hke.Value != value.Value))
    			{
    				this.hke = value;
    			}
    		}
    	}
    	private ICornerRadius hkf;
    	[ValueConverter(typeof(BorderRadiusJsonConverter), new object[] {false})]
    	public ICornerRadius borderRadius
    	{
    		get 
    		{
    			return this.hkf;
    		}
    		set 
    		{
    			if (this.hkf != value)
    			{
    				this.hkf = value;
    			}
    		}
    	} // borderRadius
    	/// <summary>Gets or sets type of the funnel</summary>
    	private GrapeCity.DataVisualization.Options.FunnelType hkg;
    	[ValueConverter(typeof(NullableIntJsonConverter), new object[] {true, typeof(GrapeCity.DataVisualization.Options.FunnelType), GrapeCity.DataVisualization.Options.FunnelType.Default})]
    	public GrapeCity.DataVisualization.Options.FunnelType funnelType
    	{
    		get 
    		{
    			return this.hkg;
    		}
    		set 
    		{
    			if (this.hkg != value)
    			{
    				this.hkg = value;
    			}
    		}
    	} // funnelType
        #endregion properties
        public FunnelOptions(JsonElement? json = null, bool? needFallback = null) : base(null, needFallback)
        {
            this.hka = null;
            this.hkb = null;
            this.hkc = null;
            this.hkd = null;
            this.hke = null;
            this.hkf = null;
            this.hkg = GrapeCity.DataVisualization.Options.FunnelType.Default;
            if (json != null)
            {
                OptionHelper.LoadOptions(this, json, needFallback);
            }
        }
    } // FunnelOptions
} // GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
