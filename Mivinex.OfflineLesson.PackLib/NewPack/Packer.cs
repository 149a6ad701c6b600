/*
 * Packs a list of files into container files made of repeated header-plus-body records, and
 * unpacks such containers into randomly named temp files. Each record is a Header holding the
 * DES-encrypted file name and an encoded body length, followed by the body. The body is either raw
 * bytes or an Encipher stream, chosen by the header's new-format flag. The first path is special:
 * anything after '?' is dropped before opening it, and its content is stored as is. Every later
 * file is first turned into a DESFileClass.EncryptFile ".temp" copy, and Unpack applies
 * DecryptFile to those records. Pack writes a raw container and an Encipher container in one pass,
 * PackNew writes one container chosen by a mode string, and GetLessonName reads only the first
 * record's name.
 */
using Mivinex.OfflineLesson.Utility.Log;
using Mivinex.OfflineLesson.Utility.Enum;
using System;
using System.Collections.Generic;
using System.IO;
using System.Configuration;
using Mivinex.OfflineLesson.PackLib.Provider;

namespace Mivinex.OfflineLesson.PackLib.NewPack
{
    public class Packer : IPack
    {
        /// <summary>
        /// Read from the oldMedia app setting when it is present, otherwise a fixed default
        /// address.
        /// </summary>
        public static readonly string SubmitUrl = ConfigurationManager.AppSettings["oldMedia"] ?? "http://www.xingchen.example/interface/setrelate.asp";

