/*
 * Checks for an update once at startup. Start runs Check on a background thread, so the network
 * request never blocks the UI. Check asks the upgrade server with the current version, and if the
 * reply's Flag is set, it opens the download dialog on the form's thread. The single shared
 * instance holds no state.
 */
namespace Mivinex.OfflineLesson.OPlayer.Classes
{
    using System;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using Mivinex.OfflineLesson.UpdateLib;

    /// <summary>
    /// 启动时检查更新
    /// </summary>
    public class UpdaterInstance
    {
        private static readonly UpdaterInstance instance = new UpdaterInstance();

        public static UpdaterInstance Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 在后台向升级服务器询问当前版本是否需要更新，需要时在窗体线程上显示下载窗体
        /// </summary>
        public void Start(Form form)
        {
            // IsBackground lets the process exit even while the check is still waiting on the
            // server.
            new Thread(() => this.Check(form)) { IsBackground = true, Name = "UpdateCheck" }.Start();
        }

        private void Check(Form form)
        {
            var url = new Uri(AppInfo.UpgradeServer + "?version=" + AppInfo.Version);
            Result result = new RemoteReader().Read(url);
            if (result == null || !result.Flag)
            {
                return;
            }
            var downloadUrl = new Uri(result.Url);
            string saveFilePath = Path.Combine(Path.GetTempPath(), Path.GetFileName(downloadUrl.LocalPath));
            // BeginInvoke is needed because Check runs on the worker thread; the file goes to the
            // temp directory under the URL's file name.
            form.BeginInvoke((MethodInvoker)(() => new Download(downloadUrl, saveFilePath).ShowDialog(form)));
        }
    }
}
