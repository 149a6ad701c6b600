/*
 * Encrypts and decrypts streams with DES in CBC mode with PKCS7 padding, storing a fresh random
 * key and IV in a 232-byte header written before the ciphertext. Encrypt hides the key and IV
 * among random bytes with Mix, rotates the header right by 10 and adds 47 to every eighth byte.
 * Decrypt undoes these steps in reverse order, and Restore reads the key and IV back from fixed
 * offsets. Mix and Restore must keep the same offsets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.IO;

namespace Mivinex.OfflineLesson.PackLib
{
    public class Encipher
    {
        const int BLOCK = 1024;

        /// <summary>
        /// 返回值：为实际被加密部分长度，即加密后数据的长度
        /// </summary>
        /// <param name="inStream"></param>
        /// <param name="outStream"></param>
        /// <returns></returns>
        public static long Encrypt(Stream inStream, Stream outStream)
        {
            DESCryptoServiceProvider cp = new DESCryptoServiceProvider();
            cp.Mode = CipherMode.CBC;
            cp.Padding = PaddingMode.PKCS7;
            cp.KeySize = 64;
            cp.BlockSize = 64;

            // A new DESCryptoServiceProvider generates its own random 8-byte key and IV, so each
            // call produces a different header.
            byte[] key = cp.Key;
            byte[] iv = cp.IV;
            byte[] mix = Mix(key, iv);

            mix = RightShift(mix, 10);
            for (int i = 0; i < mix.Length; i++)
            {
                if (i % 8 == 0)
                {
                    mix[i] = (byte)(mix[i] + 47);
                }
            }
            
            // The stream length is recorded after the header is written, so the returned count
            // covers only ciphertext; with PKCS7 padding, 1000 input bytes become 1008.
            outStream.Write( mix, 0, mix.Length );
            long outStreamLength = outStream.Length;

            ICryptoTransform ct = cp.CreateEncryptor();

            byte[] bufferByte = new byte[BLOCK];
            int count = 0;
            int totalCount = 0;
            // Disposing the CryptoStream also closes outStream, so the caller cannot write more to
            // it after this method returns.
            using (CryptoStream cs = new CryptoStream(outStream, ct, CryptoStreamMode.Write))
            {
                while ((count = inStream.Read(bufferByte, 0, BLOCK)) > 0)
                {
                    cs.Write(bufferByte, 0, count);
                    totalCount += count;
                }
                cs.FlushFinalBlock();

                Console.WriteLine( "读取数据长度"  + totalCount + "实际加密后数据长度" + ( outStream.Length - outStreamLength ) );

                return (outStream.Length - outStreamLength);
            }
        }

        public static long Decrypt(Stream inStream, long length, Stream outStream )
        {
            byte[] mix = new byte[232];
            inStream.Read(mix, 0, mix.Length);
            // length is the stored size including the header, so subtracting 232 leaves the
            // ciphertext size; reading stops at that count, which lets inStream hold more data
            // after it.
            length -= mix.Length;
            Console.WriteLine("密文长度" + length);
            for( int i = 0; i < mix.Length; ++i )
            {
                if( i % 8 == 0 )
                {
                    mix[i] = (byte)(mix[i] - 47);
                }
            }

            // Subtracting 47 before the left rotation mirrors Encrypt, which rotated first and
            // then added 47.
            mix = LeftShift(mix, 10);
            byte[] key;
            byte[] iv;
            Restore(mix,out key, out iv);

            long outStreamLength = outStream.Length;

            DESCryptoServiceProvider cp = new DESCryptoServiceProvider();
            cp.Mode = CipherMode.CBC;
            cp.Padding = PaddingMode.PKCS7;
            cp.KeySize = 64;
            cp.BlockSize = 64;

            cp.Key = key;
            cp.IV = iv;

            ICryptoTransform ct = cp.CreateDecryptor();
            byte[] bufferByte = new byte[BLOCK];
            int totalCount = 0;
            using (CryptoStream cs = new CryptoStream(outStream, ct, CryptoStreamMode.Write))
            {
                int curCount = 0;
                while (totalCount < length)
                {
                    if (length - totalCount < BLOCK)
                    {
                        curCount = inStream.Read(bufferByte, 0, (int)(length - totalCount));
                    }
                    else
                    {
                        curCount = inStream.Read(bufferByte, 0, BLOCK);
                    }

                    if (curCount == 0)
                        break;
                    cs.Write(bufferByte, 0, curCount);
                    totalCount += curCount;
                }
                Console.WriteLine( "读取数据" + totalCount);
                cs.FlushFinalBlock();
                
                Console.WriteLine( "实际解密数据" + ( outStream.Length - outStreamLength ) );

                return ( outStream.Length - outStreamLength);
            }
        }

        private static byte[] Mix(byte[] key, byte[] iv)
        {
            // Layout: key bytes 0-1 at 0-1, key bytes 2-3 at 27-28, the IV at 80-87, key bytes 4-7
            // at 200-203, and random filler elsewhere; byte 2 stays zero and Restore never reads
            // it.
            byte[] mix = new byte[232];
            Random random = new Random();

            //存放key
            Array.Copy(key, 0, mix, 0, 2);
            int index = 3;
            for (; index < 27;++index )
            {
                mix[index] = (byte)random.Next(0, 255);
            }

            Array.Copy(key, 2, mix, index, 2);
            index += 2;
            for (; index < 80; ++index)
            {
                mix[index] = (byte)random.Next(0, 255);
            }

            Array.Copy(iv, 0, mix, index, 8);
            index += 8;
            for (; index < 200; ++index)
            {
                mix[index] = (byte)random.Next(0, 255);
            }

            Array.Copy(key, 4, mix, index, 4);
            index += 4;
            for (; index < 232; ++index)
            {
                mix[index] = (byte)random.Next(0, 255);
            }

            return mix;
        }

        private static void Restore(byte[] mixed, out byte[] key, out byte[] iv)
        {
            key = new byte[8];
            iv = new byte[8];
            Array.Copy(mixed, 0, key, 0, 2);
            Array.Copy(mixed, 27, key, 2, 2);
            Array.Copy(mixed, 200, key, 4, 4);

            Array.Copy(mixed, 80, iv, 0, 8);

        }

        /// <summary>
        /// 对byte[]进行循环右位移
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="n">移位的长度</param>
        /// <returns></returns>
        private static byte[] RightShift( IList<byte> bytes , int n )
        {
            // Rotating right by n moves the byte at position p to (p + n) mod Count; an n above
            // Count is reduced first, so 250 on 232 bytes becomes 18.
            if( n > bytes.Count )
            {
                n = n % bytes.Count;
            }
            
            int index = bytes.Count - n;
            byte[] temp = new byte[bytes.Count];
            int costIndex = index;
            for( ; costIndex < bytes.Count; ++costIndex )
            {
                temp[costIndex - index] = bytes[costIndex];
            }

            int copyIndex = 0;
            while( copyIndex < index )
            {
                temp[costIndex - index] = bytes[copyIndex];
                ++copyIndex;
                ++costIndex;
            }

            return temp;
        }

        private static byte[] LeftShift( IList<byte> bytes, int n )
        {
            // Rotating right by Count - n undoes a right rotation by n, so 222 on the 232-byte
            // header reverses Encrypt's shift of 10.
            return RightShift( bytes, bytes.Count - n );
        }

    }
}
