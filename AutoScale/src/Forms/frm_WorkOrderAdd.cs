/*
 * Creates work orders from a chosen formula. On load, the form fills the group combo, binds the
 * formula list and applies display and permission settings. Changing the group rebinds the formula
 * grid, and typing in the filter box narrows it by code. Selecting a formula loads its entries and
 * stores its GUID in txtFormulaCode.Tag and its total weight in txtBatch.Tag. The save handler
 * reads these tags, so a formula must be selected before saving; it then validates and writes one
 * or several orders, raises the completion events and may close the form.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Common;
using System.Collections.Generic;
using System.Linq;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using UserAuthority.BLL;
using UserAuthority.Model;

namespace AutoScale.Forms
{
    public partial class frm_WorkOrderAdd : AutoScale.Forms.frmTemplates.FrmTemp1
    {

        /// <summary>
        /// Raised once after a successful save, in either save branch.
        /// </summary>
        public delegate void PopEventArgs();
        public event PopEventArgs EndAddWorkOrder;

        /// <summary>
        /// Raised once per saved entry row with that row's machine code, and only when FunctionType
        /// is 2.
        /// </summary>
        public delegate void PopParmEventArgs(object obj);
        public event PopParmEventArgs EndParmAddWorkOrder;

        /// <summary>
        /// Holds the unfiltered formula list; the code filter builds views over it, so clearing the
        /// filter text can rebind this table directly.
        /// </summary>
        private DataTable dtFormula = new DataTable();

        public frm_WorkOrderAdd()
        {
            InitializeComponent();
        }

        private void frm_WorkOrderAdd_Load(object sender, EventArgs e)
        {
            // BindFormula treats the item at index 0 as no group filter, so every other item
            // narrows the list to one group.
            cmbFormulaGroup.DataSource = new B_Formula().GetFormulaGroup(true);
            cmbFormulaGroup.ValueMember = "GroupNo";
            cmbFormulaGroup.DisplayMember = "GroupNo";
            BindFormula();

            SetLanguage();
            // With FunctionType 3 and MachineType 99, weights are shown to four decimals in kg.
            // This matches dUnit being 1 in btnSave_Click for the same case.
            if (Common.Mtd.FunctionType == 3)
            {
                if (Common.Mtd.MachineType == 99)
                {
                    BucketNo.Visible = false;
                    MaterialWeight.DefaultCellStyle.Format = "0.0000";
                    if (MaterialWeight.HeaderText.Contains("(g)"))
                        MaterialWeight.HeaderText = MaterialWeight.HeaderText.Replace("(g)", "(kg)");

                }
            }
            // The entry grid stays hidden unless the user holds authority "FD" under menu "M010".
            B_Api api = new B_Api();
            List<AuthModel> am = api.GetAuthByMenuNo("M010");
            if (am.Where(w => w.AuthNo == "FD").Count() == 0)
            {
                dgvFormulaEntry.Visible = false;
            }
        }


        /// <summary>
        /// An empty group string is passed when nothing or the first item is selected.
        /// FormulaNeedVerify chooses GetFormula2 over GetFormula. On an exception the grid keeps
        /// its previous source.
        /// </summary>
        private void BindFormula()
        {
            try
            {
                string strGroupNo = string.Empty;
                if (cmbFormulaGroup.Items.Count > 0 && cmbFormulaGroup.SelectedIndex > 0)
                    strGroupNo = cmbFormulaGroup.SelectedValue.ToString();

                B_Formula bFormula = new B_Formula();
                dgvFormula.AutoGenerateColumns = false;
                if (Common.Mtd.FormulaNeedVerify)
                    dtFormula = bFormula.GetFormula2(strGroupNo);
                else dtFormula = bFormula.GetFormula(strGroupNo);
                dgvFormula.DataSource = dtFormula;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// For example, typing 12% gives the filter FormulaCode like '%12[%]%'. A later group
        /// change rebinds the full table without reapplying this text.
        /// </summary>
        private void txtFormula_TextChanged(object sender, EventArgs e)
        {
            string s = txtFormula.Text.Trim().ToString();
            if (string.IsNullOrEmpty(s))
            {
                dgvFormula.DataSource = this.dtFormula;
            }
            else
            {
                DataView dv = new DataView(dtFormula);
                dv.RowFilter = "FormulaCode like '%" + EscapeLikeValue(s) + "%'";
                dgvFormula.DataSource = dv;
            }
        }

        /// <summary>
        /// Doubles single quotes so the string literal stays closed, and wraps [, ], * and % in
        /// brackets so they match literally in a DataView LIKE. For example, a'b* becomes a''b[*].
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in value)
            {
                if (ch == '\'')
                    sb.Append("''");
                else if (ch == '[' || ch == ']' || ch == '*' || ch == '%')
                    sb.Append('[').Append(ch).Append(']');
                else
                    sb.Append(ch);
            }
            return sb.ToString();
        }

        /// <summary>
        /// When no row is selected, the text box and its Tag take the new model's default values,
        /// and txtBatch.Tag keeps the previous formula's weight.
        /// </summary>
        private void dgvFormula_SelectionChanged(object sender, EventArgs e)
        {
            FormulaEntryParamModel formulaEntryModel = new FormulaEntryParamModel();
            txtFormulaCode.Clear();
            if (dgvFormula.SelectedRows.Count > 0)
            {
                // Values are read from cells by column name, so the hidden GUID, version and
                // weight columns must stay in the grid.
                formulaEntryModel.MFormulaGUID = dgvFormula.SelectedRows[0].Cells["FGUID"].Value.ToString();
                formulaEntryModel.FormulaCode = dgvFormula.SelectedRows[0].Cells["FormulaCode"].Value.ToString();
                formulaEntryModel.FormulaVersion = dgvFormula.SelectedRows[0].Cells["FormulaVersion"].Value.ToString();
                txtBatch.Tag = dgvFormula.SelectedRows[0].Cells["MaterialTotalWeight"].Value.ToString();
            }
            txtFormulaCode.Tag = formulaEntryModel.MFormulaGUID;
            txtFormulaCode.Text = formulaEntryModel.FormulaCode;

            try
            {
                B_WorkOrder bWO = new B_WorkOrder();
                dgvFormulaEntry.AutoGenerateColumns = false;
                dgvFormulaEntry.DataSource = bWO.GetFormulaEntry(formulaEntryModel.MFormulaGUID);
                // Clears the default first-row highlight in the entry grid.
                dgvFormulaEntry.ClearSelection();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Checks run in order: batch count, micro material, non-empty entries. Each failure shows
        /// a language-table message, with a built-in fallback, and returns before anything is
        /// written.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                Mtd ay = new Mtd();
                if (!ay.isPosNum(txtBatch.Text.Trim().ToString()))
                {
                    DataRow[] drs = dtLang.Select("ControlName='W0120'");
                    string text = drs.Length > 0 ? drs[0]["ControlText"].ToString() : "批数格式必须为数字格式";
                    MessageBox.Show(text);

                    txtBatch.Focus();
                    txtBatch.SelectAll();
                    return;
                }

                B_WorkOrder bWO = new B_WorkOrder();
                // The micro-material rule applies whenever FunctionType is not 3. With
                // FunctionType 3 it applies only when MachineType is 99 and MSBucket is set.
                if (!bWO.OneMicroMaterialatLeast(txtFormulaCode.Text.Trim()) &&
                     ((Common.Mtd.FunctionType != 3) || ((Common.Mtd.MachineType == 99 && Common.Mtd.FunctionType == 3 && Common.Mtd.MSBucket))))
                {
                    DataRow[] drs = dtLang.Select("ControlName='W0753'");
                    string text = drs.Length > 0 ? drs[0]["ControlText"].ToString() : "配方中至少包含一个微磅原料";
                    MessageBox.Show(text);

                    txtBatch.Focus();
                    txtBatch.SelectAll();
                    return;
                }

                if (dgvFormulaEntry.RowCount == 0)
                {
                    DataRow[] drs = dtLang.Select("ControlName='W0973'");
                    string text = drs.Length > 0 ? drs[0]["ControlText"].ToString() : "配方中至少包含一种原料";
                    MessageBox.Show(text);
                    return;
                }

                // Weights are divided by 1000, except with FunctionType 3 and MachineType 99,
                // where they are already shown in kg. For example, 2 batches of a 1500 g formula
                // give 2 * 1500 / 1000 = 3.
                decimal dUnit = 1000;
                if (Common.Mtd.FunctionType == 3)
                {
                    if (Common.Mtd.MachineType == 99)
                    {
                        dUnit = 1;
                    }
                }


                // Adds one order per entry row. Each order takes its weight from that row and its
                // machine code from the hidden MachineCode2 column. This branch writes no
                // operation log.
                if (Common.Mtd.FunctionType == 2)
                {
                    WorkOrderModel m;
                    foreach (DataGridViewRow dr in dgvFormulaEntry.Rows)
                    {
                        m = new WorkOrderModel();
                        m.FormDate2 = dtpDate.Value.Date;
                        m.ProductNo = txtFormulaCode.Text.Trim();
                        m.FormulaGUID = txtFormulaCode.Tag.ToString();
                        m.OrderBatchNum = int.Parse(txtBatch.Text.Trim());
                        m.OrderWeight = m.OrderBatchNum * decimal.Parse(dr.Cells["MaterialWeight"].Value.ToString()) / dUnit;
                        m.MachineID = int.Parse(Common.Mtd.MachineID);
                        m.MachineCode = int.Parse(dr.Cells["MachineCode2"].Value.ToString());

                        bWO.AddWorkOrder(m);
                        if (EndParmAddWorkOrder != null)
                            EndParmAddWorkOrder(m.MachineCode);
                    }
                }
                else
                {
                    // Adds a single order for the whole formula, using the total weight kept in
                    // txtBatch.Tag and the configured MachineID as its machine code.
                    WorkOrderModel m = new WorkOrderModel();
                    m.FormDate2 = dtpDate.Value.Date;
                    m.ProductNo = txtFormulaCode.Text.Trim();
                    m.FormulaGUID = txtFormulaCode.Tag.ToString();
                    m.OrderBatchNum = int.Parse(txtBatch.Text.Trim());
                    m.OrderWeight = m.OrderBatchNum * decimal.Parse(txtBatch.Tag.ToString()) / dUnit;
                    m.MachineID = int.Parse(Common.Mtd.MachineID);
                    m.MachineCode = int.Parse(Common.Mtd.MachineID);

                    bWO.AddWorkOrder(m);

                    // ol2 is the log header; lols holds field-level entries keyed by language
                    // codes. The work-order number is read after AddWorkOrder.
                    List<OperationLog> lols = new List<OperationLog>();
                    OperationLog ol2 = new OperationLog()
                    {
                        Operator = UserAuthority.Common.Mtd.UserName,
                        OperatingForm = "W0098",
                        OperatingType = "W1189",
                        OperatingObject = bWO.GetWorkOrderNo(),
                        OperatingTime = DateTime.Now
                    };
                    OperationLog ol = new OperationLog();
                    ol.Field = "W0084";
                    ol.NewValue = bWO.GetWorkOrderNo();
                    lols.Add(ol);

                    ol = new OperationLog();
                    ol.Field = "W0030";
                    ol.NewValue = m.ProductNo;
                    lols.Add(ol);

                    ol = new OperationLog();
                    ol.Field = "W0119";
                    ol.NewValue = m.OrderBatchNum.ToString();
                    lols.Add(ol);

                    ol = new OperationLog();
                    ol.Field = "W0102";
                    // Multiplies the weight back by 1000 and keeps at most one decimal, so an
                    // OrderWeight of 3 logs "3000".
                    ol.NewValue = Convert.ToDecimal(m.OrderWeight * 1000).ToString("0.#");
                    lols.Add(ol);

                    new B_OperationLog().AddOperationLogs(lols, ol2);

                }

                // The batch box is cleared either way. The form returns OK only when cbClose is
                // checked; otherwise it stays open for another order.
                if (EndAddWorkOrder != null)
                    EndAddWorkOrder();

                this.txtBatch.Clear();
                if (cbClose.Checked)
                    this.DialogResult = DialogResult.OK;

            }
            catch (Exception ex)
            {
                // Catches parse failures as well; orders already added in the per-row loop stay
                // added.
                MessageBox.Show(ex.Message);
            }



        }

        /// <summary>
        /// Reloads the formula list for the newly chosen group.
        /// </summary>
        private void cmbFormulaGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindFormula();
        }



    }
}
