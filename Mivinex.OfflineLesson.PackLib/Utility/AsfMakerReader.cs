using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Mivinex.OfflineLesson.Utility.Media
{
    /// <summary>
    /// ASF 文件中的一个标记（章节）
    /// </summary>
    public class AsfMaker
    {
        public string Name { get; set; }

        public TimeSpan TimeSpan { get; set; }
    }

    /// <summary>
    /// 读取 ASF 文件头中 Marker Object 的标记
    /// </summary>
    public class AsfMakerReader
    {
        private static readonly Guid HeaderObject = new Guid("75B22630-668E-11CF-A6D9-00AA0062CE6C");
        private static readonly Guid FilePropertiesObject = new Guid("8CABDCA1-A947-11CF-8EE4-00C00C205365");
        private static readonly Guid MarkerObject = new Guid("F487CD01-A951-11CF-8EE6-00C00C205365");

        /// <summary>
        /// Marker times are shifted by the file preroll and clamped at zero. They are keyed by
        /// their index within the Marker Object. Throws InvalidDataException if the file does not
        /// start with the ASF header GUID.
        /// </summary>
        public Dictionary<int, AsfMaker> Read(string path)
        {
            var result = new Dictionary<int, AsfMaker>();
            using (var reader = new BinaryReader(File.OpenRead(path)))
            {
                // Guid(byte[]) reads the first three groups little-endian, which matches how ASF
                // stores GUIDs on disk.
                if (new Guid(reader.ReadBytes(16)) != HeaderObject)
                {
                    throw new InvalidDataException("不是 ASF 文件");
                }
                // The rest of the 30-byte header preamble: size (8), object count (4) and two
                // reserved bytes.
                reader.ReadInt64();
                int count = reader.ReadInt32();
                reader.ReadBytes(2);
                // Preroll stays 0 if the File Properties Object comes after the Marker Object,
                // because objects are read in file order.
                long preroll = 0;
                for (int n = 0; n < count; n++)
                {
                    long start = reader.BaseStream.Position;
                    var id = new Guid(reader.ReadBytes(16));
                    long size = reader.ReadInt64();
                    if (id == FilePropertiesObject)
                    {
                        // Skipping the 24-byte object header plus 56 bytes of file ID, size,
                        // dates, packet count and durations lands on Preroll, which is in
                        // milliseconds.
                        reader.BaseStream.Seek(start + 24 + 56, SeekOrigin.Begin);
                        preroll = reader.ReadInt64();
                    }
                    else if (id == MarkerObject)
                    {
                        // Skips the reserved GUID, reads the marker count, skips a reserved Int16,
                        // and skips the length-prefixed name.
                        reader.ReadBytes(16);
                        int markers = reader.ReadInt32();
                        reader.ReadInt16();
                        reader.ReadBytes(reader.ReadUInt16());
                        for (int i = 0; i < markers; i++)
                        {
                            reader.ReadInt64();
                            // Presentation time is in 100 ns ticks, and preroll in ms times 10000
                            // converts it to ticks. For example, a 3000 ms preroll subtracts
                            // 30,000,000 ticks.
                            long time = reader.ReadInt64() - preroll * 10000;
                            // Skips entry length (2), send time (4) and flags (4). The following
                            // count is in UTF-16 characters, so it is doubled into bytes.
                            reader.ReadBytes(10);
                            int length = reader.ReadInt32();
                            string name = Encoding.Unicode.GetString(reader.ReadBytes(length * 2)).TrimEnd('\0');
                            result.Add(i, new AsfMaker { Name = name, TimeSpan = TimeSpan.FromTicks(Math.Max(time, 0)) });
                        }
                    }
                    // Seeking to start + size skips unknown objects and whatever was left unread
                    // in known ones.
                    reader.BaseStream.Seek(start + size, SeekOrigin.Begin);
                }
            }
            return result;
        }
    }
}
