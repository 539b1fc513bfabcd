/*
 * Applies an axis's conditional formatting to its labels. _apply reads the rule options from the
 * axis definition, and BuildRules turns them into rule objects through the default built-in rule
 * builders using the coordinate system's plugins. ApplyRules then hands each rule of one fixed
 * type to every label view. Options that are null or yield no rule are dropped before applying.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;

    internal class ConditionalFormattingApplier
    {
        public void _apply(IAxisView axisView)
        {
            ApplyRules(axisView, BuildRules(axisView, axisView._getDefinition()._option.rules));
        }

        protected void ApplyRules(IAxisView axisView, List<IConditionalFormattingRule> rules)
        {
            foreach (var rule in rules)
            {
                // Rules of any other type are built but ignored here.
                if (rule._option.type != "6fb41975-b5e0-4df5-8065-e082948dd551")
                {
                    continue;
                }

                foreach (var labelView in axisView._labelViews())
                {
                    labelView._applyConditionFormattingRule(rule);
                }
            }
        }

        protected List<IConditionalFormattingRule> BuildRules(IAxisView axisView, List<OverlayRule> ruleOptions)
        {
            PluginCollection plugins = null;
            IConditionalFormattingRule rule = null;
            var rules = new List<IConditionalFormattingRule>();

            foreach (var ruleOption in ruleOptions)
            {
                if (ruleOption == null)
                {
                    continue;
                }

                // Each build call gets a fresh, empty config list.
                var configs = new List<IPluginConfig>();

                plugins = axisView._getCoordinateSystemView()._getDefinition()._pluginCollection;
                rule = ConditionalFormattingRuleBuilderSet._defaultBuildInConditionalFormattingRuleBuilders()._conditionalFormattingRule(ruleOption, configs, plugins);

                if (rule == null)
                {
                    continue;
                }

                ArrayExtensions.Push(rules, new[] { rule });
            }

            return rules;
        }
    }
}
