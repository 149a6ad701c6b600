/*
 * Builds, reads and checks an offline lesson licence: a lesson list, a machine code and three
 * timestamps are packed into a digit string, stored as XOR-masked bytes with random filler and a
 * CRC, and written to two files under the user's application data folder. EncryptLesson and
 * DecryptLesson are the matching pair, and CRC16 guards the bytes in both. SaveCert writes both
 * copies, and GetCertInfo reads them back and keeps the later dates. An instance loads the stored
 * state into its fields and then decrypts a candidate file into the same fields, so
 * CertificateCheck must run before the properties are read or CertificateCheckStatus compares
 * them. GetCert turns the stored lesson string into CertLesson records and saves the files again
 * with the current time as the play time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Management;
using Microsoft.VisualBasic;
using Mivinex.OfflineLesson.Utility;
using Mivinex.OfflineLesson.Utility.Enum;

namespace Mivinex.OfflineLesson.PackLib
{
	public class Certificate
	{


		private int _intFile;
		public int intFile
		{
			get
			{
				return _intFile;
			}
			set
			{
				_intFile = value;
			}
		}
		private int _intIndex;
		public int IntIndex
		{
			get
			{
				return _intIndex;
			}
			set
			{
				_intIndex = value;
			}
		}
		private long _lngFileSize;
		public long LngFileSize
		{
			get
			{
				return _lngFileSize;
			}
			set
			{
				_lngFileSize = value;
			}
		}
		private byte[] _arrFile;
		public byte[] ArrFile
		{
			get
			{
				return _arrFile;
			}
			set
			{
				_arrFile = value;
			}
		}
		/// <summary>
		/// Lesson records, 20 characters each; GetCert reads each one as a lesson number, class,
		/// year, start date and day count.
		/// </summary>
		private string _strLesson;
		public string StrLesson
		{
			get
			{
				return _strLesson;
			}
			set
			{
				_strLesson = value;
			}
		}

		private string _strMachine;
		public string StrMachine
		{
			get
			{
				return _strMachine;
			}
			set
			{
				_strMachine = value;
			}
		}
		private DateTime _dateCreate = default(DateTime);
		public DateTime DateCreate
		{
			get
			{
				return _dateCreate;
			}
			set
			{
				_dateCreate = value;
			}
		}
		private DateTime _dateImport = default(DateTime);
		public DateTime DateImport
		{
			get
			{
				return _dateImport;
			}
			set
			{
				_dateImport = value;
			}
		}
		private DateTime _dateplay = default(DateTime);
		public DateTime Dateplay
		{
			get
			{
				return _dateplay;
			}
			set
			{
				_dateplay = value;
			}
		}
		/// <summary>
		/// Comes from the stored licence files through GetCertInfo, not from the file passed to
		/// CertificateCheck, so it stays 2000-01-01 when no stored copy decodes.
		/// </summary>
		private DateTime _dateCert = default(DateTime);
		public DateTime DateCert
		{
			get
			{
				return _dateCert;
			}
			set
			{
				_dateCert = value;
			}
		}
		private string _errorInfo = "";

		public string ErrorInfo
		{
			get
			{
				return _errorInfo;
			}
			private set
			{
				_errorInfo = value;
			}
		}
		public bool CertificateCheck(string strFile)
		{
				// Loads the stored state first; the decrypt below then overwrites lesson, machine,
				// import and play values with those from strFile, while _dateCert keeps the stored
				// value.
				GetCertInfo(ref _strLesson, ref _strMachine, ref _dateCert, ref _dateImport, ref _dateplay, ref _arrFile);
				_lngFileSize = FileSystem.FileLen(strFile);
				_arrFile = new byte[FileSystem.FileLen(strFile)];
				using (FileStream oFileStream = new FileStream(strFile, FileMode.Open))
				{
					oFileStream.Read(_arrFile, 0, _arrFile.Length);
				}

				// Works on _arrFile in place, so afterwards it holds the unmasked bytes without
				// the three CRC bytes.
				bool bl_IsSucess = DecryptLesson(ref _arrFile, ref _strLesson, ref _strMachine, ref _dateCreate, ref _dateImport, ref _dateplay);
                
				// Runs whatever the decrypt result is, and may write both stored files again with
				// the current time as the play time.
				GetCert(strCertFile, strSystemFile);

				return bl_IsSucess;

			

		}

		/// <summary>
		/// Checks run in a fixed order and the first failure sets ErrorInfo and status. The stored
		/// certificate date must be earlier than the new creation date (2003), the three decoded
		/// dates must be equal (2004), the machine code must match (2005) and the creation date
		/// must not be after today (2006). Example: with no stored files DateCert is 2000-01-01, so
		/// any later creation date passes the first check.
		/// </summary>
		public bool CertificateCheckStatus(string strCertFile, out CertStatus status,DateTime dateCert)
		{
			
			CertStatus statusTemp = CertStatus.未知错误;
			bool b = CertificateCheck(strCertFile);
			if (b)
			{
				if(this.DateCert >= DateCreate)
				{
					this.ErrorInfo = "证书已经导入过，请从网站上重新进行生成再进行导入。\r\n错误代码：2003";
					statusTemp = CertStatus.证书已经导入过;
					status = statusTemp;
					return false;
				}
				if (DateCreate != DateImport | DateCreate != Dateplay)
				{
					this.ErrorInfo = "所选择的证书不正确，错误代码：2004";
					statusTemp = CertStatus.错误的证书;
					status = statusTemp;
					return false;
				}
				MachineCode oMachineCode = new MachineCode();

				if (StrMachine != oMachineCode.GetHardNumber())
				{
					this.ErrorInfo = "所选择的证书不是此台机器的本机码生成的。\r\n错误代码：2005";
					statusTemp = CertStatus.非本机证书;
					status = statusTemp;
					return false;
				}
				if (DateCreate.Date > DateTime.Now.Date)
				{
					this.ErrorInfo = "导入证书失败。\r\n错误代码：2006";
					statusTemp = CertStatus.导入证书失败;
					status = statusTemp;
					return false;
				}

				status = CertStatus.证书生成成功;
				return true;
				
			}
			// Reached only when the file did not decrypt; status keeps the initial 未知错误 value.
			this.ErrorInfo = "所选择的证书不正确，错误代码：2002";
			status = statusTemp;
			return b;
		}

		// 窝加密算法，即加密窝的课件。
		public static bool EncryptLesson(string strMachine, int intLesson, string strLesson, DateTime dateCreate, DateTime dateImport, DateTime dateplay, ref byte[] arrFile)
		{
			// Layout of the digit string: 3-digit lesson count, the lesson records, 2-digit
			// machine length, 3 digits per machine character, then three 14-digit timestamps. Each
			// pair of digits becomes one byte, so every value stays in 0..99 before masking.
			bool bl_IsSucess = false;
			string str_Str = null;
			int int_i = 0;
			int int_Length = 0;
			string str_CRC = null;
			if (intLesson > 999)
			{
				return bl_IsSucess;
			}
			// The lesson string must hold exactly intLesson records of 20 characters; for example
			// 2 lessons need 40 characters.
			if (!((Strings.Len(strLesson) % 20) == 0 & (Strings.Len(strLesson) / 20) == intLesson))
			{
				return bl_IsSucess;
			}
			if (Strings.Len(strMachine) > 18)
			{
				strMachine = Strings.Right(strMachine, 18);
			}
			// Only the last 18 machine characters are kept, so the length always fits the 2-digit
			// field.
			str_Str = TurnLen(intLesson, 3) + strLesson + TurnLen(Strings.Len(strMachine), 2);
			for (int_i = 1; int_i <= Strings.Len(strMachine); int_i++)
			{
				str_Str = str_Str + TurnLen(Strings.Asc(Strings.Mid(strMachine, int_i, 1)), 3);
			}

			str_Str = str_Str + DateAndTime.Year(dateCreate) + TurnLen(DateAndTime.Month(dateCreate), 2);
			str_Str = str_Str + TurnLen(DateAndTime.Day(dateCreate), 2) + TurnLen(DateAndTime.Hour(dateCreate), 2);
			str_Str = str_Str + TurnLen(DateAndTime.Minute(dateCreate), 2) + TurnLen(DateAndTime.Second(dateCreate), 2);

			str_Str = str_Str + DateAndTime.Year(dateplay) + TurnLen(DateAndTime.Month(dateplay), 2);
			str_Str = str_Str + TurnLen(DateAndTime.Day(dateplay), 2) + TurnLen(DateAndTime.Hour(dateplay), 2);
			str_Str = str_Str + TurnLen(DateAndTime.Minute(dateplay), 2) + TurnLen(DateAndTime.Second(dateplay), 2);

			// The third timestamp is also taken from dateplay, so dateImport does not reach the
			// output. DecryptLesson reads the three blocks back as create, play and import.
			str_Str = str_Str + DateAndTime.Year(dateplay) + TurnLen(DateAndTime.Month(dateplay), 2);
			str_Str = str_Str + TurnLen(DateAndTime.Day(dateplay), 2) + TurnLen(DateAndTime.Hour(dateplay), 2);
			str_Str = str_Str + TurnLen(DateAndTime.Minute(dateplay), 2) + TurnLen(DateAndTime.Second(dateplay), 2);

			// An odd length gets a trailing "0" so the string splits evenly into pairs; for a
			// 101-digit string int_Length is 51.
			if ((Strings.Len(str_Str) % 2) != 0)
			{
				str_Str = str_Str + "0";
			}
			int_Length = (Strings.Len(str_Str) + 1) / 2;
			arrFile = new byte[10241];
			// Byte 0 is a random key from 130 to 254. Bytes 1 and 2 hold the pair count, high and
			// low, and every data byte is XORed with the key.
			arrFile[0] = Convert.ToByte(GetRandNumber());
			arrFile[1] = Convert.ToByte((int_Length / 256) ^ arrFile[0]);
			arrFile[2] = Convert.ToByte((int_Length % 256) ^ arrFile[0]);
			for (int_i = 1; int_i <= int_Length; int_i++)
			{
				arrFile[2 + int_i] = Convert.ToByte(Convert.ToByte(Conversion.Int(Strings.Mid(str_Str, (int_i * 2) - 1, 2))) ^ arrFile[0]);
			}
			// Short payloads are padded to 1021 bytes and longer ones get 21 extra bytes; the area
			// after the data is filled with random bytes from 30 to 229.
			if ((int_Length + 3) < 1000)
			{	
				Array.Resize<byte>(ref arrFile, 1021);
			}
			else
			{
                Array.Resize<byte>(ref arrFile, (Int32)((int_Length + 3) + 21));
			}
			for (int_i = int_Length + 3; int_i <= Information.UBound(arrFile, 1); int_i++)
			{
				arrFile[int_i] = Convert.ToByte(GetRandNum());
			}
			// The CRC covers the key, length, data and filler. Its 6-digit text is split into
			// three 2-digit values and stored as three new bytes, so the usual total is 1024
			// bytes.
			str_CRC = CRC16(arrFile);
			Array.Resize<byte>(ref arrFile, Information.UBound(arrFile, 1) + 4);
            arrFile[Information.UBound(arrFile, 1) - 2] = Convert.ToByte(Conversion.Int(Strings.Left(str_CRC, 2)));
			arrFile[Information.UBound(arrFile, 1) - 1] = Convert.ToByte(Conversion.Int(Strings.Mid(str_CRC, 3, 2)));
			arrFile[Information.UBound(arrFile, 1)] = Convert.ToByte(Conversion.Int(Strings.Right(str_CRC, 2)));
			// Every byte except the last is XORed with the last CRC byte; DecryptLesson takes that
			// same byte off first.
			for (int_i = 0; int_i <= Information.UBound(arrFile, 1) - 1; int_i++)
			{
				arrFile[int_i] = Convert.ToByte(arrFile[int_i] ^ arrFile[Information.UBound(arrFile, 1)]);
			}
			bl_IsSucess = true;
			return bl_IsSucess;
		}

		// 产生随机数
		public static int GetRandNumber()
		{
			//生成随机数	
			VBMath.Randomize();

			// Rnd is in [0, 1), so this yields 130 to 254. Randomize seeds from the timer on each
			// call.
			return Convert.ToInt32(Conversion.Int(VBMath.Rnd() * 125 + 130));
		}

		// 产生随机数
		public static int GetRandNum()
		{

			//生成随机数	
			VBMath.Randomize();

			// Yields 30 to 229 for the filler bytes.
			return Convert.ToInt32(Conversion.Int(VBMath.Rnd() * 200 + 30));
		}

		// 转化字符串的字符数，长度达不到的，实行补零
		private static string TurnLen(int intValue, int intLen)
		{
			string strVar = null;
			// Pads to intLen digits, but a value wider than intLen is returned whole and not cut.
			// Example: TurnLen(5, 3) gives "005", and TurnLen(1234, 3) gives "1234".
			if ((intValue > Math.Pow(10, intLen - 1)))
			{
				strVar = Convert.ToString(intValue);
			}
			else
			{
				strVar = ("").PadLeft(intLen - Strings.Len(Convert.ToString(intValue)), '0') + Convert.ToString(intValue);
			}
			return strVar;
		}

		// 窝解密算法，即解密窝的课件。
		public static bool DecryptLesson(ref byte[] arrFile, ref string strLesson, 
			ref string strMachine, ref DateTime dateCreate, 
			ref DateTime dateImport, ref DateTime dateplay)
		{
			bool bl_IsSucess = false;
			string str_Str = "";
			int int_i = 0;
			string str_CRC = null;
			string str_No = null;
			int int_Dloop = 0;
			int int_nLoop = 0;
			// Files shorter than 1024 bytes fail at once. The array is changed in place: it is
			// unmasked, cut by the three CRC bytes and then unkeyed.
			if (Information.UBound(arrFile, 1) >= 1023)
			{
				for (int_i = 0; int_i <= Information.UBound(arrFile, 1) - 1; int_i++)
				{
					arrFile[int_i] = Convert.ToByte(arrFile[int_i] ^ arrFile[Information.UBound(arrFile, 1)]);
				}
				// Rebuilds the CRC text from the three stored bytes as 2-digit numbers, in the
				// same shape that EncryptLesson split it.
				str_CRC = Strings.Format(arrFile[Information.UBound(arrFile, 1) - 2], "00") + Strings.Format(arrFile[Information.UBound(arrFile, 1) - 1], "00") + Strings.Format(arrFile[Information.UBound(arrFile, 1)], "00");
				Array.Resize<byte>(ref arrFile, Information.UBound(arrFile, 1) - 2);
				if ((CRC16(arrFile) == str_CRC))
				{
					for (int_i = 1; int_i <= Information.UBound(arrFile, 1); int_i++)
					{
						arrFile[int_i] = Convert.ToByte(arrFile[int_i] ^ arrFile[0]);
					}
					// The pair count from bytes 1 and 2 bounds the read, so the random filler is
					// never decoded.
					int_Dloop = arrFile[1] * 256 + arrFile[2];
					for (int_i = 3; int_i <= int_Dloop + 2; int_i++)
					{
						str_Str = str_Str + Strings.Format(arrFile[int_i], "00");
					}
					// The first 3 digits give the record count; for example "002" takes the next
					// 40 characters as strLesson.
					int_nLoop = Convert.ToInt32(Conversion.Int(Strings.Left(str_Str, 3)));
					strLesson = Strings.Mid(str_Str, 4, int_nLoop * 20);
					str_Str = Strings.Mid(str_Str, (int_nLoop * 20) + 4);
					// The 2-digit machine length times 3 gives the number of code digits; each
					// 3-digit group becomes one character through Chr.
					str_No = Strings.Mid(str_Str, 3, Convert.ToInt32(Conversion.Int(Convert.ToInt32(Strings.Left(str_Str, 2))) * 3));
					strMachine = "";
					for (int_i = 1; int_i <= Strings.Len(str_No); int_i += 3)
					{
						strMachine = strMachine + Strings.Chr(Convert.ToInt32(Strings.Mid(str_No, int_i, 3)));
					}
					str_Str = Strings.Mid(str_Str, Strings.Len(str_No) + 2 + 1);
					// Three 14-digit yyyyMMddHHmmss blocks need 42 digits. Below that the method
					// returns false, but strLesson and strMachine have already been written. A
					// block that is not a valid date makes Convert.ToDateTime throw instead of
					// returning false.
					if (Strings.Len(str_Str) >= 42)
					{
						dateCreate = Convert.ToDateTime(Strings.Left(str_Str, 4) + "-" + Strings.Mid(str_Str, 5, 2) + "-" + Strings.Mid(str_Str, 7, 2) + " " + Strings.Mid(str_Str, 9, 2) + ":" + Strings.Mid(str_Str, 11, 2) + ":" + Strings.Mid(str_Str, 13, 2));
						str_Str = Strings.Mid(str_Str, 15);
						dateplay = Convert.ToDateTime(Strings.Left(str_Str, 4) + "-" + Strings.Mid(str_Str, 5, 2) + "-" + Strings.Mid(str_Str, 7, 2) + " " + Strings.Mid(str_Str, 9, 2) + ":" + Strings.Mid(str_Str, 11, 2) + ":" + Strings.Mid(str_Str, 13, 2));
						str_Str = Strings.Mid(str_Str, 15);
						dateImport = Convert.ToDateTime(Strings.Left(str_Str, 4) + "-" + Strings.Mid(str_Str, 5, 2) + "-" + Strings.Mid(str_Str, 7, 2) + " " + Strings.Mid(str_Str, 9, 2) + ":" + Strings.Mid(str_Str, 11, 2) + ":" + Strings.Mid(str_Str, 13, 2));
						bl_IsSucess = true;
					}
				}
			}
			return bl_IsSucess;
		}

		// 窝 CRC效验值算法。
		public static string CRC16(byte[] data)
		{
			// A 16-bit register seeded with all ones, shifted right one bit at a time, with CRCL
			// as the upper byte and CRCH as the lower byte. Each data byte enters the lower byte,
			// and a set bit leaving the register applies the two polynomial bytes.
			byte CRCH = 0;
			byte CRCL = 0;
			byte CRCHPoly = 0;
			byte CRCLPoly = 0;
			byte Tmph = 0;
			byte Tmpl = 0;
			long i = 0;
			int j = 0;
			CRCH = 255;
			CRCL = 255;
			CRCHPoly = 137;
			CRCLPoly = 160;
			for (i = 0; i <= Information.UBound(data, 1); i++)
			{
				CRCH = Convert.ToByte(CRCH ^ data[i]);
				for (j = 0; j <= 7; j++)
				{
					Tmpl = CRCL;
					Tmph = CRCH;
					CRCL = Convert.ToByte(CRCL / 2);
					CRCH = Convert.ToByte(CRCH / 2);
					if ((Tmpl & 1) == 1)
					{
						CRCH = Convert.ToByte(CRCH | 0x80);
					}
					if ((Tmph & 1) == 1)
					{
						CRCL = Convert.ToByte(CRCL ^ CRCLPoly);
						CRCH = Convert.ToByte(CRCH ^ CRCHPoly);
					}
				}
			}
			// Returns six decimal digits, three for each byte; for example CRCL 5 and CRCH 200
			// give "005200".
			return Strings.Format(CRCL, "000") + Strings.Format(CRCH, "000");
		}

		/// <summary>
		/// Read directly by GetCertInfo and passed by CertificateCheck to GetCert; SaveCert writes
		/// the same bytes to both paths.
		/// </summary>
		public static string strCertFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\play.dat";

		public static string strSystemFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\play.dll";

		public static Cert GetCert(string certFilePath, string systemFilePath)
		{
			int intCount = 0;
			string strLesson = "";
			string strMachine = "";
			DateTime dateCert = default(DateTime);
			DateTime dateImport = default(DateTime);
			DateTime dateplay = default(DateTime);
			byte[] arrFile =  new byte[0];
			// Reads from the static paths whatever certFilePath and systemFilePath say; the
			// parameters only choose where SaveCert writes.
			GetCertInfo(ref strLesson, ref strMachine, ref dateCert, ref dateImport, ref dateplay, ref arrFile);
			if (string.IsNullOrEmpty(strLesson) && string.IsNullOrEmpty(strLesson) && Information.UBound(arrFile, 1) == 0)
			{
				return null;
			}

			if (strMachine != GetHardNumber())
			{
				return null;
			}
			if ((Strings.Len(strLesson) % 20) != 0)
			{
				return null;
			}
			if ((dateCert.Date > dateImport.Date))
			{
				return null;
			}
			if ((dateImport > DateAndTime.Now))
			{
				return null;
			}

			// The play time is set to now on every successful call, so both files are written
			// again each time a licence is loaded.
			if (!SaveCert(strMachine, Strings.Len(strLesson) / 20, strLesson, dateCert,
			             dateImport, DateAndTime.Now, ref arrFile, certFilePath, systemFilePath))
			{
				return null;
			}

			Cert cert = new Cert();
			// Each 20-character record is split as 4 digits lesson, 2 class, 2 year plus 2000, 8
			// for a yyyyMMdd start date and 4 for a day count. Example: a start of 20150301 with
			// 0030 ends on 2015-03-31.
			for (intCount = 1; intCount <= Strings.Len(strLesson); intCount += 20)
			{
				try
				{
				int Lesson = Convert.ToInt32(Conversion.Val(Strings.Mid(strLesson, intCount, 4)));
				int Class = Convert.ToInt32(Conversion.Val(Strings.Mid(strLesson, intCount + 4, 2)));
				int year = Convert.ToInt32(Conversion.Val(Strings.Mid(strLesson, intCount + 6, 2)) + 2000);
				DateTime dateStart = Convert.ToDateTime(Strings.Mid(strLesson, intCount + 8, 4) + "-" + Strings.Mid(strLesson, intCount + 12, 2) + "-" + Strings.Mid(strLesson, intCount + 14, 2));
				DateTime endDate = dateStart.AddDays(Conversion.Val(Strings.Mid(strLesson,intCount + 16, 4)));
				CertLesson certLesson = new CertLesson()
				                        	{
				                        		IntLesson = Lesson,
				                        		IntClass = Class,
				                        		IntYear = year,
				                        		DateStart = dateStart,
				                        		DateEnd = endDate
				                        	};
				if (!cert.CertLessons.ContainsKey(Lesson))
				{
					cert.CertLessons.Add(Lesson,new List<CertLesson>{certLesson});
				}
				else
				{
					cert.CertLessons[Lesson].Add(certLesson);
				}

            }
				catch (Exception )
				{

				}
			}
			
			// Entries are copied out, sorted by lesson number and added back in ascending key
			// order.
			var lst = new List<KeyValuePair<int, List<CertLesson>>>(cert.CertLessons);
			lst.Sort(
				(KeyValuePair<int, List<CertLesson>> s1, KeyValuePair<int, List<CertLesson>> s2) =>
				s1.Key.CompareTo(s2.Key));
			cert.CertLessons.Clear();
			foreach (var kvp in lst)
			{
				
				cert.CertLessons.Add(kvp.Key, kvp.Value);
			}

			return cert;
		}

		public static bool SaveCert(string strMachine, int intLesson, string strLesson, DateTime dateCreate, DateTime dateImport, DateTime dateplay,ref byte[] arrFile,string strCertFile,string strSystemFile)
		{
			// Nothing is written when encryption rejects the input, and then the method returns
			// false.
			if ((EncryptLesson(strMachine, intLesson, strLesson, dateCreate, dateImport, dateplay, ref arrFile)))
			{
				using (FileStream oFileStream = new FileStream(strCertFile, FileMode.Create, FileAccess.Write))
				{
					oFileStream.Write(arrFile,0,arrFile.Length);
				}

				using (FileStream oFileStream = new FileStream(strSystemFile, FileMode.Create, FileAccess.Write))
				{
					oFileStream.Write(arrFile, 0, arrFile.Length);
				}
				return true;
            }
			return false;
		}

		public static bool GetCertInfo(ref string strLesson, ref string strMachine, ref DateTime dateCert,
		                                            ref DateTime dateImport, ref DateTime dateplay,ref byte[] arrFile)
		{
			
			DateTime dateCertTemp = default(DateTime);
			DateTime dateImportTemp = default(DateTime);
			DateTime dateplayTemp = default(DateTime);
            // Dates start at 2000-01-01, so with no readable file the later comparisons work
            // against that floor.
            dateCert = Convert.ToDateTime("2000-01-01");
            dateImport =Convert.ToDateTime("2000-01-01");
            dateplay = Convert.ToDateTime("2000-01-01");
			bool certCheckResult = false;
			// The result of this decode is ignored when the system copy below decodes.
			if (File.Exists(strCertFile))
			{
				arrFile = new byte[FileSystem.FileLen(strCertFile)];
				using (FileStream oFileStream = new FileStream(strCertFile, FileMode.Open))
				{
					oFileStream.Read(arrFile,0,arrFile.Length);
					oFileStream.Close();
				}
			    certCheckResult = Certificate.DecryptLesson(ref arrFile, ref strLesson, ref strMachine, ref dateCert, ref dateImport, ref dateplay);
			}
            if (File.Exists(strSystemFile))
			{
				arrFile = new byte[FileSystem.FileLen(strSystemFile)];
				using (FileStream oFileStream = new FileStream(strSystemFile, FileMode.Open))
				{
					oFileStream.Read(arrFile, 0, arrFile.Length);
					oFileStream.Close();
				}
					// When the system copy passes its CRC, its lesson and machine values overwrite
					// the certificate copy's. When both decode, each date keeps the later of the
					// two values.
					if (DecryptLesson(ref arrFile, ref strLesson, ref strMachine, ref dateCertTemp, ref dateImportTemp, ref dateplayTemp))
					{
						if (certCheckResult)
						{
							if (dateCertTemp > dateCert)
							{
								dateCert = dateCertTemp;
							}
							if (dateImportTemp > dateImport)
							{
								dateImport = dateImportTemp;
							}
							if (dateplayTemp > dateplay)
							{
								dateplay = dateplayTemp;
							}
						}
						else
						{
							dateCert = dateCertTemp;
							dateImport = dateImportTemp;
							dateplay = dateplayTemp;
						}
					}
				}
			// Returns true even when neither file exists or decodes, so callers must judge the
			// output values instead.
			return true;
		}


		public static string GetHardNumber()
		{
			string pccode = "";
			var driveModel = new ManagementClass("Win32_DiskDrive");
			var models = driveModel.GetInstances();

			foreach (ManagementObject m in models)
			{
				// When more than one non-USB drive is present, the model of the last one
				// enumerated wins.
				if (m.Properties["Model"].Value.ToString().IndexOf("USB", StringComparison.Ordinal) < 0)
				{
					pccode = (string)m.Properties["Model"].Value;
				}
			}

			string strChar = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
			string pccode_1 = "";
			int i;
			// Keeps only ASCII letters and digits, upper-cases them and caps the result at 18
			// characters. Example: "ST500 DM002-1BD142" becomes "ST500DM0021BD142".
			for (i = 1; i <= Strings.Len(pccode); i++)
			{
				if (Strings.InStr(1, strChar, Strings.Mid(pccode, i, 1), CompareMethod.Binary) > 0)
				{
					pccode_1 += Strings.Mid(pccode, i, 1);
				}
			}
			pccode_1 = Strings.Trim(Strings.UCase(pccode_1));
			if (pccode_1.Length > 18)
			{
				pccode_1 = pccode_1.Substring(0, 18);
			}

			return pccode_1;
		}

		public string GenerateCertificateString(string strMachine, int intLesson,
		                                        string strLesson, DateTime dateCreate,
		                                        DateTime dateImport, DateTime dateplay)
		{


			string strCertString = "";

			byte[] arrFile = null;

			string strTemp = strMachine;

			string pccode = this.deCodeStr(strTemp).ToString();
			
			bool bResult = EncryptLesson(pccode, intLesson, strLesson, dateCreate, dateImport, dateplay, ref arrFile);

			if (bResult)
			{
				if (arrFile != null)
				{
					if (arrFile.Length > 0)
					{
						int i = 0;
						for (i = 0; i < arrFile.Length; i++)
						{
							// Each byte is turned into one character through Chr, so the string
							// has one character per byte; failure gives an empty string.
							strCertString += Strings.Chr(arrFile[i]).ToString(CultureInfo.InvariantCulture);
						}
					}
				}
			}
			return strCertString;
		}

		private object deCodeStr(string pccode)
		{
			if (string.IsNullOrEmpty(pccode))
			{
				return "";
			}

			// Dashes and spaces are removed. The position of the last character in the first
			// table, minus one, gives the shift i. A shift of zero or less returns an empty
			// string.
			string pccode_1 = pccode.Replace("-", "").Replace(" ", "");
			int i = Strings.InStr("aZ2bc8WdSe6Nfg4hQijRkMlpaZ2bc8WdSe6Nfg4hQijRkMlp", Strings.Right(pccode_1, 1), CompareMethod.Binary) - 1;
			string pccode_2 = "";
			if (i > 0)
			{
				int j;
				// Only the first i-1 characters are converted, so the shift also sets the output
				// length.
				for (j = 1; j < i; j++)
				{
					int sm = Strings.InStr("abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", Strings.Mid(pccode_1, j, 1), CompareMethod.Binary);
					// Positions wrap around a 62-character alphabet. Example: with sm 3 and i 5,
					// 3-5 is not positive, so sm becomes 3+62-5=60, and the 60th character of the
					// output alphabet is appended.
					if (sm - i <= 0)
					{
						sm = sm + 62 - i;
					}
					else
					{
						sm = sm - i;
					}
					pccode_2 += Strings.Mid("0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ", sm, 1);
				}
			}

			return pccode_2;
		}

	}
}
