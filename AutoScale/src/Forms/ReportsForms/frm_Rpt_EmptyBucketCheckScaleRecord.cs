/*
 * Date-range report of empty-bucket scale checks, with a print button added to the base form's top
 * panel.
 */
using System;
using System.Data;

namespace AutoScale.Forms
{
    /// <summary>
    /// 空桶校秤记录(菜单 M054, 表 t_ScaleCheck)
    /// </summary>
    public class frm_Rpt_EmptyBucketCheckScaleRecord : frm_Rpt_DateRange
    {
        public frm_Rpt_EmptyBucketCheckScaleRecord()
        {
            Name = "frm_Rpt_EmptyBucketCheckScaleRecord";
            // Print: the listed rows go to the RDLC print view
            System.Windows.Forms.Button btnPrint = new System.Windows.Forms.Button() { Name = "btnPrint", Text = "打印" };
            // Prints the rows currently bound to the grid; before any query has returned data, an
            // empty table is passed instead of null.
            btnPrint.Click += delegate { new ReportsForms.frm_Rpt_RdlcEmptyBucketCheckScaleRecord((DataTable)dgvReport.DataSource ?? new DataTable()).ShowDialog(); };
            pnlTop.Controls.Add(btnPrint);
            Text = "空桶校秤记录";
        }

        protected override DataTable GetReport(DateTime From, DateTime To)
        {
            return br.GetEmptyBucketCheckScale(From, To);
        }
    }
}
