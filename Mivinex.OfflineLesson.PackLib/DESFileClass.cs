/*
 * Provides two kinds of encoding used by the pack code. The first is password-based Rijndael file
 * encryption. EncryptFile writes a 16-byte IV and a 16-byte salt in the clear, then an encrypted
 * stream holding the plaintext length, the FC_TAG marker, the file bytes and a SHA-256 hash of
 * those bytes. DecryptFile reads that layout back in the same order and throws CryptoHelpException
 * when the tag, the hash or the byte count disagrees. The second kind is reversible scrambling:
 * Encrypt and Decrypt turn a file name into three-digit groups and back, and EnCode and DeCode pad
 * a length with random digits plus a trailing digit count that DeCode uses to recover the length.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.VisualBasic;

namespace Mivinex.OfflineLesson.PackLib
{
    /// <summary>
    /// Thrown by DecryptFile when the tag or hash check fails, or when fewer bytes were decrypted
    /// than the stored length says.
    /// </summary>
    public class CryptoHelpException : ApplicationException
    {
        public CryptoHelpException(string msg) : base(msg)
        {
        }
    }
    public class DESFileClass
    {
        /// <summary>
        /// Written right after the length inside the encrypted stream; a wrong password or damaged
        /// data usually decrypts to a different value, so DecryptFile checks this before copying
        /// any data.
        /// </summary>
        private const ulong FC_TAG = 18158797384510146255UL;
        /// <summary>
        /// 128 KiB; DecryptFile splits the stored length into whole blocks of this size plus a
        /// remainder, e.g. 300000 bytes gives 2 blocks of 131072 and a rest of 37856.
        /// </summary>
        private const int BUFFER_SIZE = 128 * 1024;
        /// <summary>
        /// Shared by GenerateRandomBytes for every IV and salt.
        /// </summary>
        static readonly RandomNumberGenerator Rand = new RNGCryptoServiceProvider();

        /// <summary>
        /// True only when both arrays have the same length and every byte matches; used to compare
        /// the stored and recomputed hashes.
        /// </summary>
        private static bool CheckByteArrays(byte[] b1, byte[] b2)
        {
            if (b1.Length == b2.Length)
            {
                for (int i = 0; i < b1.Length; i++)
                {
                    if (b1[i] != b2[i])
                        return false;
                }
                return true;
            }
            return false;
        }

        private static SymmetricAlgorithm CreateRijndael(string password, byte[] salt)
        {
            // The same password and salt always give the same 32-byte key, which is why the salt
            // is stored unencrypted at the start of the file; the IV is not derived here and must
            // be set by the caller.
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(password, salt, "SHA256", 1000);
            SymmetricAlgorithm algorithm = Rijndael.Create();
            algorithm.KeySize = 256;
            algorithm.Key = pdb.GetBytes(32);
            algorithm.Padding = PaddingMode.PKCS7;
            return algorithm;
        }

        private static byte[] GenerateRandomBytes(int count)
        {
            byte[] bytes = new byte[count];
            Rand.GetBytes(bytes);
            return bytes;
        }

        /// <summary>
        /// 加密文件
        /// </summary>
        /// <param name="inFile">输入文件</param>
        /// <param name="outFile">输出文件</param>
        /// <param name="password">密码</param>
        public static void EncryptFile(String inFile, String outFile, String password)
        {
            using (FileStream infs = File.OpenRead(inFile))
            {
                using (FileStream outfs = File.Create(outFile))
                {
                    // Captured before reading so it can be written at the head of the encrypted
                    // stream, ahead of the data it describes.
                    long totalLength = infs.Length;
                    byte[] buffer = new byte[BUFFER_SIZE];
                    int readLength = -1;
                    int count = 0;
                    //生成随机的iv和salt
                    byte[] iv = GenerateRandomBytes(16);
                    byte[] salt = GenerateRandomBytes(16);
                    // The key depends on the fresh salt, so encrypting the same file twice with
                    // the same password produces different output.
                    SymmetricAlgorithm algorithm = CreateRijndael(password, salt);
                    algorithm.IV = iv;
                    //写入iv
                    outfs.Write(iv, 0, iv.Length);
                    //写入salt
                    outfs.Write(salt, 0, salt.Length);
                    // The hash is fed through a CryptoStream that writes to Stream.Null, so it
                    // sees exactly the plaintext bytes without storing them anywhere.
                    HashAlgorithm hashAlg = SHA256.Create();
                    using (CryptoStream encrypt = new CryptoStream(outfs, algorithm.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        using (CryptoStream hasher = new CryptoStream(Stream.Null, hashAlg, CryptoStreamMode.Write))
                        {

                            // BinaryWriter writes the 8-byte Int64 length and the 8-byte UInt64
                            // tag in the order DecryptFile reads them with ReadInt64 and
                            // ReadUInt64.
                            BinaryWriter writer = new BinaryWriter(encrypt);
                            //写入长度和tag
                            writer.Write(totalLength);
                            writer.Write(FC_TAG);
                            while ((readLength = infs.Read(buffer, 0, buffer.Length)) != 0)
                            {
                                encrypt.Write(buffer, 0, readLength);
                                hasher.Write(buffer, 0, readLength);
                                count += readLength;
                            }
                            // Closing the hasher runs the final hash block; hashAlg.Hash is only
                            // available after this.
                            hasher.Flush();
                            hasher.Close();
                            //写入hash值
                            byte[] hash = hashAlg.Hash;
                            // The 32-byte hash goes inside the encrypted stream after the data, so
                            // the decrypted layout is length(8), tag(8), data, hash(32).
                            encrypt.Write(hash, 0, hash.Length);
                            encrypt.Flush();
                            // Closing the encrypting stream writes the final PKCS7-padded block.
                            encrypt.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 解密文件
        /// </summary>
        /// <param name="inFile">输入文件</param>
        /// <param name="outFile">输出文件</param>
        /// <param name="password">密码</param>
        public static void DecryptFile(String inFile, String outFile, String password)
        {
            using (FileStream infs = File.OpenRead(inFile))
            {
                using (FileStream outfs = File.Create(outFile))
                {
                    //长度
                    long fileTotalLength = infs.Length;
                    byte[] buffer = new byte[BUFFER_SIZE];
                    int readLength = -1;
                    long count = 0;
                    //取得iv
                    byte[] iv = new byte[16];
                    // IV and salt are read in the order EncryptFile wrote them, before any
                    // decryption starts.
                    infs.Read(iv, 0, 16);
                    //取得salt
                    byte[] salt = new byte[16];
                    infs.Read(salt, 0, 16);
                    SymmetricAlgorithm algorithm = CreateRijndael(password, salt);
                    algorithm.IV = iv;
                    long DataLength = -1;
                    HashAlgorithm hashAlg = SHA256.Create();
                    using (CryptoStream decrypt = new CryptoStream(infs, algorithm.CreateDecryptor(), CryptoStreamMode.Read))
                    {
                        using (CryptoStream hasher = new CryptoStream(Stream.Null, hashAlg, CryptoStreamMode.Write))
                        {

                            BinaryReader reader = new BinaryReader(decrypt);
                            //读取明文长度
                            DataLength = reader.ReadInt64();
                            ulong fileTag = reader.ReadUInt64();
                            if (FC_TAG != fileTag)
                            {
                                throw new CryptoHelpException("文件被破坏");
                            }
                            // Copies exactly DataLength bytes as full blocks plus a remainder, so
                            // the hash that follows is never read as data.
                            long blockCount = DataLength / BUFFER_SIZE;
                            long restLength = DataLength % BUFFER_SIZE;
                            for (int i = 0; i < blockCount; i++)
                            {
                                // ReadBlock returns fewer bytes than asked only when the decrypted
                                // stream ends early; that shortfall shows up later in the count
                                // check.
                                readLength = ReadBlock(decrypt, buffer, buffer.Length);
                                outfs.Write(buffer, 0, readLength);
                                hasher.Write(buffer, 0, readLength);
                                count += readLength;
                            }
                            if (restLength > 0)
                            {
                                readLength = ReadBlock(decrypt, buffer, (int)restLength);
                                outfs.Write(buffer, 0, readLength);
                                hasher.Write(buffer, 0, readLength);
                                count += readLength;
                            }
                            hasher.Flush();
                            hasher.Close();
                            // The output file is fully written and closed here, before the hash is
                            // checked, so it stays on disk even when the check below throws.
                            outfs.Flush();
                            outfs.Close();
                            byte[] compareHash = hashAlg.Hash;
                            // HashSize is in bits; for SHA-256 this gives 32 bytes.
                            byte[] existingHash = new byte[hashAlg.HashSize / 8]; //以字节为单位
                            readLength = ReadBlock(decrypt, existingHash, existingHash.Length);
                            // A short read means the stream ended before a full hash; either that
                            // or a byte mismatch is reported as damage.
                            if (existingHash.Length != readLength || !CheckByteArrays(existingHash, compareHash))
                            {
                                throw new CryptoHelpException("文件被破坏");
                            }
                        }
                    }
                    // count falls short of DataLength when the decrypted data ended before the
                    // stored length was reached.
                    if (count != DataLength)
                    {
                        throw new CryptoHelpException("文件大小不匹配");
                    }
                }
            }
        }

        /// <summary>
        /// 读满 length 个字节，流结束时返回实际读到的字节数
        /// </summary>
        private static int ReadBlock(Stream stream, byte[] buffer, int length)
        {
            // Loops because Stream.Read, including CryptoStream, may return fewer bytes than
            // requested; it stops once length bytes are read or Read returns 0.
            int total = 0;
            int readLength;
            while (total < length && (readLength = stream.Read(buffer, total, length - total)) > 0)
            {
                total += readLength;
            }
            return total;
        }

        /// <summary>
        /// 文件名加密处理
        /// </summary>
        /// <param name="strText"></param>
        /// <returns></returns>
        public static string Encrypt(string strText)
        {
            // Each UTF-8 byte b at 1-based position i becomes the three digits of (b + 200 + 7i) %
            // 1000, e.g. 'a' (97) at i=1 gives 304; the output is always three times the byte
            // count.
            string iStr = "";
            byte[] bytes = Encoding.UTF8.GetBytes(strText);
            for (int i = 1; i <= bytes.Length; i++)
            {
                int m = (bytes[i - 1] + 200 + 7 * i) % 1000;
                iStr = iStr + Strings.Format(m, "000");
            }
            return iStr;
        }

        /// <summary>
        /// 文件名解密处理
        /// </summary>
        /// <param name="strText"></param>
        /// <returns></returns>
        public static string Decrypt(string strText)
        {
            // Only strings made of whole three-digit groups are accepted; anything else yields
            // null.
            if (Strings.Len(strText) % 3 != 0)
            {
                return null;
            }
            byte[] bytes = new byte[Strings.Len(strText) / 3];
            int i = 0;
            for (i = 1; i <= bytes.Length; i++)
            {
                // Undoes the per-position offset, e.g. "304" at i=1 gives 304 - 207 = 97.
                int code = Convert.ToInt32(Conversion.Int(Strings.Mid(strText, ((i - 1) * 3) + 1, 3))) - 200 - 7 * i;
                // Adding 1000 before the second modulo undoes the wrap-around from Encrypt, where
                // a large byte plus its offset passed 999.
                bytes[i - 1] = (byte)((code % 1000 + 1000) % 1000);
            }
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// 文件大小加密
        /// </summary>
        /// <param name="length">长度</param>
        /// <returns></returns>
        public static double EnCode(double length)
        {
            int i;
            //取0到9的随机数，此随机数是要添加到长度中的第一个数值
            double n = Conversion.Int(9 * VBMath.Rnd() + 1);
            // The digits of length*n are followed by n itself, e.g. length 1000 and n 3 give
            // 30003.
            double m = Convert.ToDouble((length * n).ToString(CultureInfo.InvariantCulture) + n.ToString(CultureInfo.InvariantCulture));
            // iLen records the digit count before random padding; it goes last so DeCode knows how
            // many leading digits to keep.
            int iLen = Strings.Len(Convert.ToString(m));
            //这里第1次可取随机数，第一次是要添加到长度中的第一位的。。
            //第2－5次是添加到长度中的第2到第5个数值，或者第2到第14次是添加到长度中的第2到第14个数值
            //最后两次添加的是长度的位数，如原长度为676554，则添加00678765654，最后50是6位
            for (i = 1; i <= (13 - Strings.Len(Convert.ToString(m))); i++)
            {
                VBMath.Randomize();
                m = Convert.ToDouble(m.ToString(CultureInfo.InvariantCulture) + Conversion.Int(VBMath.Rnd() * 9 + 1).ToString(CultureInfo.InvariantCulture));
            }
            // Two-digit count appended, e.g. 30003 + four random digits + "05", giving an 11-digit
            // number.
            m = Convert.ToDouble(m.ToString(CultureInfo.InvariantCulture) + Strings.Format(iLen, "00"));
            return m;
        }

        /// <summary>
        /// 文件大小解密
        /// </summary>
        /// <param name="encodedLength">长度字符串</param>
        /// <returns></returns>
        public static double DeCode(double encodedLength)
        {
            string m = Convert.ToString(encodedLength);
            // The last two digits give the length of the meaningful prefix, e.g. 5.
            int j = Convert.ToInt32(Strings.Right(m, 2));
            // Keeps that prefix, e.g. "30003", and drops the random padding and the count.
            m = Strings.Mid(m, 1, j);
            double k = Convert.ToInt32(Conversion.Int(Strings.Right(m, 1)));
            // The prefix's last digit is the multiplier n, so "3000" / 3 gives back 1000.
            return Convert.ToDouble(Strings.Left(m, Strings.Len(m) - 1)) / k;
        }
    }
}
