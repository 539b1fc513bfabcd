/*
 * Applies conditional formatting values to an overlay view. A property path beginning with
 * CustomProperty is rewritten and set on the row through a binding. Every other path is written by
 * name into the keyed accessor taken from the formatted object. The path is split on
 * SeparatorChar, and a fill value is reduced to its solid color before it is stored.
 */
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class ConditionalFormatBinding : PropertyApplier<IOverlayView2>
	{
		private readonly IKeyedValueAccessor _formattableObject;

		public ConditionalFormatBinding(ActionDefinition action, IKeyedValueAccessor formattableObject, List<IPluginConfig> overlayItems, PluginCollection plugins)
			: base(action, overlayItems, plugins)
		{
			_formattableObject = formattableObject;
		}

		private void SetCustomPropertyValue(string parameterName, object value)
		{
			// With no formattable object, the value is discarded.
			if (_formattableObject != null)
				_formattableObject.WriteValue(parameterName, value);
		}

		protected override void ApplyProperty(IOverlayView2 dataRow, string propPath, object value)
		{
			var parts = propPath.Split(SeparatorChar).ToList();

			// On this branch the leading segment ends up as InnerCustomPropertiesDesignation, and
			// the parts are joined back with the separator to form the binding expression.
			if (parts.FirstOrDefault() == "CustomProperty")
			{
				parts = ArrayExtensions.slice(parts);
				ArrayExtensions.Set(parts, 0, InnerCustomPropertiesDesignation);
				var expr = string.Join(SeparatorChar.ToString(), parts);
				GetBinding(expr)._setValue(dataRow, value);
				return;
			}

			if (propPath == "fill")
			{
				var result = ToColorOrNull(value);
				// A fill that does not convert to a solid color is skipped, and only the solid
				// color's color value is stored.
				if (!(result is ISolidColor))
					return;
				var fillColor = result as ISolidColor;
				SetCustomPropertyValue(propPath, fillColor.color);
				return;
			}

			SetCustomPropertyValue(propPath, value);
		}
	}
}
