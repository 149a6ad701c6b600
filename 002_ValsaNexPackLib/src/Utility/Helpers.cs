using System;
using System.IO;
using System.Text;
using log4net;
using Mivinex.OfflineLesson.ApiLib;
using Mivinex.OfflineLesson.Utility.Enum;
using Mivinex.OfflineLesson.Utility.Lesson;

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

namespace Mivinex.OfflineLesson.PackLib.Provider
{
    /// <summary>
    /// 临时文件名用的随机串
    /// </summary>
    public static class Rand
    {
        private static readonly Random Random = new Random();

        private static string Pick(string chars, int length)
        {
            var sb = new StringBuilder(length);
            lock (Random)
            {
                for (int i = 0; i < length; i++)
                {
                    sb.Append(chars[Random.Next(chars.Length)]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 随机字母
        /// </summary>
        public static string StrChar(int length)
        {
            return Pick("abcdefghijklmnopqrstuvwxyz", length);
        }

        /// <summary>
        /// 随机数字
        /// </summary>
        public static string Str(int length)
        {
            return Pick("0123456789", length);
        }
    }
}

namespace Mivinex.OfflineLesson.ApiLib
{
    /// <summary>
    /// 课程包读取接口
    /// </summary>
    public interface IPackageInfoReader
    {
        /// <summary>
        /// 读包失败时的错误信息
        /// </summary>
        string ErrorInfo { get; set; }

        /// <summary>
        /// 按照访问权限读包
        /// </summary>
        PackageStatus ReadAccessValidation(string path, out PackageInfo packageInfo);
    }
}

namespace Mivinex.OfflineLesson.PackLib
{
    /// <summary>
    /// 课程包读取工厂
    /// </summary>
    public static class PackageReaderFactory
    {
        public static IPackageInfoReader GetInstance()
        {
            return new DecompressFile();
        }
    }
}
