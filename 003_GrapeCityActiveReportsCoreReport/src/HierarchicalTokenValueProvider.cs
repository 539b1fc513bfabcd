/*
 * Resolves label tokens for a hierarchy point. A token named after a label definition's data field
 * is answered from that definition, and any other token falls through to the base resolver. Values
 * come from the point's aggregate for the field, the field's label, or the aggregate's name, each
 * formatted with the given regional settings. A field that sits at a detail level at or beyond the
 * point's depth yields nothing.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class HierarchicalTokenValueProvider : ITokenValueResolver, IInterfaceQuery
	{
		private readonly IHierarchyPointView _pointView;
		private readonly IFormatter _regionalSettings;
		private readonly List<IAggregatedFieldEncoding> _labelDefinitions;
		private readonly ITokenValueResolver _baseContext;

		public HierarchicalTokenValueProvider(IHierarchyPointView pointView, List<IAggregatedFieldEncoding> labelDefinitions, IFormatter regionalSettings, ITokenValueResolver baseContext)
		{
			_pointView = pointView;
			_labelDefinitions = labelDefinitions;
			_baseContext = baseContext;
			_regionalSettings = regionalSettings;
		}
		public IStringFormatter getTokenValue(string name, string key, double? value)
		{
			// A null here means either no matching definition or no value for the key, and both
			// cases defer to the base context.
			IStringFormatter tokenValue = _convertFromLabelDefinitions(name, _labelDefinitions, key);
			return tokenValue != null ? tokenValue : _baseContext.getTokenValue(name, key, value);
		}
		private IStringFormatter _convertFromLabelDefinitions(string name, List<IAggregatedFieldEncoding> labelDefinitions, string key)
		{
			// Only the first definition whose field name equals the token name is used; later
			// duplicates are ignored.
			foreach (var labelDefinition in labelDefinitions)
			{
				if (labelDefinition._getFieldDefinition()._dataField._name == name)
				{
					return _convertFromLabelDefinition(labelDefinition, key);
				}
			}
			return null;
		}
		private IStringFormatter _convertFromLabelDefinition(IAggregatedFieldEncoding labelDefinition, string key)
		{
			var detailDefinition = _pointView._getHierarchicalPlotView()._getHierarchicalPlotDefinition()._detailDefinition();
			var depth = _pointView._depth();
			var i = 0;
			// A field's index among the detail definitions is treated as its hierarchy level. With
			// depth 2, fields at indexes 0 and 1 resolve, while index 2 and beyond return null.
			if (detailDefinition != null &&
				detailDefinition._dataFieldDefinitions != null &&
				detailDefinition._dataFieldDefinitions.Count > 0
			)
				for (; i < detailDefinition._dataFieldDefinitions.Count; i++)
				{
					if (detailDefinition._dataFieldDefinitions[i]._dataField.equalsWith(labelDefinition._getFieldDefinition()._dataField))
					{
						if (i >= depth)
							return null;
						else if (key == TokenValueKeys.TOKEN_KEY_OMITTED)
						{
							var label = labelDefinition._getFieldDefinition()._label;
							return label != null ? new FormattedValue(label, _regionalSettings) : null;
						}
						else if (key == TokenValueKeys.TOKEN_KEY_VALUE)
						{
							var value = _pointView._getAggregateValue(labelDefinition._getFieldDefinition()._dataField, labelDefinition._aggregate);
							return value != null ? new FormattedValue(value, _regionalSettings) : null;
						}
						else if (key == TokenValueKeys.TOKEN_KEY_AGGREGATE)
						{
							var aggregate = ValueConverter.AggregateToString(labelDefinition._aggregate);
							return aggregate != null ? new FormattedValue(aggregate, _regionalSettings) : null;
						}
						return null;
					}
				}
			// Reached when there are no detail definitions or the field is not among them. The
			// same three keys are handled as for a matched field, and an unknown key gives null.
			if (key == TokenValueKeys.TOKEN_KEY_OMITTED)
			{
				var label = labelDefinition._getFieldDefinition()._label;
				return label != null ? new FormattedValue(label, _regionalSettings) : null;
			}
			else if (key == TokenValueKeys.TOKEN_KEY_VALUE)
			{
				var value = _pointView._getAggregateValue(labelDefinition._getFieldDefinition()._dataField, labelDefinition._aggregate);
				return value != null ? new FormattedValue(value, _regionalSettings) : null;
			}
			else if (key == TokenValueKeys.TOKEN_KEY_AGGREGATE)
			{
				var aggregate = ValueConverter.AggregateToString(labelDefinition._aggregate);
				return aggregate != null ? new FormattedValue(aggregate, _regionalSettings) : null;
			}
			return null;
		}
		public IInterfaceQuery queryInterface(string token)
		{
			return token == InterfaceQueryTokens.QUERY_INTERFACE_SELF ? this : null;
		}
	}
}
