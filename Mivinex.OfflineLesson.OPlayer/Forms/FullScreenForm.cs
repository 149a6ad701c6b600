/*
 * Borderless full-screen form that shows video in its public black panel. It closes on Esc or on a
 * double-click of the panel or of any control placed in it. KeyPreview lets the form see Esc even
 * when a child control has focus.
 */
namespace Mivinex.OfflineLesson.OPlayer.Forms
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// 全屏播放窗体：按 Esc 或双击画面退出全屏
    /// </summary>
    public class FullScreenForm : Form
    {
        public FullScreenForm()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // 没有窗口管理器时最大化不起作用，直接铺满屏幕
            this.Bounds = Screen.FromControl(this).Bounds;
        }

        private void FullScreenFormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void VideoPanelControlAdded(object sender, ControlEventArgs e)
        {
            // Removing the handler before adding it means a control added to the panel again does
            // not end up with two handlers.
            e.Control.DoubleClick -= this.VideoDoubleClick;
            e.Control.DoubleClick += this.VideoDoubleClick;
        }

        private void VideoDoubleClick(object sender, EventArgs e)
        {
            this.Close();
        }

        #region 组件设计器中的代码

        public Panel videoPanel_ScreenForm;

        private void InitializeComponent()
        {
            this.videoPanel_ScreenForm = new Panel();
            this.SuspendLayout();
            // 
            // videoPanel_ScreenForm
            // 
            this.videoPanel_ScreenForm.BackColor = System.Drawing.Color.Black;
            this.videoPanel_ScreenForm.Dock = DockStyle.Fill;
            this.videoPanel_ScreenForm.Name = "videoPanel_ScreenForm";
            this.videoPanel_ScreenForm.ControlAdded += new ControlEventHandler(this.VideoPanelControlAdded);
            this.videoPanel_ScreenForm.DoubleClick += new EventHandler(this.VideoDoubleClick);
            // 
            // FullScreenForm
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.videoPanel_ScreenForm);
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "FullScreenForm";
            this.ShowInTaskbar = false;
            this.Text = "全屏";
            this.WindowState = FormWindowState.Maximized;
            this.KeyDown += new KeyEventHandler(this.FullScreenFormKeyDown);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
