/*
 * Date-range report of daily order counts and weighed totals; the base form turns the chosen days
 * into the range passed here.
 */
using System;
using System.Data;

namespace AutoScale.Forms
{
    /// <summary>
    /// 生产统计(菜单 M071): 每日工单数与称量合计(kg), 取自 t_WeighingRecord
    /// </summary>
    public class frm_Rpt_ProductionStatistics : frm_Rpt_DateRange
    {
        public frm_Rpt_ProductionStatistics()
        {
            Name = "frm_Rpt_ProductionStatistics";
            Text = "生产统计";
        }

        protected override DataTable GetReport(DateTime From, DateTime To)
        {
            return br.GetProductionStatistics(From, To);
        }
    }
}
