/*
 * Builds the text shown in a signature's visible stamp. A non-empty custom text is returned as is.
 * Otherwise each visible field with a value adds one line, in a fixed order: name, distinguished
 * name, sign date, contact, reason, location. Each line's text is read back through the
 * signature's property of that name and may carry a localized label prefix.
 */
using System;
using System.ComponentModel;
using GrapeCity.ActiveReports.Export.Pdf.Section.Signing;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
    internal static class SignatureTextFormatter
    {
        public static string PrepareText(PdfSignature signature)
        {
            // An empty or null custom text falls through to the generated field lines.
            if (String.IsNullOrEmpty(signature.Stamp.CustomText) == false)
                return signature.Stamp.CustomText;

            // AppendLine ends every added line with a newline, so the result ends in one whenever
            // any field is shown, and is empty when none is.
            var sb = new System.Text.StringBuilder();
            if (IsFieldVisible(signature.Name))
            {
                sb.AppendLine(GetFieldText<string>(signature, nameof(PdfSignature.Name)));
            }
            if (IsFieldVisible(signature.DistinguishedName))
            {
                sb.AppendLine(GetFieldText<string>(signature, nameof(PdfSignature.DistinguishedName)));
            }
            if (IsFieldVisible(signature.SignDate))
            {
                sb.AppendLine(GetFieldText<DateTime>(signature, nameof(PdfSignature.SignDate)));
            }
            if (IsFieldVisible(signature.Contact))
            {
                sb.AppendLine(GetFieldText<string>(signature, nameof(PdfSignature.Contact)));
            }
            if (IsFieldVisible(signature.Reason))
            {
                sb.AppendLine(GetFieldText<string>(signature, nameof(PdfSignature.Reason)));
            }
            if (IsFieldVisible(signature.Location))
            {
                sb.AppendLine(GetFieldText<string>(signature, nameof(PdfSignature.Location)));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Skips a field that is absent, hidden, or has a null value.
        /// </summary>
        private static bool IsFieldVisible<T>(SignatureField<T> field)
        {
            return field != null && field.Visible && field.Value != null;
        }

        private static string GetFieldText<T>(PdfSignature signature, string name)
        {
            // A name with no matching property yields an empty string instead of throwing.
            var pd = TypeDescriptor.GetProperties(signature)[name];
            if (pd != null)
            {
                // The cast throws if the property's runtime type is not SignatureField<T>, so T
                // must match the call site.
                var field = (SignatureField<T>)pd.GetValue(signature);
                if (field?.ShowLabel ?? false)
                {
                    if (pd.Attributes[typeof(LocalizedLabelAttribute)] is LocalizedLabelAttribute value)
                    {
                        // Example: a label resource "Reason" and a field whose text is "Approved"
                        // give "Reason Approved".
                        return $"{value.ResourceValue} {field}";
                    }
                }
                if (field != null)
                    return field.ToString();
            }
            return string.Empty;
        }
    }
}
