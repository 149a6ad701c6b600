/*
 * Maps numeric results from lesson validation to PackageStatus values and to user-facing Chinese
 * messages, and classifies file paths by extension. Both error tables handle codes 2, 3, 4, 5,
 * 999, 1001 and 1002, but only the message table has an entry for 10. Any code not listed falls to
 * PackageStatus.UnknownFile or to the unrecognized-format message.
 */
using Mivinex.OfflineLesson.Utility.Enum;

namespace Mivinex.OfflineLesson.PackLib
{
    public class PackageStatusHelper
    {
        /// <summary>
        /// Codes 4 and 1001 both map to NewPackageCerFailure; code 10 maps to UnknownFile here even
        /// though it has a message of its own.
        /// </summary>
        public static PackageStatus GetErrorEnumByPackState(int errorCode)
        {
            PackageStatus result;
            switch (errorCode)
            {
                case 2:
                    result = PackageStatus.DemoCerFailure;
                    break;
                case 3:
                    result = PackageStatus.CerFailure;
                    break;
                case 4:
                    result = PackageStatus.NewPackageCerFailure;
                    break;
                case 5:
                    result = PackageStatus.CerDateEnd;
                    break;
                case 999:
                    result = PackageStatus.CerFailurefeee;
                    break;
                case 1001:
                    result = PackageStatus.NewPackageCerFailure;
                    break;
                case 1002:
                    result = PackageStatus.LesConFailure;
                    break;
                default:
                    result = PackageStatus.UnknownFile;
                    break;
            }
            return result;
        }

        /// <summary>
        /// The messages cover these cases: 2 says a demo certificate cannot play a full lesson, and
        /// 3 and 4 ask for a new certificate. 5 says the lesson has expired, 10 reports an internal
        /// format error and 999 a software conflict. 1001 asks for the updated lesson to be
        /// downloaded again, and 1002 reports bad lesson content.
        /// </summary>
        public static string GetErrorInfoByErrorCode(int errorCode)
        {
            string result;
            switch (errorCode)
            {
                case 2:
                    result = "演示证书无法播放正式版课件，您需要开通课程后再到网站重新获得证书！";
                    break;
                case 3:
                    result = "您的证书无法播放当前的课件，请先到网站获得证书！";
                    break;
                case 4:
                    result = "您的证书无法播放新版课件，请先到网站获得证书！";
                    break;
                case 5:
                    result = "该课件已经过期不能播放，了解星辰学堂新课件请进入www.xingchen.example";
                    break;
                case 10:
                    result = "该课件内部格式错误";
                    break;
                case 999:
                    result = "离线播放器与您的电脑上安装的软件冲突，无法播放课件！";
                    break;
                case 1001:
                    result = "课件已经更新,请登录星辰学堂会员中心重新下载课件!";
                    break;
                case 1002:
                    result = "课件内容错误，无法播放课件！";
                    break;
                default:
                    result = "无法播放此文件，不可识别的文件格式！";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns a VideoType as an int. An empty filePath gives VideoOther, and ".flv" gives
        /// Adobe_flash. ".asf" gives ASF_Old only when the last backslash-separated segment of
        /// packagePath starts with 'h', e.g. "c:\\x\\hist.pkg"; anything else gives VideoOther. All
        /// comparisons ignore case.
        /// </summary>
        public static int CheckTypeByFileExpand(string filePath, string packagePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return (int)VideoType.VideoOther;
            }
            VideoType videoType = filePath.ToLower().EndsWith(".flv") ? VideoType.Adobe_flash : VideoType.VideoOther;
            if (filePath.ToLower().EndsWith(".asf"))
            {
                string[] array = packagePath.ToLower().Split('\\');
                if (array[array.Length - 1][0] == 'h')
                {
                    videoType = VideoType.ASF_Old;
                }
            }
            return (int)videoType;
        }

        /// <summary>
        /// Returns 0 for a null or empty path or one ending in ".pdf". It returns 1 for a path
        /// containing both "#" and ".htm", or ending in ".html", and 2 otherwise. The "#" test is
        /// case-sensitive and runs first, so "page.htm#3" gives 1 while "page.htm" gives 2.
        /// </summary>
        public static int GetEnumByFileName(string path)
        {
            int result;
            if (path == null || path.Length == 0)
            {
                result = 0;
            }
            else
            {
                if (path.Contains("#") && path.Contains(".htm"))
                {
                    result = 1;
                }
                else
                {
                    if (path.ToLower().EndsWith(".pdf"))
                    {
                        result = 0;
                    }
                    else
                    {
                        if (path.ToLower().EndsWith(".html"))
                        {
                            result = 1;
                        }
                        else
                        {
                            result = 2;
                        }
                    }
                }
            }
            return result;
        }
    }
}
