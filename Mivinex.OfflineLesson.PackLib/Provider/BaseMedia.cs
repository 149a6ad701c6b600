/*
 * Base for readers that extract packed lesson media and decide whether the installed certificate
 * allows playing it. The constructor sets PartName to part.part in the application base directory,
 * starts an empty HandoutList, records the system temp path and makes sure the temp images
 * directory exists. Subclasses override Read and set _errorCode and _lessonName, which callers
 * read through ErrorCode and LessonName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualBasic;
using Mivinex.OfflineLesson.PackLib.model;
using Mivinex.OfflineLesson.Utility.Helper;

namespace Mivinex.OfflineLesson.PackLib.Provider
{
    public abstract class BaseMedia
    {
        protected string _lessonName;
        protected DateTime[] _dateEnd;
        protected DateTime[] _dateStart;
        protected int[] _intClass;
        protected int[] _intLesson;
        protected int[] _intYear;
        /// <summary>
        /// Starts at 1, the value Read treats as playable.
        /// </summary>
        protected int _errorCode = 1;
        protected List<string> HandoutList;
        protected string TempPath;

        public int[] IntLesson
        {
            get { return _intLesson; }
            set { _intLesson = value; }
        }

        public int[] IntClass
        {
            get { return _intClass; }
            set { _intClass = value; }
        }

        public int[] IntYear
        {
            get { return _intYear; }
            set { _intYear = value; }
        }

        public DateTime[] Begin
        {
            get { return _dateStart; }
            set { _dateStart = value; }
        }

        public DateTime[] End
        {
            get { return _dateEnd; }
            set { _dateEnd = value; }
        }

        public int ErrorCode
        {
            get { return _errorCode; }
        }

        public string LessonName
        {
            get { return _lessonName; }
        }

        public Cert CertInstance { get; private set; }

        public string PartName { get; private set; }

        protected BaseMedia(Cert cert)
        {
            CertInstance = cert;
            PartName = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\part.part";
            HandoutList = new List<string>();
            TempPath = Path.GetTempPath();
            var strImgs = TempFilePath.TempFileDirectory + TempFilePath.ImgsDirectory;
            if (!Directory.Exists(strImgs))
            {
                Directory.CreateDirectory(strImgs);
            }
        }

        /// <summary>
        /// The base returns null; AsfMedia supplies the real reading.
        /// </summary>
        public virtual MediaFile Read(string filePath)
        {
            return null;
        }

        /// <summary>
        /// Drops one leading non-digit character before parsing, so "L123" gives 123, and yields 0
        /// when parsing fails.
        /// </summary>
        public static int GetInteFromStr(string str)
        {
            int value = 0;
            int.TryParse(str[0] < '0' || str[0] > '9' ? str.Substring(1, str.Length - 1) : str, out value);
            return value;
        }

        /// <summary>
        /// Returns the current _errorCode unchanged when strName is empty or the list has fewer
        /// than two items. Otherwise the lesson comes from list[0], the class from list[1] and the
        /// year from strName's third character on.
        /// </summary>
        public int CheckLessonPlayRule(string strName, string[] list, DateTime dataTime)
        {
            if (string.IsNullOrEmpty(strName) || list == null || list.Length <= 1)
            {
                return _errorCode;
            }
            return CheckLesson(
                GetInteFromStr(list[0]),
                Convert.ToInt32(list[1]),
                Convert.ToInt32(strName.Substring(2)),
                Convert.ToDateTime(dataTime));
        }

        /// <summary>
        /// Returns 1 when the certificate has an unexpired entry for the lesson or the class is
        /// authorized through DwCertMgr, otherwise 0.
        /// </summary>
        public int CheckLesson(int intLesson1, int intClass1, int intYear1, DateTime dateCreate)
        {
            int errcode = 0;
            if (CertInstance != null && CertInstance.CertLessons.Count > 0 && CertInstance.CertLessons.ContainsKey(intLesson1))
            {
                List<CertLesson> certLessons = CertInstance.CertLessons[intLesson1];
                foreach (var certLesson in certLessons)
                {
                    // An entry counts as unexpired until one day after its DateEnd. For example, a
                    // DateEnd at midnight today still plays until midnight tonight, but one at
                    // midnight yesterday does not. Any single matching entry is enough.
                    if (certLesson.DateEnd.AddDays(1).CompareTo(DateTime.Now) >= 0)
                    {
                        errcode = 1;
                    }
                }
            }
            if (errcode == 0 && DwCertMgr.IsLessionAuthrized(intClass1))
                errcode = 1;
            return errcode;
        }
    }
}
