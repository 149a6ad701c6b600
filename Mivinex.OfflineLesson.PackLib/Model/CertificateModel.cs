/*
 * Serializable record of a certificate's import time, expiry time and type name.
 */
using System;

namespace Mivinex.OfflineLesson.PackLib.Model
{
    [Serializable]
    public class CertificateModel
    {
        public DateTime ImportTime { get; set; }

        public DateTime DeadTime { get; set; }

        public string CertType { get; set; }
    }
}
