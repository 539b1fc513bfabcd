using System.Xml;
using GrapeCity.ActiveReports.FormattedText.SharpVectors.Dom.Css;

namespace GrapeCity.ActiveReports.FormattedText
{
    /// <summary>
    /// An element of formatted text (HTML) with the style it declares itself.
    /// </summary>
    internal sealed class StyledElement
    {
        public StyledElement(XmlElement element)
        {
            Element = element;
        }

        public XmlElement Element { get; }

        public XmlNode ParentNode => Element.ParentNode;

        /// <summary>The declarations of the element's style attribute (for any pseudo-element alike).</summary>
        public CssStyle GetComputedStyle(PseudoSelectors selectors) => CssStyle.Parse(Element.GetAttribute("style"));
    }
}
