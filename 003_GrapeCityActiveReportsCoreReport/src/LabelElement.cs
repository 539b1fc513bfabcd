/*
 * Plugin that supplies a tick-label layout policy. Callers reach it through queryInterface, which
 * returns this same instance for two interface names and null for any other, and then call
 * _buildTickLabelLayoutPolicy with an axis view and an optional plugin config. The builder reads a
 * row setting from the config arguments and wraps it in a RotatedLabelLayout. Name, Type and
 * priority are fixed in the constructor, and their setters are private.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LabelElement : ITickLabelLayoutPolicyBuilder, IInterfaceQuery, IPlugin
    {
        private string nameValue;

        private string typeValue;

        private double priorityValue;

        public LabelElement()
        {
            Name = TextResources.DecodeText("", 61599);
            Type = TextResources.DecodeText("", 61221);
            priority = ChartDataLoader.GetDoubleValue(0);
        }

        public string Name { get { return nameValue; } private set { nameValue = value; } }

        public string Type { get { return typeValue; } private set { typeValue = value; } }

        public double priority { get { return priorityValue; } private set { priorityValue = value; } }

        public IInterfaceQuery queryInterface(string interfaceName)
        {
            if ((interfaceName == TextResources.DecodeText("", 62624)) || (interfaceName == TextResources.DecodeText("", 62771)))
            {
                return this;
            }
            return null;
        }

        public ITickLabelLayoutPolicy _buildTickLabelLayoutPolicy(IAxisView axisView, IPluginConfig pluginConfig)
        {
            // Only an axis whose definition orientation is 0 and whose view also implements
            // IAxisLabelMeasure gets a policy; every other axis gets null.
            if ((int)axisView._getDefinition()._orientation == 0 && axisView is IAxisLabelMeasure)
            {
                IChartOption arguments = (pluginConfig != null) ? pluginConfig.arguments : null;
                // Strict mode is read only when the arguments implement IStrictModeOption; a null
                // config or any other arguments leave it null.
                bool? strictMode = (!(arguments is IStrictModeOption)) ? ((bool?)null) : ((IStrictModeOption)arguments)._strictMode;
                IRowOption rowOption;
                if (arguments is IRowOption)
                {
                    rowOption = (IRowOption)arguments;
                }
                else
                {
                    // Arguments that are not already an IRowOption are wrapped: their raw option
                    // (null when there are no arguments) and the strict mode feed a new RowOption.
                    IRowOption createdOption = new RowOption((arguments != null) ? arguments.option() : null, strictMode);
                    rowOption = createdOption;
                }
                int row = rowOption.row;
                return new RotatedLabelLayout(row);
            }
            return null;
        }
        public static readonly LabelElement defaultPlugin = new LabelElement();
    }
}
