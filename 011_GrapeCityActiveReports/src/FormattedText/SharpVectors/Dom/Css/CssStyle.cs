using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.FormattedText.SharpVectors.Dom.Css
{
    /// <summary>
    /// A set of CSS property values by property name (case does not matter).
    /// </summary>
    internal sealed class CssStyle
    {
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The declarations of a style attribute ("name: value; ...").</summary>
        public static CssStyle Parse(string declarations)
        {
            var style = new CssStyle();
            foreach (var declaration in (declarations ?? string.Empty).Split(';'))
            {
                var colon = declaration.IndexOf(':');
                if (colon > 0)
                    style.SetProperty(declaration.Substring(0, colon).Trim(), declaration.Substring(colon + 1).Trim());
            }
            return style;
        }

        public IEnumerable<string> PropertyNames => _properties.Keys;

        public void SetProperty(string name, string value) => _properties[name] = value;

        public bool ContainsProperty(string name) => _properties.ContainsKey(name);

        /// <summary>The value as written; null when the property is not set.</summary>
        public string GetPropertyValue(string name) => _properties.TryGetValue(name, out var value) ? value : null;

        /// <summary>The value parsed; null when the property is not set.</summary>
        public CssValue GetPropertyCssValue(string name)
        {
            var value = GetPropertyValue(name);
            return value == null ? null : CssValue.Parse(value);
        }
    }
}
