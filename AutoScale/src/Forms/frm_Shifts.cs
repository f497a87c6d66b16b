/*
 * Shows the shift list on the left and the selected shift's time entries on the right, and
 * maintains both through context-menu commands. Choosing a shift row stores its Guid, number and
 * default/effective flags in fields, loads its entries, and keeps a copy of them. The menu
 * handlers read those fields, call the B_Shifts business object, write an operation-log record,
 * and then call BindShifts to reload the list and reselect the shift by number. Saving entries
 * checks every grid row against the rows already accepted, and then logs the difference between
 * the kept copy and the saved rows.
 */
#region using ...
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using AutoScale.Model;

using AutoScale.BLL.Forms;
#endregion
namespace AutoScale.Forms
{
    public partial class frm_Shifts : AutoScale.Forms.frmTemplates.FrmTemp1
    {
        /// <summary>
        /// Business object behind every shift and entry read and write on this form.
        /// </summary>
        private AutoScale.BLL.Forms.B_Shifts bm = new BLL.Forms.B_Shifts();
        private DataTable dtShifts = new DataTable();
        /// <summary>
        /// Entries of the selected shift, as bound to dgvShiftEntry; its schema is cloned when
        /// saving.
        /// </summary>
        private DataTable dtShiftEntry = new DataTable();
        /// <summary>
        /// Copy of the entries taken when a shift is selected, used as the "before" data for the
        /// save log.
        /// </summary>
        private DataTable oldtShiftEntry = new DataTable();
        /// <summary>
        /// Guid and number of the selected shift, set in dgvShift_SelectionChanged and read by the
        /// menu handlers and the entry dialogs.
        /// </summary>
        private string sShiftGuid = string.Empty;
        private string sShiftNo = string.Empty;
        /// <summary>
        /// Flags of the selected shift as shown in the grid; they are passed to the set-default and
        /// set-effective calls as the current state.
        /// </summary>
        bool isDefault = false;
        bool isEffect = false;
        public frm_Shifts()
        {
            InitializeComponent();
        }

