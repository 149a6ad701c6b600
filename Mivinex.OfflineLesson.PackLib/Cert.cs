/*
 * Plain data holders for certificate lessons: a Cert groups lists of CertLesson entries under
 * integer keys, and each CertLesson carries three integer identifiers and a start and end
 * DateTime, with no validation or logic of its own.
 */
namespace Mivinex.OfflineLesson.PackLib
{
    using System;
    using System.Collections.Generic;
    using System.Security.Cryptography;

    public class Cert
    {
        public Dictionary<int, List<CertLesson>> CertLessons { get; set; }

        public Cert()
        {
            // The dictionary is created here, so a new Cert starts empty rather than null and
            // callers can add lists to it at once.
            CertLessons = new Dictionary<int, List<CertLesson>>();
        }
    }

    public class CertLesson
    {
        private int intLesson;
        private int intClass;
        private int intYear;

        /// <summary>
        /// Start and end bound the lesson's period; nothing here checks that the start comes before
        /// the end.
        /// </summary>
        private DateTime dtStart;
        private DateTime dtEnd;



        public int IntLesson
        {
            get
            {
                return intLesson;
            }
            set
            {
                intLesson = value;
            }
        }

        public int IntClass
        {
            get
            {
                return intClass;
            }
            set
            {
                intClass = value;
            }
        }

        public int IntYear
        {
            get
            {
                return intYear;
            }
            set
            {
                intYear = value;
            }
        }

        public DateTime DateStart
        {
            get
            {
                return dtStart;
            }
            set
            {
                dtStart = value;
            }
        }
        public DateTime DateEnd
        {
            get
            {
                return dtEnd;
            }
            set
            {
                dtEnd = value;
            }
        }

        
    }
}
