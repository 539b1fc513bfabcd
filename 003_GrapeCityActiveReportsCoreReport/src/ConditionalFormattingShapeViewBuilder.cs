/*
 * These are two helpers for overlay conditional formatting. IdentifierValueResolver answers
 * identifier lookups against one overlay data item. ConditionalFormattingApplier2 turns an
 * overlay's configured rules into rule objects through the built-in rule builder set, then hands
 * them to the view. The applier reads both the rule list and the plugin collection from the same
 * view definition chain, builds every rule first, and only then applies them in list order.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class IdentifierValueResolver : IIdentifierResolver, IInterfaceQuery
    {
        private readonly IOverlayItem _currentDataItem;

        public IdentifierValueResolver(IOverlayItem dataItem)
        {
            _currentDataItem = dataItem;
        }

        /// <summary>
        /// "DataContext" alone resolves to the whole item. A longer name that starts with it, such
        /// as "DataContext.Value", is resolved by navigating the remaining suffix (".Value")
        /// against the item. Any other name, or a prefixed name when there is no item, yields null.
        /// </summary>
        public object getIdentifierValue(string identifierName)
        {
            if (identifierName == "DataContext")
            {
                return _currentDataItem;
            }
            if (identifierName.Length > "DataContext".Length && identifierName.Substring(0, "DataContext".Length) == "DataContext")
            {
                if (_currentDataItem != null)
                {
                    DataPathNavigator pointer = new DataPathNavigator(identifierName.Substring("DataContext".Length));
                    return pointer._getValue(_currentDataItem);
                }
            }
            return null;
        }

        public IInterfaceQuery queryInterface(string name)
        {
            if (name == TextResources.DecodeText("", 62681))
            {
                return this;
            }
            return null;
        }
    }

    internal class ConditionalFormattingApplier2
    {
        public void _apply(IOverlayView2 overlayView)
        {
            // A null view is ignored. Otherwise the rules are taken from the view's overlay
            // option.
            if (overlayView != null)
            {
                ApplyRules(overlayView, BuildRules(overlayView, overlayView._getOverlayView()._getDefinition()._getOverlayOption().rules));
            }
        }

        protected void ApplyRules(IOverlayView2 overlayView, List<IConditionalFormattingRule> rules)
        {
            foreach (var rule in rules)
            {
                if (rule._option.type != "None")
                {
                    continue;
                }
                overlayView._applyConditionFormattingRule(rule);
            }
        }

        /// <summary>
        /// Null entries are skipped, and any rule for which the builder set returns null is
        /// dropped, so the result can be shorter than the input. Each rule is built with a fresh,
        /// empty config list and the definition's plugin collection.
        /// </summary>
        protected List<IConditionalFormattingRule> BuildRules(IOverlayView2 overlayView, List<OverlayRule> rules)
        {
            List<IConditionalFormattingRule> methods = new List<IConditionalFormattingRule>();
            rules.forEach(rule =>
            {
                if (rule != null)
                {
                    var detailKeys = new List<IPluginConfig>();
                    var pluginCollection = overlayView._getOverlayView()._getDefinition()._pluginCollection;
                    var rltMethod = ConditionalFormattingRuleBuilderSet._defaultBuildInConditionalFormattingRuleBuilders()._conditionalFormattingRule(rule, detailKeys, pluginCollection);
                    if (rltMethod != null)
                    {
                        methods.Push(rltMethod);
                    }
                }
            });
            return methods;
        }
    }
}
