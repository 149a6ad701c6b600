using System.Text;
using Mivinex.OfflineLesson.PackLib;

namespace Mivinex.OfflineLesson.Utility
{
    /// <summary>
    /// 本机码
    /// </summary>
    public class MachineCode
    {
        private const string PlainChars = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private const string CodeChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        private const string KeyChars = "aZ2bc8WdSe6Nfg4hQijRkMlp";

        /// <summary>
        /// 硬盘号（机器码）
        /// </summary>
        public string GetHardNumber()
        {
            return Certificate.GetHardNumber();
        }

        /// <summary>
        /// 由硬盘号生成给用户看的本机码，Certificate.deCodeStr 可还原
        /// </summary>
        public string GetMachineCode(string hardNumber)
        {
            if (string.IsNullOrEmpty(hardNumber))
            {
                return "";
            }
            int key = hardNumber.Length + 1;
            var code = new StringBuilder();
            foreach (char c in hardNumber)
            {
                int p = PlainChars.IndexOf(c) + 1;
                code.Append(CodeChars[(p + key - 1) % 62]);
            }
            code.Append(KeyChars[key]);
            return code.ToString();
        }

        /// <summary>
        /// 本机码
        /// </summary>
        public string GetCode()
        {
            return GetMachineCode(GetHardNumber());
        }
    }
}
