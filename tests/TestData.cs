/*
 * Builds the sample lessons the tests open, each under a fresh GUID-named temp path. Pack runs the
 * library's packer on a copy of clip.mp4, Edu writes an .edu byte by byte, and Cert writes a
 * .cert. The assembly attribute runs tests one at a time, so the static Ui state is never shared
 * by two tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Mivinex.OfflineLesson.PackLib;
using Mivinex.OfflineLesson.PackLib.NewPack;
using Mivinex.OfflineLesson.Utility.Enum;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OfflineLesson.Tests
{
    /// <summary>测试用的课程包：由库自己的打包类打出，.edu 按 AsfMedia 读取的布局拼出</summary>
    public static class TestData
    {
        public static readonly string Dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

        static TestData()
        {
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
        }

        /// <summary>打包到单独的目录（打包会删除输出目录里的其他文件）；讲义按顺序分给各节，默认一份 handout.pdf</summary>
        public static string Pack(VideoFormatType type, string extension, string videoName, bool gb2312Part = false, params string[] handouts)
        {
            string work = Path.Combine(Path.GetTempPath(), "lesson-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(work, "out"));
            string video = Path.Combine(work, videoName);
            File.Copy(Path.Combine(Dir, "clip.mp4"), video);
            string part = Path.Combine(work, "sections.part");
            // Writes one line per section, with the name and second offset split by ?, in GB2312
            // or UTF-8.
            File.WriteAllText(part, "第一节?0\r\n第二节?2\r\n第三节?4\r\n", gb2312Part ? Encoding.GetEncoding("gb2312") : Encoding.UTF8);
            string output = Path.Combine(work, "out", "lesson" + extension);
            // The order is the video with its ?-suffix, then the sections file, then the handouts;
            // with none given, the params array is empty and handout.pdf is used.
            var files = new[] { video + "?ab2026?2027?12?31?23?59", part }.Concat(handouts.Length > 0 ? handouts : new[] { Path.Combine(Dir, "handout.pdf") }).ToArray();
            Assert.True(PackFactory.GetInstance(type).PackNew(output, "des", files));
            return output;
        }

        public static string Edu(string flagAndYear)
        {
            string path = Path.Combine(Path.GetTempPath(), "lesson-" + Guid.NewGuid().ToString("N") + ".edu");
            byte[] asf = File.ReadAllBytes(Path.Combine(Dir, "clip.asf"));
            byte[] pdf = File.ReadAllBytes(Path.Combine(Dir, "handout.pdf"));
            // 制作时间取固定值：为 0 的字段写成 0.0，读包时无法解码
            var made = new DateTime(2026, 5, 12, 10, 30, 0);
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                // The header is ten 8-byte doubles, 80 bytes: a raw 0.0, then the nine values,
                // each EnCode'd except zeros. The ASF and PDF bytes follow with no length prefix.
                writer.Write(0.0);
                foreach (double part in new double[] { made.Year, made.Month, made.Day, made.Hour, made.Minute, 1, asf.Length, 0, pdf.Length })
                {
                    writer.Write(part == 0 ? 0.0 : DESFileClass.EnCode(part));
                }
                writer.Write(asf);
                writer.Write(pdf);
                // The trailer is the handout name, a comma, the encrypted "1234-5-x-" plus
                // flagAndYear, and XXXXXX; Edu("12026") encrypts "1234-5-x-12026".
                writer.Write(Encoding.UTF8.GetBytes("handout.pdf," + DESFileClass.Encrypt("1234-5-x-" + flagAndYear) + "XXXXXX"));
            }
            return path;
        }

        /// <summary>按 DwCert.Decrypt 的格式做一个 .cert（给测试指定的本机码，不是本机的）</summary>
        public static string Cert(string code)
        {
            const string headKey = "CERT_HEAD_KEY_PLACEHOLDER";
            string json = "{\"ver\":\"1\",\"code\":\"" + code + "\",\"course_info\":[{\"course_id\":5,\"start_time\":0,\"end_time\":2000000000}]}";
            string tail = Md5("tail");
            // tail is the 32-char hex MD5 of "tail", and the first 8 hex chars of MD5(headKey +
            // tail) serve as both DES key and IV.
            string key = Md5(headKey + tail).Substring(0, 8);
            var des = new DESCryptoServiceProvider { Key = Encoding.ASCII.GetBytes(key), IV = Encoding.ASCII.GetBytes(key) };
            byte[] plain = Encoding.UTF8.GetBytes(json);
            string source = Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
            byte[] body = Encoding.UTF8.GetBytes(Md5(headKey + tail + source) + source + tail);
            const byte shift = 7;
            // File layout: the short 10 in machine byte order (the two bytes the tests skip), the
            // shift byte 7, the body XOR 7, then 21 zero bytes.
            var bytes = BitConverter.GetBytes((short)10).Concat(new[] { shift }).Concat(body.Select(b => (byte)(b ^ shift))).Concat(new byte[3 * shift]).ToArray();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cert");
            File.WriteAllBytes(path, bytes);
            return path;
        }

        private static string Md5(string text)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }
    }
}
