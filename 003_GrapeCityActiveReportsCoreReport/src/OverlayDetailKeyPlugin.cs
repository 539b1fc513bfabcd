/*
 * This registry of detail-key policy providers picks the policy used to match overlay data points.
 * A lazily created shared instance starts with an empty provider list and the "Compatible" plugin
 * type. Providers come from resolved plugins, and when none of them yields a policy the shared
 * default policy is used.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class OverlayDetailKeyPlugin : PluginRegistryBase<IDetailKeyPolicyProvider>
    {
        private static OverlayDetailKeyPlugin _dt = null;

        public const string _pluginType = "Compatible";

        /// <summary>
        /// Synchronized on the type, so concurrent first calls create only one instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static OverlayDetailKeyPlugin _buildInOverlayDetailKeys()
        {
            if (_dt == null)
            {
                _dt = new
                    OverlayDetailKeyPlugin(
                        new List<IDetailKeyPolicyProvider>(),
                        _pluginType
                        );
            }
            return _dt;
        }

        public OverlayDetailKeyPlugin(List<IDetailKeyPolicyProvider> list, string pluginType) : base(list, pluginType)
        {
        }

        /// <summary>
        /// A plugin that is not a provider maps to null.
        /// </summary>
        protected override IDetailKeyPolicyProvider CreateItem(IPlugin p)
        {
            if (p is IDetailKeyPolicyProvider)
            {
                return (IDetailKeyPolicyProvider)p;
            }
            return null;
        }

        /// <summary>
        /// The first resolved provider that returns a non-null policy wins, so resolution order
        /// decides priority. When nothing matches, the default policy's key comparison applies.
        /// </summary>
        public IDetailKeyPolicy _overlayDetailKey(List<IPluginConfig> options, PluginCollection pluginCollection = null)
        {
            foreach (var item in Resolve(options, pluginCollection))
            {
                var policy = item.item._buildOverlayDetailKeyPolicy();
                if (policy != null)
                {
                    return policy;
                }
            }
            return DefaultOverlayDetailKeyPolicy._overlayDetailKeyPolicyBuilder._buildOverlayDetailKeyPolicy();
        }
    }
}
