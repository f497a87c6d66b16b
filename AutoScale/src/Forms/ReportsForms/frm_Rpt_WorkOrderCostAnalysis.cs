/*
 * Date-range report that compares set and actual material per work order; the base form does the
 * querying and the header captions.
 */
using System;
using System.Data;

namespace AutoScale.Forms
{
    /// <summary>
    /// 工单成本分析(菜单 M017): 每工单设定与实际用料(kg)及差额, 取自 t_WeighingRecord
    /// </summary>
    public class frm_Rpt_WorkOrderCostAnalysis : frm_Rpt_DateRange
    {
        public frm_Rpt_WorkOrderCostAnalysis()
        {
            Name = "frm_Rpt_WorkOrderCostAnalysis";
            Text = "工单成本分析";
        }

        protected override DataTable GetReport(DateTime From, DateTime To)
        {
            return br.GetWorkOrderCost(From, To);
        }
    }
}
