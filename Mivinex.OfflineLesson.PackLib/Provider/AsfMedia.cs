/*
 * Reads a packed ASF lesson and unpacks it into temp files. The file holds a header of DES-encoded
 * doubles, then the ASF video, the handout files and a trailing comma-separated text. Read first
 * takes the creation date, the handout count and sizes and the video length. It then reads the
 * handout names and the trailing lesson tag, and checks the tag against the certificate before
 * anything is extracted. After that it writes out the video, builds titles from the video's
 * markers and extracts each handout, pairing handout i with title i. Each extracted path is
 * written, DES-encrypted, to the PartName file.
 */
using System;
using System.Collections.Generic;
using Mivinex.OfflineLesson.PackLib.model;
using System.IO;
using Microsoft.VisualBasic;
using Mivinex.OfflineLesson.PackLib.Provider;
using System.Text;
using Mivinex.OfflineLesson.Utility.Media;
using Mivinex.OfflineLesson.Utility.Helper;

namespace Mivinex.OfflineLesson.PackLib.Provider
{
    public class AsfMedia : BaseMedia
    {
        public AsfMedia(Cert cert)
            : base(cert)
        {
        }

        /// <summary>
        /// Returns null with _errorCode set to 1001 when the date is unreadable, null with the
        /// check result when playing is refused, and otherwise the MediaFile with _errorCode set to
        /// that result (1).
        /// </summary>
        public override MediaFile Read(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new Exception("文件不存在。");
            }
            // The PartName file is created empty if it is missing, so later TxtHelper writes have
            // a file to go to.
            if (!File.Exists(PartName))
            {
                File.CreateText(PartName).Close();
            }
            double dblTotalSize = 0;
            using (var fsr = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                using (var br = new BinaryReader(fsr))
                {
                    br.BaseStream.Seek(0, SeekOrigin.Begin);
                    string strDate = GetCreateTime(br);
                    DateTime dtTemp;
                    if (DateTime.TryParse(strDate, out dtTemp) == false)
                    {
                        _errorCode = 1001;
                        return null;
                    }
                    //asf_number。在视频文件中的第48字节处开始
                    br.BaseStream.Seek(48, SeekOrigin.Begin);
                    // The count and every size in the table are stored as encoded doubles; DeCode
                    // restores them before they are truncated to int.
                    int intCount = (int)DESFileClass.DeCode(br.ReadDouble());
                    double[] dblFileSize = new double[intCount];
                    for (var i = 0; i < intCount; i++)
                    {
                        // The size table starts at byte 72, one 8-byte value per handout. With 3
                        // handouts the sizes sit at 72, 80 and 88, and the video starts at 96.
                        br.BaseStream.Seek(64 + (i + 1) * 8, SeekOrigin.Begin);
                        dblFileSize[i] = (int)DESFileClass.DeCode(br.ReadDouble());
                        dblTotalSize = dblTotalSize + dblFileSize[i];
                    }
                    double dblAsfSize = GetAsfLength(br);
                    string[] strfileNames = GetHandOutFileNameCollection(dblTotalSize, fsr, br, intCount, dblAsfSize);
                    // The trailing text starts right after the last handout, at 72 + count×8 +
                    // video length + total handout size. For example, 3 handouts of 100 bytes and
                    // a 1000-byte video give 96 + 1000 + 300 = 1396.
                    var pos = Convert.ToInt32(dblTotalSize + dblAsfSize + intCount * 8 + 64 + 8);
                    br.BaseStream.Seek(pos, SeekOrigin.Begin);
                    string strLesNam = GetVideoLessonName(dblTotalSize, br, intCount, dblAsfSize);
                    int validState;
                    if (Strings.Len(strLesNam) < 8)
                    {
                        validState = 1002;
                    }
                    // The last six characters of the trailing text are dropped before the lesson
                    // tag is parsed.
                    strLesNam = Strings.Left(strLesNam, Strings.Len(strLesNam) - 6);
                    string[] strItem;
                    strLesNam = CheckVideoCanPlay(strDate, strLesNam, out validState, out strItem);
                    // Only 1 means the lesson may be played; the check runs before the video or
                    // the handouts are written.
                    if (validState != 1)
                    {
                        _errorCode = validState;
                        return null;
                    }
                    var intLesson = Conversion.Val(strItem[0]);
                    var intClass = Conversion.Val(strItem[1]);
                    var intYear = Conversion.Val(Strings.Mid(strLesNam, 2));
                    var mediaFile = new MediaFile();
                    byte[] bytesContent;
                    string lessonName;
                    string asfVideoName;
                    string fileStr;
                    // Runs before CreatePartInfo, because the titles come from markers in the
                    // extracted video file.
                    CreateASFFile(br, intCount, dblAsfSize, mediaFile, out bytesContent, out lessonName, out asfVideoName, out fileStr);
                    CreatePartInfo(strfileNames, mediaFile, lessonName, asfVideoName);
                    ValidationImgPath();
                    if (strfileNames.Length <= 0)
                    {
                        return null;
                    }
                    // Runs last, because it fills in Path on the titles that CreatePartInfo built.
                    CreateHandOut(ref dblTotalSize, br, intCount, dblFileSize, dblAsfSize, strfileNames, mediaFile, ref bytesContent, ref lessonName, ref fileStr);
                    _errorCode = validState;
                    return mediaFile;
                }
            }
        }

