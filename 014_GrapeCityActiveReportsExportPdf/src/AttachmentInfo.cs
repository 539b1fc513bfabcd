/*
 * Describes one file to embed in the exported PDF. Only Name and Content check their input: a null
 * value is rejected for both, and an empty string is also rejected for Name. The other properties
 * accept anything, including null.
 */
using System;

namespace GrapeCity.ActiveReports.Export.Pdf
{
    /// <summary>
    /// A file attached to the exported PDF document.
    /// </summary>
    public sealed class AttachmentInfo
    {
        private string _name;
        private byte[] _content;

        public string Name
        {
            get { return _name; }
            set
            {
                // Null and empty names both throw ArgumentNullException, but a new instance still
                // holds a null name until one is assigned.
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException("value");
                _name = value;
            }
        }

        public string MIMEType { get; set; }

        public DateTime? CreationDate { get; set; }

        public DateTime? ModificationDate { get; set; }

        public Relationship Relationship { get; set; }

        public byte[] Content
        {
            get { return _content; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                _content = value;
            }
        }

        public string Description { get; set; }
    }
}
