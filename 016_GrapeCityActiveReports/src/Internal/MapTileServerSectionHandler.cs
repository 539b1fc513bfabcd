/*
 * Reads a map tile server configuration from the section's direct children. AppID is taken as
 * text, MaxConnections and Timeout as integers, and other child names are ignored. When an element
 * repeats, the last one wins. The parent argument is not read.
 */
using System.Configuration;
using System.Xml;
using GrapeCity.ActiveReports.ReportsCore.Configuration;

namespace GrapeCity.ActiveReports.Internal
{
    internal sealed class MapTileServerSectionHandler : IConfigurationSectionHandler
    {
        #region Constants for property names
        private const string AppIdPropertyName = "AppID";
        private const string MaxConnectionsPropertyName = "MaxConnections";
        private const string TimeoutPropertyName = "Timeout";
        #endregion

        #region Implementation of IConfigurationSectionHandler
        public object Create(object parent, object configContext, XmlNode section)
        {
            var section1 = new MapTileServerConfiguration();
            foreach (XmlNode childNode in section.ChildNodes)
            {
                var localName = childNode.Name;
                switch (localName)
                {
                    case AppIdPropertyName:
                        section1.AppID = childNode.InnerText;
                        break;
                    case MaxConnectionsPropertyName:
                        section1.MaxConnections = TryParseAsInt(childNode.InnerText, 0);
                        break;
                    case TimeoutPropertyName:
                        section1.Timeout = TryParseAsInt(childNode.InnerText, 0);
                        break;
                }
            }

            return section1;
        }
        #endregion

        #region TryParse methods
        /// <summary>
        /// int.TryParse rejects text such as '10s' or an empty value, which then yields the
        /// default. A malformed MaxConnections or Timeout therefore becomes 0 instead of failing
        /// the section.
        /// </summary>
        private static int TryParseAsInt(string content, int defaultValue)
        {
            int value;
            return int.TryParse(content, out value) ? value : defaultValue;
        }
        #endregion
    }
}
