/*
 * Lists the materials in a grid bound to a DataTable and edits it through a right-click menu with
 * Add, Delete and Save. bindDGV is the one load path: it fills the Units lookup, reloads dtPN and
 * rebinds the grid. It runs on form load, after the add dialog reports a new part, and after a
 * save, so unsaved edits are replaced by a fresh table each time. Deletion first asks the business
 * layer whether the part may be removed. Saving hands both dtPN and the grid to SaveParts.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AutoScale.Forms.frmTemplates;
using Parts = AutoScale.BLL.Forms.B_MaterialAndBucket;
using WordBank = AutoScale.BLL.B_WordBank;
using AutoScale.Model;

namespace AutoScale.Forms
{
    public partial class frm_Material : FrmTemp1
    {
        public frm_Material()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Grid's data source, replaced by each bindDGV call.
        /// </summary>
        DataTable dtPN = new DataTable();

        DataTable dtBucket = new DataTable();

        private void frm_Material_Load(object sender, EventArgs e)
        {
            bindDGV();
            SetLanguage();
        }

        private void bindDGV()
        {
            try
            {
                //Wordbank
                WordBank wordbank = new AutoScale.BLL.B_WordBank();
                // The combo column stores WordCode values from dtPN and shows the matching
                // WordName. A stored code missing from this list raises the grid's DataError
                // event.
                Units.DisplayMember = "WordName";
                Units.ValueMember = "WordCode";
                Units.DataSource = wordbank.GetWords("Units", 3, null);

                Parts pbll = new Parts();
                dtPN = pbll.GetMaterials();
                // Columns are defined in the designer and matched through DataPropertyName, so
                // automatic columns are turned off.
                dgvPN.AutoGenerateColumns = false;
                dgvPN.DataSource = dtPN;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void dgvPN_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    // A right-click on a row that is not yet selected moves the selection there
                    // first. Delete then acts on the row under the cursor.
                    if (dgvPN.Rows[e.RowIndex].Selected == false)
                    {
                        dgvPN.ClearSelection();
                        dgvPN.Rows[e.RowIndex].Selected = true;
                    }
                    if (dgvPN.SelectedRows.Count == 1)
                    {
                        // Moves the current cell too, so edits and the current row follow the
                        // clicked cell.
                        dgvPN.CurrentCell = dgvPN.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    }
                    CMS_PN.Show(MousePosition.X, MousePosition.Y);
                }
            }
        }

        private void dgvPN_MouseDown(object sender, MouseEventArgs e)
        {
            // Covers right-clicks outside any cell, such as the empty grid area, where
            // CellMouseDown reports no valid row or column.
            if (e.Button == MouseButtons.Right)
                CMS_PN.Show(MousePosition.X, MousePosition.Y);
        }

        private void tsmAdd_Click(object sender, EventArgs e)
        {
            frm_Material_Add frm = new frm_Material_Add();
            // The dialog raises EndAddPart after each successful insert, and the grid reloads
            // while the dialog stays open.
            frm.EndAddPart += new frm_Material_Add.PopEventArgs(delegate()
            {
                bindDGV();
            });
            frm.ShowDialog();
        }

        private void tsmDelete_Click(object sender, EventArgs e)
        {
            if (dgvPN.SelectedRows.Count <= 0)
                return;

            try
            {
                Parts pbll = new AutoScale.BLL.Forms.B_MaterialAndBucket();
                // The grid allows one selected row only, so the first selected row is the target.
                // Removing it from the bound grid changes dtPN; nothing here writes that out until
                // Save.
                if (pbll.CanBeDelete(dgvPN.SelectedRows[0].Cells["PartNo"].Value.ToString()))
                    dgvPN.Rows.RemoveAt(dgvPN.SelectedRows[0].Index);
                else
                {
                    // Message text is looked up by key in dtLang, with a built-in fallback when
                    // the key has no row.
                    DataRow[] drs =  dtLang.Select("ControlName='W0172'");
                    string msg = drs.Length > 0 ? drs[0]["ControlText"].ToString() : "执行失败!";
                    MessageBox.Show(msg);
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }

        private void tsmSave_Click(object sender, EventArgs e)
        {
            try
            {
                Parts pbll = new AutoScale.BLL.Forms.B_MaterialAndBucket();
                // Commits any cell still being edited so its value reaches dtPN before it is
                // saved.
                this.Validate();
                pbll.SaveParts(dtPN, dgvPN);
                bindDGV();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }

        private void dgvPN_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(e.Exception.Message);
        }
    }
}
