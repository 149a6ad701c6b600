/*
 * Packs a main video and its follow-up files. Pack writes two files at once: an old-format pack at
 * saveFileName holding the plain bytes, and a new-format pack at newEduSaveFileName whose contents
 * pass through Encipher.Encrypt. Each entry is a Header with the name scrambled by
 * DESFileClass.Encrypt and the length padded by EnCode, followed by the data; the first file
 * creates each pack and later files are appended. PackNew writes a single pack, choosing plain or
 * encrypted entries by its encrypt argument. Afterwards both methods delete every file in the save
 * folder not ending in .edu, .eduf or .edu4, and they log any exception and return false.
 */
using Mivinex.OfflineLesson.Utility.Log;
using System;
using System.Configuration;
using System.IO;

namespace Mivinex.OfflineLesson.PackLib.NewPack
{
    /// <summary>
    /// 新媒体系统视频讲解包打包类
    /// </summary>
    public class Mp4VideoPacker : IPack
    {
        /// <summary>
        /// Read once from the mp4UpMedia app setting, with a built-in fallback address when the
        /// setting is absent.
        /// </summary>
        public static readonly string SubmitUrl = ConfigurationManager.AppSettings["mp4UpMedia"] ?? "http://www.mivinex.example/interface/setMp4relate.asp";

