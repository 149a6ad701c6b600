/*
 * Unwraps a certificate blob into plain text. Decrypt drops a tail whose length is set by the
 * first byte, undoes a single-byte XOR, checks an MD5 checksum, derives a DES key from MD5 output,
 * and passes the Base64 body to Decode. ComputeMD5 and convertBaseByteOn16 produce the lowercase
 * hex used for both the checksum and the key. A failed length or checksum test returns an empty
 * string, which callers treat as rejection.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Mivinex.OfflineLesson.PackLib
{
    public class DwCert
    {
        public static string Decrypt(byte[] bytes)
        {
            if( bytes.Length == 0 )
                return string.Empty;
            // Byte 0 sets the XOR value and also the number of trailing bytes to drop, three per
            // unit: with value 2 and 100 bytes, bytes 1..93 are kept and each is XORed with 2.
            byte b = bytes[0];
            int shiftCount = (int)b;

            if( bytes.Length < 1 + 3 * shiftCount )
                return string.Empty;

            byte[] cerBytes = new byte[bytes.Length - 3 * shiftCount - 1];
            Array.Copy(bytes, 1, cerBytes, 0, bytes.Length - 3 * shiftCount - 1);
            for( int i = 0; i < cerBytes.Length; ++i )
            {
                int temp = cerBytes[i];
                temp = temp ^ shiftCount;
                cerBytes[i] = (byte)temp; 
            }

            char[] chars = Encoding.Default.GetChars( cerBytes );
            string str = new string(chars, 0, chars.Length );
            // The text must hold a 32-character MD5 hex checksum at the start and a 32-character
            // value at the end, with the Base64 body between them.
            if( str.Length < 64 )
                return string.Empty;
            string md5Original = str.Substring(0, 32);
            string tailMd5Value = str.Substring( str.Length - 32, 32 );
            string sourceStr = str.Substring(32, str.Length - 64);

            string headKey = "CERT_HEAD_KEY_PLACEHOLDER";
            string md5Str = headKey + tailMd5Value + sourceStr;

            byte[] bytesValue = Encoding.UTF8.GetBytes(md5Str);
            string md5New = ComputeMD5(bytesValue);
            if( md5New.ToLower() != md5Original.ToLower() )
                return string.Empty;

            string tempStr = headKey + tailMd5Value;
            byte[] bytesKey = Encoding.UTF8.GetBytes(tempStr);
            string md5KeyStr = ComputeMD5(bytesKey);
            // The first 8 hex characters of MD5(headKey + tail) become both the DES key and the
            // IV, as ASCII bytes.
            string sKey = md5KeyStr.Substring(0, 8);

            string decodeString = Decode( sourceStr, sKey );

            return decodeString;
        }

        /// <summary>
        /// Bad Base64 or bad padding throws an exception here rather than returning an empty
        /// string.
        /// </summary>
        public static string Decode(string source, string sKey)
        {

            byte[] bytesSource = Convert.FromBase64String(source);
            DESCryptoServiceProvider cp = new DESCryptoServiceProvider();
            cp.Key = Encoding.ASCII.GetBytes(sKey);
            cp.IV = Encoding.ASCII.GetBytes(sKey);

            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            using( CryptoStream cs = new CryptoStream( ms, cp.CreateDecryptor(), CryptoStreamMode.Write ) )
            {
                cs.Write(bytesSource, 0, bytesSource.Length);
                cs.FlushFinalBlock();
                cs.Close();
            }
            string decode = Encoding.UTF8.GetString( ms.ToArray() );
            ms.Close();

            return decode;
        }

        private static string ComputeMD5(byte[] sbytes)
        {
            MD5 md5 = MD5.Create();
            sbytes = md5.ComputeHash(sbytes);
            md5.Clear();

            string str = convertBaseByteOn16(sbytes);
            return str;
        }

        static string convertBaseByteOn16(byte[] bytes)
        {
            string str = "";
            for (int i = 0; i < bytes.Length; i++)
            {
                str = str + Convert.ToString(bytes[i], 16).PadLeft(2, '0');
            }
            return str;
        }

    }
}
