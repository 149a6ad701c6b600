namespace Mivinex.OfflineLesson.OPlayer.Forms
{
    partial class CertForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CertForm));
            this.uxButtonXCopy = new DevComponents.DotNetBar.ButtonX();
            this.uxButtonXExit = new DevComponents.DotNetBar.ButtonX();
            this.uxButtonXImportCert = new DevComponents.DotNetBar.ButtonX();
            this.uxButtonXHelp = new DevComponents.DotNetBar.ButtonX();
            this.xTextBoxHD = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // uxButtonXCopy
            // 
            this.uxButtonXCopy.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.uxButtonXCopy.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.uxButtonXCopy.FocusCuesEnabled = false;
            this.uxButtonXCopy.Location = new System.Drawing.Point(422, 20);
            this.uxButtonXCopy.Name = "uxButtonXCopy";
            this.uxButtonXCopy.Size = new System.Drawing.Size(64, 27);
            this.uxButtonXCopy.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.uxButtonXCopy.TabIndex = 16;
            this.uxButtonXCopy.Text = "复制";
            this.uxButtonXCopy.Click += new System.EventHandler(this.UxButtonXCopyClick);
            // 
            // uxButtonXExit
            // 
            this.uxButtonXExit.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.uxButtonXExit.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.uxButtonXExit.FocusCuesEnabled = false;
            this.uxButtonXExit.Location = new System.Drawing.Point(392, 73);
            this.uxButtonXExit.Name = "uxButtonXExit";
            this.uxButtonXExit.Size = new System.Drawing.Size(94, 32);
            this.uxButtonXExit.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.uxButtonXExit.TabIndex = 15;
            this.uxButtonXExit.Text = "取消";
            this.uxButtonXExit.Click += new System.EventHandler(this.XButtonQuitClick);
            // 
            // uxButtonXImportCert
            // 
            this.uxButtonXImportCert.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.uxButtonXImportCert.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.uxButtonXImportCert.FocusCuesEnabled = false;
            this.uxButtonXImportCert.Location = new System.Drawing.Point(290, 73);
            this.uxButtonXImportCert.Name = "uxButtonXImportCert";
            this.uxButtonXImportCert.Size = new System.Drawing.Size(94, 32);
            this.uxButtonXImportCert.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.uxButtonXImportCert.TabIndex = 14;
            this.uxButtonXImportCert.Text = "导入证书";
            this.uxButtonXImportCert.Click += new System.EventHandler(this.XButtonImportCertClick);
            // 
            // uxButtonXHelp
            // 
            this.uxButtonXHelp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.uxButtonXHelp.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.uxButtonXHelp.FocusCuesEnabled = false;
            this.uxButtonXHelp.Location = new System.Drawing.Point(188, 73);
            this.uxButtonXHelp.Name = "uxButtonXHelp";
            this.uxButtonXHelp.Size = new System.Drawing.Size(94, 32);
            this.uxButtonXHelp.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.uxButtonXHelp.TabIndex = 13;
            this.uxButtonXHelp.Text = "帮助";
            this.uxButtonXHelp.Click += new System.EventHandler(this.XButtonHelpClick);
            // 
            // xTextBoxHD
            // 
            this.xTextBoxHD.Location = new System.Drawing.Point(80, 23);
            this.xTextBoxHD.Name = "xTextBoxHD";
            this.xTextBoxHD.ReadOnly = true;
            this.xTextBoxHD.Size = new System.Drawing.Size(318, 21);
            this.xTextBoxHD.TabIndex = 12;
            this.xTextBoxHD.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 11;
            this.label2.Text = "本机码：";
            // 
            // CertForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(506, 125);
            this.Controls.Add(this.uxButtonXCopy);
            this.Controls.Add(this.uxButtonXExit);
            this.Controls.Add(this.uxButtonXImportCert);
            this.Controls.Add(this.uxButtonXHelp);
            this.Controls.Add(this.xTextBoxHD);
            this.Controls.Add(this.label2);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CertForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "证书管理";
            this.Load += new System.EventHandler(this.CertFormLoad);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevComponents.DotNetBar.ButtonX uxButtonXCopy;
        private DevComponents.DotNetBar.ButtonX uxButtonXExit;
        private DevComponents.DotNetBar.ButtonX uxButtonXImportCert;
        private DevComponents.DotNetBar.ButtonX uxButtonXHelp;
        private System.Windows.Forms.TextBox xTextBoxHD;
        private System.Windows.Forms.Label label2;
    }
}
