/*
 * Wraps an Open XML package, given as a seekable stream, in an encrypted compound document written
 * to a file or to another stream. Both Export overloads reach ExportCore. ExportCore encrypts the
 * whole input first, then fills one compound storage with three parts: a length-prefixed
 * ciphertext stream, an encryption-info stream built from the salt and verifier values the
 * encryptor returns, and a nested data-space tree. The storage is serialized only after all parts
 * exist. If no storage can be created, the input is copied through unencrypted.
 */
using VELROVEX.ActiveReports.SpreadBuilder.OpenXmlConversion;
using GrapeCity.CompoundDocument;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;

namespace GrapeCity.SpreadBuilder
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class EncryptedOpenXmlTools
    {
        /// <summary>
        /// Resolves a relative path against the current directory, then creates the file or
        /// truncates an existing one. Other processes may read the file meanwhile, and it is closed
        /// when export returns or throws.
        /// </summary>
        public static void Export(Stream inputStream, string path, string password)
        {
            if (!Path.IsPathRooted(path))
            {
                path = Path.GetFullPath(path);
            }
            using (var fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
                Export(inputStream, fileStream, password);
        }
        public static void Export(Stream inputStream, Stream outputStream, string password)
        {
            // Rewinds so that encryption, or the plain copy, starts at byte 0; an input stream
            // that cannot seek fails here.
            inputStream.Position = 0;
            var storage = CompoundStorageFactory.CreateStorage(StorageType.EncryptionOnly);
            if (storage == null)
            {
                inputStream.CopyTo(outputStream);
                return;
            }
            using (storage)
            {
                ExportCore(inputStream, storage, password);

                storage.WriteToStream(outputStream);
            }

        }
        static void ExportCore(Stream inputStream, CompoundStorage stg, string password)
        {
            // Encryption must run first, because the salt, verifier and verifier hash it produces
            // feed the encryption-info stream.
            var encrypted = OpenXmlEncryptor.EncryptToBytes(inputStream, password, out var salt, out var pwv, out var pwvh);
            CreateEncryptedPackage(stg, encrypted, inputStream.Length);
            CreateEncryptionInfo(stg, salt, pwv, pwvh);
            CreateDataSpaces(stg);
        }

        private static void CreateDataSpaces(CompoundStorage stg)
        {
            // The storage name is the control character 0x06 followed by the decoded text, and its
            // children are added in this order.
            var space = stg.CreateStorage(string.Concat('\x6', StringDecoder.GetString(21040)));
            CreateDataSpaceMap(space);
            CreateDataSpaceInfo(space);
            CreateTransformInfo(space);
            CreateVersion(space);
        }

        private static void CreateVersion(CompoundStorage stg)
        {
            // Encoding.Unicode affects only BinaryWriter's own string writes, which are not used
            // here. Passing true for leaveOpen keeps the created stream open after the writer is
            // disposed.
            using (var bw = new BinaryWriter(stg.CreateStream(StringDecoder.GetString(20997)), Encoding.Unicode, true))
            {
                CreateUNICODELPP4(StringDecoder.GetString(21021), bw);
                // Each ushort cast writes 2 bytes, so the name is followed by three (1, 0) pairs,
                // 12 bytes in all.
                bw.Write((ushort)1u);
                bw.Write((ushort)0);
                bw.Write((ushort)1u);
                bw.Write((ushort)0);
                bw.Write((ushort)1u);
                bw.Write((ushort)0);
            }
        }

        private static void CreateTransformInfo(CompoundStorage stg)
        {
            CreateStrongEncryptionTransform(stg.CreateStorage(StringDecoder.GetString(21500)));
        }

        private static void CreateStrongEncryptionTransform(CompoundStorage stg)
        {
            CreatePrimary(stg.CreateStorage(StringDecoder.GetString(21452)));
        }

        private static void CreatePrimary(CompoundStorage stg)
        {
            using (var bw = new BinaryWriter(stg.CreateStream('\x6' + StringDecoder.GetString(21456)), Encoding.Unicode, true))
            {
                bw.Write((uint)0x58u);
                bw.Write(1u);
                CreateUNICODELPP4(StringDecoder.GetString(21418), bw);
                CreateUNICODELPP4(StringDecoder.GetString(21403), bw);
                bw.Write((ushort)1u);
                bw.Write((ushort)0);
                bw.Write((ushort)1u);
                bw.Write((ushort)0);
                bw.Write((ushort)1u);
                bw.Write((ushort)0);
                // Uncast literals are int, so these four writes add 16 bytes.
                bw.Write(0);
                bw.Write(0);
                bw.Write(0);
                bw.Write(4);
            }
        }

        private static void CreateDataSpaceInfo(CompoundStorage stg)
        {
            CreateStrongEncryptionDataSpace(stg.CreateStorage(StringDecoder.GetString(21363)));
        }

        private static void CreateStrongEncryptionDataSpace(CompoundStorage stg)
        {
            using (var bw = new BinaryWriter(stg.CreateStream(StringDecoder.GetString(21315)), Encoding.Unicode, true))
            {
                bw.Write((uint)8u);
                bw.Write(1u);
                CreateUNICODELPP4(StringDecoder.GetString(21285), bw);
            }
        }

        private static void CreateDataSpaceMap(CompoundStorage stg)
        {
            using (var bw = new BinaryWriter(stg.CreateStream(StringDecoder.GetString(21263)), Encoding.Unicode, true))
            {
                bw.Write((uint)8u);
                bw.Write(1u);
                bw.Write((uint)104u);
                bw.Write((uint)1u);
                bw.Write(0);
                CreateUNICODELPP4(StringDecoder.GetString(21278), bw);
                CreateUNICODELPP4(StringDecoder.GetString(20709), bw);
            }
        }

        /// <summary>
        /// Writes a 4-byte byte count, then the UTF-16 bytes, then padding to a 4-byte boundary
        /// that the count does not include. For example, "abc" yields the count 6, six bytes and
        /// two zero bytes, 12 bytes in all.
        /// </summary>
        private static void CreateUNICODELPP4(string p, BinaryWriter binWriter)
        {
            var bytes = Encoding.Unicode.GetBytes(p);
            binWriter.Write((int)bytes.Length);
            binWriter.Write(bytes);
            if ((p.Length % 2) == 1)
            {
                binWriter.Write((ushort)0u);
            }
        }

        /// <summary>
        /// Writes the same bytes and padding as CreateUNICODELPP4, but records no length.
        /// </summary>
        private static void CreateStringData(string p, BinaryWriter binWriter)
        {
            var bytes = Encoding.Unicode.GetBytes(p);
            binWriter.Write(bytes);
            if ((p.Length % 2) == 1)
            {
                binWriter.Write((ushort)0u);
            }
        }

        private static void CreateEncryptionInfo(CompoundStorage stg, byte[] salt, byte[] pwv, byte[] pwvh)
        {
            // Fields have fixed widths in a fixed order: two ushorts, then 32-bit values, then the
            // padded string. The uint 0x10 comes before the salt and verifier, and 0x14 before the
            // hash. The arrays are written as given, with no length check.
            using (var bw = new BinaryWriter(stg.CreateStream(StringDecoder.GetString(20677)), Encoding.Unicode, true))
            {
                bw.Write((ushort)0x03);
                bw.Write((ushort)0x02);
                bw.Write((uint)0x24);
                bw.Write((uint)0xa4);

                bw.Write((uint)0x24);
                bw.Write(0);
                bw.Write(26126);
                bw.Write(32772);
                bw.Write((uint)128);
                bw.Write((uint)0x18);
                bw.Write(0);
                bw.Write(0);
                CreateStringData(StringDecoder.GetString(20698), bw);
                bw.Write((uint)0x10);
                //Salt
                bw.Write(salt);
                //PasswordVerifier
                bw.Write(pwv);
                bw.Write((uint)0x14);
                //PasswordVerifierHash
                bw.Write(pwvh);
            }
        }
        private static void CreateEncryptedPackage(CompoundStorage stg, byte[] encrypted, long length)
        {
            using (var bw = new BinaryWriter(stg.CreateStream(StringDecoder.GetString(20628)), Encoding.Unicode, true))
            {
                // An 8-byte length of the unencrypted input comes before the encrypted bytes.
                bw.Write((long)length);
                bw.Write(encrypted);
            }
        }
    }
}
