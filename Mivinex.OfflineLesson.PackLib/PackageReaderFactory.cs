using Mivinex.OfflineLesson.ApiLib;

namespace Mivinex.OfflineLesson.PackLib
{
    /// <summary>
    /// 课程包读取工厂
    /// </summary>
    public static class PackageReaderFactory
    {
        /// <summary>
        /// A new DecompressFile on every call; nothing is shared between callers.
        /// </summary>
        public static IPackageInfoReader GetInstance()
        {
            return new DecompressFile();
        }
    }
}
