/*
 * Shows automatic scale-check records for a chosen date range on the shared date-range report
 * form, and adds a button that sends the listed rows to a print view.
 */
using System;
using System.Data;

namespace AutoScale.Forms
{
    /// <summary>
    /// 自动校秤记录(菜单 M058, 表 t_AutoCheckScaleRecord)
    /// </summary>
    public class frm_Rpt_AutoCheckScaleRecord : frm_Rpt_DateRange
    {
        public frm_Rpt_AutoCheckScaleRecord()
        {
            Name = "frm_Rpt_AutoCheckScaleRecord";
            // Print: the listed rows go to the RDLC print view
            System.Windows.Forms.Button btnPrint = new System.Windows.Forms.Button() { Name = "btnPrint", Text = "打印" };
            // If the grid has no data bound yet, an empty table is passed, so the print view opens
            // with no rows.
            btnPrint.Click += delegate { new ReportsForms.frm_Rpt_RdlcAutoCheckScaleRecord((DataTable)dgvReport.DataSource ?? new DataTable()).ShowDialog(); };
            pnlTop.Controls.Add(btnPrint);
            Text = "自动校秤记录";
        }

        protected override DataTable GetReport(DateTime From, DateTime To)
        {
            return br.GetAutoCheckScale(From, To);
        }
    }
}
