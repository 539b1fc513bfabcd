/*
 * Writes attachment descriptions into a NameValueCollection as numbered key groups, turning the
 * dates into PDF date strings and the file bytes into UTF-8 decoded text.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
    internal static class AttachmentExtensions
    {
        private static string GetString(byte[] bytes)
        {
            return System.Text.Encoding.UTF8.GetString(bytes);
        }

        public static void UpdateSettings(this NameValueCollection collection, IEnumerable<AttachmentInfo> settings)
        {
            if (collection == null || settings == null)
            {
                return;
            }
            var count = 0;
            foreach (var item in settings)
            {
                // The first attachment uses unsuffixed keys, the second gets suffix 1, and so on
                // for each following attachment.
                var suffix = (count == 0) ? string.Empty : count.ToString();
                collection["AttachmentFileName" + suffix] = item.Name;
                // A missing MIME type or date becomes an empty string, whereas a null Description
                // is stored as null.
                collection["AttachmentFileMimeType" + suffix] = item.MIMEType ?? string.Empty;
                collection["AttachmentFileCreationDate" + suffix] = item.CreationDate.HasValue ? DateTimeToPdfString(item.CreationDate.Value) : string.Empty;
                collection["AttachmentFileModificationDate" + suffix] = item.ModificationDate.HasValue ? DateTimeToPdfString(item.ModificationDate.Value) : string.Empty;
                collection["AttachmentFileRelationship" + suffix] = item.Relationship.ToString();
                collection["AttachmentFileContent" + suffix] = GetString(item.Content);
                collection["AttachmentFileDescription" + suffix] = item.Description;
                count++;
            }
        }

        private static string DateTimeToPdfString(System.DateTime value)
        {
            // Non-UTC values, Unspecified included, take the local-offset branch. An offset of
            // +05:30 becomes +05'30 after the colon swap, and the trailing apostrophe makes it
            // +05'30'. UTC values end in a literal Z instead.
            return value.Kind != System.DateTimeKind.Utc
                ? "D:" + value.ToString("yyyyMMddHHmmsszzz").Replace(':', '\'') + "'"
                : "D:" + value.ToString("yyyyMMddHHmmssZ");
        }
    }
}
