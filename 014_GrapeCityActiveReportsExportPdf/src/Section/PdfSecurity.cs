/*
 * Holds the password, permission and encryption switches for a PDF export. The constructors chain
 * from the parameterless one to empty passwords, then to the full seven-flag permission set, and
 * finally store the values with encryption off and 128-bit on. The setters store values as given
 * without checks, so null passwords are possible. The DefaultValue attributes mirror these
 * constructor defaults, so changing one means changing the other.
 */
using System;
using System.ComponentModel;
using GrapeCity.ActiveReports.Export.Pdf.Internal;


namespace GrapeCity.ActiveReports.Export.Pdf.Section
{
    /// <summary>
    /// Represents additional information of pdf document where security and et cetera are specified.
    /// </summary>
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class PdfSecurity
    {
        private string ownerPassword;
        private string userPassword;
        /// <summary>
        /// Bit flags combined with |, as in the default permission set below.
        /// </summary>
        private PdfPermissions permissions;
        private bool use128Bit;
        private bool encrypt;

        internal PdfSecurity(string ownerPassword, string userPassword, PdfPermissions permissions)
        {
            this.ownerPassword = ownerPassword;
            this.userPassword = userPassword;
            this.permissions = permissions;
            // Encryption stays off until Encrypt is set, whatever passwords are supplied.
            use128Bit = true;
            encrypt = false;
        }

        /// <summary>
        /// Grants every flag listed here. Callers who need fewer rights use the three-argument
        /// constructor or set Permissions.
        /// </summary>
        internal PdfSecurity(string ownerPassword, string userPassword)
            : this(ownerPassword, userPassword, PdfPermissions.AllowPrint | PdfPermissions.AllowModifyContents | PdfPermissions.AllowCopy | PdfPermissions.AllowModifyAnnotations | PdfPermissions.AllowFillIn | PdfPermissions.AllowAccessibleReaders | PdfPermissions.AllowAssembly)
        {
        }

        /// <summary>
        /// Uses empty strings rather than null, so a fresh instance matches the DefaultValue("")
        /// attributes.
        /// </summary>
        internal PdfSecurity() : this(string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// True, to encrypt the document.
        /// </summary>
        [DefaultValue(false)]
        [LocalizedDescription("Desc_Encrypt")]
        public bool Encrypt
        {
            get { return encrypt; }
            set { encrypt = value; }
        }

        /// <summary>
        ///The owner Password. 
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("Desc_OwnerPassowrd")]
        public string OwnerPassword
        {
            get { return ownerPassword; }
            set { ownerPassword = value; }
        }

        /// <summary>
        ///The user Password. 
        /// </summary>
        [DefaultValue("")]
        [LocalizedDescription("Desc_UserPassword")]
        public string UserPassword
        {
            get { return userPassword; }
            set { userPassword = value; }
        }

        /// <summary>
        ///The user access permissions.
        /// </summary>
        [DefaultValue(PdfPermissions.AllowPrint | PdfPermissions.AllowModifyContents | PdfPermissions.AllowCopy | PdfPermissions.AllowModifyAnnotations | PdfPermissions.AllowFillIn | PdfPermissions.AllowAccessibleReaders | PdfPermissions.AllowAssembly)]
        [LocalizedDescription("Desc_Permissions")]
        public PdfPermissions Permissions
        {
            get { return permissions; }
            set { permissions = value; }
        }

        /// <summary>
        /// True, to use 128-bit encryption, rather than 40-bit encryption
        /// </summary>
        [DefaultValue(true)]
        [LocalizedDescription("Desc_Use128Bit")]
        [Browsable(false)]
        [Obsolete]
        public bool Use128Bit
        {
            // Still stored and defaulted to true, although it is hidden from property grids.
            get { return use128Bit; }
            set { use128Bit = value; }
        }
    }
}
