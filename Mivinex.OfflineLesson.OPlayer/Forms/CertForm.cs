/*
 * A certificate dialog that shows this machine's code, copies it to the clipboard, opens help, and
 * imports a certificate file. Importing reads the current certificate's details first. A chosen
 * .ert file is checked against the current creation date and, if accepted, saved through
 * Certificate. Any file not saved that way is passed to DwCertMgr.LoadCertFile. Success closes the
 * form, and failure shows a message.
 */
namespace Mivinex.OfflineLesson.OPlayer.Forms
{
    using Mivinex.OfflineLesson.PackLib;
    using Mivinex.OfflineLesson.Utility;
    using Mivinex.OfflineLesson.Utility.Enum;
    using System;
    using System.IO;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;



    public partial class CertForm : DevComponents.DotNetBar.Office2007Form
    {
        public CertForm()
        {
            this.InitializeComponent();
        }

        private void XButtonQuitClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private void XButtonImportCertClick(object sender, EventArgs e)
        {
            try
            {
                byte[] bCertBlock = null;
                string strLesson = null;
                string strMachine = null;
                DateTime dateBegin = new DateTime();
                DateTime dateEnd = new DateTime();
                DateTime dateCreate = new DateTime();

                var certFile = Certificate.strCertFile;
                var systemFile = Certificate.strSystemFile;
                // The current certificate's values fill these locals by reference. Only dateCreate
                // is used before any is overwritten, as the reference date for checking a new .ert
                // file.
                Certificate.GetCertInfo(ref strLesson, ref strMachine, ref dateCreate, ref dateBegin, ref dateEnd, ref bCertBlock);
                var fileDialog = new OpenFileDialog { Filter = @"cert文件（*.cert)|*.cert|ert文件 (*.ert)|*.ert", Multiselect = true };
                if (fileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Opening and then closing the stream makes an unreadable file throw here, and the
                // catch below reports it.
                Stream st = fileDialog.OpenFile();
                st.Close();
                string strName = fileDialog.FileName;
                string strExt = Path.GetExtension(strName);
                bool bCreatSucc = false;
                var state = CertStatus.Allow;
                var certNew = new Certificate();
                // Only .ert files, matched case-insensitively, take the check-and-save path. .cert
                // files leave bCreatSucc false and go straight to the loader below, with state
                // still Allow.
                if (strExt.ToLower() == ".ert")
                {
                    if (certNew.CertificateCheckStatus(strName, out state, dateCreate))
                    {
                        bCertBlock = certNew.ArrFile;
                        strLesson = certNew.StrLesson;
                        strMachine = certNew.StrMachine;
                        var date = certNew.DateCreate;
                        // The second argument uses integer division, so a 45-character lesson
                        // string gives 2. The begin and end dates are both set to the current
                        // time.
                        bCreatSucc = Certificate.SaveCert(strMachine, strLesson.Length / 20, strLesson, date, DateTime.Now, DateTime.Now, ref bCertBlock, certFile, systemFile);
                    }
                }

                // This also runs when the save succeeded but the check reported a state other than
                // Allow, so such a file is still passed to the loader.
                if (!bCreatSucc || state != CertStatus.Allow)
                {
                    bCreatSucc = DwCertMgr.LoadCertFile(strName);
                }

                if (bCreatSucc)
                {
                    Close();
                }
                else
                {
                    // A failed .ert check shows the checker's own error text. Otherwise, including
                    // every failed .cert file, a generic mismatch message is shown.
                    if (state != CertStatus.Allow)
                    {
                        this.ShowMessage(certNew.ErrorInfo);
                    }
                    else
                    {
                        this.ShowMessage("证书不匹配");
                    }
                }
            }
            catch (Exception ex)
            {
                // The message contains the exception's full text, not just its Message.
                ShowMessage("导入证书时发生未知的错误 : " + ex);
            }
        }

        private void ShowMessage(string msg)
        {
            MessageBoxEx.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void XButtonHelpClick(object sender, EventArgs e)
        {
            using (HelpForm helpForm = new HelpForm())
            {
                helpForm.ShowDialog(this);
            }
        }

        private void CertFormLoad(object sender, EventArgs e)
        {
            // The displayed code is derived from the hardware number. The text box is read-only,
            // so the user can only copy it.
            MachineCode machineCode = new MachineCode();
            var hardCode = machineCode.GetHardNumber();//机器码
            this.xTextBoxHD.Text = machineCode.GetMachineCode(hardCode);//特征码
        }

        private void UxButtonXCopyClick(object sender, EventArgs e)
        {
            string machineCode = xTextBoxHD.Text;
            // Both branches put the text on the clipboard. Only the message differs, and an empty
            // code is reported as an error.
            if (!string.IsNullOrEmpty(machineCode))
            {
                Clipboard.SetDataObject(xTextBoxHD.Text);
                MessageBoxEx.Show(this, "已复制到剪贴板。", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                Clipboard.SetDataObject(xTextBoxHD.Text);
                MessageBoxEx.Show(this, "遇到异常情况，无法获取机器码，请联系客服人员。", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }

}
