namespace Mivinex.OfflineLesson.OPlayer.Forms
{
    using System;
    using System.Windows.Forms;
    using Mivinex.OfflineLesson.OPlayer.Classes;

    /// <summary>
    /// 关于我们
    /// </summary>
    public class CopyrightForm : DevComponents.DotNetBar.Office2007Form
    {
        public CopyrightForm()
        {
            this.InitializeComponent();
            // Type 0 gives the first name and any other value gives the second.
            this.uxLabelProduct.Text = AppInfo.Type == 0 ? "星辰课堂离线课件播放器" : "星辰外语课堂离线课件播放器";
            this.uxLabelVersion.Text = "版本：V" + AppInfo.Version;
        }

        private void UxButtonXCloseClick(object sender, EventArgs e)
        {
            this.Close();
        }

        #region 组件设计器中的代码

        private Label uxLabelProduct;
        private Label uxLabelVersion;
        private Label uxLabelCopyright;
        private DevComponents.DotNetBar.ButtonX uxButtonXClose;

        private void InitializeComponent()
        {
            this.uxLabelProduct = new Label();
            this.uxLabelVersion = new Label();
            this.uxLabelCopyright = new Label();
            this.uxButtonXClose = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // uxLabelProduct
            // 
            this.uxLabelProduct.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.uxLabelProduct.Location = new System.Drawing.Point(20, 20);
            this.uxLabelProduct.Name = "uxLabelProduct";
            this.uxLabelProduct.Size = new System.Drawing.Size(340, 24);
            // 
            // uxLabelVersion
            // 
            this.uxLabelVersion.Location = new System.Drawing.Point(20, 54);
            this.uxLabelVersion.Name = "uxLabelVersion";
            this.uxLabelVersion.Size = new System.Drawing.Size(340, 20);
            // 
            // uxLabelCopyright
            // 
            this.uxLabelCopyright.Location = new System.Drawing.Point(20, 80);
            this.uxLabelCopyright.Name = "uxLabelCopyright";
            this.uxLabelCopyright.Size = new System.Drawing.Size(340, 20);
            this.uxLabelCopyright.Text = "版权所有 © 星辰课堂 保留所有权利";
            // 
            // uxButtonXClose
            // 
            this.uxButtonXClose.Location = new System.Drawing.Point(280, 112);
            this.uxButtonXClose.Name = "uxButtonXClose";
            this.uxButtonXClose.Size = new System.Drawing.Size(80, 30);
            this.uxButtonXClose.Text = "关闭";
            this.uxButtonXClose.Click += new EventHandler(this.UxButtonXCloseClick);
            // 
            // CopyrightForm
            // 
            this.ClientSize = new System.Drawing.Size(380, 156);
            this.Controls.Add(this.uxLabelProduct);
            this.Controls.Add(this.uxLabelVersion);
            this.Controls.Add(this.uxLabelCopyright);
            this.Controls.Add(this.uxButtonXClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CopyrightForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "关于我们";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