        /// <summary>
        /// Builds "a-b-c d:e" text from five encoded doubles at bytes 8, 16, 24, 32 and 40, each
        /// formatted with the invariant culture. For example, values 2020, 5, 1, 9 and 30 give
        /// "2020-5-1 9:30".
        /// </summary>
        private static string GetCreateTime(BinaryReader br)
        {
            br.BaseStream.Seek(8, SeekOrigin.Begin);
            string strTime;
            strTime = DESFileClass.DeCode(br.ReadDouble()).ToString(System.Globalization.CultureInfo.InvariantCulture).Trim();
            br.BaseStream.Seek(16, SeekOrigin.Begin);
            strTime = strTime + "-" + DESFileClass.DeCode(br.ReadDouble()).ToString(System.Globalization.CultureInfo.InvariantCulture).Trim();
            br.BaseStream.Seek(24, SeekOrigin.Begin);
            strTime = strTime + "-" + DESFileClass.DeCode(br.ReadDouble()).ToString(System.Globalization.CultureInfo.InvariantCulture).Trim();
            br.BaseStream.Seek(32, SeekOrigin.Begin);
            strTime = strTime + " " + DESFileClass.DeCode(br.ReadDouble()).ToString(System.Globalization.CultureInfo.InvariantCulture).Trim();
            br.BaseStream.Seek(40, SeekOrigin.Begin);
            strTime = strTime + ":" + DESFileClass.DeCode(br.ReadDouble()).ToString(System.Globalization.CultureInfo.InvariantCulture).Trim();
            return strTime;
        }

        private string GetVideoLessonName(double dblTotalSize, BinaryReader br, int intCount, double dblAsfSize)
        {
            // Reads from the current position to the end of the stream. The whole tail, names and
            // tag together, is decoded with the system default code page and also kept in
            // _lessonName.
            int intLength = (int)br.BaseStream.Length - Convert.ToInt32(8 + dblTotalSize + dblAsfSize + intCount * 8 + 64);
            byte[] bytesContent = new byte[intLength];
            br.Read(bytesContent, 0, bytesContent.Length);
            string strLesNam = Encoding.Default.GetString(bytesContent);
            _lessonName = strLesNam;
            return strLesNam;
        }

