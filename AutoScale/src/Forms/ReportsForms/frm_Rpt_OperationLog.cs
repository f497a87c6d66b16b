/*
 * Date-range report of the operation log; the base form checks the dates and shows the result.
 */
using System;
using System.Data;

namespace AutoScale.Forms
{
    /// <summary>
    /// 操作日志(菜单 M072, 表 t_OperationLog)
    /// </summary>
    public class frm_Rpt_OperationLog : frm_Rpt_DateRange
    {
        public frm_Rpt_OperationLog()
        {
            Name = "frm_Rpt_OperationLog";
            Text = "操作日志";
        }

        protected override DataTable GetReport(DateTime From, DateTime To)
        {
            return br.GetOperationLog(From, To);
        }
    }
}
