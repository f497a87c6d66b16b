/*
 * Date-range report of alarm log entries; the base form supplies the dates, the query and the
 * grid.
 */
using System;
using System.Data;

namespace AutoScale.Forms
{
    /// <summary>
    /// 报警日志查询(菜单 M015, 表 t_AlarmLog)
    /// </summary>
    public class frm_Rpt_ErrorLog : frm_Rpt_DateRange
    {
        public frm_Rpt_ErrorLog()
        {
            Name = "frm_Rpt_ErrorLog";
            Text = "报警日志查询";
        }

        protected override DataTable GetReport(DateTime From, DateTime To)
        {
            return br.GetErrorLog(From, To);
        }
    }
}
