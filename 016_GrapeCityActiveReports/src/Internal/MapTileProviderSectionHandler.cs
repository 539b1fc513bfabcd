/*
 * Turns each MapTileProvider child element of the section into a TileProviderInfo. Each info holds
 * the element's Name, DisplayName and Type strings, plus any name/value pairs from a nested
 * Settings element, and the infos are returned as a list in document order.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;
using GrapeCity.ActiveReports.Configuration;
using GrapeCity.ActiveReports.Rendering.Components.Map.TileProviders;

namespace GrapeCity.ActiveReports.Internal
{
    internal sealed class MapTileProviderSectionHandler : IConfigurationSectionHandler
    {
        #region Private Constants
        private const string TileProviderSectionName = "MapTileProvider";

        private const string ProviderNameAttribute = "Name";
        private const string ProviderDisplayNameAttribute = "DisplayName";
        private const string ProviderTypeAttributeName = "Type";
        private const string ProviderSettingsSectionName = "Settings";
        #endregion

        #region IConfigurationSectionHandler Members
        public object Create(object parent, object configContext, XmlNode section)
        {
            List<TileProviderInfo> map = new List<TileProviderInfo>();
            // SelectNodes with a plain name matches only direct child elements named
            // MapTileProvider, so elements with other names are ignored.
            var match = section.SelectNodes(TileProviderSectionName);
            if (match == null)
                return map;
            foreach (XmlNode matchNode in match)
            {
                XmlAttributeCollection attr = matchNode.Attributes;
                if (attr != null)
                {
                    // Name is the only required attribute and is checked only for presence, so an
                    // empty Name is still accepted. A missing DisplayName or Type becomes null.
                    // Duplicate names are all kept, since the list does no lookup.
                    if (matchNode.Attributes[ProviderNameAttribute] != null)
                    {
                        var name = matchNode.Attributes[ProviderNameAttribute].Value;
                        var displayName = matchNode.Attributes[ProviderDisplayNameAttribute] != null
                            ? matchNode.Attributes[ProviderDisplayNameAttribute].Value
                            : null;
                        var type = matchNode.Attributes[ProviderTypeAttributeName] != null
                            ? matchNode.Attributes[ProviderTypeAttributeName].Value
                            : null;

                        TileProviderInfo info = new TileProviderInfo(name, displayName, type);
                        map.Add(info);

                        // The element indexer returns the first child element named Settings, so
                        // any further Settings elements are ignored.
                        XmlElement settings = matchNode[ProviderSettingsSectionName];
                        if (settings != null)
                        {
                            // The standard name/value handler reads the add/remove/clear entries
                            // under Settings; no parent collection is passed, so only these
                            // entries are read.
                            NameValueSectionHandler handler = new NameValueSectionHandler();
                            var result = (System.Collections.Specialized.NameValueCollection)handler.Create(null, configContext, settings);
                            // Copies the parsed pairs into the info's own settings. The info is
                            // already in the list, and it is the same object, so the list sees
                            // these settings.
                            SettingsCopier.SetFrom(info.Settings, result);
                        }
                    }
                }
            }

            return map;
        }

        #endregion

    }
}
