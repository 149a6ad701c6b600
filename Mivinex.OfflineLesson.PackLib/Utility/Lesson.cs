using System;
using System.Collections.Generic;

namespace Mivinex.OfflineLesson.Utility.Lesson
{
    /// <summary>
    /// 课程包信息
    /// </summary>
    public class PackageInfo
    {
        public Guid PackageGuid { get; set; }

        public DateTime BuildDate { get; set; }

        public DateTime ExpiredDate { get; set; }

        public string Version { get; set; }

        public List<LessonInfo> LessonList { get; set; }
    }

    /// <summary>
    /// 课程信息
    /// </summary>
    public class LessonInfo
    {
        public string Author { get; set; }

        public string Name { get; set; }

        public Video Video { get; set; }
    }

    /// <summary>
    /// 课程视频
    /// </summary>
    public class Video
    {
        public bool HasMultipleHandoutFile { get; set; }

        public string FilePath { get; set; }

        public string FileName { get; set; }

        public string Comment { get; set; }

        public long Size { get; set; }

        /// <summary>
        /// 视频类型，见 VideoType
        /// </summary>
        public int Type { get; set; }

        public List<VideoTimeline> TimelineList { get; set; }
    }

    /// <summary>
    /// 视频时间轴上的一节
    /// </summary>
    public class VideoTimeline
    {
        public string Comment { get; set; }

        public TimeSpan Position { get; set; }

        public Handout Handout { get; set; }

        /// <summary>
        /// 第几节，从 0 开始
        /// </summary>
        public int Flag { get; set; }
    }

    /// <summary>
    /// 讲义
    /// </summary>
    public class Handout
    {
        public string Comment { get; set; }

        public string FilePath { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// 0 PDF，1 HTML，2 其他
        /// </summary>
        public int Type { get; set; }
    }

    /// <summary>
    /// 一节在进度条上的位置（0-1）和时间
    /// </summary>
    public class LessonPosition
    {
        public LessonPosition(double start, double end, TimeSpan startTimeSpan, TimeSpan endTimeSpan)
        {
            Start = start;
            End = end;
            StartTimeSpan = startTimeSpan;
            EndTimeSpan = endTimeSpan;
        }

        public double Start { get; private set; }

        public double End { get; private set; }

        public TimeSpan StartTimeSpan { get; private set; }

        public TimeSpan EndTimeSpan { get; private set; }
    }

    /// <summary>
    /// 播放进入新的一节
    /// </summary>
    public class PositionEventArgs : EventArgs
    {
        public int Flag { get; set; }

        public Handout Handout { get; set; }
    }
}
