/*
 * Shows the formula list and its per-material entry parameters, and lets the user add, copy,
 * import, verify, rename, regroup and delete formulas and edit, add and delete their entries.
 * BindFormula reloads dtFormula for the chosen group and reselects a formula by code. Each
 * selection change then reloads dtFormulaEntry and stores the selected formula's GUID in
 * txtFormulaCode.Tag and its code in txtFormulaCode.Text. The entry save, add and delete handlers
 * read those two values as the current formula. Both tables are copied into Old* snapshots on
 * every load so that save actions can log old and new values, and most actions end by calling
 * BindFormula to refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Configuration;


using System.Data;

using AutoScale.BLL.Forms;
using AutoScale.Model;
using UserAuthority;
using Common;
using AutoScale.Business;
namespace AutoScale.Forms
{
    public partial class frm_Formula : AutoScale.Forms.frmTemplates.FrmTemp1
    {
        /// <summary>
        /// Shared business object for the load, save and verify calls. Several handlers create
        /// their own B_Formula instead.
        /// </summary>
        B_Formula Bfa = new B_Formula();
        /// <summary>
        /// Reused model filled from the selected row by the delete, copy and verify handlers.
        /// tsmiChangeGroup_Click replaces it with a fresh instance so that no earlier GUID or name
        /// is carried over.
        /// </summary>
        FormulaModel fm = new FormulaModel();
        /// <summary>
        /// Machine material parameters keyed by PartNo. dgvFormulaEntry_CellEndEdit falls back to
        /// this table when a material number is not among the formula's original entries.
        /// </summary>
        DataTable dtMachineInfo = new DataTable();
        DataTable dtFormula = new DataTable();
        /// <summary>
        /// Copy of dtFormula taken at bind time. tsmiSaveName_Click compares it with the edited
        /// table when it writes the operation log.
        /// </summary>
        DataTable OldtFormula = new DataTable();
        DataTable dtFormulaEntry = new DataTable();
        /// <summary>
        /// Copy of dtFormulaEntry taken when the entries load. It is the "before" side of the log
        /// written by tsmiSave_Click.
        /// </summary>
        DataTable OldtFormulaEntry = new DataTable();
        /// <summary>
        /// Formula code that BindFormula tries to reselect after a refresh. Handlers set it from
        /// txtFormulaCode.Text after acting on the current formula.
        /// </summary>
        string SelectedFormulaNo = string.Empty;

        public frm_Formula()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Column and menu visibility is decided by several settings, applied in order, so later
        /// rules override earlier ones.
        /// </summary>
        private void frm_Formula_Load(object sender, EventArgs e)
        {
            // In smart mode only DropDiff's visibility is switched, by the Drop setting. Speed2,
            // Speed3 and Inching keep the hidden state set by the designer.
            if (global::AutoScale.Business.Common.SystemClass.SysteSetting.SmartMode)
            {
                if (global::AutoScale.Business.Common.SystemClass.SysteSetting.Drop)
                    DropDiff.Visible = true;
                else
                    DropDiff.Visible = false;
            }
            else
            {
                // Outside smart mode, all four speed and drop columns are shown.
                Speed2.Visible = true;
                Speed3.Visible = true;
                Inching.Visible = true;
                DropDiff.Visible = true;
            }

            cmbFormulaGroup.DataSource = Bfa.GetFormulaGroup(true);
            cmbFormulaGroup.ValueMember = "GroupNo";
            cmbFormulaGroup.DisplayMember = "GroupNo";

            BindFormula(SelectedFormulaNo);
            GetMachineInfo();

            SetLanguage();

            // This block runs after the mode block, so for function types 2 and 3 with CommType
            // other than 1 it hides the four columns even when the mode block showed them.
            if (Mtd.FunctionType == 2 || Mtd.FunctionType == 3)//水性制程与预投料
            {
                //单轨配方只显示原料等量参数
                if (Mtd.CommType != 1)
                {
                    Speed2.Visible = false;
                    Speed3.Visible = false;
                    Inching.Visible = false;
                    DropDiff.Visible = false;
                }

                // For machine type 99 with function type 3, weights are shown and entered in
                // kilograms with four decimals. This is why the save and delete code uses a
                // divisor of 1 instead of 1000 for that case.
                if (Mtd.MachineType == 99 && Mtd.FunctionType == 3)
                {
                    this.MaterialWeight.DefaultCellStyle.Format = "0.0000";
                    this.Tolerance.DefaultCellStyle.Format = "0.0000";
                    // This runs after SetLanguage, so the "(g)" check applies to whatever header
                    // text is in place at that point. A header without "(g)" is left unchanged.
                    if (this.MaterialWeight.HeaderText.Contains("(g)"))
                        this.MaterialWeight.HeaderText = this.MaterialWeight.HeaderText.Replace("(g)", "(kg)");
                    if (this.Tolerance.HeaderText.Contains("(g)"))
                        this.Tolerance.HeaderText = this.Tolerance.HeaderText.Replace("(g)", "(kg)");


                    this.MaterialTotalWeight.DefaultCellStyle.Format = "0.0000";
                    if (this.MaterialTotalWeight.HeaderText.Contains("(g)"))
                        this.MaterialTotalWeight.HeaderText = this.MaterialTotalWeight.HeaderText.Replace("(g)", "(kg)");
                }
                
            }

            // Without the verification requirement, the review columns and the verify menu are
            // hidden. dgvFormula_SelectionChanged also skips its lock on reviewed formulas in this
            // case.
            if (!Mtd.FormulaNeedVerify)
            {
                ReviewState.Visible = false;
                ReviewTime.Visible = false;
                tsmiVerify.Visible = false;
            }

            // Machine type 99 with function type 3 allows either manually weighed materials or
            // bucket materials, not both, as chosen by MSBucket. Other machines show the
            // manual-material item only when OnLineManualScaleType is not 0, and for values of 2
            // or more only when MSBucket is false.
            if (Mtd.MachineType == 99 && Mtd.FunctionType == 3)
            {
                if (Mtd.MSBucket) this.tsmiAddManualMaterial.Visible = false;
                else
                {
                    this.tsmiAdd2.Visible = false;
                    this.BucketNo.Visible = false;
                }
            }
            else
            {
                if (Mtd.OnLineManualScaleType == 0) tsmiAddManualMaterial.Visible = false;
                else if (Mtd.OnLineManualScaleType >= 2)//大小Scale压一起
                {
                    if (Mtd.MSBucket) this.tsmiAddManualMaterial.Visible = false;
                }
            }
        }

        /// <summary>
        /// Loads the machine parameter table once at form load. On failure, the message is shown
        /// and dtMachineInfo keeps its earlier value.
        /// </summary>
        private void GetMachineInfo()
        {
            try
            {
                dtMachineInfo = Bfa.GetMachineInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Reloads the formula grid for the selected group and then selects the first row whose
        /// FormulaCode equals s. If no row matches, the grid keeps whatever selection it got from
        /// binding.
        /// </summary>
        private void BindFormula(string s)
        {
            try
            {
                // Clearing the query box first makes the grid show the full list again, because
                // its TextChanged handler resets the grid source.
                txtFormulaQuery.Clear();

                B_Formula bll = new B_Formula();
                dgvFormula.AutoGenerateColumns = false;

                // A selected index of 0 or an empty combo queries with an empty group string. Any
                // later index passes the selected GroupNo.
                if (cmbFormulaGroup.Items.Count > 0 && cmbFormulaGroup.SelectedIndex > 0)
                    dtFormula = bll.GetFormula(cmbFormulaGroup.SelectedValue.ToString());
                else
                    dtFormula = bll.GetFormula(String.Empty);

                dgvFormula.DataSource = dtFormula;

                // The snapshot is taken from the freshly bound table, before any edits, so the
                // next name save logs against the stored values.
                OldtFormula = ((DataTable)dgvFormula.DataSource).Copy();

                foreach (DataGridViewRow dgvr in dgvFormula.Rows)
                {
                    if (dgvr.Cells["FormulaCode"].Value.ToString() == s)
                    {
                        // With MultiSelect off, selecting this row replaces the previous
                        // selection, and the SelectionChanged handler reloads the entry grid for
                        // it.
                        dgvr.Selected = true;
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Opens the add dialog, preset with the current group when the combo has items. When the
        /// dialog reports the new formula code, the list is rebound and that code is selected.
        /// </summary>
        private void tsmiAdd_Click(object sender, EventArgs e)
        {
            frm_FormulaAdd frm = new frm_FormulaAdd();
            if (cmbFormulaGroup.Items.Count > 0)
                frm= new frm_FormulaAdd(cmbFormulaGroup.SelectedValue.ToString());
            frm.EndAddFormula += delegate(string s)
            {
                BindFormula(s);
            };
            frm.ShowDialog();
        }

        /// <summary>
        /// Deletes the selected formula after confirmation and writes one log header plus one
        /// detail row carrying the formula code. The prompt text comes from dtLang, with a built-in
        /// fallback when key W0044 is missing.
        /// </summary>
        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            if (dgvFormula.SelectedRows.Count <= 0)
                return;
            fm.GUID = dgvFormula.SelectedRows[0].Cells["FGUID"].Value.ToString();
            fm.FormulaCode = dgvFormula.SelectedRows[0].Cells["FormulaCode"].Value.ToString();
            fm.FormulaName = dgvFormula.SelectedRows[0].Cells["FormulaName"].Value.ToString();
            fm.FormulaVersion = dgvFormula.SelectedRows[0].Cells["FormulaVersion"].Value.ToString();
            DataRow[] dr = dtLang.Select("ControlName='W0044'");
            string m = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "确定删除配方:";
            if (MessageBox.Show(m + fm.FormulaCode + "?", "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            else
            {
                try
                {
                    B_Formula bll = new B_Formula();
                    // Deletion goes ahead if the business check allows it, or unconditionally when
                    // the AllowDeleteFormula setting is on. Otherwise the "linked to production
                    // data" message is shown.
                    if (bll.CanBeDeleteFormula( fm) || Mtd.AllowDeleteFormula)
                    {
                        bll.DeleteFormula(fm);

                        //记录日志List
                        List<OperationLog> osl = new List<OperationLog>();
                        //记录日志头
                        OperationLog ol = new OperationLog();
                        ol.Operator = UserAuthority.Common.Mtd.UserName;
                        ol.OperatingForm = "W1193";//配方
                        ol.OperatingType = "W1190";//删除
                        ol.OperatingObject = fm.FormulaCode;
                        ol.OperatingTime = DateTime.Now;

                        OperationLog ol2 = new OperationLog();
                        ol2.Field = "W0030";
                        ol2.NewValue = fm.FormulaCode;
                        osl.Add(ol2);

                        B_OperationLog bolog = new B_OperationLog();
                        bolog.AddOperationLogs(osl, ol);

                        // Rebinds using the previously remembered code, not the deleted formula's
                        // code, which no longer exists in the list.
                        BindFormula(SelectedFormulaNo);
                        return;
                    }
                    else
                    {
                        DataRow[] dr1 = dtLang.Select("ControlName='W0045'");
                        string m1 = dr1.Length > 0 ? dr1[0]["ControlText"].ToString() : "该配方已关联生产资料,无法删除!";
                        MessageBox.Show(m1);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Passes the selected formula's GUID, code, machine, name and group to the copy dialog. On
        /// completion, the list is rebound and the copy's code is selected.
        /// </summary>
        private void tsmiCopy_Click(object sender, EventArgs e)
        {
            if (dgvFormula.SelectedRows.Count <= 0)
                return;
            fm.GUID = dgvFormula.SelectedRows[0].Cells["FGUID"].Value.ToString();
            fm.FormulaCode = dgvFormula.SelectedRows[0].Cells["FormulaCode"].Value.ToString();
            fm.MachineCode = dgvFormula.SelectedRows[0].Cells["MachineCode"].Value.ToString();
            fm.FormulaName = dgvFormula.SelectedRows[0].Cells["FormulaName"].Value.ToString();
            if (dgvFormula.SelectedRows[0].Cells["FormulaGroupNo"] != null)
                fm.FormulaGroupNo = dgvFormula.SelectedRows[0].Cells["FormulaGroupNo"].Value.ToString();               
            frm_FormulaCopy frm = new frm_FormulaCopy(fm);
            frm.EndCopyFormula += delegate(string s)
            {
                BindFormula(s);
            };
            frm.ShowDialog();
        }

        /// <summary>
        /// A right-click on a cell first makes that row the only selection and the current cell.
        /// The menu actions then act on the clicked row and not on an earlier selection.
        /// </summary>
        private void dgvFormula_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)//判断你点的是不是右键
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)//判断你点的是不是一个表格,而不是一个空白的地方
                {
                    if (!dgvFormula.Rows[e.RowIndex].Selected)//当前的行不是被选择的
                    {
                        dgvFormula.ClearSelection();//清除所有行的选择
                        dgvFormula.Rows[e.RowIndex].Selected = true;//选择当前的行
                    }
                    if (dgvFormula.SelectedRows.Count == 1)//当前只有一行被选择
                    {
                        dgvFormula.CurrentCell = dgvFormula.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    }
                    //弹出菜单
                    cms_Formula.Show(Control.MousePosition.X, Control.MousePosition.Y);
                }
            }
        }

        /// <summary>
        /// Handles right-clicks anywhere on the grid, including empty space below the rows, where
        /// no cell event fires.
        /// </summary>
        private void dgvFormula_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                cms_Formula.Show(MousePosition.X, MousePosition.Y);
            }
        }

        /// <summary>
        /// Filters the bound list by formula code as the user types. A blank or whitespace-only
        /// entry restores the unfiltered dtFormula. Otherwise a DataView over the same table
        /// matches the text anywhere in FormulaCode.
        /// </summary>
        private void txtFormulaQuery_TextChanged(object sender, EventArgs e)
        {
            string fmStr = txtFormulaQuery.Text.Trim().ToString();
            if (string.IsNullOrEmpty(fmStr))
            {
                dgvFormula.DataSource = dtFormula;
            }
            else
            {
                DataView dv = new DataView(dtFormula);
                // The search text is escaped before it is placed inside the LIKE expression, so
                // quotes, brackets and wildcards are matched literally.
                dv.RowFilter = "FormulaCode like '%" + EscapeLikeValue(fmStr) + "%'";
                dgvFormula.DataSource = dv;
            }
        }

        /// <summary>
        /// Makes user text literal inside a DataView LIKE pattern. The characters [, ], % and * are
        /// wrapped in brackets, and a single quote is doubled to stay inside the string literal.
        /// For example, A%1' becomes A[%]1''.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '[' || c == ']' || c == '%' || c == '*')
                    sb.Append('[').Append(c).Append(']');
                else if (c == '\'')
                    sb.Append("''");
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Loads the entries of the newly selected formula and records its GUID and code in
        /// txtFormulaCode as the current formula. With no selected row, the model keeps its
        /// defaults and the entry query still runs with them.
        /// </summary>
        private void dgvFormula_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                FormulaEntryParamModel fem = new FormulaEntryParamModel();
                if (dgvFormula.SelectedRows.Count > 0)
                {
                    fem.MFormulaGUID = dgvFormula.SelectedRows[0].Cells["FGUID"].Value.ToString();
                    fem.FormulaCode = dgvFormula.SelectedRows[0].Cells["FormulaCode"].Value.ToString();
                    fem.FormulaVersion = dgvFormula.SelectedRows[0].Cells["FormulaVersion"].Value.ToString();
                    //审核后禁止修改
                    if (Mtd.FormulaNeedVerify)
                    {
                        // A reviewed formula, whose ReviewState reads TRUE in any letter case,
                        // gets its entry menu and the formula delete item disabled. An unreviewed
                        // one re-enables both, because the same flags are reassigned on every
                        // selection.
                        cms_FormulaEntry.Enabled = dgvFormula.SelectedRows[0].Cells["ReviewState"].Value.ToString().ToUpper() != "TRUE";
                        tsmiDelete.Enabled = dgvFormula.SelectedRows[0].Cells["ReviewState"].Value.ToString().ToUpper() != "TRUE";//已审核不可删除
                    }
                }

                txtFormulaCode.Tag = fem.MFormulaGUID;
                txtFormulaCode.Text = fem.FormulaCode;

                dtFormulaEntry = Bfa.GetFormulaEntryParam(fem);

                dgvFormulaEntry.AutoGenerateColumns = false;
                dgvFormulaEntry.DataSource = dtFormulaEntry;
                // This snapshot holds the entries as loaded. tsmiSave_Click logs against it, and
                // it is refreshed whenever the selection reloads the entries.
                OldtFormulaEntry = ((DataTable)dgvFormulaEntry.DataSource).Copy();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Imports formulas from a chosen CSV file, starting in the ImportPath app setting.
        /// ImportFormula returns the number of imported formulas when positive, or a negative code.
        /// On failure, fn receives the formula code shown in brackets before the message.
        /// </summary>
        private void tsmiImport_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = "(*.csv)|*.csv";
                ofd.InitialDirectory = ConfigurationManager.AppSettings["ImportPath"].ToString();
                ofd.Multiselect = false;//不允许多选
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    string fn = string.Empty;
                    string supplyCode = string.Empty;
                    CSVFileHelper csv = new CSVFileHelper();
                    DataTable dtformulaImport = csv.OpenCSV(ofd.FileName); //ofd.FileName 是选中的文件的文件名

                    B_Formula bf = new B_Formula();
                    int result = bf.ImportFormula(dtformulaImport, ref fn, ref supplyCode);

                    if (result > 0)
                    {
                        DataRow[] dr1 = dtLang.Select("ControlName='W0177'");
                        string m1 = dr1.Length > 0 ? dr1[0]["ControlText"].ToString() : "个配方导入成功";
                        MessageBox.Show(result + " " + m1);
                    }
                    else
                    {
                        string m1 = string.Empty;
                        DataRow[] dr1;
                        // Each negative code maps to a localized message with a fallback. A result
                        // of 0 matches no case, so the message box shows an empty string.
                        switch (result)
                        {
                            case -1:
                                dr1 = dtLang.Select("ControlName='W0056'");
                                m1 = dr1.Length > 0 ? dr1[0]["ControlText"].ToString() : "该配方编号已存在,无法重复增加!";
                                m1= "[" + fn + "]" + m1;
                                
                                break;
                            case -2:
                                dr1 = dtLang.Select("ControlName='W0053'");
                                m1 = dr1.Length > 0 ? dr1[0]["ControlText"].ToString() : "配方中有重复料号";
                                m1 = "[" + fn + "]" + m1;
                                break;
                            case -3:
                                dr1 = dtLang.Select("ControlName='W0583'");
                                m1 = dr1.Length > 0 ? dr1[0]["ControlText"].ToString() : "配方明细中有料桶编号为空数据";
                                m1 = "[" + fn + "]" + m1;
                                break;
                            case -4:
                                dr1 = dtLang.Select("ControlName='W0819'");
                                m1 = dr1.Length > 0 ? dr1[0]["ControlText"].ToString() : "配方重量不是小数";
                                m1 = "[" + fn + "]" + m1;
                                break;
                            case -5:
                                dr1 = dtLang.Select("ControlName='W0820'");
                                m1 = dr1.Length > 0 ? dr1[0]["ControlText"].ToString() : "配方编号只能包含字母、数字、中线和下划线且必须以字母或数字开头";
                                m1 = "[" + fn + "]" + m1;
                                break;
                            case -6:
                                dr1 = dtLang.Select("ControlName='W0879'");
                                m1 = dr1.Length > 0 ? dr1[0]["ControlText"].ToString() : "配方明细中有原料在原料基本资料中不存在";
                                m1 = "[" + fn + "]" + m1;
                                break;
                        }
                        MessageBox.Show(m1);
                    }
                    // The list is reloaded whether the import succeeded or not.
                    BindFormula(SelectedFormulaNo);//重新查询
                }
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);

            }
        }

        /// <summary>
        /// Marks the selected formula as verified, but only if its loaded entries all have a bucket
        /// number and a parameter. The checks read dtFormulaEntry, which holds the entries of the
        /// row selected last.
        /// </summary>
        private void tsmiVerify_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvFormula.SelectedRows.Count <= 0)
                    return;
                fm.GUID = dgvFormula.SelectedRows[0].Cells["FGUID"].Value.ToString();
                if (dtFormulaEntry != null && dtFormulaEntry.Rows.Count > 0)
                {
                    //料桶号为空
                    var isAny1 = from q in dtFormulaEntry.AsEnumerable()
                                 where q.Field<string>("BucketNo") == (DBNull.Value).ToString()
                                 || string.IsNullOrWhiteSpace(q.Field<string>("BucketNo"))
                                 select q;
                    if (isAny1 != null && isAny1.ToList().Count > 0)
                    {
                        DataRow[] dr1 = dtLang.Select("ControlName='W0583'");
                        string m1 = dr1.Length > 0 ? dr1[0]["ControlText"].ToString() : "配方明细中有料桶编号为空数据";
                        MessageBox.Show(m1);
                        return;
                    }
                    
                    //物料参数为空
                    var isAny = from q in dtFormulaEntry.AsEnumerable()
                                where q.Field<int>("ParamID") == -1
                                select q;
                    if (isAny != null && isAny.ToList().Count > 0)
                    {
                        DataRow[] dr1 = dtLang.Select("ControlName='W0584'");
                        string m1 = dr1.Length > 0 ? dr1[0]["ControlText"].ToString() : "配方明细中有参数为空数据";
                        MessageBox.Show(m1);
                        return;
                    }
                }

                Bfa.VerifyFormula(fm);
                // The formula is reselected by its code after the refresh, so the updated review
                // state appears on the same row.
                SelectedFormulaNo = txtFormulaCode.Text;
                BindFormula(SelectedFormulaNo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Validate commits any cell still being edited before the formula names are saved. The log
        /// then compares the bind-time snapshot with the edited table, and the rebind refreshes
        /// that snapshot.
        /// </summary>
        private void tsmiSaveName_Click(object sender, EventArgs e)
        {
            try
            {
                this.Validate();
                Bfa.SaveFormulaName(dtFormula, dgvFormula);

                AddtOperationLog(OldtFormula, dtFormula, dgvFormula
                    , "W1193"//配方
                    , 2, null, null);

                BindFormula(SelectedFormulaNo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Opens the group change dialog for the selected formula. After the change, the list is
        /// rebound and the code the dialog returns is selected.
        /// </summary>
        private void tsmiChangeGroup_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvFormula.SelectedRows.Count <= 0)
                    return;
                fm = new FormulaModel();
                fm.FormulaCode = dgvFormula.SelectedRows[0].Cells["FormulaCode"].Value.ToString();
                if (dgvFormula.SelectedRows[0].Cells["FormulaGroupNo"] != null)
                    fm.FormulaGroupNo = dgvFormula.SelectedRows[0].Cells["FormulaGroupNo"].Value.ToString();
                frm_FormulaGroupChange frm = new frm_FormulaGroupChange(fm);
                frm.EndCopyFormula += delegate(string s)
                {
                    BindFormula(s);
                };
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);

            }
        }

        /// <summary>
        /// Handling this event shows the conversion error text in place of the grid's default error
        /// dialog, for example when non-numeric text is typed into a weight cell.
        /// </summary>
        private void dgvFormulaEntry_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(e.Exception.Message);
        }

        /// <summary>
        /// Deletes the selected entry after confirmation, then logs the formula code and material
        /// number under one header.
        /// </summary>
        private void tsmiDeleteEntry_Click(object sender, EventArgs e)
        {
            if (dgvFormulaEntry.SelectedRows.Count <= 0)
            {
                return;
            }
            else
            {
                try
                {
                    DataRow[] dr = dtLang.Select("ControlName='W0046'");
                    string m = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "确定删除该配方项?";
                    if (MessageBox.Show(m, "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                    FormulaEntryParamModel fem = new FormulaEntryParamModel();
                    // Grid weights are divided by ds before they are sent. For example, 2500.0
                    // becomes 2.5 with the default divisor of 1000, while machine type 99 with
                    // function type 3 already shows kilograms and uses 1.
                    decimal ds = 1000;
                    if (Mtd.FunctionType == 3 && Mtd.MachineType == 99)
                        ds = 1;
                    fem.EntryID = int.Parse(dgvFormulaEntry.SelectedRows[0].Cells["EntryID"].Value.ToString());
                    fem.ParamID = int.Parse(dgvFormulaEntry.SelectedRows[0].Cells["ParamID"].Value.ToString());
                    fem.MaterialWeight = decimal.Parse(dgvFormulaEntry.SelectedRows[0].Cells["MaterialWeight"].Value.ToString()) / ds;
                    fem.MFormulaGUID = txtFormulaCode.Tag.ToString();
                    B_Formula bf = new B_Formula();
                    bf.DelFormulaEntry(fem);

                    //记录日志List
                    List<OperationLog> osl = new List<OperationLog>();
                    //记录日志头
                    OperationLog ol = new OperationLog();
                    ol.Operator = UserAuthority.Common.Mtd.UserName;
                    ol.OperatingForm = "W1194";//配方
                    ol.OperatingType = "W1190";//删除
                    ol.OperatingObject = dgvFormulaEntry.SelectedRows[0].Cells["MaterialNo"].Value.ToString();
                    ol.OperatingTime = DateTime.Now;
                    OperationLog ol2 = new OperationLog();
                    ol2.Field = "W0030";
                    ol2.NewValue = txtFormulaCode.Text.Trim();
                    osl.Add(ol2);
                    ol2 = new OperationLog();
                    ol2.Field = "W0003";
                    ol2.NewValue = dgvFormulaEntry.SelectedRows[0].Cells["MaterialNo"].Value.ToString();
                    osl.Add(ol2);

                    B_OperationLog bolog = new B_OperationLog();
                    bolog.AddOperationLogs(osl, ol);

                    // Remembers the current formula so the rebind reselects it, and that selection
                    // reloads its remaining entries.
                    SelectedFormulaNo = txtFormulaCode.Text;
                    BindFormula(SelectedFormulaNo);

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Saves the edited entries of the current formula. It does nothing when no formula is
        /// loaded in txtFormulaCode. Validate commits a pending cell edit first, so the checks and
        /// the row states see it.
        /// </summary>
        private void tsmiSave_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtFormulaCode.Text.Trim()))
                return;
            this.Validate();
            try
            {
                //检验合法性
                Mtd mtd = new Mtd();
                List<string> matnos = new List<string>();
                // Every row is checked before anything is saved, and the first failing rule shows
                // its message and stops. Material number, weight and tolerance are always checked,
                // the drop value only for function types below 2. A material number seen in an
                // earlier row is rejected as a duplicate.
                foreach (DataGridViewRow dgvr in dgvFormulaEntry.Rows)
                {
                    if (!dgvr.IsNewRow)
                    {
                        if (dgvr.Cells["MaterialNo"].Value == null || string.IsNullOrEmpty(dgvr.Cells["MaterialNo"].Value.ToString()))
                        {
                            DataRow[] dr = dtLang.Select("ControlName='W0027'");
                            string m = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "物料编号不可为空";
                            MessageBox.Show(m);
                            return;
                        }
                        if (dgvr.Cells["MaterialWeight"].Value == null || !mtd.isFloat(dgvr.Cells["MaterialWeight"].Value.ToString()))
                        {
                            DataRow[] dr = dtLang.Select("ControlName='W0047'");
                            string m = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "请输入正确格式的重量值";
                            MessageBox.Show(m);
                            return;
                        }
                        if (Mtd.FunctionType < 2)
                        {
                            if (!mtd.isFloat(dgvr.Cells["DropDiff"].Value.ToString()))
                            {
                                DataRow[] dr = dtLang.Select("ControlName='W0051'");
                                string m = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "请输入正确格式的落差值";
                                MessageBox.Show(m);
                                return;
                            }
                        }
                        //其他参数
                        if (!mtd.isFloat(dgvr.Cells["Tolerance"].Value.ToString()))
                        {
                            DataRow[] dr = dtLang.Select("ControlName='W0050'");
                            string m = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "请输入正确格式的超差值";
                            MessageBox.Show(m);
                            return;
                        }

                        // List.Find returns null when no earlier row has this material number, so
                        // a non-empty result means a duplicate.
                        if (!string.IsNullOrEmpty(matnos.Find(o => o == dgvr.Cells["MaterialNo"].Value.ToString())))
                        {
                            DataRow[] dr = dtLang.Select("ControlName='W0053'");
                            string m = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "配方中有重复料号";
                            MessageBox.Show(m);
                            return;
                        }
                        
                        matnos.Add(dgvr.Cells["MaterialNo"].Value.ToString());
                    }
                }

                List<FormulaEntryParamModel> fems = new List<FormulaEntryParamModel>();
                DataView dv = new DataView(dtFormulaEntry);
                decimal ds = 1000;
                if (Mtd.FunctionType == 3 && Mtd.MachineType == 99)
                    ds = 1;
                // Only rows changed since loading are sent as entry updates. Unchanged rows are
                // not included in fems.
                dv.RowStateFilter = DataViewRowState.ModifiedCurrent;
                foreach (DataRowView drv in dv)
                {
                    FormulaEntryParamModel fem = new FormulaEntryParamModel();
                    fem.EntryID = int.Parse(drv["EntryID"].ToString());
                    fem.ParamID = int.Parse(drv["ParamID"].ToString());
                    fem.FormulaCode = txtFormulaCode.Text.ToString();//直接取当前页面配方编号框里的
                    fem.MaterialNo = drv["MaterialNo"].ToString();
                    fem.MaterialWeight = drv["MaterialWeight"] == null ? 0 : decimal.Parse(drv["MaterialWeight"].ToString()) / ds;
                    fem.Tolerance = decimal.Parse(drv["Tolerance"].ToString()) / ds;
                    if (Mtd.FunctionType < 2)
                    {
                        fem.Speed2 = decimal.Parse(drv["Speed2"].ToString()) / ds;
                        fem.Speed3 = decimal.Parse(drv["Speed3"].ToString()) / ds;
                        fem.DropDiff = decimal.Parse(drv["DropDiff"].ToString()) / ds;
                        fem.Inching = decimal.Parse(drv["Inching"].ToString()) / ds;
                        //寸动值大于三段速时，等于三段速，防止界面弹窗报错不能保存
                        if (fem.Speed3 > fem.Speed2)
                            fem.Speed3 = fem.Speed2;
                        if (fem.Inching > fem.Speed3)
                            fem.Inching = fem.Speed3;
                        if (fem.DropDiff > fem.Inching)
                            fem.DropDiff = fem.Inching;
                    }
                    else
                    {
                        // Other function types do not use these parameters, so each is stored as
                        // 1.
                        fem.Speed2 = 1;
                        fem.Speed3 = 1;
                        fem.DropDiff = 1;
                        fem.Inching = 1;
                    }
                    fems.Add(fem);
                }

                FormulaModel fe = new FormulaModel();
                fe.GUID = txtFormulaCode.Tag.ToString();
                // The total weight sums every row, not just the modified ones, and is then scaled
                // like the entries. For example, rows of 1200.0 and 800.0 with ds 1000 give 2.0.
                decimal sumMW = 0;
                foreach (DataGridViewRow dgvr in dgvFormulaEntry.Rows)
                {
                    if (!dgvr.IsNewRow)
                    {
                        sumMW += decimal.Parse(dgvr.Cells["MaterialWeight"].Value.ToString());
                    }
                }
                fe.MaterialTotalWeight = sumMW / ds;
                Bfa.SaveFormulaEntryParam(fems, fe);
                SelectedFormulaNo = txtFormulaCode.Text;

                // Logs the differences between the load-time snapshot and the edited entries, with
                // the formula code as an extra field. The rebind afterwards reloads both tables
                // and their snapshots.
                AddtOperationLog(OldtFormulaEntry, dtFormulaEntry, dgvFormulaEntry
                    , "W1194"//配方
                    , 3, txtFormulaCode.Text.ToString(), "W0030");

                BindFormula(SelectedFormulaNo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// After a material number cell is edited, fills that row's bucket number and parameters.
        /// The lookup tries the formula's own original rows first, then the machine table by
        /// PartNo, and otherwise uses an empty bucket and zero values.
        /// </summary>
        private void dgvFormulaEntry_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (dgvFormulaEntry.Columns[e.ColumnIndex].Name != "MaterialNo")
                    return;
                if (dgvFormulaEntry[e.ColumnIndex, e.RowIndex].Value == null)
                    return;

                FormulaEntryParamModel fe = new FormulaEntryParamModel();
                string matno = dgvFormulaEntry[e.ColumnIndex, e.RowIndex].Value.ToString();
                Mtd mtd = new Mtd();
                DataView dv = new DataView(dtFormulaEntry);
                dv.RowFilter = "MaterialNo='" + matno + "'";
                // OriginalRows matches the values as loaded, so a row whose material number was
                // just typed in does not match itself.
                dv.RowStateFilter = DataViewRowState.OriginalRows;
                string factcycle = string.Empty;
                if (dv.Count > 0)
                {
                    factcycle = dv[0]["BucketNo"].ToString();
                    // Any value that isFloat rejects, blank values included, becomes 0 and is not
                    // parsed.
                    fe.Speed2 = mtd.isFloat(dv[0]["Speed2"].ToString()) ? decimal.Parse(dv[0]["Speed2"].ToString()) : 0;
                    fe.Speed3 = mtd.isFloat(dv[0]["Speed3"].ToString()) ? decimal.Parse(dv[0]["Speed3"].ToString()) : 0;
                    fe.Tolerance = mtd.isFloat(dv[0]["Tolerance"].ToString()) ? decimal.Parse(dv[0]["Tolerance"].ToString()) : 0;
                    fe.DropDiff = mtd.isFloat(dv[0]["DropDiff"].ToString()) ? decimal.Parse(dv[0]["DropDiff"].ToString()) : 0;
                    fe.Inching = mtd.isFloat(dv[0]["Inching"].ToString()) ? decimal.Parse(dv[0]["Inching"].ToString()) : 0;
                    
                }
                else
                {
                    dv = new DataView(dtMachineInfo);
                    dv.RowFilter = "PartNo='" + matno + "'";

                    if (dv.Count > 0)
                    {
                        factcycle = dv[0]["BucketNo"].ToString();
                        fe.Speed2 = mtd.isFloat(dv[0]["Speed2"].ToString()) ? decimal.Parse(dv[0]["Speed2"].ToString()) : 0;
                        fe.Speed3 = mtd.isFloat(dv[0]["Speed3"].ToString()) ? decimal.Parse(dv[0]["Speed3"].ToString()) : 0;
                        fe.Tolerance = mtd.isFloat(dv[0]["Tolerance"].ToString()) ? decimal.Parse(dv[0]["Tolerance"].ToString()) : 0;
                        fe.DropDiff = mtd.isFloat(dv[0]["DropDiff"].ToString()) ? decimal.Parse(dv[0]["DropDiff"].ToString()) : 0;
                        fe.Inching = mtd.isFloat(dv[0]["Inching"].ToString()) ? decimal.Parse(dv[0]["Inching"].ToString()) : 0;
                    }
                    else
                    {
                        fe.Speed2 = 0;
                        fe.Speed3 = 0;
                        fe.Tolerance = 0;
                        fe.DropDiff = 0;
                        fe.Inching = 0;
                    }
                }
                dgvFormulaEntry.Rows[e.RowIndex].Cells["BucketNo"].Value = factcycle;
                dgvFormulaEntry.Rows[e.RowIndex].Cells["Speed2"].Value = fe.Speed2;
                dgvFormulaEntry.Rows[e.RowIndex].Cells["Speed3"].Value = fe.Speed3;
                dgvFormulaEntry.Rows[e.RowIndex].Cells["Tolerance"].Value = fe.Tolerance;
                dgvFormulaEntry.Rows[e.RowIndex].Cells["DropDiff"].Value = fe.DropDiff;
                dgvFormulaEntry.Rows[e.RowIndex].Cells["Inching"].Value = fe.Inching;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DAL);
            }
        }

        /// <summary>
        /// Opens the entry add dialog for the current formula, passing its code, GUID and the
        /// machine code of the selected row. After an add, the list is rebound and the same formula
        /// is reselected, which reloads its entries.
        /// </summary>
        private void tsmiAdd2_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtFormulaCode.Text))
                return;
            frm_FormulaEntryAdd frm = new frm_FormulaEntryAdd(new FormulaModel
                {
                    FormulaCode = txtFormulaCode.Text
                    , GUID = txtFormulaCode.Tag.ToString()
                    , MachineCode = dgvFormula.SelectedRows[0].Cells["MachineCode"].Value.ToString()
                });
            SelectedFormulaNo = txtFormulaCode.Text;
            frm.AfterAdd += delegate()
            {
                BindFormula(SelectedFormulaNo);
            };
            frm.ShowDialog();
        }


        /// <summary>
        /// Works the same way as the formula grid's right-click handler: the clicked row becomes
        /// the only selection before the entry menu appears.
        /// </summary>
        private void dgvFormulaEntry_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)//判断你点的是不是右键
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)//判断你点的是不是一个表格,而不是一个空白的地方
                {
                    if (!dgvFormulaEntry.Rows[e.RowIndex].Selected)//当前的行不是被选择的
                    {
                        dgvFormulaEntry.ClearSelection();//清除所有行的选择
                        dgvFormulaEntry.Rows[e.RowIndex].Selected = true;//选择当前的行
                    }
                    if (dgvFormulaEntry.SelectedRows.Count == 1)//当前只有一行被选择
                    {
                        dgvFormulaEntry.CurrentCell = dgvFormulaEntry.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    }
                    //弹出菜单
                    cms_FormulaEntry.Show(Control.MousePosition.X, Control.MousePosition.Y);
                }
            }
        }

        /// <summary>
        /// Shows the entry menu on right-clicks outside the cells as well, for example on an empty
        /// entry grid.
        /// </summary>
        private void dgvFormulaEntry_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                cms_FormulaEntry.Show(MousePosition.X, MousePosition.Y);
            }
        }

        /// <summary>
        /// Changing the group reloads the list for the new group and reselects the remembered
        /// formula if that group contains it.
        /// </summary>
        private void cmbFormulaGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                BindFormula(SelectedFormulaNo);
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Works like the entry add handler but opens the dialog for manually weighed materials. It
        /// also rebinds and reselects the current formula after an add.
        /// </summary>
        private void tsmiAddManualMaterial_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtFormulaCode.Text))
                return;
            frm_FormulaEntryAddManual frm = new frm_FormulaEntryAddManual(new FormulaModel
            {
                FormulaCode = txtFormulaCode.Text
                ,
                GUID = txtFormulaCode.Tag.ToString()
                ,
                MachineCode = dgvFormula.SelectedRows[0].Cells["MachineCode"].Value.ToString()
            });
            SelectedFormulaNo = txtFormulaCode.Text;
            frm.AfterAdd += delegate()
            {
                BindFormula(SelectedFormulaNo);
            };
            frm.ShowDialog();
        }
    }
}
