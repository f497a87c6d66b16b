/*
 * Lists finished work orders for a chosen date span and exports the checked ones to CSV files.
 * Choosing a range in the combo sets both pickers and runs the query, which rebinds dtWo to the
 * grid. Export walks the grid rows, reads each checked order number and writes that order's export
 * tables under the configured WorkOrderCompletionPath.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AutoScale.BLL.Forms;
using AutoScale.BLL;
using AutoScale.PlcConnect;
using System.Configuration;
using Common;
using AutoScale.Forms.frmTemplates;
using enums = AutoScale.PlcConnect.enums;
using System.Timers;

namespace AutoScale.Forms
{
    public partial class frm_FinishWorkOrder : FrmTemp1
    {
        public frm_FinishWorkOrder()
        {
            InitializeComponent();
        }

        DataTable dtWo = new DataTable();

        private void frm_FinishWorkOrder_Load(object sender, EventArgs e)
        {
            bindCB();
            SetLanguage();
        }

        private void bindCB()
        {
            try
            {
                B_WordBank wb = new B_WordBank();
                // Display and value members are set before DataSource because binding selects the
                // first entry and raises SelectedIndexChanged, which needs SelectedValue to
                // already be the word code.
                cbDateRange.DisplayMember = "WordName";
                cbDateRange.ValueMember = "WordCode";
                cbDateRange.DataSource = wb.GetWords("DateRange", (int)enums.EWord.DateRange, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            DateTime dtFrom = dtpFrom.Value;
            DateTime dtTo = dtpTo.Value;

            try
            {
                B_WorkOrder wo = new B_WorkOrder();

                dgvWo.AutoGenerateColumns = false;

                // A new table replaces the old data source, so check marks in the unbound Chk
                // column are lost on each query.
                dtWo = wo.GetFinishedWorkOrder(dtFrom, dtTo);

                dgvWo.DataSource = dtWo;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void cbDateRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbDateRange.SelectedValue == null)
                return;

            // The code counts days including today and must be integer text. For example, 1 gives
            // today from 00:00:00 to 23:59:59, and 7 starts six days back at midnight.
            int iRange = int.Parse(cbDateRange.SelectedValue.ToString());

            dtpFrom.Value = DateTime.Now.AddDays(-(iRange - 1)).Date;
            dtpTo.Value = DateTime.Now.AddDays(1).Date.AddSeconds(-1);

            // The query handler ignores its arguments, so it can be called directly with nulls.
            btnQuery_Click(null, null);
        }

        private void dgvWo_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // Numbers row headers from 1; index 0 shows "1".
            e.Row.HeaderCell.Value = (e.Row.Index + 1).ToString();
        }

        private void dgvWo_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(e.Exception.Message);
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // Validates the checkbox cell in edit so its latest state is in Value before the
                // rows are read.
                this.Validate();

                B_WorkOrder bWo = new B_WorkOrder();

                string woNo = null;

                DataTable dt = null;

                foreach (DataGridViewRow dr in dgvWo.Rows)
                {
                    if (dr.Cells["Chk"].Value == null)
                        continue;

                    // Comparing upper-cased text with "TRUE" accepts the cell value whether it
                    // holds a bool or its string form.
                    if (dr.Cells["Chk"].Value.ToString().ToUpper() == Boolean.TrueString.ToUpper())
                    {
                        woNo = dr.Cells["WorkOrderNo"].Value.ToString();

                        // Each order gets up to three files, each written only when its query
                        // returns rows. For a path setting D:\Out and order WO1 they are
                        // D:\Out\WorkOrderCompletion\WO1.csv,
                        // D:\Out\WorkOrderCompletionToMainScale\WO1.csv and
                        // D:\Out\WorkOrderCompletion\WO1_Alarm.csv. An exception stops the loop,
                        // and files already written stay in place.
                        dt = bWo.GetWorkOrderForExport(woNo);
                        if (dt.Rows.Count > 0)
                            new CSVFileHelper().SaveCSV(dt, ConfigurationManager.AppSettings["WorkOrderCompletionPath"].ToString() + "\\WorkOrderCompletion\\" + woNo + ".csv");

                        dt.Clear();
                        dt = bWo.GetWorkOrderForExportToMainScale(woNo);
                        if (dt.Rows.Count > 0)
                            new CSVFileHelper().SaveCSV(dt, ConfigurationManager.AppSettings["WorkOrderCompletionPath"].ToString() + "\\WorkOrderCompletionToMainScale\\" + woNo + ".csv");

                        dt.Clear();
                        dt = new B_WordBank().GetWorkOrderForExport_Alarm(woNo);
                        if (dt.Rows.Count > 0)
                            new CSVFileHelper().SaveCSV(dt, ConfigurationManager.AppSettings["WorkOrderCompletionPath"].ToString() + "\\WorkOrderCompletion\\" + woNo + "_Alarm.csv");
                    }
                }

                // The success text comes from the dtLang entry W0140, with a built-in fallback. It
                // is shown even when no row was checked.
                DataRow[] drMsg = dtLang.Select("ControlName='W0140'");
                string msg = drMsg.Length > 0 ? drMsg[0]["ControlText"].ToString() : "导出成功";

                MessageBox.Show(msg);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
