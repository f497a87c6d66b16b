/*
 * Lets the user pick one formula and then one of its entry rows, handing the chosen row to
 * subscribers of FormulaChoosed. On load, the group combo is filled and BindFormula fills the
 * formula grid, keeping the result in dtFormula. The filter box then narrows that same table
 * through a DataView. Selecting a formula reloads the entry grid sorted by bucket. Double-clicking
 * an entry builds a FormulaEntryParamModel, raises the event and sets DialogResult to OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using AutoScale.BLL.Forms;
using AutoScale.Model;

namespace AutoScale.Forms
{
    /// <summary>
    /// 手动选择配方
    /// </summary>
    public partial class frm_ManualChooseFormula : AutoScale.Forms.frmTemplates.FrmTemp1
    {
        private B_Formula Bfa = new B_Formula();
        /// <summary>
        /// Holds the last list loaded by BindFormula for the chosen group; the text filter always
        /// builds its view from this table, never from the grid's current source.
        /// </summary>
        private DataTable dtFormula = new DataTable(); //配方列表

        /// <summary>
        /// 传参委托
        /// </summary>
        public delegate void PopEventArgs(FormulaEntryParamModel fe);

        /// <summary>
        /// Backs FormulaChoosed and stays null until a subscriber is added; the double-click
        /// handler checks it before invoking.
        /// </summary>
        private PopEventArgs formulaChoosedHandler;

        /// <summary>
        /// 配方
        /// </summary>
        public event PopEventArgs FormulaChoosed
        {
            add { formulaChoosedHandler = (PopEventArgs)Delegate.Combine(formulaChoosedHandler, value); }
            remove { formulaChoosedHandler = (PopEventArgs)Delegate.Remove(formulaChoosedHandler, value); }
        }

        /// <summary>
        /// 手动选取配方构造
        /// </summary>
        public frm_ManualChooseFormula()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 加载事件
        /// </summary>
        private void frm_ManualChooseFormula_Load(object sender, EventArgs e)
        {
            // The combo is bound before BindFormula runs, because BindFormula reads the combo's
            // items and selected value to decide which group to load.
            cmbFormulaGroup.DataSource = Bfa.GetFormulaGroup(true);
            cmbFormulaGroup.ValueMember = "GroupNo";
            cmbFormulaGroup.DisplayMember = "GroupNo";
            BindFormula();
            SetLanguage();
        }

        private void BindFormula()
        {
            try
            {
                B_Formula Bfa = new B_Formula();
                dgvFormula.AutoGenerateColumns = false;
                // Index 0 counts as "no group chosen", as does an empty combo; both take the
                // empty-string branch, so only items from index 1 on filter by group.
                if (cmbFormulaGroup.Items.Count > 0 && cmbFormulaGroup.SelectedIndex > 0)//选择了配方分组
                    dtFormula = Bfa.GetFormula(cmbFormulaGroup.SelectedValue.ToString());
                else
                    dtFormula = Bfa.GetFormula("");     //配方列表
                dgvFormula.DataSource = dtFormula;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 配方选择值改变事件
        /// </summary>
        private void dgvFormula_SelectionChanged(object sender, EventArgs e)
        {
            FormulaEntryParamModel fem = new FormulaEntryParamModel();//配方实体类
            try
            {
                // With no selected row the model stays unfilled, yet it is still passed to
                // GetFormulaEntryParam below.
                if (dgvFormula.SelectedRows.Count > 0)
                {
                    fem.MFormulaGUID = dgvFormula.SelectedRows[0].Cells["FGUID"].Value.ToString();
                    fem.FormulaCode = dgvFormula.SelectedRows[0].Cells["FormulaCode"].Value.ToString();
                    fem.FormulaVersion = dgvFormula.SelectedRows[0].Cells["FormulaVersion"].Value.ToString();
                }

                B_Formula Bfa = new B_Formula();
                dgvFormulaEntry.AutoGenerateColumns = false;
                dgvFormulaEntry.DataSource = Bfa.GetFormulaEntryParam(fem);
                // BucketNo's sort mode is Programmatic, which lets this call sort it; a failure
                // lands in the catch and is shown in a message box.
                dgvFormulaEntry.Sort(dgvFormulaEntry.Columns["BucketNo"], ListSortDirection.Ascending);      //按桶号排序
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void txtFormula_TextChanged(object sender, EventArgs e)
        {
            // Surrounding spaces are ignored, so a box holding only spaces restores the unfiltered
            // table.
            string strInput = txtFormula.Text.Trim().ToString();
            if (string.IsNullOrEmpty(strInput))
            {
                dgvFormula.DataSource = dtFormula;
            }
            else
            {
                DataView dv = new DataView(dtFormula);
                // The user's text sits inside a quoted LIKE literal of a DataColumn expression, so
                // it is escaped first to match literally.
                dv.RowFilter = "FormulaCode like '%" + EscapeLikeValue(strInput) + "%'";
                dgvFormula.DataSource = dv;
            }
        }

        private static string EscapeLikeValue(string value)
        {
            // Wrapping *, %, [ and ] in brackets makes them literal in a LIKE pattern, and a quote
            // is doubled to stay inside the literal; for example A%1' becomes A[%]1''.
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char ch in value)
            {
                if (ch == '*' || ch == '%' || ch == '[' || ch == ']')
                    sb.Append('[').Append(ch).Append(']');
                else if (ch == '\'')
                    sb.Append("''");
                else
                    sb.Append(ch);
            }
            return sb.ToString();
        }

        private void dgvFormulaEntry_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (dgvFormulaEntry.SelectedRows.Count > 0)
                {
                    FormulaEntryParamModel fe = new FormulaEntryParamModel();
                    // FormulaCode is read from the formula grid's selected row; MaterialNo comes
                    // from the hidden pn column, not the visible MaterialNo column.
                    fe.ParamID = int.Parse(dgvFormulaEntry.SelectedRows[0].Cells["ParamID"].Value.ToString());
                    fe.FormulaCode = dgvFormula.SelectedRows[0].Cells["FormulaCode"].Value.ToString();
                    fe.BucketNo = dgvFormulaEntry.SelectedRows[0].Cells["BucketNo"].Value.ToString();
                    fe.MaterialNo = dgvFormulaEntry.SelectedRows[0].Cells["pn"].Value.ToString();
                    // DBNull and empty cells turn into an empty string through ToString, so
                    // missing numbers become 0; any other text that fails decimal.Parse is
                    // reported by the catch.
                    fe.MaterialWeight = string.IsNullOrEmpty(dgvFormulaEntry.SelectedRows[0].Cells["MaterialWeight"].Value.ToString()) ? 0 : decimal.Parse(dgvFormulaEntry.SelectedRows[0].Cells["MaterialWeight"].Value.ToString());//物料重量
                    fe.Speed2 = string.IsNullOrEmpty(dgvFormulaEntry.SelectedRows[0].Cells["Speed2"].Value.ToString()) ? 0 : decimal.Parse(dgvFormulaEntry.SelectedRows[0].Cells["Speed2"].Value.ToString());//二段速
                    fe.Speed3 = string.IsNullOrEmpty(dgvFormulaEntry.SelectedRows[0].Cells["Speed3"].Value.ToString()) ? 0 : decimal.Parse(dgvFormulaEntry.SelectedRows[0].Cells["Speed3"].Value.ToString());//三段速
                    fe.Inching = string.IsNullOrEmpty(dgvFormulaEntry.SelectedRows[0].Cells["Inching"].Value.ToString()) ? 0 : decimal.Parse(dgvFormulaEntry.SelectedRows[0].Cells["Inching"].Value.ToString());//寸动
                    fe.DropDiff = string.IsNullOrEmpty(dgvFormulaEntry.SelectedRows[0].Cells["DropDiff"].Value.ToString()) ? 0 : decimal.Parse(dgvFormulaEntry.SelectedRows[0].Cells["DropDiff"].Value.ToString());//落差
                    fe.Tolerance = string.IsNullOrEmpty(dgvFormulaEntry.SelectedRows[0].Cells["Tolerance"].Value.ToString()) ? 0 : decimal.Parse(dgvFormulaEntry.SelectedRows[0].Cells["Tolerance"].Value.ToString());//超差
                    if (null != formulaChoosedHandler)
                    {
                        formulaChoosedHandler(fe);
                        // Only when someone is subscribed does the form set DialogResult to OK;
                        // with no subscriber a double-click does nothing.
                        this.DialogResult = DialogResult.OK;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void cmbFormulaGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // BindFormula catches its own errors, so this outer catch only sees failures
                // raised outside it.
                BindFormula();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
