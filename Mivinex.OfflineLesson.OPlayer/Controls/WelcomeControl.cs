/*
 * Welcome screen with a title and four buttons. The host supplies every button's click handler, so
 * the control performs no actions of its own.
 */
namespace Mivinex.OfflineLesson.OPlayer.Controls
{
    using System;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using Mivinex.OfflineLesson.OPlayer.Classes;

    /// <summary>
    /// 欢迎界面：打开课程、使用帮助、导入证书、会员登录
    /// </summary>
    public class WelcomeControl : UserControl
    {
        /// <summary>
        /// Handlers are attached only here; a null handler just leaves that button with no click
        /// action.
        /// </summary>
        public WelcomeControl(EventHandler open, EventHandler help, EventHandler certImport, EventHandler login)
        {
            this.InitializeComponent();
            // AppInfo.Type 0 picks the first product name and any other value picks the second.
            this.uxLabelWelcome.Text = "欢迎使用" + (AppInfo.Type == 0 ? "星辰课堂" : "星辰外语课堂") + "离线课件播放器";
            this.uxButtonXOpen.Click += open;
            this.uxButtonXHelp.Click += help;
            this.uxButtonXCertImport.Click += certImport;
            this.uxButtonXLogin.Click += login;
        }

        #region 组件设计器中的代码

        private Label uxLabelWelcome;
        private FlowLayoutPanel uxPanelButtons;
        private ButtonX uxButtonXOpen;
        private ButtonX uxButtonXHelp;
        private ButtonX uxButtonXCertImport;
        private ButtonX uxButtonXLogin;

        private void InitializeComponent()
        {
            this.uxLabelWelcome = new Label();
            this.uxPanelButtons = new FlowLayoutPanel();
            this.uxButtonXOpen = new ButtonX();
            this.uxButtonXHelp = new ButtonX();
            this.uxButtonXCertImport = new ButtonX();
            this.uxButtonXLogin = new ButtonX();
            this.uxPanelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxLabelWelcome
            // 
            this.uxLabelWelcome.Dock = DockStyle.Top;
            this.uxLabelWelcome.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Bold);
            this.uxLabelWelcome.Name = "uxLabelWelcome";
            this.uxLabelWelcome.Size = new System.Drawing.Size(600, 120);
            this.uxLabelWelcome.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // uxPanelButtons
            // 
            this.uxPanelButtons.Controls.Add(this.uxButtonXOpen);
            this.uxPanelButtons.Controls.Add(this.uxButtonXHelp);
            this.uxPanelButtons.Controls.Add(this.uxButtonXCertImport);
            this.uxPanelButtons.Controls.Add(this.uxButtonXLogin);
            this.uxPanelButtons.Dock = DockStyle.Fill;
            this.uxPanelButtons.Name = "uxPanelButtons";
            this.uxPanelButtons.Padding = new Padding(60, 20, 0, 0);
            // 
            // uxButtonXOpen
            // 
            this.uxButtonXOpen.Name = "uxButtonXOpen";
            this.uxButtonXOpen.Size = new System.Drawing.Size(150, 60);
            this.uxButtonXOpen.Text = "打开课程";
            // 
            // uxButtonXHelp
            // 
            this.uxButtonXHelp.Name = "uxButtonXHelp";
            this.uxButtonXHelp.Size = new System.Drawing.Size(150, 60);
            this.uxButtonXHelp.Text = "使用帮助";
            // 
            // uxButtonXCertImport
            // 
            this.uxButtonXCertImport.Name = "uxButtonXCertImport";
            this.uxButtonXCertImport.Size = new System.Drawing.Size(150, 60);
            this.uxButtonXCertImport.Text = "导入证书";
            // 
            // uxButtonXLogin
            // 
            this.uxButtonXLogin.Name = "uxButtonXLogin";
            this.uxButtonXLogin.Size = new System.Drawing.Size(150, 60);
            this.uxButtonXLogin.Text = "会员登录";
            // 
            // WelcomeControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.uxPanelButtons);
            this.Controls.Add(this.uxLabelWelcome);
            this.Name = "WelcomeControl";
            this.Size = new System.Drawing.Size(830, 492);
            this.uxPanelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
