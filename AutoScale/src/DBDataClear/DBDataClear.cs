/*
 * A form for deleting all records of the chosen tables. On load it lists B_DataClear.Tables in
 * array order; each entry holds a table name and a default caption. The click handler maps checked
 * positions back to the same array, so the list order and the array order must stay the same.
 * Captions and messages come from the word table by control name and fall back to the built-in
 * text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AutoScale.BLL.Forms;

namespace DBDataClear
{
    /// <summary>
    /// 数据清除(菜单 M050): 勾选记录表, 确认后删除其全部记录. 表名文字取字库(ControlName = 表名), 用 language 语言.
    /// </summary>
    public class DBDataClear : AutoScale.Forms.frmTemplates.FrmTemp1
    {
        CheckedListBox clbTables = new CheckedListBox() { Name = "clbTables", Dock = DockStyle.Fill, CheckOnClick = true };
        Button btnClear = new Button() { Name = "btnClear", Text = "清除", Dock = DockStyle.Bottom };

        public DBDataClear(string language)
        {
            Name = "DBDataClear";
            Text = "数据清除";
            ClientSize = new System.Drawing.Size(300, 330);
            Controls.Add(clbTables);
            Controls.Add(btnClear);
            btnClear.Click += btnClear_Click;
            Load += delegate
            {
                // The requested language is switched in only while SetLanguage runs and is
                // restored in finally, so the shared setting stays as it was even if loading the
                // words throws.
                string current = UserAuthority.Common.Mtd.Language;
                if (!string.IsNullOrEmpty(language) && language != current)
                {
                    UserAuthority.Common.Mtd.Language = language;
                    try { SetLanguage(); } finally { UserAuthority.Common.Mtd.Language = current; }
                }
                foreach (string[] t in B_DataClear.Tables) clbTables.Items.Add(Word(t[0], t[1]));
            };
        }

        private string Word(string ControlName, string Text)
        {
            // When the word table has no ControlName column yet, the empty result sends every
            // lookup to the default text.
            DataRow[] dr = dtLang.Columns.Contains("ControlName") ? dtLang.Select("ControlName='" + ControlName + "'") : new DataRow[0];
            return dr.Length > 0 ? dr[0]["ControlText"].ToString() : Text;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> tables = clbTables.CheckedIndices.Cast<int>().Select(i => B_DataClear.Tables[i][0]).ToList();
                if (tables.Count == 0)
                {
                    MessageBox.Show(Word("W1810", "请勾选要清除的数据"));
                    return;
                }
                if (MessageBox.Show(Word("W1811", "所选数据将全部删除且无法恢复,确定清除?"), "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
                new B_DataClear().Clear(tables);
                MessageBox.Show(Word("W1812", "清除完成"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
