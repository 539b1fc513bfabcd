/*
 * Formats one chart axis label by evaluating a label template taken from the axis options. The
 * constructor builds a string formatter from the chart definition's plugin collection.
 * GetLabelPattern picks a template entry by key count and evaluates it through EvaluateFormat,
 * passing this object as the resolver. getTokenValue and getIdentifierValue answer tokens and
 * identifiers for that evaluation, and a resolved "label" token is stored for _getDefaultFormat.
 * Labels with null or empty text are hidden.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	using System;
	using System.Collections.Generic;
	
	internal class AxisLabelFormatter : AxisLabelView, ISeriesElement, ITokenValueResolver, IInterfaceQuery, IIdentifierResolver, IDefaultFormatProvider
	{
		private readonly IFormatter stringFormatting;
		private AggregateValue labelValue;
		private string labelPattern;

		public override bool _isVisible()
		{
			// Null or empty text clears _visible before the base check runs, so the base check
			// sees the label as hidden.
			if (labelText == null || labelText == "")
			{
				_visible = false;
			}

			return base._isVisible();
		}

		public AxisLabelFormatter(IAxisView axis, string key, AggregateValue value, List<AggregateValue> keys, List<string> categoryNames = null) : base(axis, key, value, keys, categoryNames)
		{
			stringFormatting = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, _getAxisView()._getCoordinateSystemView()._getDefinition()._pluginCollection);
		}

		/// <summary>
		/// When LabelTemplate had more than one value,
		/// LabelTemplate uses keys.Count-th of LabelTemplate value.
		/// </summary>
		protected string GetLabelPattern()
		{
			string text = null;
			List<string> labelTemplate = _getAxisView()._getDefinition()._option.labelTemplate;
			// The pattern is evaluated once and cached in labelPattern, but a null result is
			// retried on the next call.
			if (labelTemplate != null && labelPattern == null)
			{
				// For example, 2 keys with 3 entries gives entry 1, 5 keys with 3 entries falls
				// back to the last entry, and 0 keys (index -1) falls back to entry 0.
				int keyIndex = Keys.Count - 1;
				if (keyIndex >= 0 && keyIndex < labelTemplate.Count)
				{
					text = labelTemplate[keyIndex];
				}
				else
				{
					if (labelTemplate.Count > 0)
					{
						if (keyIndex >= labelTemplate.Count)
							text = labelTemplate[labelTemplate.Count - 1];
						else
							text = labelTemplate[0];
					}
				}

				if (text != null)
				{
					labelPattern = EvaluateFormat(text);
				}
			}

			return labelPattern;
		}

		protected bool HasDimensionValue(double labelKey, IAxisView axis)
		{
			List<IDimension> dimensions = axis._getDimensions();
			// Dimensions are scanned from last to first, returning on the first match.
			for (int i = dimensions.Count - 1; i >= 0; i = i - 1)
			{
				foreach (IDimensionValue child in dimensions[i]._dimensionValues())
				{
					double? value = child._value();
					// HasValue keeps a null value from matching a labelKey of 0, which
					// GetValueOrDefault alone would allow.
					if (value.GetValueOrDefault() == labelKey && value.HasValue)
					{
						return true;
					}
				}
			}

			return false;
		}

		protected string EvaluateFormat(string text)
		{
			TemplateParser syntaxEngine = TemplateParser._defaultSyntaxEngine();
			ITemplateExpression ast = syntaxEngine.parse(text);
			List<IPluginConfig> customFields = null;
			PluginCollection pluginCollection = _getAxisView()._getCoordinateSystemView()._getDefinition()._pluginCollection;
			return syntaxEngine.evaluate(ast, this, customFields, pluginCollection);
		}

		public IStringFormatter getTokenValue(string entityName, string tokenID, double? entityKey = default)
		{
			if (entityName == null)
				return null;

			if (tokenID == "value")
				return new FormattedValue((AggregateValue)entityName, stringFormatting);

			if (tokenID == "label")
			{
				AggregateValue tmp = _getAxisView()._getTokenValue(entityName, Keys);
				if (tmp != null)
				{
					// The value is stored so that _getDefaultFormat can later choose a format for
					// it. Before any "label" token resolves, labelValue is unset.
					labelValue = tmp;
					return new FormattedValue(tmp, stringFormatting);
				}
			}

			return null;
		}

		public object getIdentifierValue(string ID)
		{
			IHoverableModel value = this;
			if (ID == "")
			{
				return value;
			}
			else if (ID.Length > 8 && ID.Substring(0, 8) == "$Labels.")
			{
				if (value != null)
				{
					PropertyAccessor dexp = new PropertyAccessor(ID.Substring(8));
					return dexp._getValue(value);
				}
			}
			return null;
		}

		public string _getDefaultFormat(IExpressionSyntax locale)
		{
			return _getAxisView()._getLabelFormat(labelValue, Keys);
		}

		public string _getDefaultFormatType()
		{
			// This returns null when the axis has no format option.
			return _getAxisView()._getDefinition()._option.format == null ? null : _getAxisView()._getDefinition()._option.format.type;
		}

		public IFormatter _getStringFormatting()
		{
			return stringFormatting;
		}
	}
}
