/*
 * Holds a chart specification made of plot options, a chart config, data columns, transform
 * definitions and an optional render method, and builds it either with defaults or from JSON. The
 * constructor gives every field a default and, only when a JSON element is supplied, hands the
 * object to OptionHelper.LoadOptions. The setters keep plots, config and data from becoming null,
 * pass transform values through SeriesFilterValidator before storing them, and store renderMethod
 * only when it differs from the current value.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

#nullable disable warnings
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartOptions3 : OptionBase, IChartSpec, IChartOption
    {
        /// <summary>
        /// Starts as an empty list, and the plots setter never leaves it null.
        /// </summary>
        private List<PlotOption2> _plots;
        private IChartConfig _config;
        private List<IDataColumn> _data;
        private List<DataDefinition> _transform;
        private RenderMethod? _renderMethod;

        [ValueConverter(typeof(ItemListJsonConverter), new object[] { false, "_PlotOption" })]
        public List<PlotOption2> plots
        {
            get
            {
                return this._plots;
            }
            set
            {
                int num;
                // num is 1 when the backing list is null, and then an empty list is created first.
                // After that a null value leaves the current list in place, so plots never reads
                // as null after a set. Any other value is stored by reference.
                if (this._plots != null)
                {
                    num = 0;
                }
                else
                {
                    num = 1;
                }
                if (num != 0)
                {
                    this._plots = new List<PlotOption2>();
                }
                if (this._plots != value)
                {
                    if (value != null)
                    {
                        this._plots = value;
                    }
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_ConfigOption" })]
        public IChartConfig config
        {
            get
            {
                return this._config;
            }
            set
            {
                if (this._config != value)
                {
                    // The null check runs after the inequality check, so setting null always
                    // replaces the current config with a new ChartOptions2 built with two null
                    // arguments, and config never holds null after a set.
                    if ((value != null ? 0 : 1) != 0)
                    {
                        value = new ChartOptions2(null, null);
                    }
                    this._config = value;
                }
            }
        }

        [ValueConverter(typeof(ItemListJsonConverter3), new object[] { true })]
        public List<IDataColumn> data
        {
            get
            {
                return this._data;
            }
            set
            {
                if (this._data != value)
                {
                    // A null value becomes a new empty list, so setting null discards the current
                    // columns instead of leaving the property null.
                    if ((value != null ? 0 : 1) != 0)
                    {
                        value = new List<IDataColumn>();
                    }
                    this._data = value;
                }
            }
        }

        [ValueConverter(typeof(TransformListConverter), new object[] { true })]
        [Validator(typeof(SeriesFilterValidator), new object[] { true })]
        public List<DataDefinition> transform
        {
            get
            {
                return this._transform;
            }
            set
            {
                // The validator's result, not the raw value, is what gets compared and stored, so
                // whatever SeriesFilterValidator returns for null or invalid input becomes the new
                // transform list.
                value = new SeriesFilterValidator(true).validate(value, "transform", this);
                if (this._transform != value)
                {
                    this._transform = value;
                }
            }
        }

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(RenderMethod) })]
        public RenderMethod? renderMethod
        {
            get
            {
                return this._renderMethod;
            }
            set
            {
                int num;
                // num is 0 when a render method is already set. Only then is the new value
                // compared, and an equal value (same HasValue and same underlying value) returns
                // early. Assigning null is allowed and clears the setting.
                if (this._renderMethod.HasValue)
                {
                    num = 0;
                }
                else
                {
                    num = 1;
                }
                if (num == 0)
                {
                    RenderMethod? left = this._renderMethod;
                    RenderMethod? right = value;
                    if (left.GetValueOrDefault() == right.GetValueOrDefault() & left.HasValue == right.HasValue)
                    {
                        return;
                    }
                }
                this._renderMethod = value;
            }
        }

        public ChartOptions3(JsonElement? jsonOrLevel = default(JsonElement?), bool? strictMode = default(bool?))
            : base(null, strictMode)
        {
            // Defaults are set before any loading: empty lists, a default ChartOptions2 config and
            // no render method. The base constructor receives null rather than jsonOrLevel, so the
            // JSON is used only by the LoadOptions call below.
            this._plots = new List<PlotOption2>();
            this._config = new ChartOptions2(null, null);
            this._data = new List<IDataColumn>();
            this._transform = new List<DataDefinition>();
            this._renderMethod = null;
            int num;
            // Without a JSON element the object keeps exactly these defaults.
            if (jsonOrLevel.HasValue)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            if (num == 0)
            {
                OptionHelper.LoadOptions<ChartOptions3>(this, jsonOrLevel, strictMode);
            }
        }
    }
}
