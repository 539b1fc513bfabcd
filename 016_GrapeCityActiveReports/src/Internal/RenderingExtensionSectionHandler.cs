/*
 * Builds the list of rendering extensions from a configuration section. Each Extension child with
 * a non-empty Name and Type whose type can be resolved becomes a RenderingExtensionInfo, together
 * with the render settings listed in its Settings children. Entries that fail any step are left
 * out and the rest still load. The parent argument is not used, so the result reflects only this
 * section.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Xml;
using GrapeCity.ActiveReports.Configuration;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// The RenderingExtensionSectionHandler class reads the rendering extensions
    /// configuration section.
    /// </summary>
    internal sealed class RenderingExtensionSectionHandler : IConfigurationSectionHandler
    {
        #region Private Constants

        private const string ExtensionNodeName = "Extension";
        private const string SettingsNodeName = "Settings";
        private const string NameAttributeName = "Name";
        private const string TypeAttributeName = "Type";
        #endregion

        #region IConfigurationSectionHandler Members

        /// <summary>
        /// Creates a new <see cref="RenderingExtensionInfoCollection"/> instance
        /// with rendering extensions settings from configuration XML section.
        /// </summary>
        /// <param name="parent">Parent (default) configuration settings.</param>
        /// <param name="configContext">Configuration context object.</param>
        /// <param name="section">Section XML node with configuration settings.</param>
        /// <returns>An instance of <see cref="RenderingExtensionInfoCollection"/>.</returns>
        public object Create(object parent, object configContext, XmlNode section)
        {
            RenderingExtensionInfoCollection extensions =
                new RenderingExtensionInfoCollection();
            
            foreach (XmlNode extensionNode in section.ChildNodes)
            {
                if (extensionNode.Name != ExtensionNodeName)
                    continue;

                // Both attributes must be present and non-empty; an extension entry missing either
                // one is skipped.
                XmlAttribute nameAttribute = extensionNode.Attributes[NameAttributeName];
                XmlAttribute typeAttribute = extensionNode.Attributes[TypeAttributeName];

                if (!IsValidAttribute(nameAttribute) || !IsValidAttribute(typeAttribute))
                    continue;

                string typeFullName= typeAttribute.Value;
                string name = nameAttribute.Value;

                // Exceptions thrown while building this entry are caught and ignored, so one bad
                // entry does not stop the remaining ones from loading.
                try
                {
                    if (!string.IsNullOrEmpty(typeFullName))
                    {
                        // The type is resolved case-insensitively and without throwing. An unknown
                        // type name yields null, and the check below then drops the entry.
                        Type extensionType = Type.GetType(typeFullName, false, true);

                        if (extensionType != null)
                        {
                            // Collects the child nodes of every Settings element under this
                            // extension, so settings split across several Settings elements are
                            // merged in document order.
                            var fieldsToRenderInSettings = extensionNode.ChildNodes
                                .Cast<XmlNode>()
                                .Where(x => x.Name == SettingsNodeName)
                                .SelectMany(x => x.ChildNodes.Cast<XmlNode>());

                            // A setting is kept only when its Name, Value and Type attributes are
                            // all non-empty. The query is deferred: it runs when
                            // RenderingExtensionInfo or a later reader enumerates it, not at this
                            // point. Its evaluation may therefore happen outside this try.
                            var renderSettingsProperties = fieldsToRenderInSettings.Select(y => new
                                                           {
                                                               Name = y.Attributes[NameAttributeName],
                                                               Value = y.Attributes["Value"],
                                                               Type = y.Attributes[TypeAttributeName]
                                                           })
                                                       .Where(y => HasValue(y.Name) && HasValue(y.Value) && HasValue(y.Type))
                                                       .Select(y => new PropertyElement(y.Name.Value, y.Value.Value,y.Type.Value));


                            // The stored assembly and type names come from the resolved Type, not
                            // the configured string. A name matched with different case is
                            // therefore stored in the type's actual spelling.
                            RenderingExtensionInfo extensionInfo =
                                new RenderingExtensionInfo(extensionType.Assembly.FullName,
                                                           extensionType.FullName, name, renderSettingsProperties);

                            extensions.Add(extensionInfo);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return extensions;
        }

        #endregion

        private static bool IsValidAttribute(XmlAttribute attribute)
        {
            return attribute != null && !string.IsNullOrEmpty(attribute.Value);
        }

        /// <summary>
        /// Used for the setting attributes. A null or empty attribute fails, so for example
        /// Value="" drops that setting.
        /// </summary>
        private static bool HasValue(XmlNode node)
        {
            return node != null && !string.IsNullOrEmpty(node.Value);
        }
    }
}
