using System;

namespace GrapeCity.ActiveReports.Export.Excel
{
    /// <summary>
    /// Thrown when a sheet name can't be given to a worksheet; <see cref="Exception.Data"/> holds
    /// the name of the setting under "PropertyName".
    /// </summary>
    public class SheetNameValidationException : Exception
    {
        public SheetNameValidationException(ErrorCodes errorCode, string propertyName)
            : base($"{propertyName}: {errorCode}")
        {
            ErrorCode = errorCode;
            Data["PropertyName"] = propertyName;
        }

        /// <summary>
        /// Why the name was refused.
        /// </summary>
        public ErrorCodes ErrorCode { get; }
    }
}
