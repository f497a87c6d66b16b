/*
 * Reorders the open work orders for weighing. The constructor loads the current order into dt and
 * binds the grid to it. The up and down buttons swap the contents of adjacent rows. Save sends the
 * WorkOrderNo values in row order to B_WorkOrder, raises EndModifyWorkOrderSort and closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AutoScale.BLL.Forms;

namespace AutoScale.Forms
{
    /// <summary>
    /// 未完工工单的计量顺序: 选一行上移或下移, 保存后通知打开它的窗口
    /// </summary>
    public class frm_WorkOrderModSort : Form
    {
        public event Action EndModifyWorkOrderSort;
        DataGridView dgvSort = new DataGridView();
        Button btnUp = new Button(), btnDown = new Button(), btnSave = new Button();
        /// <summary>
        /// The grid's data source; its row order is the order that gets saved.
        /// </summary>
        DataTable dt;

        public frm_WorkOrderModSort()
        {
            Text = "排序";
            Width = 520;
            Height = 400;
            // Loaded in the constructor, so a load error is thrown from new rather than shown in a
            // message box.
            dt = new B_WorkOrder().GetWorkOrderSort();
            dgvSort.Dock = DockStyle.Fill;
            dgvSort.ReadOnly = true;
            dgvSort.AllowUserToAddRows = false;
            dgvSort.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvSort.DataSource = dt;
            btnUp.Text = "上移";
            btnDown.Text = "下移";
            btnSave.Text = "保存";
            btnUp.Click += (s, e) => Move(-1);
            btnDown.Click += (s, e) => Move(1);
            btnSave.Click += btnSave_Click;
            FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            p.Controls.AddRange(new Control[] { btnUp, btnDown, btnSave });
            // The grid is added before the button panel so the Bottom panel docks first and the
            // Fill grid takes the remaining space.
            Controls.Add(dgvSort);
            Controls.Add(p);
        }

        void Move(int step)
        {
            if (dgvSort.CurrentRow == null) return;
            int i = dgvSort.CurrentRow.Index, j = i + step;
            // Moving the first row up or the last row down does nothing.
            if (j < 0 || j >= dt.Rows.Count) return;
            // Swaps whole ItemArrays instead of moving DataRow objects. E.g. with row 2 selected,
            // Move(-1) exchanges the values of rows 2 and 1.
            object[] row = dt.Rows[i].ItemArray;
            dt.Rows[i].ItemArray = dt.Rows[j].ItemArray;
            dt.Rows[j].ItemArray = row;
            // The selection follows the moved order, so repeated clicks keep moving the same one.
            dgvSort.CurrentCell = dgvSort.Rows[j].Cells[0];
        }

        void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // List position is the new sequence: the first row's WorkOrderNo comes first.
                new B_WorkOrder().SaveWorkOrderSort(dt.Rows.Cast<DataRow>().Select(r => r["WorkOrderNo"].ToString()).ToList());
                if (EndModifyWorkOrderSort != null) EndModifyWorkOrderSort();
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
