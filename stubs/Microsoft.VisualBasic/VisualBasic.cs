// 替身（stand-in）：Microsoft.VisualBasic 运行库。Debian 的 mono 没有这个程序集，
// 这里只写出 PackLib 调用到的成员，行为按 VB 的同名函数来做。
using System;
using System.Globalization;
using System.IO;

namespace Microsoft.VisualBasic
{
    public enum CompareMethod
    {
        Binary = 0
    }

    public static class Strings
    {
        public static int Len(string expression)
        {
            return expression == null ? 0 : expression.Length;
        }

        public static string Mid(string str, int start)
        {
            return Mid(str, start, Len(str));
        }

        public static string Mid(string str, int start, int length)
        {
            if (start < 1 || length < 0) throw new ArgumentException("start/length");
            if (str == null) return null;
            if (start > str.Length) return "";
            return str.Substring(start - 1, Math.Min(length, str.Length - start + 1));
        }

        public static string Left(string str, int length)
        {
            if (str == null) return "";
            return str.Substring(0, Math.Min(Math.Max(length, 0), str.Length));
        }

        public static string Right(string str, int length)
        {
            if (str == null) return "";
            length = Math.Min(Math.Max(length, 0), str.Length);
            return str.Substring(str.Length - length);
        }

        /// <summary>
        /// Returns the UTF-16 code of the first character, like AscW, while VB's Asc gives the code
        /// in the current ANSI code page, so the two can differ above 127.
        /// </summary>
        public static int Asc(string str)
        {
            if (string.IsNullOrEmpty(str)) throw new ArgumentException("str");
            return str[0];
        }

        /// <summary>
        /// Casts straight to char, like ChrW, with no range check, while VB's Chr maps codes 128 to
        /// 255 through the ANSI code page.
        /// </summary>
        public static char Chr(int charCode)
        {
            return (char)charCode;
        }

        /// <summary>
        /// Style is used as a .NET format string with the invariant culture, whereas VB's Format
        /// also takes named formats such as "Currency" and uses the current culture.
        /// </summary>
        public static string Format(object expression, string style)
        {
            var formattable = expression as IFormattable;
            return formattable != null ? formattable.ToString(style, CultureInfo.InvariantCulture) : Convert.ToString(expression);
        }

        public static int InStr(string string1, string string2, CompareMethod compare = CompareMethod.Binary)
        {
            return InStr(1, string1, string2, compare);
        }

        public static int InStr(int start, string string1, string string2, CompareMethod compare = CompareMethod.Binary)
        {
            string1 = string1 ?? "";
            if (start > string1.Length) return 0;
            if (string.IsNullOrEmpty(string2)) return start;
            return string1.IndexOf(string2, start - 1, StringComparison.Ordinal) + 1;
        }

        public static int InStrRev(string stringCheck, string stringMatch, int start = -1, CompareMethod compare = CompareMethod.Binary)
        {
            stringCheck = stringCheck ?? "";
            if (start == -1) start = stringCheck.Length;
            if (start > stringCheck.Length || stringCheck.Length == 0) return 0;
            if (string.IsNullOrEmpty(stringMatch)) return start;
            return stringCheck.LastIndexOf(stringMatch, start - 1, StringComparison.Ordinal) + 1;
        }

        public static string[] Split(string expression, string delimiter = " ")
        {
            if (string.IsNullOrEmpty(expression)) return new[] { "" };
            if (string.IsNullOrEmpty(delimiter)) return new[] { expression };
            return expression.Split(new[] { delimiter }, StringSplitOptions.None);
        }

        public static string Trim(string str)
        {
            return str == null ? "" : str.Trim(' ');
        }

        public static string UCase(string value)
        {
            return value == null ? "" : value.ToUpperInvariant();
        }
    }

    public static class Conversion
    {
        public static float Int(float number)
        {
            return (float)Math.Floor(number);
        }

        public static object Int(object number)
        {
            var text = number as string;
            return Math.Floor(text != null ? double.Parse(text.Trim(), CultureInfo.InvariantCulture) : Convert.ToDouble(number));
        }

        /// <summary>取字符串开头的数字部分，跳过空白；没有数字时为 0</summary>
        public static double Val(string inputStr)
        {
            // Reading stops at any letter, so exponents and &H or &O prefixes are not read, unlike
            // VB's Val, where Val("1e3") is 1000.
            if (inputStr == null) return 0;
            var digits = new System.Text.StringBuilder();
            bool dot = false;
            foreach (char c in inputStr)
            {
                if (c == ' ' || c == '\t' || c == '\r' || c == '\n') continue;
                if ((c == '-' || c == '+') && digits.Length == 0) digits.Append(c);
                else if (c == '.' && !dot) { dot = true; digits.Append(c); }
                else if (c >= '0' && c <= '9') digits.Append(c);
                else break;
            }
            double value;
            return double.TryParse(digits.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }
    }

    public static class VBMath
    {
        private static Random _random = new Random();

        public static float Rnd()
        {
            float value = (float)_random.NextDouble();
            return value >= 1f ? 0.99999994f : value;
        }

        public static void Randomize()
        {
            _random = new Random(Environment.TickCount ^ _random.Next());
        }
    }

    public static class Information
    {
        public static int UBound(Array array, int rank = 1)
        {
            if (array == null) throw new ArgumentNullException("array");
            return array.GetUpperBound(rank - 1);
        }
    }

    public static class FileSystem
    {
        public static long FileLen(string pathName)
        {
            return new FileInfo(pathName).Length;
        }
    }

    public static class DateAndTime
    {
        public static DateTime Now
        {
            get { return DateTime.Now; }
        }

        public static int Year(DateTime dateValue) { return dateValue.Year; }

        public static int Month(DateTime dateValue) { return dateValue.Month; }

        public static int Day(DateTime dateValue) { return dateValue.Day; }

        public static int Hour(DateTime timeValue) { return timeValue.Hour; }

        public static int Minute(DateTime timeValue) { return timeValue.Minute; }

        public static int Second(DateTime timeValue) { return timeValue.Second; }
    }
}
