/*
 * Shows a weighing-record report in which work order, formula code, date range and shift filters
 * drive a query. The result grid has fixed leading columns followed by one column per material,
 * and it can be exported to CSV. On load the date-range list, language texts and shift list are
 * bound, and the first query runs from the Shown event. Later queries come from the query button
 * or a date-range change. Picking a date range or a shift rewrites both date pickers, with
 * dtpFromDate holding the day that shift offsets are added to. After each query the headers are
 * rebuilt from the language table and the unit table, and the export reuses those headers.
 */
using AutoScale.BLL;
using AutoScale.BLL.Forms;
using AutoScale.Forms.frmTemplates;
using Common;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace AutoScale.Forms
{
    /// <summary>
    /// 称量记录(2016-12-02 修改导出)
    /// </summary>
    public class frm_Rpt_WeighingRecord : FrmTemp2
    {
        #region 参数
        /// <summary>
        /// 班别信息
        /// </summary>
        DataTable dtShiftEntry;
        /// <summary>
        /// 开始时间日期
        /// </summary>
        DateTime dtpFromDate;
        /// <summary>
        /// Filled by the query: table 0 is read as MaterialNo/ChannelNo rows for header labels, and
        /// table 1 holds the record rows with the material columns placed after EPN.
        /// </summary>
        DataSet dsRpt = new DataSet();

        /// <summary>
        /// 班别值
        /// </summary>
        int cmbShiftEntryValue = 0;
        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dgvWeighing;
        private System.Windows.Forms.Button btnQuery;
        private System.Windows.Forms.DateTimePicker dtpTo;
        private System.Windows.Forms.DateTimePicker dtpFrom;
        private System.Windows.Forms.TextBox txtWorkOrderNo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbDateRange;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.TextBox txtFormulaCode;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DataGridViewTextBoxColumn WorkOrderNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn FormulaCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn Batch;
        private System.Windows.Forms.DataGridViewTextBoxColumn WeighTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn EPN;
        private System.Windows.Forms.ComboBox cmbShiftEntry;
        private System.Windows.Forms.Label lblShiftEntry;
        private System.ComponentModel.IContainer components = null;

        public frm_Rpt_WeighingRecord()
        {
            InitializeComponent();
        }

        private void frm_Rpt_WeighingRecord_Load(object sender, EventArgs e)
        {
            bindCB();
            SetLanguage();
            BindShiftEntry();//必须放到此方法后，否则webservice方式显示语言显示不出来
        }

        /// <summary>
        /// Fills the date-range list from word bank category "DateRange"; the value member holds a
        /// day count that cbDateRange_SelectedIndexChanged parses. ValueMember is set before
        /// DataSource, so SelectedValue is already the code when the first change event fires.
        /// </summary>
        private void bindCB()
        {
            try
            {
                B_WordBank bll = new B_WordBank();

                cbDateRange.DisplayMember = "WordName";
                cbDateRange.ValueMember = "WordCode";
                DataTable dt = bll.GetWords("DateRange", 3);
                cbDateRange.DataSource = dt;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Runs the report query with the current filters and rebuilds the grid in steps: optional
        /// gram-to-kilogram conversion, a copy into a fresh table, red marking of faulty materials,
        /// and header relabelling. The button is disabled meanwhile and re-enabled on both the
        /// success and the error path.
        /// </summary>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                string sWo = txtWorkOrderNo.Text.Trim();
                DateTime dtF = dtpFrom.Value;
                DateTime dtT = dtpTo.Value;
                string sFc = txtFormulaCode.Text.Trim();
                AutoScale.BLL.Forms.B_Rpt_WeighingRecord br = new B_Rpt_WeighingRecord();
                btnQuery.Enabled = false;
                // The fetch is handed to frmWaitingBox as a callback that assigns dsRpt;
                // everything below reads dsRpt.
                frmWaitingBox frm = new frmWaitingBox((obj, args) =>
                {
                    dsRpt = br.GetWeighingRecord2(sWo, dtF, dtT, sFc);
                });
                string g = "(g)";
                // Only for this function type and machine type are weights shown in kilograms.
                // Every cell in a column right of EPN is divided by 1000, so 2500 becomes 2.5, and
                // the unit suffix becomes "(kg)".
                if (Mtd.FunctionType == Common.Device.FunctionType.三合一 &&
                    Mtd.MachineType == 99)
                {
                    g = "(kg)";
                    foreach (DataRow row in dsRpt.Tables[1].Rows)
                    {
                        foreach (DataColumn col in dsRpt.Tables[1].Columns)
                        {
                            // Compares column positions, so only the columns after EPN are
                            // converted and the leading text and time columns are left as they
                            // are.
                            if (dsRpt.Tables[1].Columns.IndexOf(col.ColumnName) > dsRpt.Tables[1].Columns.IndexOf("EPN"))
                            {
                                row[col.ColumnName] = decimal.Parse(row[col.ColumnName].ToString()) / 1000;
                            }
                        }
                    }
                }


                DataTable dtUnit = dsRpt.Tables[0];
                // Clone copies only the schema and ImportRow then copies each row, so the grid is
                // bound to a table separate from dsRpt.
                DataTable dt = dsRpt.Tables[1].Clone();


                for (int i = 0; i < dsRpt.Tables[1].Rows.Count; i++)
                {
                    dt.ImportRow(dsRpt.Tables[1].Rows[i]);
                }

                // Clearing the source first drops the previous query's generated columns before
                // the new table is bound.
                dgvWeighing.DataSource = null;
                dgvWeighing.DataSource = dt;

                // These fallback indexes match the designer column order WorkOrderNo, FormulaCode,
                // Batch, WeighTime, EPN (0 to 4) and are used when the named column is not found.
                int WeightTime = 3;
                if (dgvWeighing.Columns["WeighTime"] != null)
                    WeightTime = dgvWeighing.Columns["WeighTime"].Index;

                int EPN = 4;
                if (dgvWeighing.Columns["EPN"] != null)
                    EPN = dgvWeighing.Columns["EPN"].Index;

                // 设置EPN值不显示
                dgvWeighing.Columns[EPN].Visible = false;

                // 设置语言
                SetLanguage();

                // 标记错误料号
                for (int i = 0; i < dgvWeighing.Rows.Count; i++)
                {
                    // A non-blank EPN names the material column where the row's error starts. The
                    // search runs rightward from the EPN column and stops at the first column
                    // whose Name equals that value.
                    if (!string.IsNullOrWhiteSpace(dgvWeighing.Rows[i].Cells["EPN"].Value.ToString().Trim()))
                    {
                        int findIndex = 0;
                        for (int j = EPN; j < dgvWeighing.Columns.Count; j++)
                        {
                            if (dgvWeighing.Columns[j].Name == dgvWeighing.Rows[i].Cells["EPN"].Value.ToString())
                            {
                                findIndex = j;
                                break;
                            }
                        }
                        // Colours the row red from the found column to the last; for example, an
                        // EPN matching column 6 marks 6 onward. If no column matched, findIndex
                        // stays 0 and the whole row turns red.
                        for (int j = findIndex; j < dgvWeighing.Columns.Count; j++)
                        {
                            dgvWeighing[j, i].Style.ForeColor = Color.Red;
                        }
                    }
                }

                // One view over the unit table is refiltered for each column to find the channel
                // of the material named by that column's header.
                DataView dv = new DataView(dtUnit);
                for (int i = WeightTime; i < dgvWeighing.Columns.Count; i++)
                {
                    if (dgvWeighing.Columns[i].Name == "Total")
                    {
                        // The Total header comes from the language table, falling back to "Total",
                        // with its "(g)" swapped for the current unit.
                        DataRow[] rows = dtLang.Select("ControlName='Total'");
                        dgvWeighing.Columns[i].HeaderText = rows.Length > 0 ? rows[0]["ControlText"].ToString() : "Total";
                        dgvWeighing.Columns[i].HeaderText = dgvWeighing.Columns[i].HeaderText.Replace("(g)", g);
                    }

                    if (dgvWeighing.Columns[i].HeaderText == "WeighTime")
                    {
                        DataRow[] rows = dtLang.Select("ControlName='label2'");
                        dgvWeighing.Columns[i].HeaderText = rows.Length > 0 ? rows[0]["ControlText"].ToString() : "称量时间";
                    }

                    // Single quotes are doubled because the header is embedded in a RowFilter
                    // string literal. Columns with no matching MaterialNo keep their header
                    // unchanged.
                    dv.RowFilter = " MaterialNo = '" + dgvWeighing.Columns[i].HeaderText.Replace("'", "''") + "'";

                    if (dv.Count > 0)
                    {
                        // The length test uses the WeighTime index, which is 3 by default. With
                        // that value a five-character ChannelNo yields its last two characters in
                        // brackets, followed by the material name and unit, while shorter values
                        // get only the unit suffix.
                        if (dv[0]["ChannelNo"].ToString().Length >= WeightTime)
                        {
                            dgvWeighing.Columns[i].HeaderText = "[" + dv[0]["ChannelNo"].ToString().Substring(3) + "]" + dgvWeighing.Columns[i].HeaderText + g;
                        }
                        else
                        {
                            dgvWeighing.Columns[i].HeaderText = dgvWeighing.Columns[i].HeaderText + g;
                        }
                    }
                }
                btnQuery.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.GetIns().WriteErrorLog(ex, Log.LogType.AUTOSCALE);
                btnQuery.Enabled = true;
            }
        }

        /// <summary>
        /// Lets the first date-range change, raised while bindCB binds the list, set the pickers
        /// without querying, since the Shown event runs the first query.
        /// </summary>
        bool _flagIsFirstQuery = true;
        private void cbDateRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbDateRange.SelectedValue == null)
                return;
            // Day N covers N calendar days ending today: the start is midnight N-1 days back and
            // the end is 23:59:59 today. For example, 7 starts at midnight six days ago.
            int Day = int.Parse(cbDateRange.SelectedValue.ToString());
            dtpFrom.Value = DateTime.Now.AddDays(-(Day - 1)).Date;
            dtpTo.Value = DateTime.Now.AddDays(1).Date.AddSeconds(-1);

            //因界面加载时绑定其时间下拉列表;
            //首次查询不依靠此处事件进行
            if (this._flagIsFirstQuery)
            {
                this._flagIsFirstQuery = false;
                return;
            }

            // Any later selection re-runs the query with the new range.
            btnQuery_Click(null, null);
        }

        /// <summary>
        /// Exports what the grid shows: columns absent from the grid or hidden, such as EPN, are
        /// dropped. Each remaining column gets its displayed header as Caption, so material headers
        /// keep their channel prefix and unit.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                string fileName = DateTime.Now.ToString("yyMMddHHmmss");
                B_Common bcom = new B_Common();
                DataTable dt = bcom.GetDgvToTable(this.dgvWeighing);
                if (dt.Rows.Count <= 0)
                    return;

                int count = dt.Columns.Count;
                // Walks the columns backwards so that removing one does not shift the columns
                // still to be checked.
                for (int i = count; i > 0; i--)
                {
                    DataColumn cl = dt.Columns[i - 1];

                    if (!dgvWeighing.Columns.Contains(cl.ColumnName) || !dgvWeighing.Columns[cl.ColumnName].Visible)
                    {
                        dt.Columns.Remove(cl);
                    }
                    else
                    {
                        cl.Caption = dgvWeighing.Columns[cl.ColumnName].HeaderText;
                    }
                }

                string parameterValue = ConfigurationManager.AppSettings["WorkOrderCompletionPath"].ToString();
                CSVFileHelper ch = new CSVFileHelper();
                // The file goes to the configured WorkOrderCompletionPath plus an Export
                // subfolder, named from the form title and a yyMMddHHmmss timestamp.
                ch.SaveCSV_EncodingDefault(dt, parameterValue + "\\Export\\" + this.Text + fileName + ".csv");
                // The success text comes from language entry W0140, with a built-in fallback.
                DataRow[] rows = dtLang.Select("ControlName='W0140'");
                string txt = rows.Length > 0 ? rows[0]["ControlText"].ToString() : "执行成功";
                MessageBox.Show(txt);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Numbers each row header 1-based from the row's index whenever a row's state changes, so
        /// the numbering follows every rebinding.
        /// </summary>
        private void dgvWeighing_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            //序列自动增加
            e.Row.HeaderCell.Value = (e.Row.Index + 1).ToString();
        }

        private void frm_Rpt_WeighingRecord_Shown(object sender, EventArgs e)
        {
            try
            {
                // Runs the first query once the form is visible; btnQuery_Click also catches its
                // own errors.
                btnQuery_Click(null, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// 存放开始时间日期，判断是否是下一天
        /// </summary>
        private void dtpFrom_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Keeps only the date at midnight by formatting to yyyy-MM-dd and parsing back,
                // and the shift handler uses that date as its base day.
                dtpFromDate = Convert.ToDateTime((dtpFrom.Value).ToString("yyyy-MM-dd"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// 选择对应班别，所对应开始及结束时间
        /// </summary>
        private void cmbShiftEntry_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Detached while the pickers are set so that writing the shift start into dtpFrom
                // does not replace dtpFromDate. The base day stays the one the user picked, and
                // each later shift choice offsets from it again before the handler is reattached.
                dtpFrom.ValueChanged -= new System.EventHandler(this.dtpFrom_ValueChanged);
                // The type check skips events raised while the list is being bound, when
                // SelectedValue can still be a row object rather than an int id. An id of 0 leaves
                // the pickers alone.
                if (dtShiftEntry.Rows.Count > 0 && cmbShiftEntry.SelectedValue.GetType() == typeof(int) &&
                    cmbShiftEntry.SelectedValue.ToString() != "0")
                {
                    cmbShiftEntryValue = Convert.ToInt32(cmbShiftEntry.SelectedValue.ToString());
                    var rows = from m in dtShiftEntry.AsEnumerable()
                               where (m.Field<int>("id") == cmbShiftEntryValue)
                               select m;

                    //存在
                    if (rows != null && rows.ToList().Count > 0)
                    {
                        //开始
                        int TimesMinutes = 0;
                        TimesMinutes = rows.FirstOrDefault().Field<int>("StartTimeMinutes");

                        //结束
                        int TimesMinutes2 = 0;
                        TimesMinutes2 = rows.FirstOrDefault().Field<int>("EndTimeMinutes");

                        // Shift times are minute offsets from the base day's midnight: 480 and
                        // 1200 give 08:00 to 20:00 that day, and an end of 1920 lands at 08:00 the
                        // next day.
                        dtpFrom.Value = dtpFromDate.AddMinutes(TimesMinutes);
                        dtpTo.Value = dtpFromDate.AddMinutes(TimesMinutes2);
                    }
                }
                dtpFrom.ValueChanged += new System.EventHandler(this.dtpFrom_ValueChanged);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 绑定班别时间
        /// </summary>
        public void BindShiftEntry()
        {
            try
            {
                dtShiftEntry = new B_Shifts().GetShiftEntryByDate();
                cmbShiftEntry.DataSource = dtShiftEntry;
                cmbShiftEntry.DisplayMember = "ShiftName";
                cmbShiftEntry.ValueMember = "id";
            }
            catch
            {
                throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmbShiftEntry = new System.Windows.Forms.ComboBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.cbDateRange = new System.Windows.Forms.ComboBox();
            this.btnQuery = new System.Windows.Forms.Button();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.txtFormulaCode = new System.Windows.Forms.TextBox();
            this.txtWorkOrderNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dgvWeighing = new System.Windows.Forms.DataGridView();
            this.WorkOrderNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FormulaCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Batch = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WeighTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EPN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblShiftEntry = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWeighing)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblShiftEntry);
            this.panel1.Controls.Add(this.cmbShiftEntry);
            this.panel1.Controls.Add(this.btnExport);
            this.panel1.Controls.Add(this.cbDateRange);
            this.panel1.Controls.Add(this.btnQuery);
            this.panel1.Controls.Add(this.dtpTo);
            this.panel1.Controls.Add(this.dtpFrom);
            this.panel1.Controls.Add(this.txtFormulaCode);
            this.panel1.Controls.Add(this.txtWorkOrderNo);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1008, 77);
            this.panel1.TabIndex = 0;
            // 
            // cmbShiftEntry
            // 
            this.cmbShiftEntry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbShiftEntry.FormattingEnabled = true;
            this.cmbShiftEntry.Location = new System.Drawing.Point(575, 41);
            this.cmbShiftEntry.Name = "cmbShiftEntry";
            this.cmbShiftEntry.Size = new System.Drawing.Size(112, 20);
            this.cmbShiftEntry.TabIndex = 17;
            this.cmbShiftEntry.SelectedValueChanged += new System.EventHandler(this.cmbShiftEntry_SelectedValueChanged);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(872, 40);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 5;
            this.btnExport.Text = "导出(&E)";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // cbDateRange
            // 
            this.cbDateRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDateRange.FormattingEnabled = true;
            this.cbDateRange.Location = new System.Drawing.Point(113, 43);
            this.cbDateRange.Name = "cbDateRange";
            this.cbDateRange.Size = new System.Drawing.Size(103, 20);
            this.cbDateRange.TabIndex = 3;
            this.cbDateRange.SelectedIndexChanged += new System.EventHandler(this.cbDateRange_SelectedIndexChanged);
            // 
            // btnQuery
            // 
            this.btnQuery.Location = new System.Drawing.Point(791, 40);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(75, 23);
            this.btnQuery.TabIndex = 4;
            this.btnQuery.Text = "查询(&Q)";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // dtpTo
            // 
            this.dtpTo.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTo.Location = new System.Drawing.Point(399, 43);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(147, 21);
            this.dtpTo.TabIndex = 2;
            this.dtpTo.TabStop = false;
            // 
            // dtpFrom
            // 
            this.dtpFrom.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFrom.Location = new System.Drawing.Point(229, 43);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(147, 21);
            this.dtpFrom.TabIndex = 1;
            this.dtpFrom.TabStop = false;
            this.dtpFrom.ValueChanged += new System.EventHandler(this.dtpFrom_ValueChanged);
            // 
            // txtFormulaCode
            // 
            this.txtFormulaCode.Location = new System.Drawing.Point(386, 13);
            this.txtFormulaCode.MaxLength = 50;
            this.txtFormulaCode.Name = "txtFormulaCode";
            this.txtFormulaCode.Size = new System.Drawing.Size(160, 21);
            this.txtFormulaCode.TabIndex = 1;
            // 
            // txtWorkOrderNo
            // 
            this.txtWorkOrderNo.Location = new System.Drawing.Point(113, 13);
            this.txtWorkOrderNo.MaxLength = 20;
            this.txtWorkOrderNo.Name = "txtWorkOrderNo";
            this.txtWorkOrderNo.Size = new System.Drawing.Size(160, 21);
            this.txtWorkOrderNo.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(382, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "-";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(13, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 21);
            this.label2.TabIndex = 0;
            this.label2.Text = "称量时间";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(283, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(95, 20);
            this.label4.TabIndex = 0;
            this.label4.Text = "配方编号";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "工单编号";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dgvWeighing
            // 
            this.dgvWeighing.AllowUserToAddRows = false;
            this.dgvWeighing.AllowUserToDeleteRows = false;
            this.dgvWeighing.AllowUserToResizeRows = false;
            this.dgvWeighing.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvWeighing.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvWeighing.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvWeighing.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvWeighing.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.WorkOrderNo,
            this.FormulaCode,
            this.Batch,
            this.WeighTime,
            this.EPN});
            this.dgvWeighing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvWeighing.Location = new System.Drawing.Point(0, 77);
            this.dgvWeighing.Name = "dgvWeighing";
            this.dgvWeighing.ReadOnly = true;
            this.dgvWeighing.RowHeadersWidth = 60;
            this.dgvWeighing.RowTemplate.Height = 23;
            this.dgvWeighing.Size = new System.Drawing.Size(1008, 577);
            this.dgvWeighing.TabIndex = 1;
            this.dgvWeighing.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvWeighing_RowStateChanged);
            // 
            // WorkOrderNo
            // 
            this.WorkOrderNo.DataPropertyName = "WorkOrderNo";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.WorkOrderNo.DefaultCellStyle = dataGridViewCellStyle2;
            this.WorkOrderNo.HeaderText = "工单编号";
            this.WorkOrderNo.Name = "WorkOrderNo";
            this.WorkOrderNo.ReadOnly = true;
            this.WorkOrderNo.Width = 78;
            // 
            // FormulaCode
            // 
            this.FormulaCode.DataPropertyName = "FormulaCode";
            this.FormulaCode.HeaderText = "配方编号";
            this.FormulaCode.Name = "FormulaCode";
            this.FormulaCode.ReadOnly = true;
            this.FormulaCode.Width = 78;
            // 
            // Batch
            // 
            this.Batch.DataPropertyName = "Batch";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Batch.DefaultCellStyle = dataGridViewCellStyle3;
            this.Batch.HeaderText = "批次";
            this.Batch.Name = "Batch";
            this.Batch.ReadOnly = true;
            this.Batch.Width = 54;
            // 
            // WeighTime
            // 
            this.WeighTime.DataPropertyName = "WeighTime";
            this.WeighTime.HeaderText = "称量时间";
            this.WeighTime.Name = "WeighTime";
            this.WeighTime.ReadOnly = true;
            this.WeighTime.Width = 78;
            // 
            // EPN
            // 
            this.EPN.DataPropertyName = "EPN";
            this.EPN.HeaderText = "出错料号";
            this.EPN.Name = "EPN";
            this.EPN.ReadOnly = true;
            this.EPN.Visible = false;
            this.EPN.Width = 78;
            // 
            // lblShiftEntry
            // 
            this.lblShiftEntry.Location = new System.Drawing.Point(573, 9);
            this.lblShiftEntry.Name = "lblShiftEntry";
            this.lblShiftEntry.Size = new System.Drawing.Size(95, 20);
            this.lblShiftEntry.TabIndex = 19;
            this.lblShiftEntry.Text = "班别明细";
            this.lblShiftEntry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // frm_Rpt_WeighingRecord
            // 
            this.AcceptButton = this.btnQuery;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 654);
            this.Controls.Add(this.dgvWeighing);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "frm_Rpt_WeighingRecord";
            this.Text = "称量记录查询";
            this.Load += new System.EventHandler(this.frm_Rpt_WeighingRecord_Load);
            this.Shown += new System.EventHandler(this.frm_Rpt_WeighingRecord_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWeighing)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
