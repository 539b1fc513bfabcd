/*
 * Builds a coordinate-system layout policy only for a view that is both an
 * ICartesianCoordinateSystem and an ICartesianAxisTraversal and whose definition type string is
 * exactly "polar"; any other view gets null. The layout receives padding options taken from the
 * plugin config's arguments. queryInterface hands out this object under two interface names, and
 * defaultPlugin is a shared instance.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CoordinateSystemPlugin3 : ICoordinateSystemLayoutPolicyBuilder, IPlugin, IInterfaceQuery
    {
        #region Implementation
        public ICoordinateSystemLayoutPolicy _buildCoordinateSystemViewLayoutPolicy(ICoordinateSystemView chartCoordinateSystemDefinition, IPluginConfig jsonCoordinateSystem)
        {
            string type = chartCoordinateSystemDefinition._getDefinition()._getType();
            if (chartCoordinateSystemDefinition is ICartesianCoordinateSystem)
            {
                if (chartCoordinateSystemDefinition is ICartesianAxisTraversal)
                {
                    if (type == "polar")
                    {
                        // A null config gives a null entity and a null strict mode, and
                        // PaddingOption2 is then built from a null option.
                        IChartOption jsonEntity = jsonCoordinateSystem?.arguments;
                        bool? baseItemStrictMode = (jsonEntity is IStrictModeOption item) ? item._strictMode : (bool? )null;
                        // Arguments that already hold padding are reused as they are; anything
                        // else is wrapped in PaddingOption2 with the strict-mode flag carried
                        // over.
                        IPaddingHolder jsonItem = ((jsonEntity is IPaddingHolder jsonItem2) ? jsonItem2 : new PaddingOption2(jsonEntity?.option(), baseItemStrictMode));
                        return new CoordinateSystemLayout(jsonItem);
                    }
                }
            }
            return null;
        }
        public string Name
        {
            get;
            private set;
        }
        public string Type
        {
            get;
            private set;
        }
        public double priority
        {
            get;
            private set;
        }
        public IInterfaceQuery queryInterface(string plugin)
        {
            // Names are compared against full type names, so a short name such as "IPlugin" gets
            // null.
            if (!(plugin == typeof(IPlugin).FullName || plugin == typeof(ICoordinateSystemLayoutPolicyBuilder).FullName))
            {
                return null;
            }
            return this;
        }
        #endregion
        #region Constructors
        public CoordinateSystemPlugin3()
        {
            Name = "aquapolar";
            priority = ChartDataLoader.GetDoubleValue(36);
            Type = "CoordinateSystemViewLayout";
        }
        #endregion
        #region Fields
        public static readonly CoordinateSystemPlugin3 defaultPlugin = new CoordinateSystemPlugin3();
        #endregion
    }
}
