/*
 * Exposes the application's appSettings values as static properties, reading the configuration
 * again on every access and storing nothing in fields. Integer settings fall back to 0 when the
 * key is missing or not numeric. String settings return whatever the section holds, including null
 * when the key is absent.
 */
namespace Mivinex.OfflineLesson.OPlayer.Classes
{
    using System;
    using System.Configuration;

    public class AppInfo
    {
        /// <summary>
        /// int.TryParse leaves 0 when the key is missing or not a whole number. HelpForm therefore
        /// treats an unset Type the same as 0.
        /// </summary>
        public static int Type
        {
            get
            {
                int type;
                int.TryParse(ConfigurationManager.AppSettings["Type"], out type);
                return type;
            }
        }

        /// <summary>
        /// There is no fallback here. A missing key passes null to the Version constructor, which
        /// throws, and a malformed value such as "1.x" also throws.
        /// </summary>
        public static Version Version
        {
            get
            {
                return new Version(ConfigurationManager.AppSettings["Version"]);
            }
        }

        /// <summary>
        /// Returns null when the key is absent, as do the two other string settings below.
        /// </summary>
        public static string UpgradeServer
        {
            get
            {
                return ConfigurationManager.AppSettings["UpgradeServer"];
            }
        }

        /// <summary>
        /// Reads the key "mivinexert", which does not match the property name.
        /// </summary>
        public static string Edu24Ert
        {
            get
            {
                return ConfigurationManager.AppSettings["mivinexert"];
            }
        }

        public static string Eng24Ert
        {
            get
            {
                return ConfigurationManager.AppSettings["eng24ert"];
            }
        }

        /// <summary>
        /// Each of the four video size settings parses the same way as Type, so a value like
        /// "480px" yields 0.
        /// </summary>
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
