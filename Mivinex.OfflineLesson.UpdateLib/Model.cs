/*
 * Plain data holder pairing a download link string with a Version.
 */
namespace Mivinex.OfflineLesson.UpdateLib
{
    using System;

    public class Model
    {
        public string DownloadLink { get; set; }

        public Version Version { get; set; }
    }
}
