using System;
using System.IO;
using System.Linq;
using Mivinex.OfflineLesson.PackLib;
using Mivinex.OfflineLesson.PackLib.NewPack;
using Mivinex.OfflineLesson.Utility.Enum;
using Mivinex.OfflineLesson.Utility.Lesson;

/// <summary>
/// 示例：把视频、小节文件（每行 标题?秒数）和讲义打成课程包，再读回来列出各节。
/// 用法：PackExample 输出.edu4|输出.eduf 视频.mp4 [小节.part] [讲义.pdf ...]
/// 视频文件名形如 c1234-5-xxx.mp4 时课程包指定了课程，需要证书才能播放。
/// 打包会删除输出目录里的其他文件，请把课程包输出到单独的目录。
/// </summary>
public static class PackExample
{
    public static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.WriteLine("用法：PackExample 输出.edu4|输出.eduf 视频.mp4 [小节.part] [讲义.pdf ...]");
            return 2;
        }
        string output = Path.GetFullPath(args[0]);
        var files = args.Skip(1).Select(Path.GetFullPath).ToArray();
        files[0] += DateTime.Now.AddYears(1).ToString("?'ab'yyyy?yyyy?MM?dd?HH?mm");
        var type = output.EndsWith(".eduf") ? VideoFormatType.Flv : VideoFormatType.Mp4;
        if (!PackFactory.GetInstance(type).PackNew(output, "des", files))
        {
            Console.WriteLine("打包失败");
            return 1;
        }
        PackageInfo info;
        var reader = PackageReaderFactory.GetInstance();
        var status = reader.ReadAccessValidation(output, out info);
        Console.WriteLine("{0}: {1} {2}", output, status, reader.ErrorInfo);
        if (info == null)
        {
            return 1;
        }
        foreach (var timeline in info.LessonList[0].Video.TimelineList)
        {
            Console.WriteLine("{0}  {1}  {2}", timeline.Position, timeline.Comment, timeline.Handout.FilePath);
        }
        DisposeFile.DeleteTempFile();
        return 0;
    }
}
