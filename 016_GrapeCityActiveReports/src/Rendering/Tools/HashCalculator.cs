using System;
using System.IO;
using System.Security.Cryptography;

namespace GrapeCity.ActiveReports.Rendering.Tools
{
    /// <summary>
    /// Hashes of stream contents, to find images that were seen before. The stream is read from
    /// where it stands to its end.
    /// </summary>
    public static class HashCalculator
    {
        public static byte[] ComputeSimpleHash(Stream stream)
        {
            using (var md5 = MD5.Create())
                return md5.ComputeHash(stream);
        }

        public static string ComputeSimpleStringHash(Stream stream) => Convert.ToBase64String(ComputeSimpleHash(stream));
    }
}
