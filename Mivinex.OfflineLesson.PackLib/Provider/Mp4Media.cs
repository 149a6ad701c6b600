/*
 * Reads a packed MP4 lesson and links its video, section titles and course-ware handouts. It uses
 * the same lesson-name parsing and CheckLessonPlayRule call as the FLV reader, then unpacks with
 * Mp4VideoUnpack, which also reports whether the course ware is HTML. Read returns null on any
 * failure. Otherwise readMediaFile picks the video, readPartFile builds the titles, and one of two
 * course-ware readers links titles to handouts: positional assignment of html, htm and pdf files,
 * or anchors into a single HTML file. Every existing unpacked path is finally encrypted into
 * PartName, even when no video was found.
 */
using Mivinex.OfflineLesson.PackLib.model;
using Mivinex.OfflineLesson.PackLib.NewPack;
using Mivinex.OfflineLesson.Utility.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Mivinex.OfflineLesson.PackLib.Provider
{
    public class Mp4Media : BaseMedia
    {
        public Mp4Media(Cert cert)
            : base(cert)
        {

        }

        /// <summary>
        /// 解析文件
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public override MediaFile Read(string path)
        {
            // The handout list is cleared so that earlier packages' entries are kept out;
            // readCourseWareNew clears it again before rebuilding.
            HandoutList.Clear();
            _lessonName = Packer.GetLessonName(path);
            if (string.IsNullOrEmpty(_lessonName))
            {
                return null;
            }

            string[] justSplit = _lessonName.Split(new string[] { "?" }, StringSplitOptions.None);
            // Indexes 0 to 6 are read below, so a name with fewer than seven "?"-parts returns
            // null.
            if (justSplit.Length <= 6)
            {
                return null;
            }

            string[] cont = justSplit[0].Split(new string[] { "-" }, StringSplitOptions.None);
            string showId = justSplit[1];
            // Parts 2 to 6, e.g. "A","B","C","D","E", become "A-B-C D:E"; if TryParse rejects
            // that, Read returns null.
            string endTime = justSplit[2] + "-" + justSplit[3] + "-" + justSplit[4] + " " + justSplit[5] + ":" + justSplit[6];

            DateTime now = DateTime.Now;
            if (!DateTime.TryParse(endTime, out now))
            {
                return null;
            }
            // "now" holds the parsed end time here, not the current time. Unlike the FLV reader,
            // an empty TempPath does not block unpacking.
            _errorCode = CheckLessonPlayRule(showId, cont, now);
            string imgsFolder = TempFilePath.TempFileDirectory + TempFilePath.ImgsDirectory;
            if (!Directory.Exists(imgsFolder))
            {
                Directory.CreateDirectory(imgsFolder);
            }
            // Only code 1 continues, and the images folder is created even when the check fails.
            if (1 != _errorCode)
            {
                return null;
            }
            bool isHtmlCourseWare = false;
            string[] resultFiles = Mp4VideoUnpack.Unpack(path, out isHtmlCourseWare);
            if (resultFiles == null || resultFiles.Length == 0)
            {
                return null;
            }
            MediaFile media = new MediaFile();
            bool isMedia = readMediaFile(media, resultFiles);
            // readPartFile replaces TitleList and adds a placeholder when no lines match, so
            // partCount is at least 1 here and the branch below depends only on whether an .mp4
            // was found.
            int partCount = readPartFile(resultFiles, media);
            if (isMedia && partCount > 0)
            {
                if (isHtmlCourseWare)
                {
                    // An HTML package that contains no .html or .htm file falls back to positional
                    // assignment.
                    string firstHtmlFilePath = GetFirstHtmlFile(resultFiles);
                    if (string.IsNullOrEmpty(firstHtmlFilePath))
                    {
                        readCourseWare(resultFiles, media);
                    }
                    else
                    {
                        readCourseWareNew(media, firstHtmlFilePath);
                    }
                }
                else
                {
                    readCourseWare(resultFiles, media);
                }
            }
            // This runs even when no video was found, so the unpacked file list is always recorded
            // once unpacking returns files.
            writeAllOfWares(resultFiles);

            return media;
        }

        /// <summary>
        /// Matches .mp4 case-insensitively, keeps the last match in array order as the media path,
        /// and returns true if any existing .mp4 was found.
        /// </summary>
        private bool readMediaFile(MediaFile media, string[] resultFiles)
        {
            bool isMedia = false;
            foreach (string fileName in resultFiles)
            {
                if (!string.IsNullOrEmpty(fileName))
                {
                    if (fileName.Contains("."))
                    {
                        if (File.Exists(fileName))
                        {
                            string extName = Path.GetExtension(fileName);
                            if (extName.ToLower() == ".mp4")
                            {
                                media.Path = fileName;
                                media.FileName = fileName;
                                isMedia = true;
                            }
                        }
                    }
                }
            }
            return isMedia;
        }

        private int readPartFile(string[] resultFiles, MediaFile media)
        {
            // Every .part file in the array adds titles, and only lines with exactly two "?"
            // fields count. A blank time becomes 0, and a non-numeric time throws FormatException.
            // StreamReader's default UTF-8 decoding is used here, unlike the gb2312 reading in the
            // FLV reader.
            if (media == null || resultFiles == null)
            {
                return 0;
            }
            media.TitleList = new List<Title>();
            foreach (string fileName in resultFiles)
            {
                if (!string.IsNullOrEmpty(fileName))
                {
                    if (fileName.Contains("."))
                    {
                        if (File.Exists(fileName))
                        {
                            string extName = Path.GetExtension(fileName);
                            if (extName.ToLower() == ".part")
                            {
                                using (StreamReader sr = new StreamReader(fileName))
                                {
                                    string line;
                                    while ((line = sr.ReadLine()) != null)
                                    {
                                        string[] strPart = line.Split(new string[] { "?" }, StringSplitOptions.None);
                                        if (strPart != null && strPart.Length == 2)
                                        {
                                            Title title = new Title();
                                            // Blank names are numbered from the current count,
                                            // e.g. a blank name on the third accepted line becomes
                                            // "第3小节", and "?30.4" on an empty list gives "第1小节"
                                            // with time 30.
                                            title.TitleName = strPart[0].Length == 0 ? string.Format("第{0}小节", (media.TitleList.Count + 1)) : strPart[0];
                                            title.Time = strPart[1].Length == 0 ? 0 : Convert.ToInt32(Convert.ToDouble(strPart[1]));
                                            title.Path = string.Empty;
                                            media.TitleList.Add(title);
                                        }
                                    }
                                    sr.Close();
                                }
                            }
                        }
                    }
                }
            }
            // Because of this placeholder, the method returns at least 1 whenever both arguments
            // are non-null.
            if (media.TitleList.Count == 0) //如果没有节的信息，给出一个虚构节点
            {
                Title title = new Title();
                title.TitleName = string.Format("第{0}小节", (media.TitleList.Count + 1));
                title.Time = 0;
                title.Path = string.Empty;
                media.TitleList.Add(title);
            }
            return media.TitleList.Count;
        }

        //获取课件文件，顺序获取课件文件
        private int readCourseWare(string[] resultFiles, MediaFile media)
        {
            // Handouts are matched to titles by position in array order. For example, with 3
            // titles and 5 html/htm/pdf files, titles 0 to 2 get the first three paths, all five
            // go into HandoutList, and 5 is returned.
            if (media == null || resultFiles == null)
            {
                return 0;
            }
            if (media.TitleList == null || media.TitleList.Count == 0)
            {
                return 0;
            }
            int courseCount = 0;
            foreach (string fileName in resultFiles)
            {
                if (!string.IsNullOrEmpty(fileName))
                {
                    if (fileName.Contains("."))
                    {
                        if (File.Exists(fileName))
                        {
                            string extName = Path.GetExtension(fileName);
                            if (extName.ToLower() == ".html" || extName.ToLower() == ".htm" || extName.ToLower() == ".pdf")
                            {
                                // A duplicate path is not re-added to HandoutList, but it still
                                // takes a title slot and is counted.
                                if (!HandoutList.Contains(fileName))
                                {
                                    HandoutList.Add(fileName);
                                }
                                // Files beyond the title count are listed as handouts but are
                                // attached to no title.
                                if (courseCount >= 0 && courseCount < media.TitleList.Count)
                                {
                                    media.TitleList[courseCount].Path = fileName;
                                }
                                ++courseCount;
                            }
                        }
                    }
                }
            }
            return courseCount;
        }

        /// <summary>
        /// 获取根目录下的有没有html课件
        /// </summary>
        /// <param name="resultFiles"></param>
        /// <returns></returns>
        private string GetFirstHtmlFile(string[] resultFiles)
        {
            // Returns the first .html or .htm in array order, wherever it sits, or string.Empty
            // when there is none.
            foreach (string fileName in resultFiles)
            {
                if (!string.IsNullOrEmpty(fileName) && fileName.Contains(".") && File.Exists(fileName))
                {
                    string extName = Path.GetExtension(fileName);
                    if (extName.ToLower() == ".html" || extName.ToLower() == ".htm")
                    {
                        return fileName;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 读取新课件
        /// 课件part文件是按整个课件时间轴来
        /// </summary>
        /// <param name="media"></param>
        /// <param name="htmlFile"></param>
        private void readCourseWareNew(MediaFile media, string htmlFile)
        {
            if (media.TitleList == null || media.TitleList.Count == 0)
            {
                return;
            }
            // One anchored entry per title replaces the list without a duplicate check, so two
            // titles with the same time produce two identical entries.
            HandoutList.Clear();
            for (int i = 0; i < media.TitleList.Count; i++)
            {
                // For example, htmlFile "a.html" and Time 90 give "a.html#part_90", so each title
                // points at its own anchor in one page.
                string newHtmlFile = htmlFile + "#part_" + media.TitleList[i].Time.ToString();
                HandoutList.Add(newHtmlFile);
                media.TitleList[i].Path = newHtmlFile;
            }
        }

        private void writeAllOfWares(string[] resultFiles)
        {
            // PartName is created empty and closed if missing, so that the write below has a file
            // to open.
            if (PartName != null && !File.Exists(PartName))
            {
                File.CreateText(PartName).Close();
            }
            string writeall = "";
            foreach (string fstring in resultFiles)
            {
                if (!string.IsNullOrEmpty(fstring))
                {
                    if (fstring.Contains("."))
                    {
                        if (File.Exists(fstring))
                        {
                            // Each existing path is encrypted and written as one CRLF-terminated
                            // line, in array order.
                            writeall += DESFileClass.Encrypt(fstring) + "\r\n";
                        }
                    }
                }
            }
            TxtHelper.WriteToFile(PartName, writeall, true);
        }

    }
}
