using System;

namespace GrapeCity.ActiveReports.FormattedText
{
    /// <summary>
    /// An error in formatted (HTML) text, with the message the library specified for such errors.
    /// </summary>
    public sealed class FormattedTextException : Exception
    {
        private static string _errorMessage;

        public FormattedTextException()
            : base(_errorMessage)
        {
        }

        /// <summary>Sets the message of the errors raised from then on.</summary>
        public static void SpecifyErrorMessage(string message) => _errorMessage = message;
    }
}
