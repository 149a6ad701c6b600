/*
 * Shows an update dialog that downloads a new installer with WebClient, reports progress, then
 * runs the installer and ends the current process. Start launches a worker thread running
 * ProcessDownload. That method removes any old file at SaveFilePath and begins an asynchronous
 * download. The client's events drive the rest: DownloadProgressChanged fills the progress bar,
 * and DownloadFileCompleted either reports an error or runs the file. Stop cancels the client and
 * restores the buttons; the cancel button, the error paths and a failed start all share it. One
 * WebClient lives as long as the form and is disposed with it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Net;
using DevComponents.DotNetBar;
using System.Threading;
using System.IO;

namespace Mivinex.OfflineLesson.UpdateLib
{
    /// <summary>
    /// 下载窗体
    /// </summary>
    public class Download : Office2007Form
    {
        /// <summary>
        /// Parameterless delegate type used to wrap the lambdas passed to Invoke, which needs a
        /// concrete Delegate rather than a bare lambda.
        /// </summary>
        private delegate void DownloadDelegate();

        /// <summary>
        /// The _client download.
        /// </summary>
        private readonly WebClient _clientDownload;

        /// <summary>
        /// The _download thread.
        /// </summary>
        private Thread _downloadThread;

        /// <summary>
        /// 下载链接
        /// </summary>
        public Uri DownloadUrl { get; private set; }

        /// <summary>
        /// 存储路径
        /// </summary>
        public string SaveFilePath { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Download"/> class.
        /// </summary>
        /// <param name="downloadUrl">
        /// The download url.
        /// </param>
        /// <param name="saveFilePath">
        /// The save file path.
        /// </param>
        public Download(Uri downloadUrl, string saveFilePath)
        {
            this.InitializeComponent();

            // 显示下载链接
            this.uxLinkLabelDownload.Text = downloadUrl.ToString();

            // 窗体标题
            this.Text = "检测到更新";

            // 下载文件的地址
            this.DownloadUrl = downloadUrl;

            // 存储文件的地址
            this.SaveFilePath = saveFilePath;

            // Uses the system proxy settings and the current user's default credentials for both
            // the proxy and the download server.
            this._clientDownload = new WebClient { Proxy = WebRequest.GetSystemWebProxy() };
            this._clientDownload.Proxy.Credentials = CredentialCache.DefaultCredentials;
            this._clientDownload.Credentials = CredentialCache.DefaultCredentials;

            // 添加客户端事件
            this._clientDownload.DownloadProgressChanged += this.DownloadProgressChanged;
            // Handlers are attached once here, so every Start call reuses the same client and the
            // same handlers.
            this._clientDownload.DownloadFileCompleted += this.DownloadFileCompleted;
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public sealed override string Text
        {
            // Only forwards to the base. Because it is sealed, the constructor's assignment to
            // Text cannot reach an override in a subclass.
            get
            {
                return base.Text;
            }

            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// 开始下载文件
        /// </summary>
        public void Start()
        {
            // Disabling the button blocks a second click from starting another worker until Stop
            // re-enables it.
            this.uxButtonUpdate.Enabled = false;
            this.uxButtonUpdate.Text = @"更新中...";
            if (this._downloadThread != null)
            {
                // Waits at most 100 ms for the previous worker and does not stop it; a new thread
                // is created whether or not the old one has finished.
                this._downloadThread.Join(100);
            }

            this._downloadThread = new Thread(this.ProcessDownload);
            this._downloadThread.Start();
        }

        /// <summary>
        /// 停止下载文件
        /// </summary>
        public void Stop()
        {
            // Stop may be called from the UI thread or from the worker, so the button reset below
            // goes through Invoke in both cases.
            this._clientDownload.CancelAsync();
            if (this._downloadThread != null)
            {
                this._downloadThread.Join(100);
            }

            this.Invoke(
                        new DownloadDelegate(
                            () =>
                                {
                                    this.uxButtonUpdate.Enabled = true;
                                    this.uxButtonUpdate.Text = @"更新";
                                    this.uxProgressBarDownload.Text = @"下载进度";
                                }));
        }

        /// <summary>
        /// 执行下载文件操作
        /// </summary>
        private void ProcessDownload()
        {
            // Cancels a download still running on the shared client before this run starts a new
            // one.
            if (this._clientDownload.IsBusy)
            {
                this._clientDownload.CancelAsync();
            }

            // 下载文件
            if (File.Exists(this.SaveFilePath))
            {
                try
                {
                    // The old file must go before downloading to the same path. If deletion
                    // throws, the file is taken to be held by a running updater, and the run ends
                    // through Stop.
                    File.Delete(this.SaveFilePath);
                }
                catch (Exception)
                {
                    this.Invoke(
                                new DownloadDelegate(
                                    () =>
                                    MessageBoxEx.Show(
                                                      this,
                                                      @"当前有一个正在运行的更新程序，请先关闭它。",
                                                      @"提示",
                                                      MessageBoxButtons.OK,
                                                      MessageBoxIcon.Asterisk)));

                    this.Stop();

                    return;
                }
            }

            try
            {
                // Returns as soon as the download starts, so the worker ends here. The result
                // arrives later in DownloadFileCompleted. Only errors raised while starting are
                // caught here.
                this._clientDownload.DownloadFileAsync(this.DownloadUrl, this.SaveFilePath);
            }
            catch (Exception ex)
            {
                this.Invoke(
                            new DownloadDelegate(
                                () =>
                                MessageBoxEx.Show(this, ex.Message, @"提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));

                // Restores the buttons so the user can retry after a failed start.
                this.Stop();
            }
        }

        /// <summary>
        /// Downloads the file completed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A cancelled download needs nothing here, because whoever cancelled it has already
            // called Stop to reset the controls.
            if (e.Cancelled)
            {
                return;
            }

            if (e.Error != null)
            {
                // The download was started from the worker thread, so these events are not tied to
                // the UI thread; every control update here and below is marshalled with Invoke.
                this.Invoke(
                            new DownloadDelegate(
                                () =>
                                {
                                    MessageBoxEx.Show(
                                        this,
                                        @"无法下载更新文件，请尝试手动下载或者联系客服。",
                                        @"提示",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);

                                    this.uxProgressBarDownload.Text = @"下载错误";
                                }));
                // After an error the buttons return to their idle state so the user can try again
                // or use the manual link.
                this.Stop();
                return;
            }

            this.Invoke(
                        new DownloadDelegate(
                            () =>
                                {
                                    this.uxProgressBarDownload.Text = @"下载完成";
                                    this.uxButtonUpdate.Enabled = false;
                                    this.uxButtonUpdate.Text = @"启动安装...";
                                }));

            // Runs the downloaded file itself as a process, relying on the shell to open it by its
            // file type.
            var p = new System.Diagnostics.Process
                         {
                             StartInfo = new System.Diagnostics.ProcessStartInfo { FileName = this.SaveFilePath }
                         };
            // The current process is killed right after the installer starts, so no form closing,
            // disposal or code after this line runs.
            p.Start();

            // 杀掉进程
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Downloads the progress changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // 窗体关闭后不再显示进度
            if (!this.IsHandleCreated)
            {
                return;
            }

            // ProgressPercentage (0 to 100) feeds the bar directly. The size uses integer
            // division, so 1,500,000 bytes shows as 1MB.
            this.Invoke(
                        new DownloadDelegate(
                            () =>
                                {
                                    this.uxProgressBarDownload.Value = e.ProgressPercentage;
                                    this.uxProgressBarDownload.Text = string.Format(@"正在下载文件，完成进度{0}%，总大小{1}MB",
                                                                                    e.ProgressPercentage, e.TotalBytesToReceive / 1024 / 1024);
                                }));
        }

        /// <summary>
        /// The ux link label download link clicked.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void UxLinkLabelDownloadLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the link text with its default handler, typically the browser, for a
                // manual download; any failure is only shown to the user.
                System.Diagnostics.Process.Start(this.uxLinkLabelDownload.Text);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(this, ex.Message, @"提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void UxButtonCancelClick(object sender, EventArgs e)
        {
            // Cancels first and then calls Stop, which waits briefly for the worker and resets the
            // buttons. Both happen before Close, while the window handle still exists for Stop's
            // Invoke.
            this._clientDownload.CancelAsync();

            // 停止线程
            this.Stop();

            this.Close();
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void UxButtonUpdateClick(object sender, EventArgs e)
        {
            // Same path as calling Start from outside.
            this.Start();
        }



        #region 组件设计器生成的代码

        private IContainer components;

        private Label label1;

        private LinkLabel uxLinkLabelDownload;

        private ButtonX uxButtonUpdate;

        private ButtonX uxButtonCancel;

        private DevComponents.DotNetBar.Controls.ProgressBarX uxProgressBarDownload;

        private PanelEx panelEx1;

        private Panel panel1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components and also the WebClient created in the constructor,
            // which this form owns.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            if (disposing)
            {
                this._clientDownload.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed-size dialog, with the progress bar docked across the top. The caption
        /// set here is replaced by the one the constructor assigns afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.uxButtonUpdate = new ButtonX();
            this.uxLinkLabelDownload = new LinkLabel();
            this.uxButtonCancel = new ButtonX();
            this.uxProgressBarDownload = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.panelEx1 = new PanelEx();
            this.panel1 = new Panel();
            this.panelEx1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();

            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(485, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "您可以点击更新按钮进行自动更新，如果您想手动下载更新，可以点击以下链接进行下载：";

            // uxButtonUpdate
            this.uxButtonUpdate.AccessibleRole = AccessibleRole.PushButton;
            this.uxButtonUpdate.ColorTable = eButtonColor.OrangeWithBackground;
            this.uxButtonUpdate.FocusCuesEnabled = false;
            this.uxButtonUpdate.Location = new System.Drawing.Point(344, 96);
            this.uxButtonUpdate.Name = "uxButtonUpdate";
            this.uxButtonUpdate.Size = new System.Drawing.Size(93, 36);
            this.uxButtonUpdate.Style = eDotNetBarStyle.StyleManagerControlled;
            this.uxButtonUpdate.TabIndex = 5;
            this.uxButtonUpdate.Text = "更新";
            this.uxButtonUpdate.Click += this.UxButtonUpdateClick;

            // uxLinkLabelDownload
            this.uxLinkLabelDownload.AutoSize = true;
            this.uxLinkLabelDownload.Location = new System.Drawing.Point(3, 60);
            this.uxLinkLabelDownload.Name = "uxLinkLabelDownload";
            this.uxLinkLabelDownload.Size = new System.Drawing.Size(119, 12);
            this.uxLinkLabelDownload.TabIndex = 2;
            this.uxLinkLabelDownload.TabStop = true;
            this.uxLinkLabelDownload.Text = "uxLinkLabelDownload";
            this.uxLinkLabelDownload.LinkClicked += this.UxLinkLabelDownloadLinkClicked;

            // uxButtonCancel
            this.uxButtonCancel.AccessibleRole = AccessibleRole.PushButton;
            this.uxButtonCancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.uxButtonCancel.FocusCuesEnabled = false;
            this.uxButtonCancel.Location = new System.Drawing.Point(444, 96);
            this.uxButtonCancel.Name = "uxButtonCancel";
            this.uxButtonCancel.Size = new System.Drawing.Size(93, 36);
            this.uxButtonCancel.Style = eDotNetBarStyle.StyleManagerControlled;
            this.uxButtonCancel.TabIndex = 6;
            this.uxButtonCancel.Text = "取消";
            this.uxButtonCancel.Click += this.UxButtonCancelClick;

            // uxProgressBarDownload
            this.uxProgressBarDownload.BackgroundStyle.CornerType = eCornerType.Square;
            this.uxProgressBarDownload.Dock = DockStyle.Fill;
            this.uxProgressBarDownload.FocusCuesEnabled = false;
            this.uxProgressBarDownload.Location = new System.Drawing.Point(0, 0);
            this.uxProgressBarDownload.Name = "uxProgressBarDownload";
            this.uxProgressBarDownload.Size = new System.Drawing.Size(546, 26);
            this.uxProgressBarDownload.Style = eDotNetBarStyle.StyleManagerControlled;
            this.uxProgressBarDownload.TabIndex = 7;
            this.uxProgressBarDownload.Text = "下载进度";
            this.uxProgressBarDownload.TextVisible = true;

            // panelEx1
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.panel1);
            this.panelEx1.Controls.Add(this.uxButtonUpdate);
            this.panelEx1.Controls.Add(this.uxButtonCancel);
            this.panelEx1.Controls.Add(this.label1);
            this.panelEx1.Controls.Add(this.uxLinkLabelDownload);
            this.panelEx1.Dock = DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(546, 144);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 9;

            // panel1
            this.panel1.Controls.Add(this.uxProgressBarDownload);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(546, 26);
            this.panel1.TabIndex = 8;

            // Download
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(546, 144);
            this.Controls.Add(this.panelEx1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Download";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "检测到有新的版本可以更新使用";
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
