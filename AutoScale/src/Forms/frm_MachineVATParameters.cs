/*
 * Shows one grid row per channel of feed parameters and opens an editor on double-click. The
 * editor's SaveParams is relayed unchanged through this form's own SaveParams. The grid is rebound
 * from B_MachineVATParameters once the editor closes, so a saved change shows up.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AutoScale.BLL.Forms;
using AutoScale.Model;

namespace AutoScale.Forms
{
    /// <summary>
    /// 机台参数(菜单 M060): 各通道的下料(变频/角度)参数; 双击一通道以 frm_MachineVATparametersEdit 修改,
    /// 保存后引发 SaveParams(该通道的新参数)
    /// </summary>
    public class frm_MachineVATParameters : AutoScale.Forms.frmTemplates.FrmTemp1
    {
        public delegate void SaveParamsEventArgs(MachineVATParametersModel MachineVATParameter);
        /// <summary>
        /// Raised only when the edit dialog raises its own SaveParams. It is null-checked, so
        /// subscribing is optional.
        /// </summary>
        public event SaveParamsEventArgs SaveParams;

        B_MachineVATParameters bm = new B_MachineVATParameters();
        DataGridView dgvParameters = new DataGridView()
        {
            Name = "dgvParameters", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, MultiSelect = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, BackgroundColor = System.Drawing.Color.White,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
        };

        public frm_MachineVATParameters()
        {
            Name = "frm_MachineVATParameters";
            Text = "机台参数";
            Controls.Add(dgvParameters);
            dgvParameters.CellDoubleClick += dgvParameters_CellDoubleClick;
            Load += delegate { Bind(); };
        }

        private void Bind()
        {
            try
            {
                dgvParameters.DataSource = bm.GetMachineVATParameters();
                foreach (DataGridViewColumn c in dgvParameters.Columns)
                {
                    // Headers are replaced only when dtLang has an entry for the column name. A
                    // missing ControlName column skips translation instead of throwing.
                    DataRow[] dr = dtLang.Columns.Contains("ControlName") ? dtLang.Select("ControlName='" + c.Name + "'") : new DataRow[0];
                    if (dr.Length > 0) c.HeaderText = dr[0]["ControlText"].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void dgvParameters_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a header double-click, which is ignored.
            if (e.RowIndex < 0) return;
            // DataBoundItem is cast to DataRowView, so the grid must stay bound to table data.
            // ToModel turns the underlying row into the model handed to the editor.
            frm_MachineVATparametersEdit frm = new frm_MachineVATparametersEdit(bm.ToModel(((DataRowView)dgvParameters.Rows[e.RowIndex].DataBoundItem).Row));
            frm.SaveParams += delegate (MachineVATParametersModel p)
            {
                if (SaveParams != null) SaveParams(p);
            };
            frm.ShowDialog();
            // Rebinds after every close of the editor, saved or not.
            Bind();
        }
    }
}
