/*
 * Reads a packed lesson and returns its video, section titles and PDF handouts. The lesson name
 * from the package must have at least seven "?"-separated parts, which yield the code list, showId
 * and an end time for CheckLessonPlayRule. Unpacking happens only when that check returns 1. The
 * unpacked files are then walked in array order: a .MP4 or .FLV becomes the media path, .PART
 * lines are buffered as titles, and each PDF is added as a handout and takes any buffered titles.
 * Every existing unpacked path is encrypted into PartName, and TempFilePath supplies the temp
 * folder where the images directory is created.
 */
using Mivinex.OfflineLesson.PackLib.model;
using Mivinex.OfflineLesson.PackLib.NewPack;
using Mivinex.OfflineLesson.Utility.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace Mivinex.OfflineLesson.PackLib.Provider
{
    public class FlvMedia : BaseMedia
    {
        public FlvMedia(Cert cert)
            : base(cert)
        {
        }

        /// <summary>
        /// Returns an empty MediaFile when the lesson name is missing, malformed or has an
        /// unparsable time, null when the rule check fails, and otherwise the unpacked media.
        /// </summary>
        public override MediaFile Read(string path)
        {

            MediaFile media = null;
            // The handout list is cleared first so that entries from a previously read package
            // don't carry over into this one.
            HandoutList.Clear();
            _lessonName = Packer.GetLessonName(path);
            if (string.IsNullOrEmpty(_lessonName))
            {
                return new MediaFile();
            }
            string[] justSplit = _lessonName.Split(new string[] { "?" }, StringSplitOptions.None);
            // Indexes 0 through 6 are read below, so a name with fewer than seven parts is
            // rejected.
            if (justSplit.Length <= 6)
            {
                return new MediaFile();
            }
            string[] cont = justSplit[0].Split(new string[] { "-" }, StringSplitOptions.None);
            string showId = justSplit[1];
            // Parts 2 to 6 are joined as a date and time, e.g. parts "A","B","C","D","E" give
            // "A-B-C D:E", which TryParse must accept.
            string endTime = justSplit[2] + "-" + justSplit[3] + "-" + justSplit[4] + " " + justSplit[5] + ":" + justSplit[6];

            DateTime now = DateTime.Now;
            // TryParse overwrites the DateTime.Now default, so "now" actually holds the lesson's
            // parsed end time when it is passed to CheckLessonPlayRule.
            if (!DateTime.TryParse(endTime, out now))
            {
                return new MediaFile();
            }

            _errorCode = CheckLessonPlayRule(showId, cont, now);
            //如果临时路径为空，不能继续
            if (string.IsNullOrEmpty(TempPath))
            {
                // 999 replaces whatever the rule check returned, so an empty TempPath always skips
                // the unpacking branch below.
                _errorCode = 999;
            }
            // GetTempPath ends with a directory separator, so plain concatenation gives the images
            // folder inside the temp directory.
            string imgsFolder = TempFilePath.TempFileDirectory + TempFilePath.ImgsDirectory;
            if (!Directory.Exists(imgsFolder))
            {
                Directory.CreateDirectory(imgsFolder);
            }
            // Only code 1 unpacks; any other code leaves media null, and Read then returns null.
            if (1 == _errorCode)
            {
                media = new MediaFile();
                string writeall = "";
                if (PartName != null && !File.Exists(PartName))
                {
                    // Close releases the new empty file's handle so the write at the end can open
                    // it.
                    File.CreateText(PartName).Close();
                }
                string[] resultFiles = Packer.Unpack(path);
                media.TitleList = new List<Title>();
                List<string> titles = new List<string>();
                if (resultFiles == null || resultFiles.Length == 0)
                {
                    // When nothing is unpacked, the media is returned with an empty title list and
                    // PartName is not written.
                    return media;
                }
                foreach (string fstring in resultFiles)
                {

                    if (!string.IsNullOrEmpty(fstring))
                    {
                        if (fstring.Contains("."))
                        {
                            if (File.Exists(fstring))
                            {
                                // Each existing unpacked path, whatever its type, becomes one
                                // encrypted, CRLF-terminated line for PartName.
                                writeall += DESFileClass.Encrypt(fstring) + "\r\n";
                                string extension = new FileInfo(fstring).Extension.Trim().ToUpper();
                                if (extension == ".MP4" || extension == ".FLV")
                                {
                                    // If several videos are unpacked, the last one in array order
                                    // wins.
                                    media.Path = fstring;
                                    media.FileName = fstring;
                                }
                                if (extension == ".PART")
                                {
                                    // Each line of a .PART file is read as gb2312 text and kept in
                                    // titles until the next PDF consumes it.
                                    StreamReader sr = new StreamReader(fstring, System.Text.Encoding.GetEncoding("gb2312"));
                                    string strs;
                                    while ((strs = sr.ReadLine()) != null)
                                    {
                                        titles.Add(strs);

                                    }
                                    sr.Close();
                                }
                                if (extension == ".PDF")
                                {
                                    if (!HandoutList.Contains(fstring))
                                    {
                                        HandoutList.Add(fstring);
                                    }
                                    // Titles bind to the first PDF that follows their .PART file
                                    // in array order, so a PDF before any .PART gets no titles;
                                    // clearing afterwards keeps them off later PDFs.
                                    if (titles.Count != 0)
                                    {
                                        for (int i = 0; i < titles.Count; i++)
                                        {
                                            string[] strs1 = titles[i].Split(new string[] { "?" }, StringSplitOptions.None);
                                            // A line needs at least one "?" separating the name
                                            // from the time; other lines are skipped.
                                            if (strs1.Length > 1)
                                            {
                                                // The time is parsed as a double and rounded to the
                                                // nearest int, with ties to even, e.g. "Intro?12.7"
                                                // gives 13; a non-numeric time throws
                                                // FormatException out of Read.
                                                Title title = new Title
                                                {
                                                    TitleName = strs1[0],
                                                    Time = Convert.ToInt32(Convert.ToDouble(strs1[1])),
                                                    Path = fstring
                                                };
                                                media.TitleList.Add(title);

                                            }
                                        }
                                        titles.Clear();
                                    }
                                }

                            }
                        }
                    }
                }
                TxtHelper.WriteToFile(PartName, writeall, true);
            }
            // A video path longer than one character with no titles still gets one default section
            // at time 0 with no handout path.
            if (media != null && media.Path.Length > 1 && media.TitleList.Count == 0)
            {
                media.TitleList.Add(new Title
                {
                    Path = "",
                    Time = 0,
                    TitleName = "第1节"
                });
            }
            return media;
        }
    }

    /// <summary>
    /// Holds static, read-only locations: the system temp folder, the "images" subfolder name and
    /// the Spechars value.
    /// </summary>
    public class TempFilePath
    {
        private static string _spechars = "temp~~";

        private static string _imgsDirectory = "images";

        private static string _tempFileDirectory = System.IO.Path.GetTempPath();

        public static string Spechars
        {
            get
            {
                return _spechars;
            }
        }

        public static string ImgsDirectory
        {
            get 
            {
                return _imgsDirectory;
            }
        }

        public static string TempFileDirectory
        {
            get
            {
                return _tempFileDirectory;
            }
        }


    }

}
