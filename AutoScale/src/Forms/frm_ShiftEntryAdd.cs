/*
 * Adds a time-slot entry to one shift. On load it shows the shift number, sets both pickers to the
 * current time, binds the group list and caches the shift's existing entries. On save it validates
 * the name, the time range and the group against that cache, with times turned into minutes from
 * midnight. It then stores the entry through B_Shifts and writes an operation log with one record
 * per field. Finally it raises EndAddShiftEntry and reloads the cache, so the next entry is
 * checked against everything saved so far.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AutoScale.Forms.frmTemplates;
using AutoScale.Model;
using AutoScale.BLL.Forms;

namespace AutoScale.Forms
{
    /// <summary>
    /// 班次明细新增
    /// </summary>
    public partial class frm_ShiftEntryAdd : FrmTemp1
    {

        B_Shifts bm = new B_Shifts();
        B_Groups b_Groups = new B_Groups();
        /// <summary>
        /// The parent shift; the parameterless constructor leaves an empty model, so ShiftNo and
        /// GUID come from that empty model unless the other constructor is used.
        /// </summary>
        ShiftsModel sm = new ShiftsModel();
        ShiftsEntryModel sem = new ShiftsEntryModel();
        /// <summary>
        /// Cached entries of the current shift, read by the name, group and overlap checks;
        /// replaced by every GetShiftEntry call.
        /// </summary>
        DataTable dtShiftEntry = new DataTable();

        public frm_ShiftEntryAdd()
        {
            InitializeComponent();
        }

        public frm_ShiftEntryAdd(ShiftsModel _sm)
        {
            InitializeComponent();
            // Must be set before Load runs, because Load and every check read sm.
            sm = _sm;
        }
        /// <summary>
        /// 触发事件代理（接收添加班次时间段后传递的信息）
        /// </summary>
        public delegate void PopEventArgs();
        /// <summary>
        /// Raised after each successful save so the opener can refresh; the form stays open for
        /// adding more entries.
        /// </summary>
        public event PopEventArgs EndAddShiftEntry;

        private void frm_ShiftEntryAdd_Load(object sender, EventArgs e)
        {
            try
            {
                //班次编号
                txtShiftNo.Text = sm.ShiftNo;
                //班次开始时间
                dtpStartTime.Value = DateTime.Now;
                //班次结束时间
                dtpEndTime.Value = DateTime.Now;
                //获取所有组别
                DataTable dtGroup = b_Groups.GetGroups();

                // The group number is both shown and used as the value, so SelectedValue is later
                // read directly as the group string.
                cmbGroups.DisplayMember = "GroupNo";
                cmbGroups.ValueMember = "GroupNo";
                cmbGroups.DataSource = dtGroup;

                // Loads existing entries so the first save is validated against the current data.
                GetShiftEntry();//获取当前班别明细时间
            }
            catch (Exception ex)
            {
                // A load failure is only shown; the form remains open with whatever was filled
                // before the exception.
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// 保存班次明细
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                int StartTimeMi = 0;
                int EndTimeMi = 0;
                // Validation fills the minute values by ref, so the stored minutes are exactly the
                // normalized numbers used in the overlap check.
                string MessageError = ShiftEntryInfoCheck(ref StartTimeMi, ref EndTimeMi);
                if (!string.IsNullOrWhiteSpace(MessageError))
                {
                    MessageBox.Show(MessageError);
                    return;
                }

                // A fresh model for every save so nothing from the previous entry carries over.
                sem = new ShiftsEntryModel();
                
                sem.ShiftGuid = sm.GUID;
                sem.ShiftName = txtShiftName.Text.Trim();
                // Picker Text follows the HH:mm custom format, e.g. "08:30", the same strings
                // ShiftTimeCheck parsed.
                sem.StartTime = dtpStartTime.Text;
                sem.EndTime = dtpEndTime.Text;

                sem.StartTimeMinutes = StartTimeMi;
                sem.EndTimeMinutes = EndTimeMi;
                sem.IsMorrow = chkIsMorrow.Checked;
                // Non-null here because ShiftEntryInfoCheck returns an error when no group is
                // selected.
                sem.GroupNo = cmbGroups.SelectedValue.ToString();


                bm.AddShiftEntry(sem);

                //记录操作日志
                List<OperationLog> logs = new List<OperationLog>();
                // One mainLog holds operator, time, form and type, and each item in logs holds a
                // single field code with its new value; both go to AddOperationLogs together.
                OperationLog operationLog;

                //主体信息
                OperationLog mainLog = new OperationLog()
                {
                    Operator = UserAuthority.Common.Mtd.UserNickName,
                    OperatingForm = "W0914",
                    OperatingType = "W1189",
                    OperatingTime = DateTime.Now,

                };

                //班别编号
                operationLog = new OperationLog();
                operationLog.Field = "W0915";
                operationLog.NewValue = txtShiftNo.Text.Trim();
                logs.Add(operationLog);

                //班次名称
                operationLog = new OperationLog();
                operationLog.Field = "W0918";
                operationLog.NewValue = sem.ShiftName;
                logs.Add(operationLog);

                //开始时间
                operationLog = new OperationLog();
                operationLog.Field = "W0860";
                operationLog.NewValue = sem.StartTime;
                logs.Add(operationLog);

                //结束时间
                operationLog = new OperationLog();
                operationLog.Field = "W0861";
                operationLog.NewValue = sem.EndTime;
                logs.Add(operationLog);


                //是否次日
                operationLog = new OperationLog();
                operationLog.Field = "W0919";
                // The next-day flag is logged as "1" or "0".
                operationLog.NewValue = sem.IsMorrow == true ? "1" : "0";
                logs.Add(operationLog);

                //组别编号
                operationLog = new OperationLog();
                operationLog.Field = "W0912";
                operationLog.NewValue = sem.GroupNo;
                logs.Add(operationLog);
                new B_OperationLog().AddOperationLogs(logs, mainLog);

                // Null when no one has subscribed.
                if (EndAddShiftEntry != null)
                    EndAddShiftEntry();
                txtShiftName.Clear();
                txtShiftName.Focus();
                // Reloading makes the entry just added count as existing, so repeating the same
                // group or time range on the next save is rejected.
                GetShiftEntry();
            }
            catch (Exception ex)
            {
                // Any exception from saving, logging or reloading is shown here; steps already
                // completed are not undone.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 班次时间校验
        /// </summary>
        /// <returns></returns>
        public string ShiftEntryInfoCheck(ref int StartTimeMi, ref int EndTimeMi)
        {

            // Checks run in order: empty name, name already in this shift, time range, group
            // selected, group already used. The first failure returns its message and focuses the
            // control; an empty string means all passed.
            string messageBox = string.Empty;

            try
            {

                //班次名称校验
                if (string.IsNullOrWhiteSpace(txtShiftName.Text.Trim()))
                {
                    // The message template is looked up by key in dtLang with a built-in fallback,
                    // and {0} is filled with the label text.
                    DataRow[] rows = dtLang.Select("ControlName='W0801'");
                    string attentionLose = rows.Length > 0 ? attentionLose = rows[0]["ControlText"].ToString() : "请输入{0}";
                    messageBox = string.Format(attentionLose, lblShiftName.Text);
                    txtShiftName.Focus();
                    txtShiftName.SelectAll();
                    return messageBox;
                }

                //班次名称校验
                if (bm.isShiftNameExisting(sm.GUID, txtShiftName.Text.Trim()))
                {
                    // Rejects a name that bm reports as already present under this shift's GUID.
                    DataRow[] rows = dtLang.Select("ControlName='W0802'");
                    string attentionRepeat = rows.Length > 0 ? attentionRepeat = rows[0]["ControlText"].ToString() : "该{0}已存在,无法重复增加!";

                    messageBox = string.Format(attentionRepeat, lblShiftName.Text);

                    txtShiftName.Focus();
                    txtShiftName.SelectAll();
                    return messageBox;
                }


                // The minute values are filled here even when a later check fails.
                messageBox = ShiftTimeCheck(dtShiftEntry, dtpStartTime.Text, dtpEndTime.Text, ref StartTimeMi, ref EndTimeMi,chkIsMorrow.Checked);
                if (!string.IsNullOrWhiteSpace(messageBox))
                {
                    return messageBox;
                }

                // SelectedValue is null when the group table has no rows.
                if (cmbGroups.SelectedValue == null)
                {
                    DataRow[] rows = dtLang.Select("ControlName='W0801'");
                    string attentionInput = rows.Length > 0 ? attentionInput = rows[0]["ControlText"].ToString() : "请输入{0}";
                    messageBox = string.Format(attentionInput, lblGroups.Text);
                    cmbGroups.Focus();
                    return messageBox;
                }

                //组别校验
                var varGroups = (from a in dtShiftEntry.AsEnumerable()
                               where a.Field<string>("GroupNo").Equals(cmbGroups.SelectedValue.ToString())
                               select a).ToList();
                // A group may be used by at most one entry of the same shift.
                if (varGroups != null && varGroups.Count > 0)
                {
                    DataRow[] rows = dtLang.Select("ControlName='W0802'");
                    string attentionRepeat = rows.Length > 0 ? attentionRepeat = rows[0]["ControlText"].ToString() : "该{0}已存在,无法重复增加!";

                    // Here the message names the group number itself rather than the label.
                    messageBox = string.Format(attentionRepeat, cmbGroups.SelectedValue.ToString());
                    cmbGroups.Focus();
                    return messageBox;
                }

                return messageBox;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Converts HH:mm to minutes from midnight, e.g. "08:30" gives 8*60+30 = 510, then checks
        /// order, overlap and the 24-hour span against dtShiftEntrys.
        /// </summary>
        public string ShiftTimeCheck(DataTable dtShiftEntrys, string StartTime, string EndTime, ref int StartTimeMi, ref int EndTimeMi,bool IsMorrow)
        {
            SetLanguage();

            string messageBox = string.Empty;

            try
            {
                /////////////////////////验证班次时间///////////////////////////////////////                
                StartTimeMi = Convert.ToInt32(StartTime.Split(':')[0].ToString()) * 60 + Convert.ToInt32(StartTime.Split(':')[1].ToString());
                EndTimeMi = Convert.ToInt32(EndTime.Split(':')[0].ToString()) * 60 + Convert.ToInt32(EndTime.Split(':')[1].ToString());

                // An end of 00:00 means the end of the day, so 22:00–00:00 becomes 1320–1440
                // instead of an empty range.
                if (EndTimeMi == 0)
                    EndTimeMi = 1440;

                // Next-day entries move into the 1440–2880 range. With start before end,
                // 01:00–06:00 becomes 1500–1800. With start after end, 22:00–02:00 keeps start
                // 1320 and end becomes 1560, so the slot spans midnight.
                if(IsMorrow)
                {
                    if(StartTimeMi<=EndTimeMi)
                    {
                        StartTimeMi = 1440 + StartTimeMi;
                    }

                    if(EndTimeMi != 1440)
                        EndTimeMi = 1440 + EndTimeMi;
                }

                // Zero-length or reversed ranges fail, e.g. 08:00–08:00 gives 480 >= 480.
                if (StartTimeMi >= EndTimeMi)
                {
                    DataRow[] rows = dtLang.Select("ControlName='W0923'");
                    messageBox = rows.Length > 0 ? rows[0]["ControlText"].ToString() : "班次时间段有重复，请确认";
                    return messageBox;
                }

                #region 校验与现有班次时间段是否重复

                // Copied into locals because ref parameters cannot be used inside the query's
                // lambdas.
                int StartTimeM = StartTimeMi;
                int EndTimeM = EndTimeMi;
                // Matches an existing slot that contains the new start, contains the new end,
                // covers the new slot, or lies inside it. Touching ends pass: existing 480–960 and
                // new 960–1440 match none of the four.
                var varShiftEntrys = (from a in dtShiftEntrys.AsEnumerable()
                                      where
                                            (a.Field<int>("StartTimeMinutes") < StartTimeM && a.Field<int>("EndTimeMinutes") > StartTimeM) ||
                                            (a.Field<int>("StartTimeMinutes") < EndTimeM && a.Field<int>("EndTimeMinutes") > EndTimeM) ||
                                            (a.Field<int>("StartTimeMinutes") <= StartTimeM && a.Field<int>("EndTimeMinutes") >= EndTimeM) ||
                                            (a.Field<int>("StartTimeMinutes") >= StartTimeM && a.Field<int>("EndTimeMinutes") <= EndTimeM)
                                      select a).ToList();
                if (varShiftEntrys != null && varShiftEntrys.Count > 0)
                {
                    DataRow[] rows = dtLang.Select("ControlName='W0923'");
                    messageBox = rows.Length > 0 ? rows[0]["ControlText"].ToString() : "班次时间段有重复，请确认";
                    return messageBox;
                }
                #endregion

                #region 填写的时间是否超出24小时
                /*
                 最小时间，取出来此次报汇班位班次的最小开始时间
                 */
                if (dtShiftEntrys.Rows.Count > 0)
                {

                    //查出最小的开始时间
                    int startTime = dtShiftEntrys.AsEnumerable().Min(a => a.Field<int>("StartTimeMinutes"));
                    // All entries must fit in 24 hours from the earliest existing start: earliest
                    // 480 and a new end of 1980 (09:00 next day) gives 1500 > 1440, so it is
                    // rejected.
                    if (EndTimeM - Convert.ToInt32(startTime) > 1440)
                    {
                        DataRow[] rows = dtLang.Select("ControlName='W0924'");
                        messageBox = rows.Length > 0 ? rows[0]["ControlText"].ToString() : "班次时间段已超出24小时";
                        return messageBox;
                    }
                }

                #endregion

                return messageBox;


            }
            catch
            {
                throw;
            }
        }



        /// <summary>
        /// 查询班次信息
        /// </summary>
        public void GetShiftEntry()
        {
            // Exceptions reach the caller's catch, which shows the message.
            try
            {
                dtShiftEntry = bm.GetShiftEntry(sm.GUID);
            }
            catch
            {
                throw;
            }
        }
    }
}