        /// <summary>
        /// Returns the extracted temp paths in record order, so index 0 is the first packed file;
        /// the extracted files stay on disk for the caller.
        /// </summary>
        public static string[] Unpack(string filename)
        {
            List<string> list = new List<string>();
            using (var fsr = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                var i = 0;
                var header = new Header();
                // ReadFrom returning false ends the loop; the same Header instance is reused for
                // every record.
                while (header.ReadFrom(fsr))
                {
                    var strVName = DESFileClass.Decrypt(header.FileName);
                    if (i == 0)
                    {
                        // Only the first record's stored name can carry a '?' suffix, so it is cut
                        // before the extension is taken, e.g. "intro.flv?x=1" becomes "intro.flv".
                        strVName = strVName.Split('?')[0];
                    }
                    // The extension runs from the last '.' and includes the dot, trimmed and
                    // upper-cased, e.g. "a.b.flv" gives ".FLV".
                    string fileExt = strVName.Substring(strVName.LastIndexOf('.')).Trim().ToUpper();
                    // fileName receives the body as it is read; newTexFileName has an extra "t"
                    // before the extension and receives the DES-decrypted copy for records after
                    // the first.
                    string fileName = TempFilePath.TempFileDirectory + TempFilePath.Spechars + Rand.StrChar(4) + Rand.Str(5) + fileExt;
                    string newTexFileName = TempFilePath.TempFileDirectory + TempFilePath.Spechars + Rand.StrChar(4) + Rand.Str(5) + "t" + fileExt;
                    long dblLength = 0;
                    // A stored length of 0 is kept as 0 rather than decoded, mirroring Pack, which
                    // encodes only the lengths of non-empty files.
                    if (header.Length > 0)
                    {
                        dblLength = (long)DESFileClass.DeCode(header.Length);
                    }
                    // New-format bodies go through Encipher.Decrypt with the decoded length;
                    // old-format bodies are copied byte for byte.
                    if (header.NewFormat)
                    {
                        using (var fsw = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                        {
                            Encipher.Decrypt(fsr, dblLength, fsw);
                        }
                    }
                    else
                    {
                        var bytesContent = new byte[dblLength];
                        // Reading the body moves the stream forward to where the next header
                        // begins.
                        fsr.Read(bytesContent, 0, bytesContent.Length);
                        using (var fszsm = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                        {
                            fszsm.Write(bytesContent, 0, bytesContent.Length);
                        }
                    }
                    // Records after the first were EncryptFile'd by Pack, so they are decrypted
                    // into newTexFileName and the intermediate file is deleted. The first record
                    // is returned exactly as written.
                    if (i != 0)
                    {
                        DESFileClass.DecryptFile(fileName, newTexFileName, "YOUR_FILE_KEY");
                        File.Delete(fileName);
                        list.Add(newTexFileName);
                    }
                    else
                    {
                        list.Add(fileName);
                    }
                    i++;
                }
                fsr.Close();
            }
            return list.ToArray();
        }

        /// <summary>
        /// Writes every input into two containers in the same loop. saveFileName gets headers
        /// flagged false with raw bodies, and newEduSaveFileName gets headers flagged true with
        /// Encipher bodies. The first exception is logged and makes the method return false, and
        /// records already written stay in place.
        /// </summary>
        public bool Pack(string saveFileName, string newEduSaveFileName, string[] filePaths)
        {
            try
            {
                // Create applies only to the first record; from the second file on, both
                // containers are opened with Append so the records accumulate.
                var mode = FileMode.Create;
                for (var i = 0; i < filePaths.Length; i++)
                {
                    var fileFullPath = filePaths[i];
                    var strFileName = "";
                    // The '?' suffix is dropped only for opening the file. The header name comes
                    // from filePaths[i], so "dir\\a.flv?x" is stored as "a.flv?x", which is why
                    // Unpack strips '?' from record 0.
                    if (i == 0)
                    {
                        fileFullPath = fileFullPath.Split('?')[0];
                    }
                    else
                    {
                        // Later files are encrypted to a sibling ".temp" file, and both containers
                        // receive that copy; the copy is deleted once both records are written.
                        mode = FileMode.Append;
                        strFileName = fileFullPath + ".temp";
                        DESFileClass.EncryptFile(fileFullPath, strFileName, "YOUR_FILE_KEY");
                        fileFullPath = strFileName;
                    }
                    using (var fsr = new FileStream(fileFullPath, FileMode.Open))
                    using (var fsw = new FileStream(saveFileName, mode, FileAccess.Write))
                    {
                        // The encoded length is that of the bytes written; an empty file keeps a
                        // plain 0, which Unpack treats the same way.
                        var bytesFileContent = new byte[fsr.Length];
                        fsr.Read(bytesFileContent, 0, bytesFileContent.Length);
                        long filelength = 0;
                        if (bytesFileContent.Length > 0)
                        {
                            filelength = (long)DESFileClass.EnCode(bytesFileContent.Length);
                        }
                        var fileName = DESFileClass.Encrypt(Path.GetFileName(filePaths[i]));
                        var header = new Header(fileName, filelength);
                        header.WriteTo(fsw, false);
                        fsw.Write(bytesFileContent, 0, bytesFileContent.Length);
                    }
                    using (var fsr = new FileStream(fileFullPath, FileMode.Open))
                    using (var fsw = new FileStream(newEduSaveFileName, mode, FileAccess.Write))
                    {
                        long filelength = 0;
                        if (fsr.Length > 0)
                        {
                            // The size is rounded up to the next whole multiple of 8, then 232 is
                            // added before encoding. For 100 bytes: 100/8 = 12, +1 = 13, ×8 = 104,
                            // +232 = 336. An exact multiple such as 96 also becomes 104 + 232 =
                            // 336.
                            filelength = (fsr.Length / 8 + 1) * 8;
                            filelength = (long)DESFileClass.EnCode(filelength + 232);
                        }
                        var fileName = DESFileClass.Encrypt(Path.GetFileName(filePaths[i]));
                        var header = new Header(fileName, filelength);
                        // The true flag marks the record as new format, so Unpack routes its body
                        // through Encipher.Decrypt.
                        header.WriteTo(fsw, true);
                        Encipher.Encrypt(fsr, fsw);
                    }
                    if (strFileName != "")
                    {
                        File.Delete(strFileName);
                    }
                    // An input whose path contains ".part1", ignoring case, is deleted after it
                    // has been packed.
                    if (filePaths[i].ToLower().Contains(".part1") && File.Exists(filePaths[i]))
                    {
                        File.Delete(filePaths[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the same record layout as Pack but writes a single container. "plaintext" writes
        /// raw bodies with false-flagged headers, and "des" writes Encipher bodies with
        /// true-flagged headers. The match is case-sensitive: any other value writes no records,
        /// but the per-file ".temp" encryption and the deletions still run.
        /// </summary>
        public bool PackNew(string saveFileName, string encrypt, string[] filePaths)
        {
            try
            {
                var mode = FileMode.Create;
                for (var i = 0; i < filePaths.Length; i++)
                {
                    var fileFullPath = filePaths[i];
                    var strFileName = "";
                    if (i == 0)
                    {
                        fileFullPath = fileFullPath.Split('?')[0];
                    }
                    else
                    {
                        mode = FileMode.Append;
                        strFileName = fileFullPath + ".temp";
                        DESFileClass.EncryptFile(fileFullPath, strFileName, "YOUR_FILE_KEY");
                        fileFullPath = strFileName;
                    }
                    if (encrypt.Equals("plaintext"))
                    {
                        using (var fsr = new FileStream(fileFullPath, FileMode.Open))
                        using (var fsw = new FileStream(saveFileName, mode, FileAccess.Write))
                        {
                            var bytesFileContent = new byte[fsr.Length];
                            fsr.Read(bytesFileContent, 0, bytesFileContent.Length);
                            long filelength = 0;
                            if (bytesFileContent.Length > 0)
                            {
                                filelength = (long)DESFileClass.EnCode(bytesFileContent.Length);
                            }
                            var fileName = DESFileClass.Encrypt(Path.GetFileName(filePaths[i]));
                            var header = new Header(fileName, filelength);
                            header.WriteTo(fsw, false);
                            fsw.Write(bytesFileContent, 0, bytesFileContent.Length);
                        }
                    }
                    if (encrypt.Equals("des"))
                    {
                        using (var fsr = new FileStream(fileFullPath, FileMode.Open))
                        using (var fsw = new FileStream(saveFileName, mode, FileAccess.Write))
                        {
                            long filelength = 0;
                            if (fsr.Length > 0)
                            {
                                filelength = (fsr.Length / 8 + 1) * 8;
                                filelength = (long)DESFileClass.EnCode(filelength + 232);
                            }
                            var fileName = DESFileClass.Encrypt(Path.GetFileName(filePaths[i]));
                            var header = new Header(fileName, filelength);
                            header.WriteTo(fsw, true);
                            Encipher.Encrypt(fsr, fsw);
                        }
                    }
                    if (strFileName != "")
                    {
                        File.Delete(strFileName);
                    }
                    if (filePaths[i].ToLower().Contains(".part1") && File.Exists(filePaths[i]))
                    {
                        File.Delete(filePaths[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message, ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the decrypted name from the first header without reading any body, or an empty
        /// string when no header can be read. Unlike Unpack, the returned name keeps any '?'
        /// suffix.
        /// </summary>
        public static string GetLessonName(string filename)
        {
            using (FileStream fsr = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                var i = 0;
                var header = new Header();
                while (header.ReadFrom(fsr))
                {
                    var strVName = DESFileClass.Decrypt(header.FileName);
                    if (i == 0)
                    {
                        return strVName;
                    }
                    i++;
                }
            }
            return "";
        }
    }
}
