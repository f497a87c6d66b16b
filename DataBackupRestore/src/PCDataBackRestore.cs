/*
 * Windows form that edits the backup directory and the retention weeks, then saves them and backs
 * up, or restores from a chosen .bak file, all through one B_DataBackup instance. On load it fills
 * both fields from the stored settings. When it is given a language other than the current one, it
 * applies that language's texts. Every handler shows exceptions in a message box instead of
 * letting them escape.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace DataBackupRestore
{
    /// <summary>
    /// 数据备份还原(菜单 M045): 备份目录与旧备份保留周数(存于 t_DBAutoBackupConfig), 备份、从 .bak 还原.
    /// 画面文字取 language 语言的字库.
    /// </summary>
    public class PCDataBackRestore : AutoScale.Forms.frmTemplates.FrmTemp1
    {
        B_DataBackup bm = new B_DataBackup();
        Label lblBackupPath = new Label() { Name = "lblBackupPath", Text = "备份目录", Location = new System.Drawing.Point(20, 23), AutoSize = true };
        TextBox txtBackupPath = new TextBox() { Name = "txtBackupPath", Location = new System.Drawing.Point(130, 20), Width = 260 };
        Label lblDeleteFileWeeks = new Label() { Name = "lblDeleteFileWeeks", Text = "备份保留周数", Location = new System.Drawing.Point(20, 63), AutoSize = true };
        /// <summary>
        /// Minimum stays at the control's default of 0, and 0 means old backups are never deleted.
        /// 520 weeks is the upper bound.
        /// </summary>
        NumericUpDown nudDeleteFileWeeks = new NumericUpDown() { Name = "nudDeleteFileWeeks", Location = new System.Drawing.Point(130, 60), Width = 80, Maximum = 520 };
        Button btnBackup = new Button() { Name = "btnBackup", Text = "备份", Location = new System.Drawing.Point(230, 100) };
        Button btnRestore = new Button() { Name = "btnRestore", Text = "还原", Location = new System.Drawing.Point(315, 100) };

        public PCDataBackRestore(string language)
        {
            Name = "PCDataBackRestore";
            Text = "数据备份还原";
            ClientSize = new System.Drawing.Size(410, 140);
            Controls.AddRange(new Control[] { lblBackupPath, txtBackupPath, lblDeleteFileWeeks, nudDeleteFileWeeks, btnBackup, btnRestore });
            btnBackup.Click += btnBackup_Click;
            btnRestore.Click += btnRestore_Click;
            Load += delegate
            {
                try
                {
                    // FrmTemp has loaded the words of the current language; the dialog shows the language it was given.
                    string current = UserAuthority.Common.Mtd.Language;
                    if (!string.IsNullOrEmpty(language) && language != current)
                    {
                        UserAuthority.Common.Mtd.Language = language;
                        // The finally puts the shared current language back even if SetLanguage
                        // throws, so only this form's texts change.
                        try { SetLanguage(); } finally { UserAuthority.Common.Mtd.Language = current; }
                    }
                    DBAutoBackupConfigModel m = bm.GetConfig();
                    txtBackupPath.Text = m.BackupPath;
                    // A stored value above 520 makes the NumericUpDown throw, and the catch below
                    // shows that as a message.
                    nudDeleteFileWeeks.Value = m.DeleteFileWeeks;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            };
        }

        private string Word(string ControlName, string Text)
        {
            // Returns the ControlText of the first dtLang row whose ControlName equals the key. It
            // returns the given default when the column or the row is missing, so Word("W1807",
            // "备份成功") falls back to 备份成功.
            DataRow[] dr = dtLang.Columns.Contains("ControlName") ? dtLang.Select("ControlName='" + ControlName + "'") : new DataRow[0];
            return dr.Length > 0 ? dr[0]["ControlText"].ToString() : Text;
        }

        private void btnBackup_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtBackupPath.Text.Trim() == "")
                {
                    MessageBox.Show(string.Format(Word("W0801", "请输入{0}"), lblBackupPath.Text));
                    txtBackupPath.Focus();
                    return;
                }
                DBAutoBackupConfigModel m = new DBAutoBackupConfigModel() { id = 1, BackupPath = txtBackupPath.Text.Trim(), DeleteFileWeeks = (int)nudDeleteFileWeeks.Value };
                // Settings are saved before the backup runs, so they are kept even when the backup
                // itself fails.
                bm.SaveConfig(m);
                // The message ends with the full path that Backup returns, for example the
                // directory joined with the database name and a 14-digit timestamp.
                MessageBox.Show(Word("W1807", "备份成功") + ": " + bm.Backup(m));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog() { Filter = "*.bak|*.bak", InitialDirectory = txtBackupPath.Text.Trim() };
                if (ofd.ShowDialog() != DialogResult.OK) return;
                if (MessageBox.Show(Word("W1808", "还原将以备份覆盖当前所有数据,确定还原?"), "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
                // The chosen path is handed to the database server unchanged, so it has to name
                // the file as that server sees it.
                bm.Restore(ofd.FileName);
                MessageBox.Show(Word("W1809", "还原成功"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
