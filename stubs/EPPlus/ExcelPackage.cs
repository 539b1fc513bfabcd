// Stand-in for EPPlus 8's OfficeOpenXml.ExcelPackage (not served): the members the program calls,
// handing the work on to EPPlus 4.5.3.3. As in EPPlus 8, no package opens before a licence is set.
extern alias EPPlus4;
using System;
using System.IO;
using E = EPPlus4::OfficeOpenXml;

namespace OfficeOpenXml
{
    public sealed class ExcelPackage : IDisposable
    {
        private readonly E.ExcelPackage _package;

        public ExcelPackage()
            : this(() => new E.ExcelPackage())
        {
        }

        public ExcelPackage(FileInfo file)
            : this(() => { WorksheetNamespaces.Normalize(file); return new E.ExcelPackage(file); })
        {
        }

        public ExcelPackage(string path)
            : this(() => { WorksheetNamespaces.Normalize(new FileInfo(path)); return new E.ExcelPackage(new FileInfo(path)); })
        {
        }

        public ExcelPackage(Stream stream)
            : this(() => { WorksheetNamespaces.Normalize(stream); return new E.ExcelPackage(stream); })
        {
        }

        private ExcelPackage(Func<E.ExcelPackage> open)
        {
            License.Check();
            _package = open();
        }

        /// <summary>The licence under which packages are used; it must be set before the first package opens.</summary>
        public static EPPlusLicense License { get; } = new EPPlusLicense();

        public ExcelWorkbook Workbook => new ExcelWorkbook(_package.Workbook);

        public void Save() => _package.Save();

        public void SaveAs(FileInfo file) => _package.SaveAs(file);

        public void Dispose() => _package.Dispose();
    }

    /// <summary>Stand-in for EPPlus 8's licence setting: the licence context a package needs.</summary>
    public sealed class EPPlusLicense
    {
        private string _licensee;

        public void SetNonCommercialOrganization(string organizationName)
        {
            _licensee = organizationName;
        }

        internal void Check()
        {
            if (string.IsNullOrEmpty(_licensee))
                throw new LicenseNotSetException("No licence is set: set ExcelPackage.License before a package is used.");
        }
    }

    public sealed class LicenseNotSetException : InvalidOperationException
    {
        public LicenseNotSetException(string message) : base(message)
        {
        }
    }
}
