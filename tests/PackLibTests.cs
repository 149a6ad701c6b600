/*
 * Tests the lesson package library without any UI. Most facts pack a lesson through TestData or
 * write broken bytes, open it with a fresh reader, and compare the status, section names and
 * offsets, and the extracted video and handout bytes with the samples in TestData.Dir. The rest
 * cover certificates and machine codes, the two ciphers, temp-file cleanup and PackageStatusHelper
 * lookups.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Mivinex.OfflineLesson.PackLib;
using Mivinex.OfflineLesson.PackLib.NewPack;
using Mivinex.OfflineLesson.PackLib.Provider;
using Mivinex.OfflineLesson.Utility;
using Mivinex.OfflineLesson.Utility.Enum;
using Mivinex.OfflineLesson.Utility.Lesson;
using Xunit;

namespace OfflineLesson.Tests
{
    public class PackLibTests
    {
        /// <summary>
        /// Asserts the status before returning info, so a wrong status fails here.
        /// </summary>
        private static PackageInfo Read(string path, PackageStatus expected)
        {
            PackageInfo info;
            var reader = PackageReaderFactory.GetInstance();
            Assert.Equal(expected, reader.ReadAccessValidation(path, out info));
            return info;
        }

        [Fact]
        public void Mp4LessonIsPackedAndReadBackWithSectionsAndHandout()
        {
            // The default pack has three sections at 0, 2 and 4 seconds and one handout.pdf on the
            // first section, of type 0 as for any .pdf.
            var video = Read(TestData.Pack(VideoFormatType.Mp4, ".edu4", "clip.mp4"), PackageStatus.Success).LessonList[0].Video;
            Assert.True(File.Exists(video.FilePath));
            Assert.Equal(new[] { "第一节", "第二节", "第三节" }, video.TimelineList.Select(t => t.Comment));
            Assert.Equal(new[] { 0, 2, 4 }, video.TimelineList.Select(t => (int)t.Position.TotalSeconds));
            Assert.Equal(File.ReadAllBytes(Path.Combine(TestData.Dir, "handout.pdf")), File.ReadAllBytes(video.TimelineList[0].Handout.FilePath));
            Assert.Equal(0, video.TimelineList[0].Handout.Type);

            // 中文名的讲义、没有 part1 名单时排在中间的 HTML 讲义、.jpeg 图片
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string html = Path.Combine(dir, "notes.html"), pdf = Path.Combine(dir, "讲义.pdf"), jpeg = Path.Combine(dir, "pic.jpeg");
            File.WriteAllText(html, "<html><body><img src=\"images/pic.jpeg\"></body></html>");
            File.Copy(Path.Combine(TestData.Dir, "handout.pdf"), pdf);
            File.WriteAllText(jpeg, "jpeg");
            // Joined by hand and deleted first, so the File.Exists check passes only if reading
            // writes the image the HTML refers to at exactly this path.
            string image = Path.GetTempPath() + "images" + "\\" + "pic.jpeg";
            File.Delete(image);
            // Handouts follow the order given: the HTML (type 1) lands on the first section and
            // the Chinese-named PDF on the second, with its bytes intact.
            video = Read(TestData.Pack(VideoFormatType.Mp4, ".edu4", "clip.mp4", false, html, pdf, jpeg), PackageStatus.Success).LessonList[0].Video;
            Assert.Equal(new[] { 1, 0 }, video.TimelineList.Take(2).Select(t => t.Handout.Type));
            Assert.Equal(File.ReadAllBytes(pdf), File.ReadAllBytes(video.TimelineList[1].Handout.FilePath));
            Assert.True(File.Exists(image));
        }

        [Fact]
        public void FlvPackerLessonIsReadBackWithHandoutForEverySection()
        {
            // Uses the Flv packer with a GB2312 sections file; the video must equal clip.mp4 byte
            // for byte, and every section reports handout.pdf though only one was packed.
            var video = Read(TestData.Pack(VideoFormatType.Flv, ".eduf", "clip.mp4", true), PackageStatus.Success).LessonList[0].Video;
            Assert.Equal(File.ReadAllBytes(Path.Combine(TestData.Dir, "clip.mp4")), File.ReadAllBytes(video.FilePath));
            Assert.Equal(new[] { "第一节", "第二节", "第三节" }, video.TimelineList.Select(t => t.Comment));
            Assert.All(video.TimelineList, t => Assert.Equal(File.ReadAllBytes(Path.Combine(TestData.Dir, "handout.pdf")), File.ReadAllBytes(t.Handout.FilePath)));

            // 课程信息在小节文件上，讲义排在视频之前
            string dir = Path.Combine(Path.GetTempPath(), "lesson-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "out"));
            File.WriteAllText(Path.Combine(dir, "sections.part"), "第一节?0\r\n第二节?2\r\n", Encoding.GetEncoding("gb2312"));
            string output = Path.Combine(dir, "out", "lesson.eduf");
            // Here the ?-suffix sits on the sections file and handout2.pdf comes before the video,
            // yet the reader must still find clip.mp4 and both sections.
            Assert.True(PackFactory.GetInstance(VideoFormatType.Flv).PackNew(output, "des", new[] { Path.Combine(dir, "sections.part") + "?ab2026?2027?12?31?23?59", Path.Combine(TestData.Dir, "handout2.pdf"), Path.Combine(TestData.Dir, "clip.mp4") }));
            video = Read(output, PackageStatus.Success).LessonList[0].Video;
            Assert.Equal(File.ReadAllBytes(Path.Combine(TestData.Dir, "clip.mp4")), File.ReadAllBytes(video.FilePath));
            Assert.Equal(new[] { "第一节", "第二节" }, video.TimelineList.Select(t => t.Comment));
        }

        [Fact]
        public void AsfLessonTakesItsSectionsFromTheAsfMarkers()
        {
            // Edu packs clip.asf without a sections file, so names and offsets come from markers
            // in that ASF sample; offsets are rounded here, not truncated.
            var video = Read(TestData.Edu("12026"), PackageStatus.Success).LessonList[0].Video;
            Assert.Equal(new[] { "Intro", "Middle", "End" }, video.TimelineList.Select(t => t.Comment));
            Assert.Equal(new[] { 0, 2, 4 }, video.TimelineList.Select(t => (int)Math.Round(t.Position.TotalSeconds)));
            Assert.EndsWith(".ASF", video.FilePath);
        }

        [Fact]
        public void LicensedLessonWithoutCertificateIsRefused()
        {
            // Each path differs from a passing case only in the video file name or the flag string
            // given to Edu, yet both end as an unrecognised file would: UnknownFile, null info and
            // the generic message.
            foreach (var path in new[] { TestData.Pack(VideoFormatType.Mp4, ".edu4", "c1234-5-clip.mp4"), TestData.Edu("02026") })
            {
                var reader = PackageReaderFactory.GetInstance();
                PackageInfo info;
                Assert.Equal(PackageStatus.UnknownFile, reader.ReadAccessValidation(path, out info));
                Assert.Null(info);
                Assert.Equal("无法播放此文件，不可识别的文件格式！", reader.ErrorInfo);
            }
        }

        [Fact]
        public void DamagedOrUnknownPackagesAreNotRead()
        {
            string damaged = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".edu4");
            // The reader throws instead of returning a status for these inputs, so Read never
            // compares the expected status.
            File.WriteAllBytes(damaged, new byte[100]);
            Assert.Equal("mediaFile 不能为空", Assert.Throws<Exception>(() => Read(damaged, PackageStatus.UnknownFile)).Message);
            var ex = Assert.Throws<Exception>(() => Read(Path.Combine(TestData.Dir, "clip.mp4"), PackageStatus.UnknownFile));
            Assert.Equal("无法识别的格式", ex.Message);
        }

        [Fact]
        public void MachineCodeIsDecodedBackToTheHardNumberOfAnOldCertificate()
        {
            var machineCode = new MachineCode();
            string code = machineCode.GetMachineCode("WDC123ABCXYZ");
            string certText = new Certificate().GenerateCertificateString(code, 1, "00010512202601010365", DateTime.Now, DateTime.Now, DateTime.Now);
            // Narrowing each char to its low 8 bits keeps the text intact only while every char is
            // below 256.
            byte[] bytes = certText.Select(c => (byte)c).ToArray();
            string lesson = null, machine = null;
            DateTime created = default(DateTime), imported = default(DateTime), played = default(DateTime);
            Assert.True(Certificate.DecryptLesson(ref bytes, ref lesson, ref machine, ref created, ref imported, ref played));
            // DecryptLesson must give back the exact string passed to GetMachineCode.
            Assert.Equal("WDC123ABCXYZ", machine);
            Assert.Equal("00010512202601010365", lesson);
        }

        [Fact]
        public void CertificatesForAnotherMachineOrDamagedAreRefused()
        {
            var now = DateTime.Now;
            byte[] arrFile = null;
            // A certificate made for a string that is not this machine's must be refused as 非本机证书.
            Assert.True(Certificate.EncryptLesson("OTHERDISK1", 1, "00010512202601010365", now, now, now, ref arrFile));
            string ert = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ert");
            File.WriteAllBytes(ert, arrFile);
            var certificate = new Certificate();
            CertStatus status;
            Assert.False(certificate.CertificateCheckStatus(ert, out status, now));
            Assert.Equal(CertStatus.非本机证书, status);
            // XOR-ing every byte with 0x55 wrecks the file, and the refusal's ErrorInfo then
            // contains 2002.
            File.WriteAllBytes(ert, arrFile.Select(b => (byte)(b ^ 0x55)).ToArray());
            Assert.False(certificate.CertificateCheckStatus(ert, out status, now));
            Assert.Contains("2002", certificate.ErrorInfo);

            DwCertMgr.LoadCertStore();
            string cert = TestData.Cert("zzOtherMachine9");
            // Skip(2) drops the two-byte header that TestData.Cert writes; the decoded JSON proves
            // the file is well formed, so the refusals below do not come from a broken file.
            Assert.Contains("\"code\":\"zzOtherMachine9\"", DwCert.Decrypt(File.ReadAllBytes(cert).Skip(2).ToArray()));
            Assert.False(DwCertMgr.LoadCertFile(cert));
            Assert.False(DwCertMgr.IsLessionAuthrized(5));
        }

        [Fact]
        public void CiphersRoundTripAndCatchDamage()
        {
            string plain = Path.Combine(TestData.Dir, "handout.pdf");
            string encrypted = Path.GetTempFileName(), decrypted = Path.GetTempFileName();
            // GetTempFileName creates both files. The decryption target is pre-filled with zeros
            // so leftover bytes would fail the comparison, and the cipher file is removed so
            // EncryptFile creates it.
            File.WriteAllBytes(decrypted, new byte[5000]);
            File.Delete(encrypted);
            DESFileClass.EncryptFile(plain, encrypted, "key");
            DESFileClass.DecryptFile(encrypted, decrypted, "key");
            Assert.Equal(File.ReadAllBytes(plain), File.ReadAllBytes(decrypted));
            byte[] bytes = File.ReadAllBytes(encrypted);
            // One bit flipped 40 bytes from the end must make decryption throw.
            bytes[bytes.Length - 40] ^= 1;
            File.WriteAllBytes(encrypted, bytes);
            File.Delete(decrypted);
            Assert.ThrowsAny<Exception>(() => DESFileClass.DecryptFile(encrypted, decrypted, "key"));

            var cipher = new MemoryStream();
            long length = Encipher.Encrypt(new MemoryStream(File.ReadAllBytes(plain)), cipher);
            byte[] damaged = cipher.ToArray();
            var output = new MemoryStream();
            // The same length argument is used for the good copy and the damaged one, so only the
            // flipped last byte differs between the calls.
            Encipher.Decrypt(new MemoryStream(damaged), length + 232, output);
            Assert.Equal(File.ReadAllBytes(plain), output.ToArray());
            damaged[damaged.Length - 1] ^= 0xFF;
            Assert.ThrowsAny<CryptographicException>(() => Encipher.Decrypt(new MemoryStream(damaged), length + 232, new MemoryStream()));
        }

        [Fact]
        public void TempFilesAreDeletedByTheirMark()
        {
            // Named with the Spechars mark in TempFileDirectory; DeleteTempFile must remove it and
            // leave an unmarked temp file alone.
            string temp = TempFilePath.TempFileDirectory + TempFilePath.Spechars + Rand.StrChar(4) + Rand.Str(5) + ".PDF";
            string other = Path.GetTempFileName();
            File.WriteAllText(temp, "x");
            Assert.True(DisposeFile.DeleteTempFile());
            Assert.False(File.Exists(temp));
            Assert.True(File.Exists(other));
        }

        [Fact]
        public void PackageStatusRules()
        {
            Assert.Equal(PackageStatus.CerFailure, PackageStatusHelper.GetErrorEnumByPackState(3));
            Assert.Equal("该课件内部格式错误", PackageStatusHelper.GetErrorInfoByErrorCode(10));
            // Handout type is 1 for .htm even with a #part_2 suffix, 0 for .pdf and 2 for .doc.
            Assert.Equal(1, PackageStatusHelper.GetEnumByFileName("/tmp/a.htm#part_2"));
            Assert.Equal(0, PackageStatusHelper.GetEnumByFileName("/tmp/a.pdf"));
            Assert.Equal(2, PackageStatusHelper.GetEnumByFileName("/tmp/a.doc"));
            Assert.Equal((int)VideoType.Adobe_flash, PackageStatusHelper.CheckTypeByFileExpand("/tmp/a.flv", @"c:\a.eduf"));
            // The package name counts too: the same .ASF video is ASF_Old inside h01.edu but
            // VideoOther inside k01.edu.
            Assert.Equal((int)VideoType.ASF_Old, PackageStatusHelper.CheckTypeByFileExpand("/tmp/a.ASF", @"c:\x\h01.edu"));
            Assert.Equal((int)VideoType.VideoOther, PackageStatusHelper.CheckTypeByFileExpand("/tmp/a.ASF", @"c:\x\k01.edu"));
        }
    }
}
