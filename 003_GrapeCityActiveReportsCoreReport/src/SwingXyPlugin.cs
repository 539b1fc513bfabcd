/*
 * Plugin that builds a ScaleRangeLayoutPolicy for a Cartesian view whose layout type and
 * definition type are both "SwingXy". If any check fails it returns null.
 */
using System;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using _nameLayoutPolicyBase = ICoordinateSystemLayoutPolicyBuilder;
    using _interactionPlugin = IInterfaceQuery;
    using _other_interactionPlugin = IPlugin;
    internal class SwingXyPlugin : _nameLayoutPolicyBase,_interactionPlugin,_other_interactionPlugin
    {
        public SwingXyPlugin()
        {
            this.Name = "SwingXyPlugin";
        }

        public ICoordinateSystemLayoutPolicy _buildCoordinateSystemViewLayoutPolicy(ICoordinateSystemView coordinateView, IPluginConfig dataInfo)
        {
            if (!(coordinateView is ICartesianCoordinateSystem))
                return null;

            // The view must be both a Cartesian coordinate system and an axis traversal before its
            // layout type and definition type are checked.
            if (!(coordinateView is ICartesianAxisTraversal mirrorRotateXyPage))
                return null;

            if (mirrorRotateXyPage._getLayoutType() != "SwingXy")
                return null;

            if (mirrorRotateXyPage._getDefinition()._getType() != "SwingXy")
                return null;

            // With no config, the arguments are null, and the policy gets padding built from a
            // null option and a null strict mode.
            var xyDataInfo = (dataInfo != null) ? dataInfo.arguments : null;
            var value = xyDataInfo is IStrictModeOption ? ((IStrictModeOption)xyDataInfo)._strictMode : null;
            // Arguments that already hold padding are used as they are. Otherwise their option and
            // strict mode are wrapped in PaddingOption2.
            IPaddingHolder rudimentaryStabArguments = xyDataInfo is IPaddingHolder ? (IPaddingHolder)xyDataInfo : new PaddingOption2(xyDataInfo?.option(), value);
            return new ScaleRangeLayoutPolicy(rudimentaryStabArguments);
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public double priority { get; private set; }

        public _interactionPlugin queryInterface(string name)
        {
            // The plugin answers these two interface names with itself and every other name with
            // null.
            if (name == "host" || name == "bkh")
                return this;
            return null;
        }
        public static readonly SwingXyPlugin _defaultPlugin = new SwingXyPlugin();
    }
}
