/*
 * Removes the temporary files the unpacker leaves behind, meaning every file in
 * TempFilePath.TempFileDirectory whose name contains TempFilePath.Spechars, the marker
 * Mp4VideoUnpack puts in the names it generates.
 */
#region using 声明
using System;
using System.Collections.Generic;
using System.Globalization;
using Mivinex.OfflineLesson.PackLib.Provider;
using Mivinex.OfflineLesson.Utility;
using System.IO;
using Mivinex.OfflineLesson.Utility.Enum;
using Newtonsoft.Json;
using Mivinex.OfflineLesson.Utility.Log;
#endregion

namespace Mivinex.OfflineLesson.PackLib
{
    public class DisposeFile
    {
        //新媒体系统——关闭播放后删除临时文件
        private static readonly string TempPath = TempFilePath.TempFileDirectory;

        /// <summary>
        /// 按照规则删除临时文件夹
        /// </summary>
        /// <returns>删除临时文件是否成功</returns>
        public static bool DeleteTempFile()
        {
            // Returns false only when the folder is missing; otherwise the result is true even if
            // some deletes fail.
            if (!Directory.Exists(TempPath))
                return false;
            // Only the top folder is searched, so the image subfolder and the .js files
            // Mp4VideoUnpack places in the system temp path are not covered.
            var tempFiles = new List<string>(Directory.GetFiles(TempPath, "*" + TempFilePath.Spechars + "*"));
            if(tempFiles.Count >0){
                foreach(string fileName in tempFiles)
                {
                    if(File.Exists(fileName))
                    {
                        try{
                            // A failed delete, such as a file still open in a player, is ignored
                            // so the remaining files are still tried.
                            File.Delete(fileName);
                        }catch(Exception)
                        {
                            
                        }
                    }
                }
            }
            return true;
        }

    }
}
