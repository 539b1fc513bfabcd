/*
 * Flattens additional metadata entries into a NameValueCollection as numbered key triples, first
 * translating each entry's namespace enum into its XMP schema URI.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
    internal static class AdditionalMetadataExtensions
    {
        private const string PurlOrgNamespace = "http://purl.org/dc/elements/1.1/";
        private const string AdobeXapNamespace = "http://ns.adobe.com/xap/1.0/";
        private const string AdobePdfNamespace = "http://ns.adobe.com/pdf/1.3/";

        /// <summary>
        /// Maps each of the three known namespace members to its URI; any other value, such as an
        /// undefined integer cast to the enum, throws ArgumentException carrying that value's text.
        /// </summary>
        private static string ToStringValue(this AdditionalMetadataNamespace value)
        {
            switch (value)
            {
                case AdditionalMetadataNamespace.PurlOrg:
                    return PurlOrgNamespace;
                case AdditionalMetadataNamespace.NsAdobeComXap:
                    return AdobeXapNamespace;
                case AdditionalMetadataNamespace.NsAdobeComPdf:
                    return AdobePdfNamespace;
                default:
                    throw new System.ArgumentException(value.ToString());
            }
        }

        public static void UpdateSettings(this NameValueCollection collection, IEnumerable<AdditionalMetadataInfo> settings)
        {
            if (collection == null || settings == null)
            {
                return;
            }
            var count = 0;
            foreach (var item in settings)
            {
                // The first entry gets bare keys and later ones a numeric suffix, so three entries
                // write AdditionalMetadataKey, AdditionalMetadataKey1 and AdditionalMetadataKey2.
                // Keys already in the collection are overwritten.
                var suffix = (count == 0) ? string.Empty : count.ToString();
                // If the namespace lookup throws here, the loop stops with the earlier entries
                // already written to the collection.
                collection["AdditionalMetadataNamespace" + suffix] = ToStringValue(item.Namespace);
                collection["AdditionalMetadataKey" + suffix] = item.Key;
                collection["AdditionalMetadataValue" + suffix] = item.Value;
                count++;
            }
        }
    }
}
