/*
 * Borderless startup screen showing the product title chosen by AppInfo.Type and the version. An
 * enabled timer ticks every 1.5 seconds and each tick calls Close, so the form goes away on the
 * first tick that can close it. The timer belongs to the components container, which Dispose
 * releases.
 */
namespace Mivinex.OfflineLesson.OPlayer.Forms
{
    using System;
    using System.Windows.Forms;
    using Mivinex.OfflineLesson.OPlayer.Classes;

    /// <summary>
    /// 启动画面：显示片刻后自行关闭
    /// </summary>
    public class SplashForm : Form
    {
        public SplashForm()
        {
            this.InitializeComponent();
            this.uxLabelTitle.Text = AppInfo.Type == 0 ? "星辰课堂播放器" : "星辰外语课堂播放器";
            this.uxLabelVersion.Text = "V" + AppInfo.Version + " 正在启动…";
        }

        private void TimerCloseTick(object sender, EventArgs e)
        {
            // 更新窗体等对话框还开着时关闭不会生效，下次计时再关
            this.Close();
        }

        #region 组件设计器中的代码

        private System.ComponentModel.IContainer components;
        private Label uxLabelTitle;
        private Label uxLabelVersion;
        private Timer timerClose;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uxLabelTitle = new Label();
            this.uxLabelVersion = new Label();
            this.timerClose = new Timer(this.components);
            this.SuspendLayout();
            // 
            // uxLabelTitle
            // 
            this.uxLabelTitle.Dock = DockStyle.Fill;
            this.uxLabelTitle.Font = new System.Drawing.Font("宋体", 20F, System.Drawing.FontStyle.Bold);
            this.uxLabelTitle.ForeColor = System.Drawing.Color.White;
            this.uxLabelTitle.Name = "uxLabelTitle";
            this.uxLabelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // uxLabelVersion
            // 
            this.uxLabelVersion.Dock = DockStyle.Bottom;
            this.uxLabelVersion.ForeColor = System.Drawing.Color.White;
            this.uxLabelVersion.Name = "uxLabelVersion";
            this.uxLabelVersion.Size = new System.Drawing.Size(400, 40);
            this.uxLabelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timerClose
            // 
            this.timerClose.Enabled = true;
            this.timerClose.Interval = 1500;
            this.timerClose.Tick += new EventHandler(this.TimerCloseTick);
            // 
            // SplashForm
            // 
            this.BackColor = System.Drawing.Color.FromArgb(237, 142, 0);
            this.ClientSize = new System.Drawing.Size(400, 220);
            this.Controls.Add(this.uxLabelTitle);
            this.Controls.Add(this.uxLabelVersion);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SplashForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SplashForm";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
