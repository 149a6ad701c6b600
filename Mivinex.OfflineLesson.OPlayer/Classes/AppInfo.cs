namespace Mivinex.OfflineLesson.OPlayer.Classes
{
    using System;
    using System.Configuration;

    public class AppInfo
    {
        public static int Type
        {
            get
            {
                int icSTYPE;
                int.TryParse(ConfigurationManager.AppSettings["Type"], out icSTYPE);
                return icSTYPE;
            }
        }

        public static Version Version
        {
            get
            {
                var sVersion = ConfigurationManager.AppSettings["Version"];
                Version version = new Version(sVersion);
                return version;
            }
        }

        public static string UpgradeServer
        {
            get
            {
                string strUpgradeServer = ConfigurationManager.AppSettings["UpgradeServer"];
                return strUpgradeServer;
            }
        }

        public static string Edu24Ert
        {
            get
            {
                string strMiviNexERT = ConfigurationManager.AppSettings["mivinexert"];
                return strMiviNexERT;
            }
        }

        public static string Eng24Ert
        {
            get
            {
                string strEng24OLERT = ConfigurationManager.AppSettings["eng24ert"];
                return strEng24OLERT;
            }
        }

        public static int VideoScreenHeightFor25Percent
        {
            get
            {
                int height;
                int.TryParse(ConfigurationManager.AppSettings["VideoScreenHeightFor25Percent"], out height);
                return height;
            }
        }

        public static int VideoScreenHeightFor50Percent
        {
            get
            {
                int height;
                int.TryParse(ConfigurationManager.AppSettings["VideoScreenHeightFor50Percent"], out height);
                return height;
            }
        }

        public static int VideoScreenWidthFor25Percent
        {
            get
            {
                int width;
                int.TryParse(ConfigurationManager.AppSettings["VideoScreenWidthFor25Percent"], out width);
                return width;
            }
        }

        public static int VideoScreenWidthFor50Percent
        {
            get
            {
                int width;
                int.TryParse(ConfigurationManager.AppSettings["VideoScreenWidthFor50Percent"], out width);
                return width;
            }
        }
    }

}
