/*
 * Lists shift groups in a read-only grid and lets the user add or delete them. Load binds the grid
 * from B_Groups and translates its headers through Word. Add opens frm_GroupsAdd modally and
 * rebinds when its EndAddGroup fires. Delete asks for confirmation, refuses a group that
 * isGroupUsed reports as placed in a shift, and otherwise deletes and rebinds.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AutoScale.BLL.Forms;

namespace AutoScale.Forms
{
    /// <summary>
    /// 班组管理(菜单 M051): 班组列表, 新增(frm_GroupsAdd)与删除(已排入班次的不可删除)
    /// </summary>
    public class frm_Groups : AutoScale.Forms.frmTemplates.FrmTemp1
    {
        B_Groups bm = new B_Groups();
        FlowLayoutPanel pnlTop = new FlowLayoutPanel() { Name = "pnlTop", Dock = DockStyle.Top, Height = 34 };
        Button btnAdd = new Button() { Name = "btnAdd", Text = "新增" };
        Button btnDelete = new Button() { Name = "btnDelete", Text = "删除" };
        DataGridView dgvGroups = new DataGridView()
        {
            Name = "dgvGroups", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, MultiSelect = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, BackgroundColor = System.Drawing.Color.White,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        public frm_Groups()
        {
            Name = "frm_Groups";
            Text = "班组管理";
            ClientSize = new System.Drawing.Size(500, 400);
            pnlTop.Controls.AddRange(new Control[] { btnAdd, btnDelete });
            Controls.Add(dgvGroups);
            // The grid is added before pnlTop because WinForms docks the last-added control first.
            // The Top panel takes its strip and the Fill grid gets the rest; swapped, the grid
            // would lie under the panel.
            Controls.Add(pnlTop);
            btnAdd.Click += btnAdd_Click;
            btnDelete.Click += btnDelete_Click;
            Load += delegate { Bind(); };
        }

        /// <summary>
        /// Returns the dtLang ControlText for ControlName, or Text when there is no match or dtLang
        /// has no ControlName column. An empty language table therefore still yields the built-in
        /// wording.
        /// </summary>
        private string Word(string ControlName, string Text)
        {
            DataRow[] dr = dtLang.Columns.Contains("ControlName") ? dtLang.Select("ControlName='" + ControlName + "'") : new DataRow[0];
            return dr.Length > 0 ? dr[0]["ControlText"].ToString() : Text;
        }

        private void Bind()
        {
            try
            {
                dgvGroups.DataSource = bm.GetGroups();
                // Headers are looked up by column name, which for bound table data is the data
                // column name. Columns with no entry keep their current header.
                foreach (DataGridViewColumn c in dgvGroups.Columns) c.HeaderText = Word(c.Name, c.HeaderText);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            frm_GroupsAdd frm = new frm_GroupsAdd();
            // The GroupNo passed by the event is ignored; the whole list is reloaded.
            frm.EndAddGroup += delegate (string GroupNo) { Bind(); };
            frm.ShowDialog();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvGroups.CurrentRow == null) return;
                // Needs a column named GroupNo in the bound data. A missing column throws and is
                // shown by the catch below.
                string GroupNo = dgvGroups.CurrentRow.Cells["GroupNo"].Value.ToString();
                if (MessageBox.Show(Word("W0237", "确定删除?") + GroupNo, "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
                // The usage check comes after the confirmation and before DeleteGroups, so a group
                // in use is never deleted.
                if (bm.isGroupUsed(GroupNo))
                {
                    MessageBox.Show(Word("W1806", "该班组已排入班次,无法删除!"));
                    return;
                }
                bm.DeleteGroups(GroupNo);
                Bind();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