        private static string[] GetHandOutFileNameCollection(double dblTotalSize, FileStream fsr, BinaryReader br, int intCount, double dblAsfSize)
        {
            //讲义名称
            var pos1 = Convert.ToInt32(dblTotalSize + dblAsfSize + intCount * 8 + 33);
            br.BaseStream.Seek(pos1, SeekOrigin.Begin);
            var pos2 = Convert.ToInt32(dblTotalSize + dblAsfSize + intCount * 8 + 64 + 8);
            br.BaseStream.Seek(pos2, SeekOrigin.Begin);
            //文件名称
            byte[] bytesContent = br.ReadBytes((int)fsr.Length - (int)(dblTotalSize + dblAsfSize + intCount * 8 + 33));
            string strfileName = Encoding.Default.GetString(bytesContent);
            int pintPos = strfileName.LastIndexOf(',');
            strfileName = strfileName.Substring(0, Math.Max(pintPos, 0));
            string[] strfileNames = strfileName.Split(',');
            return strfileNames;
        }

        private static double GetAsfLength(BinaryReader br)
        {
            br.BaseStream.Seek(56, SeekOrigin.Begin);
            double dblAsfSize = (int)DESFileClass.DeCode(br.ReadDouble());
            return dblAsfSize;
        }

        private string CheckVideoCanPlay(string strDate, string strName, out int splitFile, out string[] strItem)
        {
            // Only the text after the last comma is the encrypted tag; Mid and InStrRev count from
            // 1.
            if (Strings.InStrRev(strName, ",", -1, CompareMethod.Binary) > 0)
            {
                strName = Strings.Mid(strName, Strings.InStrRev(strName, ",", -1, CompareMethod.Binary) + 1);
            }
            strName = DESFileClass.Decrypt(strName);
            // The decrypted tag is split on '-'; item 0 gives the lesson number and item 1 the
            // class.
            strItem = Strings.Split(strName, "-");
            if (Information.UBound(strItem, 1) < 2)
            {
                splitFile = 1004;
            }
            // The tag's last five characters are a flag digit and four more digits. A flag of '1'
            // allows playing without any certificate check. Otherwise the four digits go to
            // CheckLesson as the year, e.g. "02024" gives flag '0' and 2024.
            strName = Strings.Right(strName, 5);
            if (Strings.Left(strName, 1) == "1")
            {
                splitFile = 1;
            }
            else
            {
                splitFile = CheckLesson(GetInteFromStr(strItem[0]), Convert.ToInt32(Conversion.Val(strItem[1])), Convert.ToInt32(Conversion.Val(Strings.Mid(strName, 2))), Convert.ToDateTime(strDate));
            }
            return strName;
        }

        private void CreateASFFile(BinaryReader br, int intCount, double dblAsfSize, MediaFile mediaFile, out byte[] bytContent, out string lessonName, out string asfVideoName, out string fileStr)
        {
            // The video starts right after the size table and is copied whole into a random ".ASF"
            // file in the temp directory. That path becomes both Path and FileName of the
            // MediaFile.
            br.BaseStream.Seek(intCount * 8 + 72, SeekOrigin.Begin);
            bytContent = br.ReadBytes((int)dblAsfSize);
            lessonName = TempFilePath.TempFileDirectory + TempFilePath.Spechars + Rand.StrChar(4) + Rand.Str(5) + ".ASF";
            asfVideoName = lessonName;
            using (var fs = new FileStream(lessonName, FileMode.Create, FileAccess.Write))
            {
                fs.Write(bytContent, 0, bytContent.Length);
                fs.Close();
                HandoutList.Add(lessonName);
                mediaFile.Path = lessonName;
                mediaFile.FileName = lessonName;
                fileStr = DESFileClass.Encrypt(lessonName) + "\r\n";
                TxtHelper.WriteToFile(PartName, fileStr, false);
            }
        }

        private static void ValidationImgPath()
        {
            var strImgs = TempFilePath.TempFileDirectory + TempFilePath.ImgsDirectory;
            if (!Directory.Exists(strImgs))
            {
                Directory.CreateDirectory(strImgs);
            }
        }

