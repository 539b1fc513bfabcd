// Part of the stand-in for EPPlus 8 (stubs/EPPlus): EPPlus 4.5.3.3, which it hands the work on to, writes a worksheet's
// cells as text in the default namespace, so a worksheet written with a prefixed namespace (x:worksheet, as the
// OpenXml SDK writes it) comes out with its cells in no namespace. EPPlus 8 reads such files; this gives EPPlus 4 the
// same worksheets with the spreadsheet namespace as the default one.
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace OfficeOpenXml
{
    internal static class WorksheetNamespaces
    {
        private const string Main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";

        /// <summary>Rewrites the worksheets of a package file whose spreadsheet namespace has a prefix; other files stay as they are.</summary>
        public static void Normalize(FileInfo file)
        {
            if (!file.Exists)
                return;
            using (var stream = file.Open(FileMode.Open, FileAccess.ReadWrite))
                Normalize(stream);
        }

        /// <summary>The same for a package in a stream, which is read from its start and left there.</summary>
        public static void Normalize(Stream stream)
        {
            if (!stream.CanSeek || !stream.CanWrite || stream.Length == 0)
                return;
            var buffer = new MemoryStream();
            stream.Position = 0;
            stream.CopyTo(buffer);
            var changed = false;
            using (var zip = new ZipArchive(buffer, ZipArchiveMode.Update, true))
            {
                foreach (var entry in zip.Entries.Where(e => e.FullName.StartsWith("xl/worksheets/") && e.FullName.EndsWith(".xml")).ToList())
                {
                    XDocument sheet;
                    using (var read = entry.Open())
                        sheet = XDocument.Load(read);
                    var prefixed = sheet.Descendants().Attributes().Where(a => a.IsNamespaceDeclaration && a.Value == Main && a.Name.Namespace == XNamespace.Xmlns).ToList();
                    if (prefixed.Count == 0)
                        continue;
                    prefixed.ForEach(a => a.Remove());
                    sheet.Root.SetAttributeValue("xmlns", Main);
                    var name = entry.FullName;
                    entry.Delete();
                    using (var write = zip.CreateEntry(name).Open())
                        sheet.Save(write, SaveOptions.DisableFormatting);
                    changed = true;
                }
            }
            if (changed)
            {
                stream.SetLength(0);
                buffer.Position = 0;
                buffer.CopyTo(stream);
            }
            stream.Position = 0;
        }
    }
}
