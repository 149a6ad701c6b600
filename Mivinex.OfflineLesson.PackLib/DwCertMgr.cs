/*
 * Keeps the set of certificates accepted on this machine and answers whether a course is currently
 * licensed. LoadCertStore rebuilds the static list from a length-prefixed store file in the
 * application data folder. LoadCertFile imports one certificate file and appends it to that store.
 * Both pass type-10 blobs through DwCert.Decrypt and loadDecryptCert. LoadCertStore has to run
 * first, because it creates the list that loadDecryptCert adds to. IsLessionAuthrized then scans
 * that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Newtonsoft.Json.Linq;
using Mivinex.OfflineLesson.Utility;

namespace Mivinex.OfflineLesson.PackLib
{
    public class DwCertMgr
    {
        static List<CertContent> certs;

        public static void LoadCertStore()
        {
            certs = new List<CertContent>();
            string basePath = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData );
            string certStorePath = Path.Combine( basePath, "dwct~.dat" );
            // A missing store is created empty here because saveToCertStore only appends to a file
            // that already exists.
            if( !File.Exists( certStorePath ) )
            {
                FileStream fs = new FileStream( certStorePath, FileMode.OpenOrCreate, FileAccess.Write );
                fs.Close();
                return;
            }
            FileStream fStream = new FileStream(certStorePath, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fStream);
            int index = 0;
            // Each record is a 4-byte length followed by that many bytes; a truncated record ends
            // the scan and keeps the certificates already loaded.
            while( index < fStream.Length )
            {
                if( fStream.Length < 4 + index )
                {
                    fStream.Close();
                    return;
                }
                int curLength = br.ReadInt32();

                if( fStream.Length < 4 + curLength + index )
                {
                    fStream.Close();
                    return;
                }

                byte[] temp = br.ReadBytes(curLength);
                if( temp.Length < curLength )
                {
                    fStream.Close();
                    return;
                }
                index += (4 + curLength);
                
                if( temp.Length < 2 )
                {
                    fStream.Close();
                    return;
                }
                // The first two bytes of a record tag its type; only type 10 is decrypted, and
                // records of any other type are skipped.
                Int16 certType =  BitConverter.ToInt16(temp, 0);
                if( certType == 10 )
                {
                    byte[] cert = new byte[temp.Length - 2];
                    Array.Copy(temp, 2, cert, 0, cert.Length);
                    string decertStr = DwCert.Decrypt( cert );
                    loadDecryptCert( decertStr );
                }
            }
            fStream.Close();
        }

        public static bool LoadCertFile(string path)
        {
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            byte[] bytes = new byte[fs.Length];
            fs.Read(bytes, 0, (int)fs.Length);
            fs.Close();

            if( bytes.Length < 2 )
                return false;


            Int16 certType = BitConverter.ToInt16(bytes, 0);
            if( certType == 10 )
            {
                byte[] cert = new byte[bytes.Length - 2];
                Array.Copy(bytes, 2, cert, 0, cert.Length);
                string decertStr = DwCert.Decrypt(cert);
                if( decertStr == string.Empty )
                    return false;

                if( loadDecryptCert( decertStr ) )
                {
                    // The whole file, type tag included, is stored as one record, so LoadCertStore
                    // can read it back the same way; importing the same file twice stores it and
                    // loads it twice.
                    saveToCertStore(bytes);
                    return true;   
                }
            }
            return false;
        }

        public static bool IsLessionAuthrized( int courseid )
        {
            DateTime curTime = DateTime.Now;
            // Subtracting the Unix epoch expressed in ticks and dividing by ten million gives
            // whole Unix seconds; the division truncates before the result becomes a double.
            double timeStamp = ( curTime.ToUniversalTime().Ticks - 621355968000000000 ) / 10000000;
            
            if( certs == null )
                return false;
            foreach( CertContent content in certs )
            {
                foreach( CourseInfo info in content.course_info )
                {
                    // A course matches when any accepted certificate lists its id and the current
                    // time falls within start_time..end_time, both ends inclusive.
                    if( info.course_id == courseid && timeStamp >= info.start_time && timeStamp <= info.end_time )
                        return true;
                }
            }

            return false;
        }

        private static void saveToCertStore(byte[] bytes)
        {
            string basePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string certStorePath = Path.Combine(basePath, "dwct~.dat");
            if( !File.Exists( certStorePath ) )
                return;

            FileStream fStream = new FileStream(certStorePath, FileMode.Append, FileAccess.Write);
            BinaryWriter bw = new BinaryWriter(fStream);
            // BinaryWriter writes the length as a little-endian Int32, the same prefix that
            // LoadCertStore reads with ReadInt32.
            bw.Write(bytes.Length);
            bw.Write(bytes, 0, bytes.Length);
            fStream.Close();
        }

        private static bool loadDecryptCert( string json )
        {
            if( json.Length == 0 )
                return false;

            CertContent cert = new CertContent();
            // ver and code are optional keys, but every course_info element must carry course_id,
            // start_time and end_time as integers.
            JObject obj = JObject.Parse(json);
            if( obj.GetValue( "ver") != null )
            {
                cert.ver = obj["ver"].ToString();
            }

            if( obj.GetValue( "code") != null )
            {
                cert.code = obj["code"].ToString();
            }

            JToken token = obj["course_info"];
            if( token != null )
            {
                cert.course_info = new List<CourseInfo>();
                foreach( JToken t in token )
                {
                    CourseInfo info = new CourseInfo();
                    info.course_id = (int)t["course_id"];
                    info.start_time = (int)t["start_time"];
                    info.end_time = (int)t["end_time"];
                    cert.course_info.Add(info);
                }
            }

            MachineCode machineCode = new MachineCode();
            string localMachineCode = machineCode.GetCode();
            // Only a certificate whose code equals this machine's code, ignoring case, is added to
            // the list; any other is dropped and reported as false.
            if( localMachineCode != null && cert.code.ToLower() == localMachineCode.ToLower() )
            {
                certs.Add(cert);
                return true;
            }

            return false;
        }
    }
}
