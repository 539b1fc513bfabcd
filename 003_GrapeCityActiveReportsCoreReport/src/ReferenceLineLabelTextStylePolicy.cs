/*
 * Keeps a registry of plugins that can build a text style policy for reference-line labels, with
 * one lazily created shared default registry. Resolving walks the configured plugins and returns
 * the first non-null policy. If none gives one, it returns a default policy that builds a style
 * from the label's text style option alone.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ReferenceLineLabelTextStylePolicyBuilders : PluginRegistryBase<IReferenceLineLabelPolicyOwner>
    {
        private static ReferenceLineLabelTextStylePolicyBuilders? _defaultBuilders;
        public const string _pluginType = "ReferenceLineLabelTextStylePolicyBuilder";

        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent first calls create one
        /// default registry.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ReferenceLineLabelTextStylePolicyBuilders _defaultBuildInReferenceLineLabelTextStylePolicyBuilders()
        {
            return _defaultBuilders ??= new ReferenceLineLabelTextStylePolicyBuilders(new List<IReferenceLineLabelPolicyOwner>(), _pluginType);
        }

        public ReferenceLineLabelTextStylePolicyBuilders(List<IReferenceLineLabelPolicyOwner> builders, string pluginType) : base(builders, pluginType) { }

        /// <summary>
        /// Plugins that do not implement the owner interface become null items.
        /// </summary>
        protected override IReferenceLineLabelPolicyOwner? CreateItem(IPlugin builder)
        {
            return builder as IReferenceLineLabelPolicyOwner;
        }

        public ILabelTextStylePolicy _referenceLineLabelTextStylePolicy(List<IPluginConfig> formatters, PluginCollection pluginService)
        {
            // The order from Resolve sets priority; a builder that returns null passes to the next
            // one.
            foreach (var builder in Resolve(formatters, pluginService))
            {
                var policy = builder.item._buildReferenceLineLabelTextStylePolicy();
                if(policy!= null)
                    return policy;
            }
            return ReferenceLineLabelStylePolicy._defaultReferenceLineLabelTextStylePolicy;
        }
    }

    internal class ReferenceLineLabelStylePolicy : ILabelTextStylePolicy
    { 
        public static readonly ReferenceLineLabelStylePolicy _defaultReferenceLineLabelTextStylePolicy = new ReferenceLineLabelStylePolicy();

        /// <summary>
        /// Starts from a style with every argument null, then applies the overlay's text style
        /// option on top of it.
        /// </summary>
        public IStyle2 _getTextStyle(TextStyle overlayOption, IReferenceLineView view)
        {
            var textStyle = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
            ChartOptionConverter._applyTextStyleOption(textStyle, overlayOption);
            return textStyle;
        }
    }
}
