/*
 * Login dialog. The login button passes the trimmed user name and the untrimmed password to
 * MemberSignIn.SignIn. On success the form closes with DialogResult.OK; otherwise the returned
 * message is shown and the form stays open. Cancel just closes the form, and Enter triggers login
 * through AcceptButton.
 */
namespace Mivinex.OfflineLesson.OPlayer.Forms
{
    using System;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using Mivinex.MemberCenter;

    /// <summary>
    /// 会员登录：账号交给会员中心登录
    /// </summary>
    public class LoginForm : Office2007Form
    {
        public LoginForm()
        {
            this.InitializeComponent();
        }

        private void UxButtonXLoginClick(object sender, EventArgs e)
        {
            string message;
            if (MemberSignIn.SignIn(this.xTextBoxUser.Text.Trim(), this.xTextBoxPassword.Text, out message))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
                return;
            }
            MessageBoxEx.Show(this, "登录失败：" + message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void UxButtonXCancelClick(object sender, EventArgs e)
        {
            this.Close();
        }

        #region 组件设计器中的代码

        private Label label1;
        private Label label2;
        private TextBox xTextBoxUser;
        private TextBox xTextBoxPassword;
        private ButtonX uxButtonXLogin;
        private ButtonX uxButtonXCancel;

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.xTextBoxUser = new TextBox();
            this.xTextBoxPassword = new TextBox();
            this.uxButtonXLogin = new ButtonX();
            this.uxButtonXCancel = new ButtonX();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(24, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 20);
            this.label1.Text = "用户名：";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(24, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 20);
            this.label2.Text = "密码：";
            // 
            // xTextBoxUser
            // 
            this.xTextBoxUser.Location = new System.Drawing.Point(90, 23);
            this.xTextBoxUser.Name = "xTextBoxUser";
            this.xTextBoxUser.Size = new System.Drawing.Size(200, 21);
            this.xTextBoxUser.TabIndex = 0;
            // 
            // xTextBoxPassword
            // 
            this.xTextBoxPassword.Location = new System.Drawing.Point(90, 57);
            this.xTextBoxPassword.Name = "xTextBoxPassword";
            this.xTextBoxPassword.PasswordChar = '*';
            this.xTextBoxPassword.Size = new System.Drawing.Size(200, 21);
            this.xTextBoxPassword.TabIndex = 1;
            // 
            // uxButtonXLogin
            // 
            this.uxButtonXLogin.Location = new System.Drawing.Point(118, 96);
            this.uxButtonXLogin.Name = "uxButtonXLogin";
            this.uxButtonXLogin.Size = new System.Drawing.Size(80, 30);
            this.uxButtonXLogin.TabIndex = 2;
            this.uxButtonXLogin.Text = "登录";
            this.uxButtonXLogin.Click += new EventHandler(this.UxButtonXLoginClick);
            // 
            // uxButtonXCancel
            // 
            this.uxButtonXCancel.Location = new System.Drawing.Point(210, 96);
            this.uxButtonXCancel.Name = "uxButtonXCancel";
            this.uxButtonXCancel.Size = new System.Drawing.Size(80, 30);
            this.uxButtonXCancel.TabIndex = 3;
            this.uxButtonXCancel.Text = "取消";
            this.uxButtonXCancel.Click += new EventHandler(this.UxButtonXCancelClick);
            // 
            // LoginForm
            // 
            this.AcceptButton = this.uxButtonXLogin;
            this.ClientSize = new System.Drawing.Size(320, 144);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.xTextBoxUser);
            this.Controls.Add(this.xTextBoxPassword);
            this.Controls.Add(this.uxButtonXLogin);
            this.Controls.Add(this.uxButtonXCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "会员登录";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
