/*
 * Holds the data behind one legend entry: title, symbol, shape, size, color, option and a filtered
 * flag. _applyOption decides the title. Explicit option text wins; otherwise BuildTitle evaluates
 * the legend's template, or "#{LabelText}" by default, with a LegendItemFormatContext and joins
 * the parsed token values. The symbol is created lazily on first request.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class LegendItemBase : ILegendItemData, ILegendShapeHost, ILegendColorHost, IInterfaceQuery
    {
        public LegendItemBase(ILegend legend, string title, IFormatter stringFormatting)
        {
            this.title = title;
            this.stringFormatting = stringFormatting;
            this._legend = legend;
            this._filtered = false;
        }

        private string title;
        protected readonly IFormatter stringFormatting;
        public bool _filtered { get; set; }
        private ILegend _legendField = null;
        public ILegend _legend
        {
            get
            {
                return this._legendField;
            }
            private set
            {
                this._legendField = value;
            }
        }
        public virtual ILegendItemLabelViewBuilder _getLegendItemLabelViewBuilder()
        {
            return LegendItemLabelViewBuilder._legendItemLabelViewBuilder();
        }

        /// <summary>
        /// Created on the first _getSymbol call with a symbol whose arguments are both null, unless
        /// _setSymbol has stored one first.
        /// </summary>
        private ILegendSymbol symbol = null;
        public ILegendSymbol _getSymbol()
        {
            if(this.symbol==null)
            {
                this.symbol = new LegendSymbol(null, null);
            }
            return this.symbol;
        }

        public void _setSymbol(ILegendSymbol symbol)
        {
            this.symbol = symbol;
        }

        public string _shape { get; set; } = null;
        public double? Size { get; set; } = null;

        public virtual List<IPlotDefinition2> _relatedPlotDefinition(IPlotView2 plotAreaview)
        {
            return new List<IPlotDefinition2>();
        }

        public virtual string _title()
        {
            return this.title;
        }

        private LegendItem option = null;

        public LegendItem _getOption()
        {
            return this.option;
        }

        public void _setOption(LegendItem option)
        {
            this.option = option;
        }

        private IColor color = null;

        public IColor _color()
        {
            return this.color;
        }

        public void _updateColor(IColor color)
        {
            if (this.color != color)
            {
                this.color = color;
            }
        }

        protected string LegendFormat()
        {
            return this._legend._getDefinition()._format;
        }

        #region ILegendItemData
        /// <summary>
        /// A null option leaves the stored option in place and rebuilds the title. Non-null text,
        /// even an empty string, replaces the title without evaluating the template.
        /// </summary>
        public virtual void _applyOption(LegendItem option)
        {
            if (option != null)
            {
                this.option = option;
                if (option.text != null)
                {
                    this.title = option.text;
                    return;
                }
            }
            this.title = this.BuildTitle(this);
        }

        /// <summary>
        /// The LabelText token resolves to this item's current _title(), so the default template
        /// reproduces the existing title through the formatter. When evaluation yields null, the
        /// unformatted _title() is returned instead.
        /// </summary>
        protected virtual string BuildTitle(LegendItemBase item)
        {
            string templateStr = this._getTemplate(item);
            TemplateParser syntaxEngine = TemplateParser._defaultSyntaxEngine();
            ITemplateExpression expr = syntaxEngine.parse(templateStr);
            var tokenContext = new LegendItemFormatContext(item, item.LegendFormat(), this.stringFormatting);
            List<IPluginConfig> environmentValues = null;

            PluginCollection plugins = this._legend._getDefinition()._pluginCollection;

            var str = syntaxEngine.evaluate(expr, new FormatContext(tokenContext, null, tokenContext), environmentValues, plugins);

            if(str!=null)
            {
                return this.JoinParsedValues(str);
            }
            return this._title();
        }

        /// <summary>
        /// Concatenates the values of the tokens parsed from the evaluated text. A string that
        /// yields no tokens gives "".
        /// </summary>
        protected string JoinParsedValues(string text)
        {
            var texts = FormatToken._parse(text);
            string title = "";
            foreach (var item in texts)
            {
                title += item.value;
            }
            return title;
        }

        /// <summary>
        /// A legend option with a non-null template overrides the default, which is the LabelText
        /// token alone.
        /// </summary>
        protected virtual string _getTemplate(LegendItemBase item)
        {
            var legendOption = item._legend._getOption();
            if (legendOption!=null&&legendOption.template!=null)
            {
                return legendOption.template;
            }
            return "#{LabelText}";
        }
        #endregion

        #region IInterfaceQuery
        /// <summary>
        /// Returns null for every URN.
        /// </summary>
        public IInterfaceQuery queryInterface(string uri)
        {
            return null;
        }
        #endregion
    }
}
