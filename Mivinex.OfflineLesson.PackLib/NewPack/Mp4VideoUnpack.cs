/*
 * Extracts a pack written by Mp4VideoPacker into the temporary folder and returns the extracted
 * paths in pack order. UnPackFiles reads header after header until one is incomplete, restores
 * each name and length, and writes each entry decrypted through Encipher or copied as-is. Most
 * files get names with TempFilePath.Spechars and random characters; images go to an image
 * subfolder and .js files to the system temp path. Unpack then reads a trailing .part1 entry as a
 * comma-separated name list, renames HTML entries to the HTML name from that list, deletes the
 * .part1 file, and sets is100File when any path ends in .100.
 */
using Mivinex.OfflineLesson.PackLib.Provider;
using Mivinex.OfflineLesson.Utility.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Mivinex.OfflineLesson.PackLib.NewPack
{
    /// <summary>
    /// 新媒体系统视频讲解包解包类
    /// </summary>
    public class Mp4VideoUnpack
    {
        public static string[] Unpack(string filename, out bool is100File)
        {
            is100File = false;
            List<string> fileNameList = UnPackFiles(filename);
            string[] tempList = fileNameList.ToArray();

            string fileName = "";
            // The name list is read only when there are at least two entries and the last ends in
            // .part1; otherwise fileName stays empty.
            if (tempList.Length >= 2 && tempList[tempList.Length - 1].ToLower().EndsWith(".part1"))
            {
                fileName = File.ReadAllText(tempList[tempList.Length - 1]);
            }
            // Split always returns at least one element, so the block below always runs.
            string[] tempListAndExt = fileName.Split(',');
            if (tempListAndExt.Length > 0)
            {
                // Skips the first entry and the last one.
                for (int i = 1; i < tempList.Length - 1; i++)
                {
                    if (File.Exists(tempList[i]))
                    {
                        string saveFileName = (TempFilePath.TempFileDirectory + tempList[i]).ToLower();
                        if (CheckHtmlFileType(saveFileName))
                        {
                            int j = 0;
                            // Finds the first listed name with an .html or .htm extension; every
                            // HTML entry is renamed after that same name, each with its own random
                            // prefix.
                            for (j = 0; j < tempListAndExt.Length; j++)
                            {
                                if (Path.GetExtension(tempListAndExt[j]) == ".html" || Path.GetExtension(tempListAndExt[j]) == ".htm")
                                {
                                    break;
                                }
                            }
                            // With no HTML name in the list, the entry keeps its generated name.
                            if (j == tempListAndExt.Length)
                            {
                                continue;
                            }
                            string tempFilename = TempFilePath.TempFileDirectory + TempFilePath.Spechars + Rand.StrChar(4) + Rand.Str(5) + Path.GetFileName(tempListAndExt[j]);
                            if (File.Exists(tempFilename))
                            {
                                File.Delete(tempFilename);
                            }
                            File.Move(tempList[i], tempFilename);
                            File.Delete(tempList[i]);
                            // The returned array points at the renamed file.
                            tempList[i] = tempFilename;
                        }
                    }
                }
            }
            // The list file is deleted, but its path stays in the returned array.
            if (File.Exists(tempList[tempList.Length - 1]) && tempList[tempList.Length - 1].ToLower().EndsWith("part1"))
            {
                File.Delete(tempList[tempList.Length - 1]);
            }
            foreach (var temp in tempList)
            {
                // Case-sensitive match on ".100".
                if (temp.EndsWith(".100"))
                {
                    is100File = true;
                }
            }
            return tempList;
        }

        /// <summary>
        /// 按照格式解包并保留文件
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private static List<string> UnPackFiles(string filename)
        {
            var filesPath = new List<string>();
            // A missing pack throws instead of returning an empty list.
            if (!File.Exists(filename))
            {
                throw new Exception("文件不存在");
            }
            using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {     
                int index = 0;
                var header = new Header();                
                // Stops at the first incomplete header, which normally means the end of the pack.
                while (header.ReadFrom(fs))
                {                  
                    string realHeaderFileName = DESFileClass.Decrypt(header.FileName);
                    if (index == 0)
                    {
                        // Undoes the query part that Mp4VideoPacker left in the first entry's
                        // name.
                        realHeaderFileName = realHeaderFileName.Split(new char[] { '?' })[0];
                    }
                    // Requires a dot in the name, because LastIndexOf returns -1 without one and
                    // Substring then throws; the extension is uppercased.
                    var extension = realHeaderFileName.Substring(realHeaderFileName.LastIndexOf('.')).Trim().ToUpper();
                    // The Spechars marker lets DisposeFile.DeleteTempFile find this file later;
                    // the index keeps entries apart.
                    var file = TempFilePath.TempFileDirectory + TempFilePath.Spechars + Rand.StrChar(4) + Rand.Str(5) + index + extension;
                    if (CheckFileIsImage(realHeaderFileName))
                    {
                        string imgPath = TempFilePath.TempFileDirectory + TempFilePath.ImgsDirectory + "\\";
                        if (!Directory.Exists(imgPath))
                        {
                            Directory.CreateDirectory(imgPath);
                        }
                        // Images keep their original names, so two entries with the same image
                        // name write to the same file.
                        file = imgPath + Path.GetFileName(realHeaderFileName);
                    }
                    if (CheckJsFile(realHeaderFileName))
                    {
                        file = Path.GetTempPath() + Path.GetFileName(realHeaderFileName);
                    }
                    // Decoded length of the entry's data, which the stream must be advanced past
                    // to reach the next header.
                    long length = CalFileLength(header);
                    byte[] buffer = new byte[length];
                    if (header.NewFormat)
                    {
                        /*********接收到的内容是经过加密的*************/
                        using (FileStream outfs = new FileStream(file, FileMode.Create, FileAccess.Write))
                        {
                            // The loop depends on Encipher.Decrypt leaving fs at the next header
                            // after this entry's length bytes.
                            Encipher.Decrypt(fs, length, outfs);
                        }
                    }
                    else
                    {
                        // Old-format entries are raw bytes; reading length bytes moves fs to the
                        // next header.
                        fs.Read(buffer, 0, buffer.Length);
                        using (var newFs = new FileStream(file, FileMode.Create, FileAccess.Write))
                        {
                            newFs.Write(buffer, 0, buffer.Length);
                            newFs.Close();
                        }
                    }
                    
                    filesPath.Add(file);
                    index++;
                }
            }
            return filesPath;
        }

        #region (可复用的方法)
        private static bool CheckJsFile(string fileName)
        {
            return !string.IsNullOrEmpty(fileName) && fileName.ToLower().EndsWith(".js");
        }

        private static bool CheckFileIsImage(string fileName)
        {
            if (!string.IsNullOrEmpty(fileName))
            {
                return fileName.ToLower().EndsWith(".jpg") || fileName.ToLower().EndsWith(".jpeg") || fileName.ToLower().EndsWith(".gif") || fileName.ToLower().EndsWith(".png");
            }
            return false;
        }

        private static long CalFileLength(Header header)
        {
            long realLength = 0;
            if (header != null && header.Length > 0)
            {
                // Reverses DESFileClass.EnCode; zero or negative stored lengths stay 0, matching
                // empty files.
                realLength = (long)DESFileClass.DeCode(header.Length);
            }
            return realLength;
        }

        private static bool CheckHtmlFileType(string name)
        {
            // Case-sensitive, so callers lowercase the name first.
            return name != null && (name.EndsWith(".html") || name.EndsWith(".htm"));
        }
        #endregion

    }
}