        private void CreatePartInfo(string[] strfileNames, MediaFile mediaFile, string lessonName, string asfVideoName)
        {
            if (File.Exists(asfVideoName))
            {
                // Each marker read from the extracted video becomes one title, named after the
                // marker and placed at its time in seconds.
                AsfMakerReader reader = new AsfMakerReader();
                var result = new Dictionary<int, AsfMaker>();
                // Read failures are swallowed and leave the empty dictionary, so processing falls
                // through to the single default title.
                try
                {
                    result = reader.Read(asfVideoName);
                }
                catch
                {
                }
                if (result != null && result.Count > 0)
                {
                    foreach (var easf in result)
                    {
                        var mtemp = new Title
                        {
                            TitleName = easf.Value.Name,
                            Time = easf.Value.TimeSpan.TotalSeconds,
                            Path = ""
                        };
                        mediaFile.TitleList.Add(mtemp);
                        HandoutList.Add(lessonName);
                    }
                }
                else if (strfileNames.Length > 0)
                {
                    // Used only when the video has no markers but there are handout names: one
                    // title meaning "Section 1", at time 0.
                    var mtemp = new Title
                    {
                        TitleName = "第1节",
                        Time = 0,
                        Path = ""
                    };
                    mediaFile.TitleList.Add(mtemp);
                }
                // Keeps titles that have a positive time or a non-empty name, so a marker at 0
                // with an empty name is dropped.
                var titleLst = new List<Title>();
                for (var i = 0; i < mediaFile.TitleList.Count; i++)
                {
                    if (mediaFile.TitleList[i].Time > 0 || !string.IsNullOrEmpty(mediaFile.TitleList[i].TitleName))
                    {
                        titleLst.Add(mediaFile.TitleList[i]);
                    }
                }
                mediaFile.TitleList = titleLst;
            }
        }

        private void CreateHandOut(ref double dblTotalSize, BinaryReader br, int intCount, double[] dblFileSize, double dblAsfSize, string[] strfileNames, MediaFile mediaFile, ref byte[] bytContent, ref string lessonName, ref string fileStr)
        {
            for (var i = 0; i < intCount; i++)
            {
                // The offset of handout i is the sum of sizes 0 to i-1 after the video, e.g. sizes
                // 100 and 200 put handout 2 at the end of the video + 300.
                dblTotalSize = 0;
                for (var k = 1; k <= i; k++)
                {
                    dblTotalSize = dblTotalSize + dblFileSize[k - 1];
                }
                // Stops once there are fewer names than counted handouts; empty names are skipped
                // after their bytes have been read.
                if (i >= strfileNames.Length)
                {
                    return;
                }
                var pos = Convert.ToInt32(8 + intCount * 8 + dblAsfSize + dblTotalSize + 64);
                br.BaseStream.Seek(pos, SeekOrigin.Begin);
                bytContent = br.ReadBytes((int)dblFileSize[i]);
                string strName = strfileNames[i];
                if (string.IsNullOrEmpty(strName))
                {
                    continue;
                }
                // Handouts keep their original file name, lower-cased, in the temp directory,
                // except .htm and .html files, which get a random prefix. Doubled backslashes are
                // then collapsed.
                lessonName = (TempFilePath.TempFileDirectory + Path.GetFileName(strfileNames[i])).ToLower();
                if (lessonName.EndsWith("html") || lessonName.EndsWith("htm"))
                {
                    lessonName = TempFilePath.TempFileDirectory + TempFilePath.Spechars + Rand.StrChar(4) + Rand.Str(5) + Path.GetFileName(strfileNames[i]);
                }
                lessonName = lessonName.Replace("\\\\", "\\");
                using (var fs = new FileStream(lessonName, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(bytContent, 0, bytContent.Length);
                    fs.Close();
                    // Handout i is attached to title i only when that title exists. Handouts
                    // beyond the title count are written to disk but neither linked nor recorded
                    // in PartName.
                    if (i < mediaFile.TitleList.Count)
                    {
                        mediaFile.TitleList[i].Path = lessonName;
                        fileStr = DESFileClass.Encrypt(lessonName) + "\r\n";
                        TxtHelper.WriteToFile(PartName, fileStr, false);
                    }
                }
            }
        }
    }
}
