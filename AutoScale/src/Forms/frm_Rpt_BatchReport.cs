/*
 * Drives a batch report screen. A work-order query fills the top grid; selecting a work order
 * loads its completed batches, and selecting a batch loads the weighing, alarm, trace and formula
 * tables into the tab pages. Each selection handler replaces its DataTable field and rebinds its
 * grid, so assigning a DataSource moves the chain down through SelectionChanged. The DataTable
 * fields keep the latest results for the two print buttons, which build report models from the
 * selected rows, and for export, which copies visible grid columns to CSV files. The date-range
 * and shift combos only move the From/To pickers that the queries read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Configuration;
using MyDLL = AutoScale.BarcodePrint.BarcodePrintMtd;
using Common;
using AutoScale.Forms.frmTemplates;
using AutoScale.Model;
using AutoScale.BLL;
using AutoScale.BLL.Forms;

namespace AutoScale.Forms
{
	public partial class frm_Rpt_BatchReport : FrmTemp2
	{
		/// <summary>
		/// Business object behind every query on this form: formulas, work orders, completed
		/// batches and the four per-batch detail tables.
		/// </summary>
		B_BatchReport br = new B_BatchReport();
        /// <summary>
        /// DataPropertyName-to-HeaderText map for every column of the grid on the current tab,
        /// including hidden columns. GetAllPrintColumns rebuilds it before each use.
        /// </summary>
        Dictionary<string, string> DicColumnsAll = new Dictionary<string, string>();
		/// <summary>
		/// Columns chosen for btnPrint, keyed by DataPropertyName with the header text as value.
		/// Null or empty means "use all columns", and a tab change resets it to null.
		/// </summary>
		Dictionary<string, string> DicColumnsPrint = new Dictionary<string, string>();

        /// <summary>
        /// Scratch result of each dtLang lookup in Load; it is overwritten by each language key in
        /// turn.
        /// </summary>
        DataRow[] drArrLan = null;

		/// <summary>
		/// Message and caption texts start with these defaults, and Load replaces each one whose
		/// key is found in dtLang. W0705 and W0708 are format strings with {n} placeholders, so
		/// translated texts must keep the same placeholders.
		/// </summary>
		string W0703 = "没有可打印的数据";
		string W0704 = "微磅批次报表";
		string W0705 = "工单号：{0}  批次：{1}  配方：{2}";
		string W0706 = "生产时间：";
        string W0707 = "数据导出";
        string W0708 = "工单号[{0}]-批次[{1}]";
        string W0709 = "导出成功";
        string W0710 = "导出失败";
        string W0850 = "缺少可打印的数据";

        /// <summary>
        /// Latest results of the selection handlers. The print buttons pass these tables on as they
        /// are, so they reflect the last work order and batch that were selected, not a fresh
        /// query.
        /// </summary>
        DataTable dtFormula = null;
		DataTable dtWOCompletedBatch = null;
		DataTable dtWorkOrder = null;
		DataTable dtWeighingRecord = null;
		DataTable dtAlarm = null;
		DataTable dtTraceBack = null;
        /// <summary>
        /// Decimal places used by SetDecimalPlace for the weights passed to the printed reports.
        /// </summary>
        int decimalPlace = 1;

        /// <summary>
        /// Shift table bound to cmbShiftEntry. Its id, StartTimeMinutes and EndTimeMinutes columns
        /// are read as int when a shift is picked.
        /// </summary>
        System.Data.DataTable dtShiftEntry;
        /// <summary>
        /// Id of the last shift applied to the pickers; it is only written, in
        /// cmbShiftEntry_SelectedValueChanged.
        /// </summary>
        int cmbShiftEntryValue = 0;
        /// <summary>
        /// Midnight of the From date, written only by dtpFrom_ValueChanged. Shift offsets are added
        /// to it, so it stays at the default DateTime until the From picker first changes.
        /// </summary>
        DateTime dtpFromDate; // 日期条件
        public frm_Rpt_BatchReport()
		{
			InitializeComponent();
		}

		private void frm_Rpt_BatchReport_Load(object sender, EventArgs e)
		{
			try
			{
                // Each key is looked up in dtLang's ControlName column. When no row matches, the
                // Chinese default above is kept, so a partial translation table still leaves every
                // message with text.
                drArrLan = dtLang.Select("ControlName='W0703'"); W0703 = (drArrLan.Length > 0) ? drArrLan[0]["ControlText"].ToString() : W0703;
                drArrLan = dtLang.Select("ControlName='W0704'"); W0704 = (drArrLan.Length > 0) ? drArrLan[0]["ControlText"].ToString() : W0704;
                drArrLan = dtLang.Select("ControlName='W0705'"); W0705 = (drArrLan.Length > 0) ? drArrLan[0]["ControlText"].ToString() : W0705;
                drArrLan = dtLang.Select("ControlName='W0706'"); W0706 = (drArrLan.Length > 0) ? drArrLan[0]["ControlText"].ToString() : W0706;
                drArrLan = dtLang.Select("ControlName='W0707'"); W0707 = (drArrLan.Length > 0) ? drArrLan[0]["ControlText"].ToString() : W0707;
                drArrLan = dtLang.Select("ControlName='W0708'"); W0708 = (drArrLan.Length > 0) ? drArrLan[0]["ControlText"].ToString() : W0708;
                drArrLan = dtLang.Select("ControlName='W0709'"); W0709 = (drArrLan.Length > 0) ? drArrLan[0]["ControlText"].ToString() : W0709;
                drArrLan = dtLang.Select("ControlName='W0710'"); W0710 = (drArrLan.Length > 0) ? drArrLan[0]["ControlText"].ToString() : W0710;
                drArrLan = dtLang.Select("ControlName='W0850'"); W0850 = (drArrLan.Length > 0) ? drArrLan[0]["ControlText"].ToString() : W0850;

                // Binding the combos here can fire cbDateRange_SelectedIndexChanged, which sets
                // the picker range before the Shown event runs the first query.
                bindCB();

				SetLanguage();

                #region 工厂模式专机
                // Switches the form to four decimal places and kilogram headers when
                // Common.Mtd.FunctionType is 3 and MachineType is 99. It hides the channel, error
                // and machine-setting columns and removes the alarm and trace tabs. This runs
                // after SetLanguage, so the "(g)" to "(kg)" replacement acts on whatever header
                // text SetLanguage left; a header without "(g)" keeps its text.
                if (Common.Mtd.FunctionType == 3 && Common.Mtd.MachineType == 99)
                {
                    FormulaWt.DefaultCellStyle.Format = "0.0000";
                    OrderWeight.DefaultCellStyle.Format = "0.0000";
                    BatchTotalWeight.DefaultCellStyle.Format = "0.0000";
                    if (FormulaWt.HeaderText.Contains("(g)")) FormulaWt.HeaderText = FormulaWt.HeaderText.Replace("(g)", "(kg)");
                    if (OrderWeight.HeaderText.Contains("(g)")) OrderWeight.HeaderText = OrderWeight.HeaderText.Replace("(g)", "(kg)");
                    if (BatchTotalWeight.HeaderText.Contains("(g)")) BatchTotalWeight.HeaderText = BatchTotalWeight.HeaderText.Replace("(g)", "(kg)");
                    BatchWeight.DefaultCellStyle.Format = "0.0000";
                    if (BatchWeight.HeaderText.Contains("(g)")) BatchWeight.HeaderText = BatchWeight.HeaderText.Replace("(g)", "(kg)");
                    WeighingValue.DefaultCellStyle.Format = "0.0000";
                    if (WeighingValue.HeaderText.Contains("(g)")) WeighingValue.HeaderText = WeighingValue.HeaderText.Replace("(g)", "(kg)");
                    MaterialWeight.DefaultCellStyle.Format = "0.0000";
                    if (MaterialWeight.HeaderText.Contains("(g)")) MaterialWeight.HeaderText = MaterialWeight.HeaderText.Replace("(g)", "(kg)");
                    Tolerance.DefaultCellStyle.Format = "0.0000";
                    if (Tolerance.HeaderText.Contains("(g)")) Tolerance.HeaderText = Tolerance.HeaderText.Replace("(g)", "(kg)");
                    ChannelNo.Visible = false;
                    IsError.Visible = false;
                    ChannelNo2.Visible = false;
                    Speed2.Visible = false;
                    Speed3.Visible = false;
                    Inching.Visible = false;
                    DropDiff.Visible = false;
                    // Removing a page only detaches it from the tab control. dgvAlarm and dgvTrace
                    // are still filled by dgvBatch_SelectionChanged and still checked by export,
                    // so those paths keep working with the tabs gone.
                    tabControl1.TabPages.Remove(tpAlarm);
                    tabControl1.TabPages.Remove(tpTrace);
                }
                #endregion

                // These three columns stay hidden in every mode, whatever the designer or the
                // branch above set.
                Speed2.Visible = false;
                Speed3.Visible = false;
                Inching.Visible = false;

                // Runs last, so an exception from the shift query is reported by the catch below
                // only after the combos and languages are already set up.
                BindShiftEntry();
            }
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void bindCB()
		{
			try
			{
				// DisplayMember and ValueMember are set before DataSource so that the binding uses
				// them from the first item on. The combo is not a DropDownList, so the query later
				// reads its Text and typed codes are accepted too.
				cbFormulaCode.DisplayMember = "FormulaCode";
				cbFormulaCode.ValueMember = "FormulaCode";
				cbFormulaCode.DataSource = br.GetFormula();

				AutoScale.BLL.B_WordBank bw = new AutoScale.BLL.B_WordBank();
				cbDateRange.DisplayMember = "WordName";
				cbDateRange.ValueMember = "WordCode";
				// Date-range choices come from the word bank under "DateRange". Each WordCode must
				// parse as an int day count for the handler below.
				DataTable _dt = bw.GetWords("DateRange", 3, null);

				cbDateRange.DataSource = _dt;
			}
			catch { throw; }
		}

		/// <summary>
		/// 快选时间段
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cbDateRange_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// SelectedValue is null while the combo is still unbound, so early events are
				// ignored.
				if (cbDateRange.SelectedValue == null) return;

				// The range counts days including today. Range 1 gives today 00:00:00 to 23:59:59,
				// and range 7 starts six days back at midnight. The end is always the last second
				// of today. A WordCode that does not parse throws, and the message box shows the
				// error.
				int range = int.Parse(cbDateRange.SelectedValue.ToString());
				// Setting dtpFrom.Value also raises dtpFrom_ValueChanged, which moves dtpFromDate
				// to the new From day.
				dtpFrom.Value = DateTime.Now.AddDays(-1 * (range - 1)).Date;
				dtpTo.Value = DateTime.Now.AddDays(1).Date.AddSeconds(-1);
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}

        private void frm_Rpt_BatchReport_Shown(object sender, EventArgs e)
        {
            // Runs the query once the form is visible, so the work-order grid is filled without a
            // click. The sender and event args are unused, so passing nulls is fine.
            btnQuery_Click(null, null);
        }

		/// <summary>
		/// 查询工单
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnQuery_Click(object sender, EventArgs e)
		{
			try
			{
				// All the work is wrapped in this.Invoke, so control reads and DataSource
				// assignments run on the UI thread whichever thread frmWaitingBox runs the
				// delegate on.
				frmWaitingBox fw = new frmWaitingBox((obj, args) =>
				{
                    this.Invoke(new Action(() =>
                    {
                        ReportsModel model = new ReportsModel();
                        // The pickers are sent at minute precision, matching their yyyy-MM-dd
                        // HH:mm display. Seconds set by the range combo, such as 23:59:59, are
                        // dropped to 23:59.
                        model.DateFrom = dtpFrom.Value.ToString("yyyy-MM-dd HH:mm");
                        model.DateTo = dtpTo.Value.ToString("yyyy-MM-dd HH:mm");
                        model.WorkOrderNo = txtWorkOrderNo.Text.Trim();
                        model.FormulaCode = cbFormulaCode.Text.Trim();

                        // AutoGenerateColumns is turned off so that only the designer columns
                        // appear, matched to the table by DataPropertyName. Extra table columns
                        // such as StartTime stay hidden but remain in dtWorkOrder for the
                        // work-order print.
                        dgvWO.AutoGenerateColumns = false;
                        dtWorkOrder = br.GetWorkOrder(model);
                        // Rebinding selects a row, which raises dgvWO_SelectionChanged and loads
                        // that work order's batches in turn.
                        dgvWO.DataSource = dtWorkOrder;
                    }));
				});
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// 工单被选中后-显示该工单已完成的批次
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgvWO_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				frmWaitingBox fw = new frmWaitingBox((obj, args) =>
				{
                    this.Invoke(new Action(() =>
                    {
                        ReportsModel model = new ReportsModel();
                        // With no selected row the work order is an empty string rather than null.
                        // The batch query also reuses the current picker range.
                        model.WorkOrderNo = dgvWO.SelectedRows.Count > 0 ? dgvWO.SelectedRows[0].Cells["WorkOrderNo"].Value.ToString() : string.Empty;
                        model.DateFrom = dtpFrom.Value.ToString("yyyy-MM-dd HH:mm");
                        model.DateTo = dtpTo.Value.ToString("yyyy-MM-dd HH:mm");

                        dgvBatch.AutoGenerateColumns = false;
                        dtWOCompletedBatch = br.GetCompletedBatch(model);
                        // As with the work-order grid, rebinding raises dgvBatch_SelectionChanged,
                        // which refreshes the four detail tabs.
                        dgvBatch.DataSource = dtWOCompletedBatch;
                    }));
				});
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// 选择批次后-显示称量、报警、追溯
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgvBatch_SelectionChanged(object sender, EventArgs e)
		{
			try
			{
				frmWaitingBox fw = new frmWaitingBox((obj, args) =>
				{
                    this.Invoke(new Action(() =>
                    {
                        ReportsModel model = new ReportsModel();
                        // Both keys come from the current selections. With no batch selected,
                        // Batch is 0. A Batch cell that is not an integer makes int.Parse throw,
                        // which is reported by the catch.
                        model.WorkOrderNo = dgvWO.SelectedRows.Count > 0 ? dgvWO.SelectedRows[0].Cells["WorkOrderNo"].Value.ToString() : string.Empty;
                        model.Batch = dgvBatch.SelectedRows.Count > 0 ? int.Parse(dgvBatch.SelectedRows[0].Cells["Batch"].Value.ToString()) : 0;

                        dgvWeighing.AutoGenerateColumns = false;
                        dtWeighingRecord = br.GetWeighingRecord(model);
                        dgvWeighing.DataSource = dtWeighingRecord;

                        dgvAlarm.AutoGenerateColumns = false;
                        dtAlarm = br.GetAlarmMsg(model);
                        dgvAlarm.DataSource = dtAlarm;

                        dgvTrace.AutoGenerateColumns = false;
                        dtTraceBack = br.GetTraceData(model);
                        dgvTrace.DataSource = dtTraceBack;

                        // The formula table is fetched with the same model as the other three, so
                        // it is refreshed on every batch change even though it belongs to the work
                        // order.
                        dtFormula = br.GetWorkOrderFormula(model);
                        dgvFormula.AutoGenerateColumns = false;
                        dgvFormula.DataSource = dtFormula;
                    }));
                });
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		
		/// <summary>
		/// 获取当前DataGridView的数据源
        /// 只返回包含数据的DataTable对象
        /// 若返回Null,则表示无可用数据
		/// </summary>
		/// <returns>当前DataGridView的数据源</returns>
		private DataTable _GetDGVDataSource()
		{
			// dt stays null when the selected tab matches none of the four pages, so the method
			// also returns null in that case.
			DataTable dt = null;

			if (tabControl1.SelectedTab == tpWeighing) // 称量
			{
				// The grid's bound DataTable itself is returned, not a copy, so its rows and
				// columns are those of the query result, hidden fields included.
				dt = dgvWeighing.DataSource as DataTable;
				if (dt == null || dt.Rows.Count < 1)
				{
                    return null;
                }
			}
			else if (tabControl1.SelectedTab == tpAlarm) //  工单独有的Tab, 报警
			{
				dt = dgvAlarm.DataSource as DataTable;
				if (dt == null || dt.Rows.Count < 1)
				{
                    return null;
                }
			}
			else if (tabControl1.SelectedTab == tpTrace) // 工单独有的Tab,追溯
			{
                dt = dgvTrace.DataSource as DataTable;
                if (dt == null || dt.Rows.Count < 1)
                {
                    return null;
                }
			}
			else if (tabControl1.SelectedTab == tpFormula) // 工单独有的Tab,原料，配方
            {
                dt = dgvFormula.DataSource as DataTable;
                if (dt == null || dt.Rows.Count < 1)
                {
                    return null;
                }
			}

			return dt;
		}

        /// <summary>
        /// 获取请求的DataGridView的数据源，为确保数据顺序。
        /// 返回包含数据的DataTable对象，若返回Null,则表示无可用数据
        /// </summary>
        /// <param name="ReportName">报表名称</param>
        /// <returns>请求的DataGridView的数据源</returns>
        private DataTable _GetDGVDataSource(string ReportName)
        {
            // Unlike the overload above, this builds a new table with one text column per visible
            // grid column, in column collection order. Each column is named by the grid column's
            // Name and captioned with its HeaderText. Values are read from the grid cells row by
            // row, so the grid's current row order is kept. For example, in the factory mode the
            // weighing export holds only MaterialNo, PartName and WeighingValue.
            DataTable SourceDt = null;
            DataTable dt = new DataTable();

            #region 如果是称量页面
            // The report is chosen by comparing ReportName with the tab captions, so the four
            // captions must stay distinct. A name matching no tab returns an empty table with no
            // columns rather than null.
            if (ReportName == tpWeighing.Text) // 称量
            {
                SourceDt = dgvWeighing.DataSource as DataTable;
                if (SourceDt == null || SourceDt.Rows.Count < 1)
                {
                    return null;
                }
                // 按照 DataGridView 的列在界面上显示顺序来添加到 DataTable 中的列, 这样数据顺序就固定了
                foreach (DataGridViewColumn colum in dgvWeighing.Columns)
                {
                    // 是否可见
                    if (!colum.Visible)
                    {
                        continue;
                    }

                    // 自定义DataColumn，让其与DataGridViewColumn一一对应
                    DataColumn iColumn = new DataColumn(colum.Name);         // 列名与GridView一一对应.
                    iColumn.Caption = colum.HeaderText;                      // 标题
                    dt.Columns.Add(iColumn);                                 // 添加列
                }
                foreach (DataGridViewRow row in dgvWeighing.Rows)
                {
                    DataRow dr = dt.NewRow();
                    foreach (DataColumn dgRow in dt.Columns)
                    {
                        // The cell is looked up by column Name, which is why the DataColumn takes
                        // the grid column's Name and not its DataPropertyName.
                        dr[dgRow.ColumnName] = row.Cells[dgRow.ColumnName].Value;

                    }
                    dt.Rows.Add(dr);
                }
            }
            #endregion
            #region 如果是报警页面
            else if (ReportName == tpAlarm.Text) // 记录页面 工单独有的Tab, 报警
            {
                SourceDt = dgvAlarm.DataSource as DataTable;
                if (SourceDt == null || SourceDt.Rows.Count < 1)
                {
                    return null;
                }

                // 按照 DataGridView 的列在界面上显示顺序来添加到 DataTable 中的列, 这样数据顺序就固定了
                foreach (DataGridViewColumn colum in dgvAlarm.Columns)
                {
                    // 是否可见
                    if (!colum.Visible)
                    {
                        continue;
                    }

                    // 自定义DataColumn，让其与DataGridViewColumn一一对应
                    DataColumn iColumn = new DataColumn(colum.Name);         // 列名与GridView一一对应.
                    iColumn.Caption = colum.HeaderText;                      // 标题
                    dt.Columns.Add(iColumn);                                 // 添加列
                }

                foreach (DataGridViewRow row in dgvAlarm.Rows)
                {
                    DataRow dr = dt.NewRow();

                    foreach (DataColumn dgRow in dt.Columns)
                    {
                        dr[dgRow.ColumnName] = row.Cells[dgRow.ColumnName].Value;


                    }
                    dt.Rows.Add(dr);
                }
            }
            #endregion
            #region 如果是追溯页面
            else if (ReportName == tpTrace.Text) // 追溯
            {
                SourceDt = dgvTrace.DataSource as DataTable;
                if (SourceDt == null || SourceDt.Rows.Count < 1)
                {
                    return null;
                }

                // 按照 DataGridView 的列在界面上显示顺序来添加到 DataTable 中的列, 这样数据顺序就固定了
                foreach (DataGridViewColumn colum in dgvTrace.Columns)
                {
                    // 是否可见
                    if (!colum.Visible)
                    {
                        continue;
                    }

                    // 自定义DataColumn，让其与DataGridViewColumn一一对应
                    DataColumn iColumn = new DataColumn(colum.Name);         // 列名与GridView一一对应.
                    iColumn.Caption = colum.HeaderText;                      // 标题
                    dt.Columns.Add(iColumn);                                 // 添加列
                }

                foreach (DataGridViewRow row in dgvTrace.Rows)
                {
                    DataRow dr = dt.NewRow();

                    foreach (DataColumn dgRow in dt.Columns)
                    {
                        dr[dgRow.ColumnName] = row.Cells[dgRow.ColumnName].Value;


                    }
                    dt.Rows.Add(dr);
                }
            }
            #endregion
            #region 如果是配方页面
            else if (ReportName == tpFormula.Text) // 工单独有的Tab,配方
            {
                SourceDt = dgvFormula.DataSource as DataTable;
                if (SourceDt == null || SourceDt.Rows.Count < 1)
                {
                    return null;
                }
                // 按照 DataGridView 的列在界面上显示顺序来添加到 DataTable 中的列, 这样数据顺序就固定了
                foreach (DataGridViewColumn colum in dgvFormula.Columns)
                {
                    // 是否可见
                    if (!colum.Visible)
                    {
                        continue;
                    }

                    // 自定义DataColumn，让其与DataGridViewColumn一一对应
                    DataColumn iColumn = new DataColumn(colum.Name);         // 列名与GridView一一对应.
                    iColumn.Caption = colum.HeaderText;                      // 标题
                    dt.Columns.Add(iColumn);                                 // 添加列
                }

                foreach (DataGridViewRow row in dgvFormula.Rows)
                {
                    DataRow dr = dt.NewRow();

                    foreach (DataColumn dgRow in dt.Columns)
                    {
                        dr[dgRow.ColumnName] = row.Cells[dgRow.ColumnName].Value;

                    }
                    dt.Rows.Add(dr);
                }
            }
            #endregion
            // Callers treat null and a table with no rows the same way, so both mean "nothing to
            // export".
            return dt;
        }

        /// <summary>
        /// 指定小数位数
        /// </summary>
        /// <param name="num"></param>
        /// <param name="pDecimalPlace"></param>
        /// <returns></returns>
        private string SetDecimalPlace(string num, int pDecimalPlace)
        {
            try
            {
                // Parse failures are turned into an empty string instead of an exception. A null,
                // empty or non-numeric input prints as blank.
                bool isNum = true;
                decimal? temp;
                try
                {
                    temp = decimal.Parse(num);
                }
                catch (Exception)
                {
                    isNum = false;
                    temp = null;
                }
                // Math.Round on decimal uses round-half-to-even. With one place, "12.25" becomes
                // "12.2", "12.35" becomes "12.4" and "7" stays "7". decimal.Parse and ToString
                // both follow the current culture.
                num = isNum ? Math.Round(temp.Value, pDecimalPlace).ToString() : "";
                return num;
            }
            catch { throw; }
        }

		/// <summary>
		/// 打印功能
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnPrint_Click(object sender, EventArgs e)
		{
			try
            {
                // Printing needs a selected work order with a non-blank number and a selected
                // batch. Either check failing shows the "no printable data" message.
                if (dgvWO.SelectedRows.Count < 1 || dgvWO.SelectedRows[0].Cells["WorkOrderNo"].Value == null || dgvWO.SelectedRows[0].Cells["WorkOrderNo"].Value.ToString().Trim() == "")
                {
                    MessageBox.Show(W0703);
                    return;
                }

                if (dgvBatch.SelectedRows.Count < 1)
                {
                    MessageBox.Show(W0703);
                    return;
                }

                // The data comes from the tab currently shown, so the printed table follows the
                // user's tab choice.
                DataTable dt = _GetDGVDataSource();
                if (dt == null || dt.Rows.Count < 1)
                {
                    MessageBox.Show(W0703);
                    return;
                }

                DataTable outdt = new DataTable();
                // With no chosen columns, every column of the current tab is printed.
                // DicColumnsPrint then refers to the same dictionary as DicColumnsAll, so a later
                // GetAllPrintColumns also clears it.
                if (DicColumnsPrint == null || DicColumnsPrint.Count < 1)
                {
					GetAllPrintColumns();
                    DicColumnsPrint = DicColumnsAll;
                }

				foreach (KeyValuePair<string, string> kvp in DicColumnsPrint)
				{
					// Output columns are named by header text, while keys holds the matching
					// DataPropertyNames in the same enumeration order. Index i therefore pairs
					// each output column with its source field.
					outdt.Columns.Add(kvp.Value);
				}
				List<string> keys = new List<string>(DicColumnsPrint.Keys);
				DataRow dr;

                // 让打印的工作跟数据列显示顺序一致
				int i = 0;
				foreach (DataRow drsource in dt.Rows)
				{
					dr = outdt.NewRow();
					for (i = 0; i < outdt.Columns.Count; i++)
					{
						// The value is read by DataPropertyName from the bound source row and
						// stored as trimmed text. A DBNull becomes an empty string.
						dr[i] = drsource[keys[i].Trim()].ToString().Trim();
					}
					outdt.Rows.Add(dr);
				}

				DataSet printdata = new DataSet();
				printdata.Tables.Add(outdt);

				// The header line fills W0705's placeholders in order: work order, batch, formula
				// code.
				string cellinfo = string.Format(W0705, dgvWO.SelectedRows[0].Cells["WorkOrderNo"].Value.ToString(),
					dgvBatch.SelectedRows[0].Cells["Batch"].Value.ToString(), dgvWO.SelectedRows[0].Cells["FormulaCode"].Value.ToString());

				// Hands the one-table DataSet, the W0704 title, the header line and the W0706 time
				// label to BarcodePrintMtd.TakeOver, which does the actual printing.
				MyDLL.TakeOver(printdata, W0704, cellinfo, W0706);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}

		// 获取各表的所有字段及其标题，以备打印之用
		private void GetAllPrintColumns()
		{
			// Cleared first so that switching tabs does not mix columns from two grids. Every
			// column, hidden ones included, is offered by DataPropertyName, which is what btnPrint
			// uses to read the bound rows.
			DicColumnsAll.Clear();
			if (tabControl1.SelectedTab == tpWeighing)
			{
                foreach (DataGridViewColumn col in dgvWeighing.Columns)
                {
                    DicColumnsAll.Add(col.DataPropertyName, col.HeaderText);
                }

			}
			else if (tabControl1.SelectedTab == tpAlarm)
			{
                foreach (DataGridViewColumn col in dgvAlarm.Columns)
                {
                    DicColumnsAll.Add(col.DataPropertyName, col.HeaderText);
                }
			}
			else if (tabControl1.SelectedTab == tpTrace)
			{
                foreach (DataGridViewColumn col in dgvTrace.Columns)
                {
                    DicColumnsAll.Add(col.DataPropertyName, col.HeaderText);
                }
			}
            else if (tabControl1.SelectedTab == tpFormula)
            {
                foreach (DataGridViewColumn col in dgvFormula.Columns)
                {
                    DicColumnsAll.Add(col.DataPropertyName, col.HeaderText);
                }
            }
		}

		private void btnPrintSettings_Click(object sender, EventArgs e)
		{
			try
			{
				// The column list is rebuilt from the current tab before the dialog opens, so the
				// choices always belong to the tab in view.
				GetAllPrintColumns();
                if (DicColumnsAll != null && DicColumnsAll.Count > 0)
                {
                    frm_Rpt_WorkOrderBatch_ChooseColumn f = new frm_Rpt_WorkOrderBatch_ChooseColumn(DicColumnsAll);
                    // The callback is attached before ShowDialog, so the chosen columns arrive
                    // while the dialog is still open and replace DicColumnsPrint for the next
                    // print.
                    f.ChooseColumnCompleted += new frm_Rpt_WorkOrderBatch_ChooseColumn.DelegChooseColumnCompleted(frm_ChooseColumnCompleted);
                    f.ShowDialog();
                }
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}

		private void frm_ChooseColumnCompleted(Dictionary<string, string> pDicColumnsPrint)
		{
			try
			{
				// The map from the chooser is stored as given and used until the tab changes or
				// another choice is made.
				DicColumnsPrint = pDicColumnsPrint;
			}
			catch { throw; }
		}

        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnExport_Click(object sender, EventArgs e)
		{
			try
			{
                // Export is offered only when the current work order has completed batches. The
                // selected work order and batch rows are then read directly.
                if (dtWOCompletedBatch != null && dtWOCompletedBatch.Rows.Count > 0 )
                {
                    string WorkOrderNo = dgvWO.SelectedRows[0].Cells["WorkOrderNo"].Value.ToString();
                    string FormulaCode = dgvWO.SelectedRows[0].Cells["FormulaCode"].Value.ToString();
                    string Batch = dgvBatch.SelectedRows[0].Cells["Batch"].Value.ToString();


                    List<string> arrReports = new List<string>();

                    //指定导出的名称是什么
                    DataTable ExpDataSource = _GetDGVDataSource(tpWeighing.Text);
                    if (ExpDataSource != null && ExpDataSource.Rows.Count > 0)
                    {
                        arrReports.Add(tpWeighing.Text);
                    }

                    DataTable ExpDataSource2 = _GetDGVDataSource(tpAlarm.Text);
                    if (ExpDataSource2 != null && ExpDataSource2.Rows.Count > 0)
                    {
                        arrReports.Add(tpAlarm.Text);
                    }

                    DataTable ExpDataSource3 = _GetDGVDataSource(tpTrace.Text);
                    if (ExpDataSource3 != null && ExpDataSource3.Rows.Count > 0)
                    {
                        arrReports.Add(tpTrace.Text);
                    }

                    DataTable ExpDataSource4 = _GetDGVDataSource(tpFormula.Text);
                    if (ExpDataSource4 != null && ExpDataSource4.Rows.Count > 0)
                    {
                        arrReports.Add(tpFormula.Text);
                    }


                    if (arrReports.Count < 1) return;

                    frm_BatchReportExportSelection frmSel = new frm_BatchReportExportSelection(arrReports);

                    if (frmSel.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {

                        // 如果重新选择了确认按钮
                        if (frmSel.SelectedReportNames != null && frmSel.SelectedReportNames.Count > 0)  // 如果有需要导出的报表
                        {
                            // One timestamp is shared by all files of this export, so they get the
                            // same yyMMddHHmmss suffix after their tab caption.
                            string BatchFileDateTime = DateTime.Now.ToString("yyMMddHHmmss");

                            foreach (string ReportName in frmSel.SelectedReportNames)
                            {
                                if (ReportName == tpWeighing.Text) // 称量
                                {
                                    CSVFileHelper HelpSav1 = new CSVFileHelper();

                                    // 加入到系统目录中 "称量" 
                                    HelpSav1.SaveCSV_EncodingDefault(ExpDataSource, ConfigurationManager.AppSettings["WorkOrderCompletionPath"].ToString() + "\\Export\\BatchReport\\" + tpWeighing.Text + BatchFileDateTime + ".csv");
                                }
                                else if (ReportName == tpAlarm.Text) //  工单独有的Tab, "报警"
                                {
                                    CSVFileHelper HelpSav1 = new CSVFileHelper();

                                    // 加入到系统目录中 
                                    HelpSav1.SaveCSV_EncodingDefault(ExpDataSource2, ConfigurationManager.AppSettings["WorkOrderCompletionPath"].ToString() + "\\Export\\BatchReport\\" + tpAlarm.Text + BatchFileDateTime + ".csv");
                                }
                                else if (ReportName == tpTrace.Text) // 工单独有的Tab, 追溯
                                {
                                    CSVFileHelper HelpSav1 = new CSVFileHelper();

                                    // 加入到系统目录中 追溯
                                    HelpSav1.SaveCSV_EncodingDefault(ExpDataSource3, ConfigurationManager.AppSettings["WorkOrderCompletionPath"].ToString() + "\\Export\\BatchReport\\" + tpTrace.Text + BatchFileDateTime + ".csv");
                                }
                                else if (ReportName == tpFormula.Text) // 工单独有的Tab, "配方"
                                {
                                    CSVFileHelper HelpSav1 = new CSVFileHelper();

                                    // 加入到系统目录中 
                                    HelpSav1.SaveCSV_EncodingDefault(ExpDataSource4, ConfigurationManager.AppSettings["WorkOrderCompletionPath"].ToString() + "\\Export\\BatchReport\\" + tpFormula.Text + BatchFileDateTime + ".csv");
                                }
                            }

                            // The success message is shown once, after every selected report has
                            // been written.
                            System.Windows.Forms.MessageBox.Show(W0709);                            
                        }
                    }
                }
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}
        
        /// <summary>
        /// 刷新打印设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Chosen print columns belong to the previous tab's grid, so they are dropped. The
			// next print or settings call rebuilds them for the new tab.
			DicColumnsPrint = null;
		}

		#region 打印相关功能

		/// <summary>打印工单 </summary>
		private void btnPrintWorkOrder_Click(object sender, EventArgs e)
		{
			try
			{
                // These checks only need the grids to have rows. The cells read below come from
                // the selected rows of both grids.
                if (dgvWO.Rows.Count < 1 || dgvBatch.Rows.Count < 1)
                {
                    MessageBox.Show(W0850);
                    return;
                }

				RdlcParametersWOModel model = new RdlcParametersWOModel();
				model.MachineID = Common.Mtd.MachineID;
				model.PrintTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				model.LoginUser = UserAuthority.Common.Mtd.UserName;

				model.FormulaCode = dgvWO.SelectedRows[0].Cells["FormulaCode"].Value.ToString().Trim();
				model.FormulaName = dgvWO.SelectedRows[0].Cells["FormulaName"].Value.ToString().Trim();
				model.WorkOrderNo = dgvWO.SelectedRows[0].Cells["WorkOrderNo"].Value.ToString().Trim();
				model.WorkOrderDate = "";
				if (dgvWO.SelectedRows[0].Cells["FormDate"].Value != null)
				{
					// An unparseable work-order date leaves WorkOrderDate empty instead of failing
					// the print. A parsed date is cut to yyyy-MM-dd.
					DateTime? temp = null; try { temp = DateTime.Parse(dgvWO.SelectedRows[0].Cells["FormDate"].Value.ToString().Trim()); }
					catch { }
					if (temp != null) model.WorkOrderDate = temp.Value.ToString("yyyy-MM-dd");
				}
				model.WOBeginTime = "";
				model.WOFinishTime = "";
                model.FormulaCreateTime = "";

                if (dtWorkOrder != null && dtWorkOrder.Rows.Count > 0 && !string.IsNullOrWhiteSpace(model.WorkOrderNo))
                {
                    // StartTime, FinishTime and FormulaCreateTime are not grid columns, so they
                    // are looked up in the bound dtWorkOrder. Single quotes are doubled to keep
                    // the DataTable filter expression valid for numbers that contain a quote.
                    DataRow[] dr = dtWorkOrder.Select(string.Format("WorkOrderNo = '{0}'", model.WorkOrderNo.Replace("'", "''")));
                    if (dr != null && dr.Length > 0)
                    {
                        model.WOBeginTime = dr[0]["StartTime"].ToString();
                        model.WOFinishTime = dr[0]["FinishTime"].ToString();
                        model.FormulaCreateTime = dr[0]["FormulaCreateTime"].ToString();
                    }
                }

				model.BatchSetValue = dgvWO.SelectedRows[0].Cells["OrderBatch"].Value.ToString().Trim();
				model.BatchCompleted = dgvWO.SelectedRows[0].Cells["FinishBatchNum"].Value.ToString().Trim();
				model.FormulaWeight = dgvWO.SelectedRows[0].Cells["FormulaWt"].Value.ToString().Trim();
				model.WOWeightSetValue = dgvWO.SelectedRows[0].Cells["OrderWeight"].Value.ToString().Trim();
				model.WOWeightCompleted = dgvWO.SelectedRows[0].Cells["BatchTotalWeight"].Value.ToString().Trim();

				// The three weights are rounded to decimalPlace (one place), so "1234.56" prints
				// as "1234.6". Non-numeric cells print blank.
				model.FormulaWeight = SetDecimalPlace(model.FormulaWeight, decimalPlace);
                model.WOWeightSetValue = SetDecimalPlace(model.WOWeightSetValue, decimalPlace);
                model.WOWeightCompleted = SetDecimalPlace(model.WOWeightCompleted, decimalPlace);

                // The report receives the completed-batch and formula tables from the last
                // selections, along with the header model.
                frm_Rpt_RdlcWorkOrder frmPrint = new frm_Rpt_RdlcWorkOrder(dtWOCompletedBatch, dtFormula, model);
                frmPrint.ShowDialog();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}

		/// <summary>打印批次 </summary>
		private void btnPrintBatch_Click(object sender, EventArgs e)
		{
			try
			{
				if (dgvWO.Rows.Count < 1 || dgvBatch.Rows.Count < 1)
				{
					MessageBox.Show(W0850);
					return;
				}

				RdlcParametersBatchModel model = new RdlcParametersBatchModel();
				model.MachineID = Common.Mtd.MachineID;
				model.PrintTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				model.LoginUser = UserAuthority.Common.Mtd.UserName;

				model.FormulaCode = dgvWO.SelectedRows[0].Cells["FormulaCode"].Value.ToString().Trim();
				model.FormulaName = dgvWO.SelectedRows[0].Cells["FormulaName"].Value.ToString().Trim();
				model.WorkOrderNo = dgvWO.SelectedRows[0].Cells["WorkOrderNo"].Value.ToString().Trim();
				model.Batch = dgvBatch.SelectedRows[0].Cells["Batch"].Value.ToString().Trim();

				model.FormulaWeight = dgvWO.SelectedRows[0].Cells["FormulaWt"].Value.ToString().Trim();
				// Actual weight, barcode and operator come from the selected batch row, and the
				// formula weight comes from the selected work-order row.
				model.ActualWeight = dgvBatch.SelectedRows[0].Cells["BatchWeight"].Value.ToString().Trim();
                model.Barcode = dgvBatch.SelectedRows[0].Cells["Barcode"].Value.ToString().Trim();
				model.Operator = dgvBatch.SelectedRows[0].Cells["op1"].Value.ToString().Trim();

				model.BatchStartTime = "";
				model.BatchFinishTime = "";
				model.BatchUseTime = "";

				// Stays true when there are no weighing records, but then the start, finish and
				// used-time fields stay empty because the block below is skipped.
				bool isDateParseadSuccress = true; // 标识 日期解析转换是否成功(yyyy-MM-dd HH:mm:ss)

				if (dtWeighingRecord != null && dtWeighingRecord.Rows.Count > 0)
				{
					// The records are sorted by WeighTime in a separate table. The first and last
					// rows then give the batch start and finish, while dtWeighingRecord keeps its
					// original order for the report.
					DataView dv = new DataView(dtWeighingRecord);
					dv.Sort = "WeighTime";
					DataTable dtWeighingRecordSort = dv.ToTable();

					model.BatchStartTime = dtWeighingRecordSort.Rows[0]["WeighTime"].ToString().Trim();
					model.BatchFinishTime = dtWeighingRecordSort.Rows[dtWeighingRecordSort.Rows.Count - 1]["WeighTime"].ToString().Trim();

					DateTime? dt1 = null; DateTime? dt2 = null;
					try
					{
						dt1 = DateTime.Parse(model.BatchStartTime);
						dt2 = DateTime.Parse(model.BatchFinishTime);
					}
					catch
					{
						isDateParseadSuccress = false;
					}
					if (isDateParseadSuccress == true)
					{
						// Duration() makes the span non-negative, so reversed times still give a
						// positive count. For example, 08:00:00 to 08:02:30 gives "150" seconds.
						// If either time fails to parse, BatchUseTime stays empty.
						TimeSpan ts = dt2.Value.Subtract(dt1.Value).Duration();
						model.BatchUseTime = ts.TotalSeconds.ToString();
					}
				}

				model.FormulaWeight = SetDecimalPlace(model.FormulaWeight, decimalPlace);
                model.ActualWeight = SetDecimalPlace(model.ActualWeight, decimalPlace);

				// The weighing, alarm and trace tables of the last selected batch are passed
				// together with the header model.
				frm_Rpt_RdlcBatch frmPrint = new frm_Rpt_RdlcBatch(dtWeighingRecord, dtAlarm, dtTraceBack, model);
				frmPrint.ShowDialog();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}

		#endregion

        private void dtpFrom_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Formatting to yyyy-MM-dd and converting back drops the time of day. A From value
                // at 13:45 stores that same day at 00:00 as the base for shift offsets.
                dtpFromDate = Convert.ToDateTime(dtpFrom.Value.ToString("yyyy-MM-dd"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void cmbShiftEntry_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The handler is detached so that moving dtpFrom to the shift start does not reset
                // dtpFromDate. Every later shift choice is then added to the same base day, even
                // when a start offset reaches past midnight.
                dtpFrom.ValueChanged -= new System.EventHandler(this.dtpFrom_ValueChanged);
                // The Int32 type check skips events raised during binding, when SelectedValue may
                // still be a row object because DataSource is set before ValueMember in
                // BindShiftEntry. An id of 0 leaves the pickers unchanged.
                if (dtShiftEntry.Rows.Count > 0 && cmbShiftEntry.SelectedValue.GetType() == typeof(System.Int32) && cmbShiftEntry.SelectedValue.ToString() != "0")
                {
                    cmbShiftEntryValue = Convert.ToInt32(cmbShiftEntry.SelectedValue.ToString());
                    var _dv = dtShiftEntry.AsEnumerable().Where(q => q.Field<int>("id") == cmbShiftEntryValue);
                    if (_dv != null && _dv.ToList().Count > 0)
                    {
                        int StartTimeMinutes = 0;
                        StartTimeMinutes = _dv.FirstOrDefault().Field<int>("StartTimeMinutes");
                        int EndTimeMinutes = 0;
                        EndTimeMinutes = _dv.FirstOrDefault().Field<int>("EndTimeMinutes");
                        // Offsets are minutes from the base midnight. StartTimeMinutes 480 and
                        // EndTimeMinutes 1200 give 08:00 to 20:00. An end of 1800 rolls over to
                        // 06:00 on the next day.
                        dtpFrom.Value = dtpFromDate.AddMinutes(StartTimeMinutes);
                        dtpTo.Value = dtpFromDate.AddMinutes(EndTimeMinutes);
                    }
                }
                // Reattached so that later manual edits of dtpFrom update dtpFromDate again.
                dtpFrom.ValueChanged += new System.EventHandler(this.dtpFrom_ValueChanged);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public void BindShiftEntry()
        {
            try
            {
                // The shift table is loaded and bound in one step. Binding raises
                // SelectedValueChanged, which the type check in the handler above screens.
                dtShiftEntry = new AutoScale.BLL.Forms.B_Shifts().GetShiftEntryByDate();
                this.cmbShiftEntry.DataSource = dtShiftEntry;
                this.cmbShiftEntry.DisplayMember = "ShiftName";
                this.cmbShiftEntry.ValueMember = "id";
            }
            catch
            {
                throw;
            }
        }

	}
}
