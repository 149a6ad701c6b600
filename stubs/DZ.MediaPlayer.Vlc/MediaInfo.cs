// 替身（stand-in）：DZ.MediaPlayer.Vlc 的媒体输入和媒体信息部分，只有播放器调用的成员；
// 媒体信息由 Debian 的 libmediainfo（libmediainfo0v5）读出。
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace DZ.MediaPlayer.Vlc.Io
{
    public enum MediaInputType
    {
        File
    }

    /// <summary>要播放的媒体</summary>
    public class MediaInput
    {
        public MediaInput(MediaInputType type, string source)
        {
            Source = source;
        }

        public string Source { get; private set; }
    }
}

namespace DZ.MediaPlayer.Vlc.MediaInfo
{
    public class BasicVideoInformation
    {
        public string VideoCodec { get; set; }

        public string AudioCodec { get; set; }

        public long DurationMilliseconds { get; set; }
    }

    /// <summary>libmediainfo 的一个实例</summary>
    public sealed class MediaInfoLibrary : IDisposable
    {
        private const string Library = "libmediainfo.so.0";

        [DllImport(Library)]
        private static extern IntPtr MediaInfoA_New();

        [DllImport(Library)]
        private static extern void MediaInfoA_Delete(IntPtr handle);

        [DllImport(Library)]
        private static extern IntPtr MediaInfoA_Open(IntPtr handle, byte[] fileName);

        [DllImport(Library)]
        private static extern void MediaInfoA_Close(IntPtr handle);

        [DllImport(Library)]
        private static extern IntPtr MediaInfoA_Get(IntPtr handle, int streamKind, IntPtr streamNumber, byte[] parameter, int infoKind, int searchKind);

        private IntPtr _handle;

        public MediaInfoLibrary()
        {
            _handle = MediaInfoA_New();
        }

        private static byte[] Utf8(string text)
        {
            return Encoding.UTF8.GetBytes(text + "\0");
        }

        internal bool Open(string path)
        {
            return MediaInfoA_Open(_handle, Utf8(path)) != IntPtr.Zero;
        }

        internal void Close()
        {
            MediaInfoA_Close(_handle);
        }

        /// <summary>streamKind：0 General，1 Video，2 Audio</summary>
        internal string Get(int streamKind, string parameter)
        {
            IntPtr value = MediaInfoA_Get(_handle, streamKind, IntPtr.Zero, Utf8(parameter), 1, 0);
            return value == IntPtr.Zero ? "" : Marshal.PtrToStringAnsi(value);
        }

        public void Dispose()
        {
            if (_handle != IntPtr.Zero)
            {
                MediaInfoA_Delete(_handle);
                _handle = IntPtr.Zero;
            }
        }
    }

    public static class MediaInfoHelper
    {
        /// <summary>读出文件的视频、音频编码和时长；不是媒体文件时编码为空</summary>
        public static BasicVideoInformation GetBasicVideoInfo(MediaInfoLibrary library, string path)
        {
            var info = new BasicVideoInformation();
            if (!library.Open(path))
            {
                return info;
            }
            info.VideoCodec = library.Get(1, "Format");
            info.AudioCodec = library.Get(2, "Format");
            double duration;
            if (double.TryParse(library.Get(0, "Duration"), NumberStyles.Float, CultureInfo.InvariantCulture, out duration))
            {
                info.DurationMilliseconds = (long)duration;
            }
            library.Close();
            return info;
        }
    }
}
