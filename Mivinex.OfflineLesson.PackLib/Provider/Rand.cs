using System;
using System.Text;

namespace Mivinex.OfflineLesson.PackLib.Provider
{
    /// <summary>
    /// 临时文件名用的随机串
    /// </summary>
    public static class Rand
    {
        /// <summary>
        /// A single shared instance avoids repeated sequences from instances created close
        /// together. Random is not thread-safe, so Pick locks it.
        /// </summary>
        private static readonly Random Random = new Random();

        /// <summary>
        /// Length 0 returns an empty string. A negative length throws from the StringBuilder
        /// constructor.
        /// </summary>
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