        /// <summary>
        /// 打包
        /// </summary>        
        /// <param name="saveFileName">打包文件名称（包含路径）</param>
        /// <param name="newEduSaveFileName">新版包文件</param>
        /// <param name="filePaths">文件路径</param>
        /// <returns>包文件的路径名</returns>
        public bool Pack(string saveFileName, string newEduSaveFileName, string[] filePaths)
        {
            try
            {
                var tempfile = "";
                var currentMode = FileMode.Create;
                for (var i = 0; i < filePaths.Length; i++)//主续文件
                {
                    tempfile = filePaths[i];
                    if (i == 0)
                    {
                        // The first path may carry a query part after '?', which is cut off before
                        // opening the file. The header name below uses the untrimmed path, and
                        // UnPackFiles strips the query again for entry 0.
                        tempfile = tempfile.Split(new char[] { '?' })[0];
                    }
                    else
                    {
                        // From the second file on, entries are appended to the packs created by
                        // the first.
                        currentMode = FileMode.Append;
                    }
                    // Paths that do not exist are skipped without any error.
                    if (File.Exists(tempfile))
                    {
                        using (var offs = new FileStream(tempfile, FileMode.Open, FileAccess.Read, FileShare.None))//内容文件打开
                        {
                            using (var newFs = new FileStream(saveFileName, currentMode, FileAccess.Write))//内容文件打开
                            {
                                // The whole file is read into memory and written as one block
                                // after its header.
                                var buffer = new byte[offs.Length];
                                offs.Read(buffer, 0, buffer.Length);
                                long realLength = 0;
                                if(buffer.Length>0)
                                {
                                    // Empty files keep length 0, which CalFileLength also maps
                                    // back to 0.
                                    realLength = (long)DESFileClass.EnCode(buffer.Length);
                                }
                                string fileName = DESFileClass.Encrypt(Path.GetFileName((filePaths[i])));
                                var header = new Header(fileName, realLength);
                                header.WriteTo(newFs);
                                newFs.Write(buffer, 0, buffer.Length);
                            }
                        }
                        using(var offs = new FileStream(tempfile, FileMode.Open, FileAccess.Read, FileShare.None))
                        {
                            using (var newFs = new FileStream(newEduSaveFileName, currentMode, FileAccess.Write))//内容文件打开
                            {
                                long realLength = 0;
                                if (offs.Length > 0)
                                {
                                    // Predicts the encrypted size by rounding up to the next
                                    // multiple of 8, always adding a block: 1000 gives 1008 and
                                    // 1024 gives 1032. That value plus 232 is what gets encoded.
                                    realLength = (offs.Length / 8 + 1) * 8;
                                    Console.WriteLine("预计加密后数据长度"+realLength);
                                    realLength = (long)DESFileClass.EnCode(realLength + 232);
                                }
                                string fileName = DESFileClass.Encrypt(Path.GetFileName((filePaths[i])));
                                var header = new Header(fileName, realLength);
                                // Passing true adds the FORMAT prefix, so UnPackFiles sends this
                                // entry to Encipher.Decrypt.
                                header.WriteTo(newFs,true);
                                Encipher.Encrypt(offs, newFs);                               
                            }
                        }
                       
                    }
                }
                var fi = new FileInfo(saveFileName);
                // Cleans the pack's folder; only files ending in .edu4, .eduf or .edu are kept.
                var fileArr = Directory.GetFiles(fi.Directory.FullName);
                for (var i = 0; i < fileArr.Length; i++)
                {
                    if (File.Exists(fileArr[i]))
                    {
                        if (!CheckFileDeleteValidate(i, fileArr))
                        {
                            File.Delete(fileArr[i]);
                        }
                    }
                }
                return true;
            }
            catch (IOException ex)
            {
                Logger.Error(saveFileName + "打包过程中需要的文件被打开，请关闭文件在进再进行打包，或者检查文件是否完整", ex);
                return false;
            }
            catch(Exception oex){              
                Logger.Error(oex.Message, oex);
                return false;
            }
        }
        /// <summary>
        /// 打包
        /// </summary>
        /// <param name="saveFileName">打包文件名称（包含路径）</param>
        /// <param name="encrypt">加密类型</param>
        /// <param name="filePaths">文件路径</param>
        /// <returns>包文件的路径名</returns>
        public bool PackNew(string saveFileName, string encrypt, string[] filePaths)
        {
            try
            {
                var tempfile = "";
                var currentMode = FileMode.Create;
                for (var i = 0; i < filePaths.Length; i++)//主续文件
                {
                    tempfile = filePaths[i];
                    if (i == 0)
                    {
                        tempfile = tempfile.Split(new char[] { '?' })[0];
                    }
                    else
                    {
                        currentMode = FileMode.Append;
                    }
                    if (File.Exists(tempfile))
                    {
                        // Any encrypt value other than "plaintext" or "des" writes no entries, yet
                        // the cleanup still runs and true is returned.
                        if (encrypt.Equals("plaintext"))
                        {
                            using (var offs = new FileStream(tempfile, FileMode.Open, FileAccess.Read, FileShare.None))//内容文件打开
                            {
                                using (var newFs = new FileStream(saveFileName, currentMode, FileAccess.Write))//内容文件打开
                                {
                                    var buffer = new byte[offs.Length];
                                    offs.Read(buffer, 0, buffer.Length);
                                    long realLength = 0;
                                    if (buffer.Length > 0)
                                    {
                                        realLength = (long)DESFileClass.EnCode(buffer.Length);
                                    }
                                    string fileName = DESFileClass.Encrypt(Path.GetFileName((filePaths[i])));
                                    var header = new Header(fileName, realLength);
                                    header.WriteTo(newFs);
                                    newFs.Write(buffer, 0, buffer.Length);
                                }
                            }
                        }
                        else if(encrypt.Equals("des"))
                        {
                            using (var offs = new FileStream(tempfile, FileMode.Open, FileAccess.Read, FileShare.None))
                            {
                                using (var newFs = new FileStream(saveFileName, currentMode, FileAccess.Write))//内容文件打开
                                {
                                    long realLength = 0;
                                    if (offs.Length > 0)
                                    {
                                        realLength = (offs.Length / 8 + 1) * 8;
                                        Console.WriteLine("预计加密后数据长度" + realLength);
                                        realLength = (long)DESFileClass.EnCode(realLength + 232);
                                    }
                                    string fileName = DESFileClass.Encrypt(Path.GetFileName((filePaths[i])));
                                    var header = new Header(fileName, realLength);
                                    // Same new-format entry as in Pack, written to the single pack
                                    // file.
                                    header.WriteTo(newFs,true);
                                    Encipher.Encrypt(offs, newFs);
                                }
                            }
                        }
                    }
                }
                var fi = new FileInfo(saveFileName);
                var fileArr = Directory.GetFiles(fi.Directory.FullName);
                for (var i = 0; i < fileArr.Length; i++)
                {
                    if (File.Exists(fileArr[i]))
                    {
                        if (!CheckFileDeleteValidate(i, fileArr))
                        {
                            File.Delete(fileArr[i]);
                        }
                    }
                }
                return true;
            }
            catch (IOException ex)
            {
                Logger.Error(saveFileName + "打包过程中需要的文件被打开，请关闭文件在进再进行打包，或者检查文件是否完整", ex);
                return false;
            }
            catch (Exception oex)
            {
                Logger.Error(oex.Message, oex);
                return false;
            }
        }

        /// <summary>
        /// 排除打包最终的视频最终的命名
        /// </summary>
        /// <param name="fileIndex"></param>
        /// <param name="existsFile"></param>
        /// <returns></returns>
        private static bool CheckFileDeleteValidate(int fileIndex, string[] existsFile)
        {
            // Case-insensitive extension check; true means the file is kept.
            return existsFile[fileIndex].ToLower().EndsWith(".edu4") || existsFile[fileIndex].ToLower().EndsWith(".eduf") || existsFile[fileIndex].ToLower().EndsWith(".edu");
        }
    }
}
