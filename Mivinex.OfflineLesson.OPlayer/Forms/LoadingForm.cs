/*
 * Fixed-size box with a label and a marquee bar that animates with no progress value. With
 * ControlBox off it has no close button, so code must close it.
 */
namespace Mivinex.OfflineLesson.OPlayer.Forms
{
    using System.Windows.Forms;

    /// <summary>
    /// 加载课程时显示的提示框，由播放窗体关闭
    /// </summary>
    public class LoadingForm : Form
    {
        public LoadingForm()
        {
            this.InitializeComponent();
        }

        #region 组件设计器中的代码

        private Label uxLabelLoading;
        private ProgressBar uxProgressBarLoading;

        private void InitializeComponent()
        {
            this.uxLabelLoading = new Label();
            this.uxProgressBarLoading = new ProgressBar();
            this.SuspendLayout();
            // 
            // uxLabelLoading
            // 
            this.uxLabelLoading.Dock = DockStyle.Fill;
            this.uxLabelLoading.Name = "uxLabelLoading";
            this.uxLabelLoading.Text = "正在加载课程，请稍候…";
            this.uxLabelLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // uxProgressBarLoading
            // 
            this.uxProgressBarLoading.Dock = DockStyle.Bottom;
            this.uxProgressBarLoading.MarqueeAnimationSpeed = 30;
            this.uxProgressBarLoading.Name = "uxProgressBarLoading";
            this.uxProgressBarLoading.Size = new System.Drawing.Size(300, 16);
            this.uxProgressBarLoading.Style = ProgressBarStyle.Marquee;
            // 
            // LoadingForm
            // 
            this.ClientSize = new System.Drawing.Size(300, 80);
            this.ControlBox = false;
            this.Controls.Add(this.uxLabelLoading);
            this.Controls.Add(this.uxProgressBarLoading);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "LoadingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "加载中";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
