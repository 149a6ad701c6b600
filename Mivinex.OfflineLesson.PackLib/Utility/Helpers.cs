using System;
using System.IO;
using System.Text;
using log4net;

namespace Mivinex.OfflineLesson.Utility.Log
{
    /// <summary>
    /// 日志（log4net）
    /// </summary>
    public static class Logger
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Logger));

        public static void Error(string message, Exception exception)
        {
            Log.Error(message, exception);
        }
    }
}

namespace Mivinex.OfflineLesson.Utility.Helper
{
    public static class TxtHelper
    {
        /// <summary>
        /// 写文本文件
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="text">内容</param>
        /// <param name="overwrite">true 覆盖原文件，false 追加到末尾</param>
        public static void WriteToFile(string path, string text, bool overwrite)
        {
            if (overwrite)
            {
                File.WriteAllText(path, text, Encoding.UTF8);
            }
            else
            {
                File.AppendAllText(path, text, Encoding.UTF8);
            }
        }
    }
}
