namespace Mivinex.OfflineLesson.OPlayer.Forms
{
    partial class HelpForm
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
            this.xWebBrowserPart = new System.Windows.Forms.WebBrowser();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.uxButtonXClose = new DevComponents.DotNetBar.ButtonX();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // xWebBrowserPart
            // 
            this.xWebBrowserPart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xWebBrowserPart.Location = new System.Drawing.Point(0, 0);
            this.xWebBrowserPart.MinimumSize = new System.Drawing.Size(20, 20);
            this.xWebBrowserPart.Name = "xWebBrowserPart";
            this.xWebBrowserPart.Size = new System.Drawing.Size(621, 405);
            this.xWebBrowserPart.TabIndex = 36;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.xWebBrowserPart);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(621, 405);
            this.panel1.TabIndex = 38;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.uxButtonXClose);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 405);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(621, 59);
            this.panel2.TabIndex = 39;
            // 
            // uxButtonXClose
            // 
            this.uxButtonXClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.uxButtonXClose.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.uxButtonXClose.Location = new System.Drawing.Point(534, 13);
            this.uxButtonXClose.Name = "uxButtonXClose";
            this.uxButtonXClose.Size = new System.Drawing.Size(75, 34);
            this.uxButtonXClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.uxButtonXClose.TabIndex = 38;
            this.uxButtonXClose.Text = "关闭";
            this.uxButtonXClose.Click += new System.EventHandler(this.Btn_Close_Click);
            // 
            // HelpForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(621, 464);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(100, 100);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HelpForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "帮助";
            this.Load += new System.EventHandler(this.HelpForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.WebBrowser xWebBrowserPart;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private DevComponents.DotNetBar.ButtonX uxButtonXClose;
    }
}
