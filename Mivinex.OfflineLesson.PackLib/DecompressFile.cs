/*
 * Reads a lesson package by its extension. ReadAccessValidation loads the certificate, picks
 * AsfMedia, FlvMedia or Mp4Media for .edu, .eduf or .edu4, and lets it read the file into a
 * MediaFile. When the media reports error code 1, the private Read turns that MediaFile into a
 * PackageInfo with one lesson whose timeline has one entry per title. Any other code is mapped
 * through PackageStatusHelper to a message in ErrorInfo and a PackageStatus. IsRead and IsCert
 * hold the outcome of the last call, and the one-argument Read and ReadAccessValidation only
 * throw.
 */
#region using 声明
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Mivinex.OfflineLesson.ApiLib;
using Mivinex.OfflineLesson.PackLib.model;
using Mivinex.OfflineLesson.PackLib.Provider;
using Mivinex.OfflineLesson.Utility;
using Mivinex.OfflineLesson.Utility.Enum;
using Mivinex.OfflineLesson.Utility.Lesson;
using Mivinex.OfflineLesson.Utility.Log;
#endregion

namespace Mivinex.OfflineLesson.PackLib
{
    /// <summary>
    /// 视频讲解包信息提取类
    /// </summary>
    public sealed class DecompressFile : IPackageInfoReader
    {
        #region SettingApp 声明

        /// <summary>
        /// acer证书名称
        /// </summary>
        private readonly string _strCertFile = Certificate.strCertFile;

        /// <summary>
        /// system证书名称
        /// </summary>
        private readonly string _strSystemFile = Certificate.strSystemFile;
        #endregion

        #region 成员变量

        /// <summary>
        /// Set only when ReadAccessValidation fails and never cleared on success, so it can still
        /// hold an earlier message.
        /// </summary>
        private string _errorInfo;

        /// <summary>
        /// Set to true at the start of every ReadAccessValidation call, whatever the outcome.
        /// </summary>
        private bool _isCert;

        /// <summary>
        /// 是否已读取，以后获取的是否能用，如果已经读取过了没有必要进行重复读取
        /// </summary>
        private bool _isRead;

        #endregion

        #region 属性
        /// <summary>
        /// 是否已读取，以后获取的是否能用
        /// </summary>
        public bool IsRead
        {
            set
            {
                _isRead = value;
            }

            get
            {
                return _isRead;
            }
        }

       


        /// <summary>
        /// 是否有证书文件
        /// </summary>
        public bool IsCert
        {
            set 
            {
                _isCert = value;
            }

            get 
            {
                return _isCert;
            }
        }

        /// <summary>
        /// 错误信息,详情解释请参见IPackageInfoReader 中ErrorInfo属性说明
        /// </summary>
        public string ErrorInfo
        {
            get { return _errorInfo; }
            set { _errorInfo = value; }
        }

        #endregion

        #region 函数
        
        /// <summary>
        /// 读包
        /// </summary>
        /// <param name="path">包路径</param>
        /// <returns>包信息实体</returns>
        public PackageInfo Read(string path)
        {
            //废弃
            throw new Exception("未实现的方法。");
        }

       /// <summary>
        /// 转换返回媒体对象信息
       /// </summary>
       /// <param name="mediaFile"></param>
       /// <param name="packagePath"></param>
       /// <returns></returns>
        private PackageInfo Read(MediaFile mediaFile, string packagePath)
        {
            // A null mediaFile throws instead of returning a status.
            if (mediaFile == null)
                throw new Exception("mediaFile 不能为空");
            PackageInfo package = null;
            // Without titles no package is built, and ReadAccessValidation then reports
            // PackageInfoError.
            if (mediaFile.TitleList != null && mediaFile.TitleList.Count > 0) //是否转换
            {
                package = ParsePackageByMediaObj(mediaFile);
            }
            // Only the first lesson gets a video type, taken from the media path and package path
            // through PackageStatusHelper.
            if(package!=null && package.LessonList!=null && package.LessonList.Count>0)// 目前只有一个Lesson
            {
                package.LessonList[0].Video.Type = CheckTypeByFileExpand(mediaFile.Path, packagePath);
            }
            return package;
        }

        /// <summary>
        /// 转换为返回对象
        /// </summary>
        /// <returns></returns>
        private PackageInfo ParsePackageByMediaObj(MediaFile mediaFile)
        {
            // Builds a package with fixed values: a new Guid on every call, build time now, expiry
            // 30 days later, version "1.0", and a single lesson.
            PackageInfo info = new PackageInfo();
            DateTime dtime = DateTime.Now;

            info.PackageGuid = Guid.NewGuid();

            info.BuildDate = dtime;
            info.ExpiredDate = dtime.AddDays(30);

            info.Version = "1.0";

            info.LessonList = new List<Utility.Lesson.LessonInfo>();

            //Lesson  先指定Lesson作者，名字，视频大小
            var lesson = new Utility.Lesson.LessonInfo { Author = "mivinex", Name ="示例" };

            //lesson里面的时间轴,指向Video的路径
            List<VideoTimeline> ls_time = new List<VideoTimeline>();

            for (int i = 0; i < mediaFile.TitleList.Count; i++)// Title 转 timeLine
            {
                VideoTimeline tl = new VideoTimeline();

                Title title = mediaFile.TitleList[i];

                tl.Comment =title.TitleName;

                // Title.Time is in seconds and becomes ticks, e.g. 1.5 s gives 15,000,000 ticks;
                // the cast drops any fraction of a tick.
                tl.Position = new TimeSpan((long)(title.Time * TimeSpan.TicksPerSecond));

                tl.Handout = new Handout();
                tl.Handout.Comment = title.TitleName;
                // A null path becomes empty so the ToLower call below cannot throw.
                tl.Handout.FilePath = title.Path == null ? string.Empty : title.Path;
                tl.Handout.FileName = title.TitleName;
                tl.Handout.Type = GetEnumByFileName(tl.Handout.FilePath.ToLower());

                // Flag keeps the title's position in TitleList.
                tl.Flag = i; //标志此项为第几个元素
                ls_time.Add(tl);
            }

            //主体
            lesson.Video = new Video
            {
                HasMultipleHandoutFile = mediaFile.TitleList.Count > 1,//记录转换项是否有多个
                FilePath = mediaFile.Path//视频路径 放在lesson里
                ,
                Comment = "mivinex",
                Size = 1024000,
                FileName = mediaFile.FileName
                ,Type = 1
                ,TimelineList = ls_time
            };

            // The lesson is added only after its video and timeline are complete.
            info.LessonList.Add(lesson);

            return info;
        }

     

