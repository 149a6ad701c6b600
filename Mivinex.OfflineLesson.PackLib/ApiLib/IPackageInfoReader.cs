using Mivinex.OfflineLesson.Utility.Enum;
using Mivinex.OfflineLesson.Utility.Lesson;

namespace Mivinex.OfflineLesson.ApiLib
{
    /// <summary>
    /// 课程包读取接口
    /// </summary>
    public interface IPackageInfoReader
    {
        /// <summary>
        /// 读包失败时的错误信息
        /// </summary>
        string ErrorInfo { get; set; }

        /// <summary>
        /// 按照访问权限读包
        /// </summary>
        PackageStatus ReadAccessValidation(string path, out PackageInfo packageInfo);
    }
}
