using System.Collections.Generic;

namespace Mivinex.OfflineLesson.PackLib.model
{
    /// <summary>
    /// One audio file together with its titles. TitleList is never null after construction.
    /// </summary>
    public class MediaFile
    {
        /// <summary>
        /// buld.cfg路径获取到的标题文件
        /// </summary>
        public List<Title> TitleList { get; set; } 

        public string FileName { get; set; }

        /// <summary>
        /// .mp3文件路径
        /// </summary>
        public string Path { get; set; }

        public MediaFile()
        {
            TitleList = new List<Title>();
        }
    }

    /// <summary>
    /// One heading inside a media file. Time is read as an offset within that file.
    /// </summary>
    public class Title
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string TitleName { get; set; }

        /// <summary>
        /// 开始时间点
        /// </summary>
        public double Time { get; set; }

        public string Path { get; set; }
    }

    /// <summary>
    /// A pair of int bounds tied to the .csf file at Path.
    /// </summary>
    public class TimePoint
    {   
        /// <summary>
        /// .csf文件路径
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// 范围最小值
        /// </summary>
        public int MinValue { get; set; }
        /// <summary>
        /// 范围最大值，可能等于最小值
        /// </summary>
        public int MaxValue { get; set; }
    }
}
