/*
 * Chooses the unpacker for a lesson format: Mp4 gets an Mp4VideoPacker, and every other
 * VideoFormatType value gets a Packer, both returned as IPack.
 */
using Mivinex.OfflineLesson.Utility.Log;
using Mivinex.OfflineLesson.Utility.Enum;

namespace Mivinex.OfflineLesson.PackLib.NewPack
{
    /// <summary>
    /// 课件解包工厂
    /// </summary>
    public class PackFactory
    {
        /// <summary>
        /// 获得课件解包对象实例
        /// </summary>
        /// <param name="type">课程格式类型</param>
        /// <returns>返回课件解包对象</returns>
        public static IPack GetInstance(VideoFormatType type)
        {
            return type == VideoFormatType.Mp4 ? new Mp4VideoPacker() : new Packer() as IPack;
        }
    }
}
