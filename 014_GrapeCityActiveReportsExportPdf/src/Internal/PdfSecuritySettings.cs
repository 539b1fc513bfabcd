using DataDynamics.DDLib.PdfEngine.Security;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
    /// <summary>
    /// Holds the passwords and permissions of an encrypted PDF file and
    /// the strength of the encryption key to be used.
    /// </summary>
    internal class PdfSecuritySettings
    {
        private string ownerPassword;
        private string userPassword;
        private PdfPermissions permissions;
        private bool use128Bit;

        /// <summary>
        /// Constructor for Security Settings.
        /// It has basic default permissions, also use128Bit is true.
        /// </summary>
        /// <param name="ownerPassword">Owner password</param>
        /// <param name="userPassword">User password</param>
        public PdfSecuritySettings(string ownerPassword, string userPassword)
            : this(
                ownerPassword,
                userPassword,
                PdfPermissions.AllowPrint
                | PdfPermissions.AllowModifyContents
                | PdfPermissions.AllowCopy
                | PdfPermissions.AllowModifyAnnotations
                | PdfPermissions.AllowFillIn
                | PdfPermissions.AllowAccessibleReaders
                | PdfPermissions.AllowAssembly)
        {
        }

        /// <summary>
        /// Constructor for Security Settings.
        /// It has specified permissions, also use128Bit is true.
        /// </summary>
        /// <param name="ownerPassword">Owner password</param>
        /// <param name="userPassword">User password</param>
        /// <param name="permissions">Permissions</param>
        public PdfSecuritySettings(string ownerPassword, string userPassword, PdfPermissions permissions)
        {
            this.ownerPassword = ownerPassword;
            this.userPassword = userPassword;
            this.permissions = permissions;
            // Every constructor turns on 128-bit keys. Only the Use128Bit setter can turn them
            // off.
            use128Bit = true;
        }

        /// <summary>
        /// Default constructor for Security Settings.
        /// It has empty (0 length string) passwords and the basic default permissions. Also use128Bit is true.
        /// </summary>
        public PdfSecuritySettings() : this(string.Empty, string.Empty) { }

        /// <summary>
        /// Owner password property.
        /// </summary>
        public string OwnerPassword
        {
            // A null given to the constructor is stored as is, but it always reads back as an
            // empty string.
            get { return ownerPassword ?? string.Empty; }
            set { ownerPassword = value ?? string.Empty; }
        }

        /// <summary>
        /// User password property.
        /// </summary>
        public string UserPassword
        {
            get { return userPassword ?? string.Empty; }
            set { userPassword = value ?? string.Empty; }
        }

        /// <summary>
        /// The permissions of the encrypted PDF file, applied through the user password.
        /// </summary>
        public PdfPermissions Permissions
        {
            get { return permissions; }
            set { permissions = value; }
        }

        /// <summary>
        /// Converts the flags into the 32-bit permission word written to the file. Bits 0 and 1 are
        /// always cleared. If bit 2 (value 4) is set, 0x800 is also set. Bits 0xC0 and everything
        /// from 0x1000 up are always set, as the format keeps these set. For example, 4 gives
        /// 0xFFFFF8C4, and 0 gives 0xFFFFF0C0.
        /// </summary>
        internal uint GetWritablePermissions()
        {
            uint result = (uint)((int)permissions & ~3);
            if (((int)permissions & 4) != 0)
            {
                result |= 0x800u;
            }
            result |= 0xC0u | 0xFFFFF000u;
            return result;
        }

        /// <summary>
        /// Whether a 128-bit encryption key is used.
        /// </summary>
        public bool Use128Bit
        {
            get { return use128Bit; }
            set { use128Bit = value; }
        }
    }
}
