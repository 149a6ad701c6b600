/*
 * JSON shapes filled by DwCertMgr.loadDecryptCert; start_time and end_time hold Unix seconds that
 * IsLessionAuthrized compares against.
 */
using System.Collections.Generic;

namespace Mivinex.OfflineLesson.PackLib
{
    public class CertContent
    {
        public string ver { get; set; }
        public string code { get; set; }
        public List<CourseInfo> course_info { get; set; }
    }

    public class CourseInfo
    {
        public int course_id { get; set; }
        public int start_time { get; set; }
        public int end_time { get; set; }
    }
}