        #region 窗体载入
        private void frm_Shifts_Load(object sender, EventArgs e)
        {
            try
            {
                // Groups are bound to the GroupNo combo column before the shifts are bound, so
                // that entry rows loaded on selection have group values to match.
                var dtGroup = new B_Groups().GetGroups();
                //dgvShiftEntry控件获得组别
                GroupNo.DataSource = dtGroup;
                GroupNo.ValueMember = "GroupNo";
                GroupNo.DisplayMember = "GroupNo";
                //绑定班别资料
                BindShifts(string.Empty);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 查询班别事件
        private void txtShiftNoQuery_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // This local variable hides the sShiftNo field; typing a filter does not change
                // the selected shift number.
                string sShiftNo = txtShiftNoQuery.Text.Trim().ToString();
                if (string.IsNullOrEmpty(sShiftNo))
                {
                    // An empty filter rebinds the full table rather than a filtered view.
                    dgvShift.DataSource = dtShifts;
                }
                else
                {
                    DataView dv = new DataView(dtShifts);
                    // RowFilter uses DataColumn expression syntax, so the text is escaped before
                    // it is placed inside the quoted LIKE pattern. For example, typing 50% gives
                    // the filter ShiftNo like '%50[%]%'.
                    dv.RowFilter = "ShiftNo like '%" + EscapeLikeValue(sShiftNo) + "%'";
                    dgvShift.DataSource = dv;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Makes user text literal inside a single-quoted LIKE value. A quote is doubled to close
        /// nothing, and [, ], * and % are each wrapped in brackets so they match themselves instead
        /// of acting as wildcards. For example, A'1* becomes A''1[*].
        /// </summary>
        private static string EscapeLikeValue(string sValue)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in sValue)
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
        #endregion

        #region 显示内容
        private void dgvShift_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (dgvShift.SelectedRows.Count > 0)
                {
                    // These fields are the shared state for the menu handlers below. Each handler
                    // acts on the shift chosen here, not on a value it reads again.
                    sShiftGuid = dgvShift.SelectedRows[0].Cells["Guid"].Value.ToString();
                    sShiftNo = dgvShift.SelectedRows[0].Cells["ShiftNo"].Value.ToString();

                    // The cell value is turned into a string and then parsed, so it must read
                    // "True" or "False"; a DBNull value gives an empty string and makes Convert
                    // throw, which the catch shows as a message.
                    isDefault = Convert.ToBoolean(dgvShift.SelectedRows[0].Cells["IsDefault"].Value.ToString());
                    isEffect = Convert.ToBoolean(dgvShift.SelectedRows[0].Cells["IsEffect"].Value.ToString());
                    // An effective shift cannot have its entries edited through the menu or be
                    // deleted; both are enabled again when a non-effective shift is selected.
                    cms_ShiftEntry.Enabled = !isEffect;
                    tsmiDelete.Enabled = !isEffect;

                    dtShiftEntry = bm.GetShiftEntry(sShiftGuid);
                    dgvShiftEntry.AutoGenerateColumns = false;
                    dgvShiftEntry.DataSource = dtShiftEntry;
                    // A copy is needed because the bound table changes as the user edits cells;
                    // the copy keeps the loaded values for the log comparison in
                    // tsmiEntrySave_Click.
                    oldtShiftEntry = ((DataTable)dgvShiftEntry.DataSource).Copy();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 选项菜单

        private void tsmiAdd_Click(object sender, EventArgs e)
        {
            try
            {
                var frm = new frm_ShiftsA();
                // The add dialog reports the new shift number, so the reloaded list selects the
                // shift just created.
                frm.EndAddShifts += (ShiftNo) => BindShifts(ShiftNo);
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvShift.SelectedRows.Count > 0)
                {
                    // The message shows the number read from the selection, while the delete call
                    // uses the Guid stored when the row was selected.
                    sShiftNo = dgvShift.SelectedRows[0].Cells["ShiftNo"].Value.ToString();

                    DataRow[] foundRows;
                    // Prompt text comes from the dtLang language table by control key, with a
                    // built-in Chinese text used when the key is missing; the other prompts follow
                    // the same pattern.
                    foundRows = dtLang.Select("ControlName='W0237'");
                    string sMsg = foundRows.Length > 0 ? foundRows[0]["ControlText"].ToString() : "确定删除?";
                    if (MessageBox.Show(sShiftNo + " " + sMsg, "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The check uses the shift number; if it fails, the message names the
                        // column header and nothing is deleted or logged.
                        if (bm.CanBeDeleteShifts(sShiftNo))
                        {
                            bm.DeleteShifts(sShiftGuid);

                            //记录操作日志
                            List<OperationLog> OldList = new List<OperationLog>();//记录修改前数据
                            // The header record holds who did it, on which form and which
                            // operation, all as language keys. The detail records hold a field key
                            // and its value.
                            OperationLog logMain = new OperationLog();
                            logMain.Operator = UserAuthority.Common.Mtd.UserNickName;
                            logMain.OperatingForm = "W0914";
                            logMain.OperatingType = "W1190";
                            logMain.OperatingTime = DateTime.Now;

                            OperationLog logDetail = new OperationLog();
                            logDetail.Field = "W0915";
                            logDetail.NewValue = sShiftNo;
                            OldList.Add(logDetail);

                            new B_OperationLog().AddOperationLogs(OldList, logMain);

                            BindShifts(sShiftNo);
                        }
                        else
                        {
                            foundRows = dtLang.Select("ControlName='W0910'");
                            sMsg = foundRows.Length > 0 ? foundRows[0]["ControlText"].ToString() : "该{0}已关联生产资料,无法删除!";
                            MessageBox.Show(string.Format(sMsg, dgvShift.Columns["ShiftNo"].HeaderText));
                            return;
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        private void tsmiSetDefault_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvShift.SelectedRows.Count > 0)
                {
                    // The current flag is passed in; the log records the opposite value as the new
                    // one, so a shift that was default logs "False".
                    bm.SetShiftDefault(sShiftGuid, isDefault);

                    //记录操作日志
                    List<OperationLog> OldList = new List<OperationLog>();//记录修改前数据
                    OperationLog logMain = new OperationLog();
                    logMain.Operator = UserAuthority.Common.Mtd.UserNickName;
                    logMain.OperatingForm = "W0914";
                    logMain.OperatingType = "W0925";
                    logMain.OperatingTime = DateTime.Now;

                    OperationLog logDetail = new OperationLog();
                    logDetail.Field = "W0915";
                    logDetail.NewValue = sShiftNo;
                    OldList.Add(logDetail);
                    logDetail = new OperationLog();
                    logDetail.Field = "W0925";
                    logDetail.NewValue = isDefault ? "False" : "True";
                    OldList.Add(logDetail);

                    new B_OperationLog().AddOperationLogs(OldList, logMain);

                    BindShifts(sShiftNo);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tsmiEffect_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvShift.SelectedRows.Count > 0)
                {
                    // Same pattern as setting the default: the current effective flag is sent and
                    // its inverse is logged. After the reload, SelectionChanged enables or
                    // disables entry editing again according to the new flag.
                    bm.SetShiftEffect(sShiftGuid, isEffect);
                    //记录操作日志
                    List<OperationLog> OldList = new List<OperationLog>();//记录修改前数据
                    OperationLog logMain = new OperationLog();
                    logMain.Operator = UserAuthority.Common.Mtd.UserNickName;
                    logMain.OperatingForm = "W0914";
                    logMain.OperatingType = "W0926";
                    logMain.OperatingTime = DateTime.Now;

                    OperationLog logDetail = new OperationLog();
                    logDetail.Field = "W0915";
                    logDetail.NewValue = sShiftNo;
                    OldList.Add(logDetail);

                    logDetail = new OperationLog();
                    logDetail.Field = "W0926";
                    logDetail.NewValue = isEffect ? "False" : "True";
                    OldList.Add(logDetail);
                    new B_OperationLog().AddOperationLogs(OldList, logMain);
                    BindShifts(sShiftNo);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 班别条目

        private void dgvShiftEntry_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    // A negative index means a header cell, and no menu is shown for it.
                    if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                    {
                        // A right click on a row that is not selected replaces the selection with
                        // that row, so the delete command acts on the row under the cursor.
                        if (!dgvShiftEntry.Rows[e.RowIndex].Selected)
                        {
                            dgvShiftEntry.ClearSelection();
                            dgvShiftEntry.Rows[e.RowIndex].Selected = true;
                        }
                        if (dgvShiftEntry.SelectedRows.Count == 1)
                        {
                            // Moving the current cell makes the clicked cell the one being edited
                            // in EditOnEnter mode.
                            dgvShiftEntry.CurrentCell = dgvShiftEntry.Rows[e.RowIndex].Cells[e.ColumnIndex];
                        }
                        cms_ShiftEntry.Show(Control.MousePosition.X, Control.MousePosition.Y);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tsmiEntryAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // No shift has been selected yet, so there is nothing to attach an entry to.
                if (string.IsNullOrEmpty(sShiftGuid))
                {
                    return;
                }
                var frm = new frm_ShiftEntryAdd(new AutoScale.Model.ShiftsModel { GUID = sShiftGuid, ShiftNo = sShiftNo });
                // After the dialog adds an entry, the shift list is rebound with the same shift
                // number reselected, and its entries are loaded again.
                frm.EndAddShiftEntry += () => BindShifts(sShiftNo);
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tsmiEntryDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvShiftEntry.SelectedRows.Count > 0)
                {
                    // The entry is deleted by its id; its shift name is used only in the prompt
                    // and the log.
                    var sEntryID = dgvShiftEntry.SelectedRows[0].Cells["EntryID"].Value.ToString();
                    var sShiftName = dgvShiftEntry.SelectedRows[0].Cells["ShiftName"].Value.ToString();
                    DataRow[] foundRows;
                    foundRows = dtLang.Select("ControlName='W0237'");
                    string sMsg = foundRows.Length > 0 ? foundRows[0]["ControlText"].ToString() : "确定删除?";
                    if (MessageBox.Show(sShiftName + " " + sMsg, "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        bm.DeleteShiftEntry(sEntryID);
                      
                        //记录操作日志
                        List<OperationLog> OldList = new List<OperationLog>();//记录修改前数据
                        OperationLog logMain = new OperationLog();
                        logMain.Operator = UserAuthority.Common.Mtd.UserNickName;
                        logMain.OperatingForm = "W0914";
                        logMain.OperatingType = "W1190";
                        logMain.OperatingTime = DateTime.Now;

                        OperationLog logDetail = new OperationLog();
                        logDetail.Field = "W0915";
                        logDetail.NewValue = sShiftNo;
                        OldList.Add(logDetail);
                        logDetail = new OperationLog();
                        logDetail.Field = "W0918";
                        logDetail.NewValue = sShiftName;
                        OldList.Add(logDetail);

                        new B_OperationLog().AddOperationLogs(OldList, logMain);

                        BindShifts(sShiftNo);
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        private void tsmiEntrySave_Click(object sender, EventArgs e)
        {
            try
            {
                int nStartTimeMinutes = 0;
                int nEndTimeMinutes = 0;
                string sMessage = string.Empty;
                List<ShiftsEntryModel> lstShiftEntry = new List<ShiftsEntryModel>();
                var sem = new ShiftsEntryModel();
                // Clone copies only the schema, so dt starts empty and grows one row per accepted
                // grid row. Each later row is therefore checked only against the rows before it.
                var dt = dtShiftEntry.Clone();
                foreach (DataGridViewRow rw in dgvShiftEntry.Rows)
                {
                    sem = new ShiftsEntryModel();
                    sem.ID = Convert.ToInt32(rw.Cells["EntryID"].Value.ToString());
                    sem.ShiftGuid = rw.Cells["ShiftGuid"].Value.ToString();
                    sem.ShiftName = rw.Cells["ShiftName"].Value.ToString();
                    // EditedFormattedValue is read instead of Value so that a cell still being
                    // edited is saved with what the user typed, without first committing the edit.
                    sem.StartTime = rw.Cells["StartTime"].EditedFormattedValue.ToString();
                    sem.EndTime = rw.Cells["EndTime"].EditedFormattedValue.ToString();
                    sem.IsMorrow = Convert.ToBoolean(rw.Cells["IsMorrow"].EditedFormattedValue.ToString());
                   
                    sem.GroupNo = rw.Cells["GroupNo"].EditedFormattedValue.ToString();
                    // ShiftTimeCheck validates the times against the rows already in dt and fills
                    // the two minute values by reference. A non-empty result stops the loop, and
                    // that message left in sMessage prevents the save further down.
                    sMessage = new frm_ShiftEntryAdd().ShiftTimeCheck(dt, sem.StartTime, sem.EndTime, ref nStartTimeMinutes, ref nEndTimeMinutes,sem.IsMorrow);
                    if (!string.IsNullOrWhiteSpace(sMessage))
                    {
                        MessageBox.Show(sMessage);
                        break;
                    }

                    //是否已存在
                    var rpst = dt.AsEnumerable().Where(q => q.Field<string>("GroupNo").Equals(sem.GroupNo));
                    if (rpst != null && rpst.ToList().Count > 0)
                    {
                        DataRow[] foundRows;
                        foundRows = dtLang.Select("ControlName='W0802'");
                        string sMsg = foundRows.Length > 0 ? foundRows[0]["ControlText"].ToString() : "该{0}已存在,无法重复增加!";
                        sMessage = string.Format(sMsg, sem.GroupNo);
                        MessageBox.Show(sMessage);
                        break;
                    }
                    sem.StartTimeMinutes = nStartTimeMinutes;
                    sem.EndTimeMinutes = nEndTimeMinutes;
                    //班次使用虚拟表,为了计算满足这次数据的时间范围,保存时用取消虚拟表的counts
                    DataRow drShiftEnter = dt.NewRow();
                    drShiftEnter["id"] = sem.ID;
                    drShiftEnter["ShiftGuid"] = sem.ShiftGuid;
                    drShiftEnter["ShiftName"] = sem.ShiftName;
                    drShiftEnter["StartTime"] = sem.StartTime;
                    drShiftEnter["EndTime"] = sem.EndTime;
                    drShiftEnter["StartTimeMinutes"] = sem.StartTimeMinutes;
                    drShiftEnter["EndTimeMinutes"] = sem.EndTimeMinutes;
                    drShiftEnter["IsMorrow"] = sem.IsMorrow;
                    drShiftEnter["GroupNo"] = sem.GroupNo;
                    dt.Rows.Add(drShiftEnter);

                    lstShiftEntry.Add(sem);
                }
                // Saving happens only if every row passed, so a partly checked list is never
                // written. If the grid has no rows, sMessage stays empty and an empty list is
                // passed to the save.
                if (string.IsNullOrWhiteSpace(sMessage))
                {
                    bm.SaveShiftEntry(lstShiftEntry);

                    //记录操作日志
                   AddtOperationLog(oldtShiftEntry, dt, dgvShiftEntry, "W0914", 2, sShiftNo, "W0915");

                    BindShifts(sShiftNo);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);

            }

        }

        #endregion


        /// <summary>
        /// Reloads all shifts from the business layer and selects the first row whose number equals
        /// sShiftNo. The reload replaces dtShifts, so any filter view built from the old table no
        /// longer applies, even if the query box still has text.
        /// </summary>
        public void BindShifts(string sShiftNo)
        {
            try
            {
                dtShifts = bm.GetShifts();
                dgvShift.AutoGenerateColumns = false;
                dgvShift.DataSource = dtShifts;

                foreach (DataGridViewRow rw in dgvShift.Rows)
                {
                    // Matching is exact and case-sensitive string equality, and the loop stops at
                    // the first match.
                    if (rw.Cells["ShiftNo"].Value.ToString() == sShiftNo)
                    {
                        rw.Selected = true;
                        break;
                    }
                }
            }
            catch
            {
                // Exceptions are rethrown so that the calling event handler's catch shows the
                // message.
                throw;
            }
        }
    }
}
