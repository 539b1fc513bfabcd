/*
 * Builds a computed style in four layers, each overwriting the one before: the initial values, the
 * inherited properties copied from the parent's computed style, the defaults for the element name,
 * and then the element's style attribute. The parent's style is computed the same way but
 * uncached, so each resolve walks every ancestor up to the root element. Cached results are kept
 * per element and per pseudo-element set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;

namespace GrapeCity.ActiveReports.FormattedText.SharpVectors.Dom.Css
{
    /// <summary>
    /// The computed style of an element of formatted text: the initial values, what its ancestors pass
    /// on of the inherited properties, the defaults of its element name (lists, headings, bold, ...), then
    /// its own style attribute.
    /// </summary>
    internal static class StyleResolver
    {
        /// <summary>
        /// Only these names are copied from the parent, and they are copied as written: a parent's
        /// "font-size: 2em" passes on as "2em", not as a resolved size.
        /// </summary>
        private static readonly string[] Inherited =
        {
            "font-family", "font-size", "font-style", "font-weight", "line-height", "color", "direction",
            "list-style-type", "list-style-position", "text-align", "white-space"
        };

        private static readonly Dictionary<string, string> Initial = new Dictionary<string, string>
        {
            { "line-height", "normal" }, { "direction", "ltr" }, { "position", "static" }, { "vertical-align", "baseline" },
            { "list-style-type", "disc" }, { "list-style-position", "outside" },
            { "margin-top", "0" }, { "margin-right", "0" }, { "margin-bottom", "0" }, { "margin-left", "0" },
            { "padding-top", "0" }, { "padding-right", "0" }, { "padding-bottom", "0" }, { "padding-left", "0" }
        };

        /// <summary>
        /// Keys match the element's local name in any case. An h1's "2em" later converts at 16 px
        /// to the em, giving 32 px, which is 24 pt.
        /// </summary>
        private static readonly Dictionary<string, string> ElementDefaults = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "ul", "padding-left: 40px; list-style-type: disc" },
            { "ol", "padding-left: 40px; list-style-type: decimal" },
            { "b", "font-weight: bold" }, { "strong", "font-weight: bold" },
            { "i", "font-style: italic" }, { "em", "font-style: italic" },
            { "sub", "vertical-align: sub" }, { "sup", "vertical-align: super" },
            { "h1", "font-size: 2em; font-weight: bold" }, { "h2", "font-size: 1.5em; font-weight: bold" }, { "h3", "font-size: 1.17em; font-weight: bold" }
        };

        /// <summary>
        /// Keyed on the XmlElement rather than the StyledElement wrapper, which is created anew on
        /// each call, and entries go away with their element. Each element's dictionary is locked
        /// while it is read or filled.
        /// </summary>
        private static readonly ConditionalWeakTable<XmlNode, Dictionary<PseudoSelectors, CssStyle>> Cache = new ConditionalWeakTable<XmlNode, Dictionary<PseudoSelectors, CssStyle>>();

        /// <summary>The element a node is styled by: the node itself, or the element a text node is in.</summary>
        public static StyledElement DetermineStyledElement(XmlNode node)
        {
            // Climbs from text and other non-element nodes to the nearest element. A node with no
            // element above it gives null, which yields the initial values only.
            while (node != null && !(node is XmlElement))
                node = node.ParentNode;
            return node == null ? null : new StyledElement((XmlElement)node);
        }

        /// <summary>The computed style of the node (the initial values for none); with <paramref name="useCache"/> a style computed before is reused.</summary>
        public static CssStyle ResolveStyle(XmlNode node, PseudoSelectors selectors, bool useCache)
        {
            var element = DetermineStyledElement(node);
            if (element == null)
                return Compute(null, selectors);
            if (!useCache)
                return Compute(element, selectors);
            var styles = Cache.GetOrCreateValue(element.Element);
            lock (styles)
            {
                if (!styles.TryGetValue(selectors, out var style))
                    styles[selectors] = style = Compute(element, selectors);
                return style;
            }
        }

        private static CssStyle Compute(StyledElement element, PseudoSelectors selectors)
        {
            var style = new CssStyle();
            foreach (var initial in Initial)
                style.SetProperty(initial.Key, initial.Value);
            if (element == null)
                return style;
            // The root element's parent is the document, not an element, so the root inherits
            // nothing beyond the initial values.
            var parent = element.ParentNode as XmlElement;
            if (parent != null)
            {
                // Passes the same selectors so that the parent is resolved for the same
                // pseudo-element.
                var parentStyle = ResolveStyle(parent, selectors, false);
                foreach (var name in Inherited)
                {
                    if (parentStyle.ContainsProperty(name))
                        style.SetProperty(name, parentStyle.GetPropertyValue(name));
                }
            }
            if (ElementDefaults.TryGetValue(element.Element.LocalName, out var defaults))
                Apply(style, CssStyle.Parse(defaults));
            Apply(style, element.GetComputedStyle(selectors));
            return style;
        }

        private static void Apply(CssStyle style, CssStyle declared)
        {
            foreach (var name in declared.PropertyNames)
                style.SetProperty(name, declared.GetPropertyValue(name));
        }
    }
}
