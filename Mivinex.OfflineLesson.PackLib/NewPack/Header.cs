/*
 * Fixed-size header written before each entry in a pack. It is an 8-byte length from BitConverter
 * followed by a 450-byte UTF-16 name field padded with zero bytes. WriteTo and ReadFrom share that
 * layout. A name prefixed with FORMAT marks the entry as new-format (Encipher-encrypted) content,
 * and ReadFrom reports it through NewFormat and strips the prefix from FileName.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Mivinex.OfflineLesson.PackLib.NewPack
{
    public class Header
    {
        private const string FORMAT = "$$new encryption format$$";
        public Header()
            : this(null,0)
        {          
        }

        public Header(string fileName, long length)
        {
            Length = length;
            FileName = fileName;
        }
        
        public string FileName
        {
            get;
            private set;
        }

        public long Length
        {
            get;
            private set;
        }
        /// <summary>
        /// 新文件格式
        /// </summary>
        public bool NewFormat { get; private set; }

        /// <summary>
        /// The name, plus the 25-character FORMAT prefix when isNewFormat is true, must fit in 450
        /// bytes (225 UTF-16 characters); a longer name makes CopyTo throw.
        /// </summary>
        public void WriteTo(Stream fs, bool isNewFormat = false)
        {
            byte[] lengthBuffer = BitConverter.GetBytes(this.Length);
            byte[] nameBuffer = null;
            if (isNewFormat)
            {
                nameBuffer = Encoding.Unicode.GetBytes(FORMAT + FileName);
            }
            else
            {
                nameBuffer = Encoding.Unicode.GetBytes(FileName);
            }
            byte[] newNameBuffer = new byte[450];//按450字节写头文件
            nameBuffer.CopyTo(newNameBuffer, 0);
            fs.Write(lengthBuffer, 0, lengthBuffer.Length);
            fs.Write(newNameBuffer, 0, newNameBuffer.Length);
        }

        public bool ReadFrom(Stream fs)
        {
            // Only sizes an 8-byte buffer; its contents are overwritten by the read.
            byte[] lengthBuffer = BitConverter.GetBytes(this.Length);
            byte[] nameBuffer = new byte[450];
            // A short read, which happens at the end of the pack, returns false; UnPackFiles
            // relies on this to end its loop.
            if (lengthBuffer.Length != fs.Read(lengthBuffer, 0, lengthBuffer.Length))
            {
                return false;
            }
            if (nameBuffer.Length != fs.Read(nameBuffer, 0, nameBuffer.Length))
            {
                return false;
            }
            Length = BitConverter.ToInt64(lengthBuffer, 0);
            String filename = Encoding.Unicode.GetString(nameBuffer);
            // Removes the zero padding added by WriteTo.
            FileName = filename.Trim(new char[] { '\0' });
            if (FileName.StartsWith(FORMAT))
            {
                NewFormat = true;
                FileName = FileName.Substring(FORMAT.Length);
            }
            else
            {
                NewFormat = false;
            }
            return true;
        }
    }
}
