namespace Mivinex.OfflineLesson.OPlayer.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// 强类型资源类（图片、图标、帮助页面）
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Mivinex.OfflineLesson.OPlayer.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap FastForward32x32
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("FastForward32x32", resourceCulture); }
        }

        internal static System.Drawing.Bitmap FastReverse32x32
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("FastReverse32x32", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Pause32x32
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Pause32x32", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Play32x32
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Play32x32", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Stop32x32
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Stop32x32", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Timeline
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Timeline", resourceCulture); }
        }

        internal static System.Drawing.Bitmap _305_16x16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_305_16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap _310_16x16_
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_310_16x16_", resourceCulture); }
        }

        internal static System.Drawing.Bitmap _313_16x16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_313_16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap _315_16x16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_315_16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap _317_16x16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_317_16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap _325_16x16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_325_16x16", resourceCulture); }
        }

        internal static System.Drawing.Bitmap _326_32x32
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_326_32x32", resourceCulture); }
        }

        internal static System.Drawing.Icon dranerel
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("dranerel", resourceCulture); }
        }

        internal static System.Drawing.Icon mivinex
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("mivinex", resourceCulture); }
        }

        internal static System.Drawing.Bitmap screen_100_32x26
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("screen_100_32x26", resourceCulture); }
        }

        internal static System.Drawing.Bitmap screen_25_32x26
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("screen_25_32x26", resourceCulture); }
        }

        internal static System.Drawing.Bitmap screen_50_32x26
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("screen_50_32x26", resourceCulture); }
        }

        internal static System.Drawing.Bitmap screen_75_32x26
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("screen_75_32x26", resourceCulture); }
        }

        internal static string help
        {
            get { return ResourceManager.GetString("help", resourceCulture); }
        }

        internal static string enghelp
        {
            get { return ResourceManager.GetString("enghelp", resourceCulture); }
        }
    }
}
