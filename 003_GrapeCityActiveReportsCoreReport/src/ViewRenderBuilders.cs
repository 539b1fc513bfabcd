/*
 * Registry of render factories with one lazily created shared instance that holds
 * DefaultViewRender under the name "BuildIn". _viewRender resolves the factories for the given
 * plugins and options, asks each in turn, and returns the first non-null renderer, or null if none
 * answers.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{   
    internal class ViewRenderBuilders : PluginRegistryBase<IRenderFactory>
    {
        static ViewRenderBuilders _instance;

        public const string _pluginType = "ViewRender";

        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent first calls still
        /// create only one instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ViewRenderBuilders _defaultBuildInViewRenderBuilders()
        {
            if(_instance == null)
            {
                _instance = new ViewRenderBuilders(new List<IRenderFactory>() { new DefaultViewRender() }, "BuildIn");
            }
            return _instance;
        }

        public ViewRenderBuilders(List<IRenderFactory> builders, string defaultName) : base(builders, defaultName)
        {
        }

        protected override IRenderFactory CreateItem(IPlugin it)
        {
            // A plugin that is not an IRenderFactory becomes null.
            if (it is IRenderFactory)
            {
                return it as IRenderFactory;
            }
            else
            {
                return null;
            }
        }

        public IRenderer3 _viewRender(string type, IView definition, List<IPluginConfig> plugins, PluginCollection options = null)
        {
            var gens = Resolve(plugins, options);
            foreach (var gen in gens)
            {
                // Each factory receives the option that was resolved with it, and the first
                // non-null renderer wins.
                var ret = gen.item._buildViewRender(type, definition, gen.option);
                if (ret != null)
                {
                    return ret;
                }
            }
            return null;
        }
    }
}