        /// <summary>
        /// 按照访问权限读包
        /// </summary>
        /// <param name="path">包路径</param>
        /// <returns>包信息实体</returns>
        public PackageInfo ReadAccessValidation(string path)
        {
            //废弃
            throw new Exception("未实现的方法。");
        }

        /// <summary>
        /// 按照访问权限读包
        /// </summary>
        /// <param name="path">包路径</param>
        /// <param name="packageInfo">输出包信息实体（自定义案例包信息？）</param>
        /// <returns>包状态</returns>
        public PackageStatus ReadAccessValidation(string path, out PackageInfo packageInfo)
        {
            // Starts as null so callers get no package on any failure path.
            packageInfo = null;
            PackageStatus packageStatus;
            // The certificate is loaded again on every call and handed to whichever media reader
            // is chosen.
            Cert m_Cert = Certificate.GetCert(_strCertFile, _strSystemFile);
            _isCert = true;
            FileInfo fi = new FileInfo(path);
            // Extension includes the leading dot and is lowercased below, so ".EDU" also matches.
            string extension = fi.Extension;
            BaseMedia media;
            MediaFile mediaFile = null;
            switch (extension.ToLower())
            {
                case ".edu":
                    {
                        media = new AsfMedia(m_Cert);
                        mediaFile = media.Read(path);  //也可以直接用SaveTo(filePath)方法来直接提取截取视频
                    }
                    break;
                case ".eduf":
                    {
                        media = new FlvMedia(m_Cert);
                        mediaFile = media.Read(path);  //也可以直接用SaveTo(filePath)方法来直接提取截取视频
                    }
                    break;
                case ".edu4":
                    {
                        media = new Mp4Media(m_Cert);
                        mediaFile = media.Read(path);  //也可以直接用SaveTo(filePath)方法来直接提取截取视频
                    }
                    break;
                default:
                    // An unknown extension throws rather than returning a PackageStatus.
                    throw new Exception("无法识别的格式");
            }
            // Error code 1 is the media reader's success value; only then is the MediaFile
            // converted.
            if (media.ErrorCode == 1)
            {
                packageInfo = Read(mediaFile, path);
                if (packageInfo != null)
                {
                    packageStatus = PackageStatus.Success;
                    // IsRead becomes true only when a package was actually built.
                    _isRead = true;
                }
                else
                {
                    packageStatus = PackageStatus.PackageInfoError;
                }
                return packageStatus;
            }
            _isRead = false;
            // Both the message and the status come from the same media error code through
            // PackageStatusHelper.
            _errorInfo = GetErrorInfoByErrorCode(media.ErrorCode);
            packageStatus = GetErrorEnumByPackState(media.ErrorCode);
            return packageStatus;
        }
        /// <summary>
        /// 将错误代码转为包状态
        /// </summary>
        /// <param name="errorCode">错误草代码</param>
        /// <returns>状态</returns>
        private static PackageStatus GetErrorEnumByPackState(int errorCode)
        {
            return PackageStatusHelper.GetErrorEnumByPackState(errorCode);
        }

        /// <summary>
        /// 将错误代码转为错误信息
        /// </summary>
        /// <param name="errorCode">错误代码</param>
        /// <returns>错误信息</returns>
        private static string GetErrorInfoByErrorCode(int errorCode)
        {
            return PackageStatusHelper.GetErrorInfoByErrorCode(errorCode);
        }
     

        /// <summary>
        /// 通过文件的类型判断是否书本
        /// </summary>
        /// <param name="filePath">文件夹包的完整路径</param>
        /// <param name="packagePath">文件夹的文件路径</param>
        /// <returns>0 书本 1 mp4摄像 2 mp4电子白板 3 flv摄像 4 flv电子白板</returns>
        private int CheckTypeByFileExpand(string filePath ,string packagePath)
        {
            // The return codes are documented above: 0 book, 1 mp4 camera, 2 mp4 whiteboard, 3 flv
            // camera, 4 flv whiteboard.
            return PackageStatusHelper.CheckTypeByFileExpand(filePath,packagePath);
        }

        private int GetEnumByFileName(string path)
        {
            return PackageStatusHelper.GetEnumByFileName(path);
        }
        #endregion
    }
}
