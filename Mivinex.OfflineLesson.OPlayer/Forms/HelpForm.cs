/*
 * A help dialog that fills its browser with one of two built-in HTML resources, chosen by the
 * configured app type.
 */
namespace Mivinex.OfflineLesson.OPlayer.Forms
{
    using Mivinex.OfflineLesson.OPlayer.Classes;
    using Mivinex.OfflineLesson.OPlayer.Properties;
    using System;
    using System.Windows.Forms;

    public partial class HelpForm : DevComponents.DotNetBar.Office2007Form
    {
        private void HelpForm_Load(object sender, EventArgs e)
        {
            // Type 0, which AppInfo also returns for a missing or non-numeric setting, selects
            // Resources.help. Any other value selects enghelp.
            int Edu24 = 0;
            xWebBrowserPart.DocumentText = AppInfo.Type == Edu24 ? Resources.help : Resources.enghelp;
        }

        private void Btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public HelpForm()
        {
            this.InitializeComponent();
        }
    }

}
