/*
 * Builds the text of a Sankey node's data label by evaluating a template with the chart's default
 * syntax engine. The template comes from the label options, with a built-in default when the
 * options carry no template. The evaluated text is split on "<?" into segments. Each segment is
 * rebuilt from the values of its format tokens, and the segments are joined with newlines.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;
    
    internal class SankeyNodeLabelBuilder : INodeLabelBuilder
    {
        /// <summary>
        /// Returns null when the options are null, the template is empty, or evaluation leaves no
        /// lines. The plot definition's plugins and plugin collection are passed to the evaluation
        /// along with the token provider.
        /// </summary>
        public string _buildNodeLabelText(ISankeyNodeView nodeView, DataLabelOptions2 options)
        {
            var plotView = nodeView._getSankeyPlotView();
            var template = this.GetTemplate(options);
            if (template != null && template != "")
            {
                var engine = TemplateParser._defaultSyntaxEngine();
                var expression = engine.parse(template);
                var tokenProvider = new LabelTokenProvider(nodeView, options, null);
                var plugins = plotView._getDefinition()._plotConfigOption.plugins;
                var pluginCollection = plotView._getDefinition()._pluginCollection;
                var text = engine.evaluate(expression, tokenProvider, plugins, pluginCollection);
                var lines = this.ResolveLines(text);
                if (lines != null && lines.Count > 0)
                {
                    return ArrayExtensions.Join<string>(lines, "\n");
                }
            }
            return null;
        }
        
        /// <summary>
        /// Null options turn the label off entirely, while options with a null template get the
        /// default. An empty template string is returned as it is, and the caller then treats it as
        /// no label.
        /// </summary>
        private string GetTemplate(DataLabelOptions2 options)
        {
            if (options != null)
            {
                if (options.template != null)
                {
                    return options.template;
                }
                else
                {
                    return this.GetDefaultTemplate();
                }
            }
            else
            {
                return null;
            }
        }
        
        private string GetDefaultTemplate()
        {
            return "result(sender).related.flow[0].value";
        }
        
        /// <summary>
        /// For example, "A&lt;?B" splits into two segments, each rebuilt from its tokens' values,
        /// so the caller joins them as two lines. Null text gives an empty list, which the caller
        /// turns into a null label.
        /// </summary>
        private List<string> ResolveLines(string text)
        {
            var emptyLines = new System.Collections.Generic.List<string>();
            if (text != null)
            {
                var index = 0;
                var lines = StringExtensions.split(text, "<?");
                for (; index < lines.Count; index = index + 1)
                {
                    var tokens = FormatToken._parse(ArrayExtensions.Get<string>(lines, index));
                    var line = "";
                    foreach (var token in tokens)
                    {
                        line = line + token.value;
                    }
                    ArrayExtensions.Set<string>(lines, index, line);
                }
                return lines;
            }
            return emptyLines;
        }
    }
}
