/*
 * Holds the builders that can supply a tick label layout policy, and creates one shared default
 * registry on first request. The registry resolves the configured plugins and asks each builder in
 * the resolved order for a policy. The first non-null policy wins; if none is returned, a new
 * TickLabelLayout is used.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TickLabelLayoutRegistry : PluginRegistryBase<ITickLabelLayoutPolicyBuilder>
    {
        // Fields
        private static TickLabelLayoutRegistry defaultInstance;

        public const string _pluginType = "TickLabelLayout";

        // Methods
        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static TickLabelLayoutRegistry
            _defaultBuilders()
        {
            // On a static method, MethodImplOptions.Synchronized locks on the type, so concurrent
            // first calls create only one default instance.
            if (defaultInstance ==
                null)
            {
                defaultInstance = new TickLabelLayoutRegistry(
                    new List<ITickLabelLayoutPolicyBuilder>(),
                    "TickLabelLayout");
            }

            return defaultInstance;
        }

        public TickLabelLayoutRegistry(List<ITickLabelLayoutPolicyBuilder> a, string b) : base(a, b)
        {
        }

        protected override ITickLabelLayoutPolicyBuilder CreateItem(IPlugin b)
        {
            // A plugin that is not a tick label layout builder yields null through the as cast.
            return b as ITickLabelLayoutPolicyBuilder;
        }

        public ITickLabelLayoutPolicy _tickLabelLayoutPolicy(IAxisView a, List<IPluginConfig> b, PluginCollection c)
        {
            foreach (PluginEntry<ITickLabelLayoutPolicyBuilder> entry in Resolve(
                b, c
            ))
            {
                ITickLabelLayoutPolicy policy = entry.item
                    ._buildTickLabelLayoutPolicy(a, entry.option);
                if (policy != null)
                {
                    return policy;
                }
            }

            return new TickLabelLayout();
        }
    }
}
