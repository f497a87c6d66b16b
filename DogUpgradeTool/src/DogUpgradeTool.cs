/*
 * Drives a dongle's remote licence upgrade from a two-tab Windows form. The first tab asks the
 * dongle library for request text and saves it to a file the user picks. The second tab reads a
 * licence file the user picks and passes its whole text to the library. Both handlers rebuild
 * their own log text box from scratch: a timestamp line, then outcome lines looked up in the
 * inherited dtLang table by message code. The two handlers share no state beyond the scratch
 * lookup fields, so they can run in either order.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DogUpgradeTool
{
    /// <summary>
    /// Main screen with two tabs: write a request file from the dongle, and apply a vendor licence
    /// file. Message texts are looked up in dtLang under codes such as W0957 in the ControlName
    /// column, with built-in Chinese text used when a code is absent.
    /// </summary>
    public class DogUpgradeTool : FrmTemp
    {
        /// <summary>
        /// These two fields are shared scratch values, overwritten by every lookup in both
        /// handlers.
        /// </summary>
        private string msg = string.Empty;
        private DataRow[] dr;

        /// <summary>
        /// Builds the controls and wires both button handlers. dtLang itself comes from FrmTemp.
        /// </summary>
        public DogUpgradeTool()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Log order on success is timestamp, success text, then cancel text if the dialog is
        /// dismissed. The success line is written before the dialog opens, so it stays even when
        /// nothing is saved.
        /// </summary>
        private void btnUpgradeRequest_Click(object sender, EventArgs e)
        {
            try
            {
                this.txtUpgradeRequestMsg.Clear();

                WinSoftEncrypt.EncryptDogStatus status = new WinSoftEncrypt.EncryptDogStatus();
                string c2vInfo = string.Empty;
                // c2vInfo is filled only when the dongle login succeeds. On failure the library's
                // translated status text is shown and no dialog opens.
                status = EncryptDogMtd.GetUpgradeRequestFile(ref c2vInfo);
                if (status != WinSoftEncrypt.EncryptDogStatus.StatusOK)
                {
                    txtUpgradeRequestMsg.Text = WinSoftEncrypt.EncryptDogMessage.GetLanguageMessageText(status.ToString());
                    return;
                }
                else
                {
                    // Assigning Text replaces the cleared box with its first line. The timestamp
                    // uses the current culture's format.
                    txtUpgradeRequestMsg.Text = DateTime.Now.ToString();
                    // Message codes live in the mapping file as ControlName entries for this form,
                    // next to the real control names.
                    dr = dtLang.Select("ControlName='W0957'");
                    // Only the first matching row is used if a code appears more than once. With
                    // no row, the built-in text is used instead.
                    msg = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "生成升级请求文件成功";
                    txtUpgradeRequestMsg.Text = txtUpgradeRequestMsg.Text + "\r\n" + msg;

                    //文件保存提示框
                    SaveFileDialog dlg = new SaveFileDialog();
                    // Unlike the open dialog in btnUpgrade_Click, this title is fixed and not
                    // looked up in dtLang.
                    dlg.Title = "Save Generated Status Information As";
                    dlg.Filter = "Customer To Vendor Files (*.c2v)|*.c2v|All Files (*.*)|*.*";
                    dlg.FilterIndex = 1;
                    dlg.DefaultExt = "c2v";
                    dlg.FileName = "ClientDogUpdate.c2v";

                    // The dialog is modal, so the handler waits here until the user confirms or
                    // cancels.
                    if (DialogResult.OK == dlg.ShowDialog())
                    {
                        // An empty request writes nothing and adds no line, even after the user
                        // confirms the dialog.
                        if (0 == c2vInfo.Length)
                            return;
                        // SaveFileDialog.OpenFile creates the chosen file or truncates an existing
                        // one.
                        Stream OutFile = dlg.OpenFile();
                        if (OutFile != null)
                        {
                            // StreamWriter on a stream writes UTF-8 without a byte order mark.
                            StreamWriter sw = new StreamWriter(OutFile);
                            sw.Write(c2vInfo);
                            // Closing the writer flushes its buffered text into the file. Without
                            // this the file could be left empty or cut short.
                            sw.Close();
                            OutFile.Close();
                        }
                    }
                    else
                    {
                        dr = dtLang.Select("ControlName='W0958'");
                        msg = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "保存操作取消";
                        txtUpgradeRequestMsg.Text = txtUpgradeRequestMsg.Text + "\r\n" + msg;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the file write, is shown in a message box.
                // Lines already in the text box are kept.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Reads the chosen licence file as text and applies it to the dongle in one call, then
        /// reports the outcome.
        /// </summary>
        private void btnUpgrade_Click(object sender, EventArgs e)
        {
            try
            {
                this.txtUpgradeMsg.Clear();

                //文件选择提示框
                dr = dtLang.Select("ControlName='W0960'");
                // This lookup gives the open dialog's title rather than a log line.
                msg = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "选择应用许可升级文件";
                string licInfo = string.Empty;

                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Title = msg;
                dlg.Filter = "Vendor To Customer Files (*.v2c)|*.v2c|All Files (*.*)|*.*";
                dlg.FilterIndex = 1;
                dlg.DefaultExt = "v2c";
                // On cancel the text box stays cleared and the dongle is not touched.
                if (DialogResult.OK != dlg.ShowDialog())
                    return;

                Stream InFile = dlg.OpenFile();
                if (InFile == null)
                    return;
                StreamReader sr = new StreamReader(InFile);
                // The buffer is sized in bytes, which is at least the number of characters
                // decoded. For example, a 100-byte file that starts with a 3-byte UTF-8 mark
                // yields at most 97 characters.
                long fl = InFile.Length;
                char[] licLine = new char[fl];
                int n = sr.Read(licLine, 0, licLine.Length);
                // Only the n characters actually read are kept, so the unused tail of the buffer
                // is not sent to the dongle.
                licInfo = new string(licLine, 0, n);
                sr.Close();
                InFile.Close();

                WinSoftEncrypt.EncryptDogStatus status = new WinSoftEncrypt.EncryptDogStatus();
                // DogUpgrade returns UnknownStatus on any exception, so failures do not reach the
                // catch below.
                status = EncryptDogMtd.DogUpgrade(licInfo);
                
                // The timestamp and file lines are written after the upgrade call, whatever its
                // status.
                txtUpgradeMsg.Text = DateTime.Now.ToString();
                dr = dtLang.Select("ControlName='W0953'");
                msg = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "应用许可升级文件";
                // dlg.FileName is the full path, separated from the text by two spaces.
                txtUpgradeMsg.Text = txtUpgradeMsg.Text + "\r\n" + msg + "  " + dlg.FileName;
                // Every non-OK status gives the same two generic lines, then the status text.
                if (status != WinSoftEncrypt.EncryptDogStatus.StatusOK)
                {
                    dr = dtLang.Select("ControlName='W0954'");
                    msg = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "应用许可升级失败";
                    // The colon ends this line. The explanatory text starts on the next line.
                    txtUpgradeMsg.Text = txtUpgradeMsg.Text + "\r\n" + msg + ": ";
                    dr = dtLang.Select("ControlName='W0955'");
                    msg = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "此升级文件已经使用或升级文件有异常";
                    txtUpgradeMsg.Text = txtUpgradeMsg.Text + "\r\n" + msg;
                    // The library's translated status text comes last, after the two looked-up
                    // lines.
                    txtUpgradeMsg.Text = txtUpgradeMsg.Text + "\r\n" + WinSoftEncrypt.EncryptDogMessage.GetLanguageMessageText(status.ToString());
                }
                else
                {
                    // On success only one line follows the file line.
                    dr = dtLang.Select("ControlName='W0956'");
                    msg = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "应用许可升级成功";
                    txtUpgradeMsg.Text = txtUpgradeMsg.Text + "\r\n" + msg;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Disposes the designer's component container, if one was created, before the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabUpgradeRequest;
        private System.Windows.Forms.Button btnUpgradeRequest;
        private System.Windows.Forms.TabPage tabUpgrade;
        private System.Windows.Forms.Button btnUpgrade;
        private System.Windows.Forms.TextBox txtUpgradeRequestMsg;
        private System.Windows.Forms.TextBox txtUpgradeMsg;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Each tab holds a multiline log box above its button at the same positions. The dtLang
        /// BeginInit and EndInit calls bracket the whole setup, and layout is suspended until every
        /// control has been added.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabUpgradeRequest = new System.Windows.Forms.TabPage();
            this.txtUpgradeRequestMsg = new System.Windows.Forms.TextBox();
            this.btnUpgradeRequest = new System.Windows.Forms.Button();
            this.tabUpgrade = new System.Windows.Forms.TabPage();
            this.txtUpgradeMsg = new System.Windows.Forms.TextBox();
            this.btnUpgrade = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabUpgradeRequest.SuspendLayout();
            this.tabUpgrade.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabUpgradeRequest);
            this.tabControl1.Controls.Add(this.tabUpgrade);
            this.tabControl1.Location = new System.Drawing.Point(1, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(419, 299);
            this.tabControl1.TabIndex = 0;
            // 
            // tabUpgradeRequest
            // 
            this.tabUpgradeRequest.Controls.Add(this.txtUpgradeRequestMsg);
            this.tabUpgradeRequest.Controls.Add(this.btnUpgradeRequest);
            this.tabUpgradeRequest.Location = new System.Drawing.Point(4, 22);
            this.tabUpgradeRequest.Name = "tabUpgradeRequest";
            this.tabUpgradeRequest.Padding = new System.Windows.Forms.Padding(3);
            this.tabUpgradeRequest.Size = new System.Drawing.Size(411, 324);
            this.tabUpgradeRequest.TabIndex = 0;
            this.tabUpgradeRequest.Text = "生成升级请求文件";
            this.tabUpgradeRequest.UseVisualStyleBackColor = true;
            // 
            // txtUpgradeRequestMsg
            // 
            this.txtUpgradeRequestMsg.Location = new System.Drawing.Point(9, 6);
            this.txtUpgradeRequestMsg.Multiline = true;
            this.txtUpgradeRequestMsg.Name = "txtUpgradeRequestMsg";
            this.txtUpgradeRequestMsg.Size = new System.Drawing.Size(396, 218);
            this.txtUpgradeRequestMsg.TabIndex = 23;
            // 
            // btnUpgradeRequest
            // 
            this.btnUpgradeRequest.Location = new System.Drawing.Point(9, 241);
            this.btnUpgradeRequest.Name = "btnUpgradeRequest";
            this.btnUpgradeRequest.Size = new System.Drawing.Size(141, 23);
            this.btnUpgradeRequest.TabIndex = 0;
            this.btnUpgradeRequest.Text = "生成升级请求文件";
            this.btnUpgradeRequest.UseVisualStyleBackColor = true;
            this.btnUpgradeRequest.Click += new System.EventHandler(this.btnUpgradeRequest_Click);
            // 
            // tabUpgrade
            // 
            this.tabUpgrade.Controls.Add(this.txtUpgradeMsg);
            this.tabUpgrade.Controls.Add(this.btnUpgrade);
            this.tabUpgrade.Location = new System.Drawing.Point(4, 22);
            this.tabUpgrade.Name = "tabUpgrade";
            this.tabUpgrade.Padding = new System.Windows.Forms.Padding(3);
            this.tabUpgrade.Size = new System.Drawing.Size(411, 273);
            this.tabUpgrade.TabIndex = 1;
            this.tabUpgrade.Text = "应用许可升级";
            this.tabUpgrade.UseVisualStyleBackColor = true;
            // 
            // txtUpgradeMsg
            // 
            this.txtUpgradeMsg.Location = new System.Drawing.Point(9, 6);
            this.txtUpgradeMsg.Multiline = true;
            this.txtUpgradeMsg.Name = "txtUpgradeMsg";
            this.txtUpgradeMsg.Size = new System.Drawing.Size(396, 218);
            this.txtUpgradeMsg.TabIndex = 22;
            // 
            // btnUpgrade
            // 
            this.btnUpgrade.Location = new System.Drawing.Point(9, 241);
            this.btnUpgrade.Name = "btnUpgrade";
            this.btnUpgrade.Size = new System.Drawing.Size(141, 23);
            this.btnUpgrade.TabIndex = 19;
            this.btnUpgrade.Text = "应用许可升级";
            this.btnUpgrade.UseVisualStyleBackColor = true;
            this.btnUpgrade.Click += new System.EventHandler(this.btnUpgrade_Click);
            // 
            // DogUpgradeTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 316);
            this.Controls.Add(this.tabControl1);
            this.MaximizeBox = false;
            this.Name = "DogUpgradeTool";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "加密狗远程升级工具";
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabUpgradeRequest.ResumeLayout(false);
            this.tabUpgradeRequest.PerformLayout();
            this.tabUpgrade.ResumeLayout(false);
            this.tabUpgrade.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
